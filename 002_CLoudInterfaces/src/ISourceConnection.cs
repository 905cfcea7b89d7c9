namespace CLoud_Interfaces
{
    /// <summary>
    /// Interface that helps with connection to source module.
    /// </summary>
    public interface ISourceConnection
    {
        /// <summary>
        /// Connect to source module.
        /// </summary>
        /// <param name="iCloudCredential"> Source login info</param>
        /// <param name="rstrErrMsg"> Error message</param>
        /// <param name="nTimeOut"> Timeout with default value</param>
        /// <returns></returns>
        bool Connect(ISourceCredtional iCloudCredential, ref string rstrErrMsg, int nTimeOut = 10);
    }
}
