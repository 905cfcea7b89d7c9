using CCommonClass;

namespace CLoud_Interfaces
{
    /// <summary>
    /// Takes the filled job details together with the project job id that identifies where the job
    /// is saved.
    /// </summary>
    public interface IJobInfoWriter
    {
        /// <summary>
        /// Write data to xml
        /// </summary>
        /// <param name="informationDetails">Job info details</param>
        /// <param name="projectJobId">project job id details</param>
        void writeXml(CjobInformationDetails informationDetails, CProjectJobId projectJobId);
    }
}
