/*
 * Stores a CJobInfoDetail as encrypted JSON and reads it back. WriteJobJson serializes with
 * Json.NET, encrypts through ReadWriteLicenseInfo.EncryptString, and writes to the path
 * CPathHandle gives for the project and job ids. ReadJobJson reverses these steps with
 * DecryptString. Both methods catch every exception and keep only its message locally.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using ReadWriteXml;
using CCommonClass;

namespace PstToOffice365Implementation
{
    public class CjobInfoWriter
    {
        CProjectJobId m_projectJobId;

        public CjobInfoWriter(CProjectJobId projectJobId = null)
        {
            m_projectJobId = projectJobId;
        }
        public void WriteJobJson(CJobInfoDetail jobInfoDetail, CProjectJobId projectJobId)
        {
            try
            {
                // A null projectJobId throws here and is swallowed by the catch, so nothing is
                // written.
                string strInfoFilePath = CPathHandle.GetJobInfoJsonPath(projectJobId.m_strProjectId, projectJobId.m_strJobId);
                string serializedData = JsonConvert.SerializeObject(jobInfoDetail);

                CCommonClass.ReadWriteLicenseInfo eInfo = new CCommonClass.ReadWriteLicenseInfo();
                serializedData = eInfo.EncryptString(serializedData);

                // An existing file is left as it is, so only the first job info written for a
                // given project and job id pair is kept.
                if (!File.Exists(strInfoFilePath))
                {
                    File.WriteAllText(strInfoFilePath, serializedData);
                }
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }
        }
        /// <summary>
        /// FilePath must hold text produced by WriteJobJson, since it is decrypted before parsing.
        /// On any failure jobInfoDetail keeps its incoming value.
        /// </summary>
        public void ReadJobJson(ref CJobInfoDetail jobInfoDetail, string FilePath)
        {
            try
            {
                string jsonData = File.ReadAllText(FilePath);

                CCommonClass.ReadWriteLicenseInfo eInfo = new CCommonClass.ReadWriteLicenseInfo();
                jsonData = eInfo.DecryptString(jsonData);

                jobInfoDetail = JsonConvert.DeserializeObject<CJobInfoDetail>(jsonData);
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }

        }
    }
}
