using System.Collections.Generic;

namespace CLoud_Interfaces
{
    /// <summary>
    /// Interface to get and set the mapping list
    /// </summary>
    public interface IMappingDetails
    {
        /// <summary>
        /// Set mapping list
        /// </summary>
        /// <param name="mappingList"> Mapping list</param>
        void SetMappingList(List<IMapping> mappingList);
        /// <summary>
        /// Get mapping list
        /// </summary>
        /// <returns></returns>
        List<IMapping> GetMappingList();
    }
}
