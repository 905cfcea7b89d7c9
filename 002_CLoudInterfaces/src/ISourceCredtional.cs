namespace CLoud_Interfaces
{
    /// <summary>
    /// Interface for getting and setting source login info.
    /// </summary>
    public interface ISourceCredtional
    {
        /// <summary>
        /// Get hostname for getting server host name.
        /// </summary>
        /// <returns></returns>
        string GetHostName();
        /// <summary>
        /// Set hostname
        /// </summary>
        /// <param name="HostName"></param>
        void SetHostName(string HostName);
        /// <summary>
        /// Get password
        /// </summary>
        /// <returns></returns>
        string GetPassword();
        /// <summary>
        ///  Set password
        /// </summary>
        /// <param name="Password"></param>
        void SetPassword(string Password);
        /// <summary>
        /// Get user email
        /// </summary>
        /// <returns></returns>
        string GetUserEmail();
        /// <summary>
        /// Set source user email
        /// </summary>
        /// <param name="UserEmail"></param>
        void SetUserEmail(string UserEmail);
        /// <summary>
        /// Get port
        /// </summary>
        /// <returns></returns>
        string GetPort();
        /// <summary>
        /// Set port
        /// </summary>
        /// <param name="Port"></param>
        void SetPort(string Port);
    }
}
