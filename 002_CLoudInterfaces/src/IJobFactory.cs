using CCommonClass;
using System.Collections.Generic;

namespace CLoud_Interfaces
{
    /// <summary>
    /// Interface for getting jobinformations
    /// </summary>
    public interface IJobFactory
    {
        /// <summary>
        /// Get source filter info
        /// </summary>
        /// <returns></returns>
        ISourceFilter GetSourceFilter(ref string strErrMsg);
        /// <summary>
        /// Get source object lis
        /// </summary>
        /// <returns></returns>
        List<ISourceObject> GetSourceObjectList(ref string strErroMsg);
        /// <summary>
        /// Get destination credtionals
        /// </summary>
        /// <returns></returns>
        IDestinationCredtionals GetDestinationCredtionals(ref string strErroMsg);
        /// <summary>
        /// Get destination object
        /// </summary>
        /// <returns></returns>
        IDestinationObject GetDestinationObject(ref string strErroMsg);
        /// <summary>
        /// Get job schedul info
        /// </summary>
        /// <returns></returns>
        CJobScheduleInfo GetJobScheduleInfo(ref string strErrMsg);
        /// <summary>
        /// Get mapping info.
        /// </summary>
        /// <returns></returns>
        List<IMapping> GetMappings(ref string strErrMsg);
        /// <summary>
        /// Get gob module name
        /// </summary>
        /// <returns></returns>
        string GetJobModuleName();
    }
}
