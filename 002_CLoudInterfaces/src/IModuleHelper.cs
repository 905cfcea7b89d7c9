namespace CLoud_Interfaces
{
    /// <summary>
    /// interface that helps with module images and text for ui
    /// </summary>
    public interface IModuleHelper
    {
        ///<summary>
        ///Get source module text
        ///</summary>
        string GetSourceModuleText();
        ///<summary>
        ///Get destination module text
        ///</summary>
        string GetDestinationModuleText();
        ///<summary>
        ///Get source module's imageindex
        ///</summary>
        int GetSourceModuleImageIndex();
        ///<summary>
        ///Get destination module's imageindex
        ///</summary>
        int GetDestinationModuleImageIndex();
    }
}
