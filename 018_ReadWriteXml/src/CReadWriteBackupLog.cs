/*
 * Records per-file backup results as XML under a BackupLog root, in a FileDetails list with one
 * FileDetail entry per file. Each public method opens or creates a named mutex keyed by the job
 * GUID, waits on it, then loads, edits and saves the whole file before releasing the mutex in
 * finally. Any process using the same name for the same job shares that lock. WriteBackupLog
 * appends one entry and WriteOrAppendBackupLog appends several; either creates the file when it is
 * absent. UpdateFileDetail rewrites the newest entry. Exceptions are logged, not rethrown, so
 * callers get no failure signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Windows;
using System.Threading;
using CCommonClass;

namespace ReadWriteXml
{
    public class CReadWriteBackupLog
    {

        /// <summary>
        /// Handle set by the latest call on this instance; each method reassigns it before waiting
        /// and releases through it in finally.
        /// </summary>
        Mutex m_MutexForBackupLogFile;

        /// <summary>
        /// Appends one FileDetail entry for the given file to the log at the path built from the
        /// project, job and session identifiers, creating the document first if the file does not
        /// exist.
        /// </summary>
        public void WriteBackupLog(CFileDetail fileDetail, 
                                   string strProjectGuid, string strJobGuid, string strSessionId)
        {
            bool bMutexAcquired = false;
            try
            {

                // The mutex name depends only on the job GUID, so every session of one job shares
                // one lock. When no mutex of that name exists, one is created with initiallyOwned
                // false, so ownership only comes from the wait below; if another process creates
                // it in between, the Mutex constructor opens the existing one instead.
                if (Mutex.TryOpenExisting("MutexForBackupLogFile_" + strJobGuid, out m_MutexForBackupLogFile))
                    m_MutexForBackupLogFile = Mutex.OpenExisting("MutexForBackupLogFile_" + strJobGuid);
                else
                    m_MutexForBackupLogFile = new Mutex(false, "MutexForBackupLogFile_" + strJobGuid);

                string strCurrentCloudBackupPath = CPathHandle.GetBackupLogPath(strProjectGuid,strJobGuid,strSessionId);
                // WaitOne with no timeout only returns true, or throws AbandonedMutexException.
                // That exception counts as ownership, so the flag is set and the mutex is released.
                bMutexAcquired = CCommonClass.CMutexWait.WaitOne(m_MutexForBackupLogFile);
                if (bMutexAcquired == true)
                {

                    // The existence check and the write both happen while the mutex is held, so
                    // two writers cannot both see a missing file and overwrite each other's first
                    // entry.
                    if (!System.IO.File.Exists(strCurrentCloudBackupPath))
                    {

                        // The SourceFilePath element takes its value from SourceFileName. A null
                        // property yields an empty element, for example <ErrorDetail />, rather
                        // than an error.
                        XElement xFileDetail =
                                        new XElement("FileDetail",
                                        new XElement("SourceFilePath", fileDetail.SourceFileName),
                                        new XElement("DestinationFileName", fileDetail.DestinationFileName),
                                        new XElement("Status", fileDetail.Status),
                                        new XElement("ErrorDetail", fileDetail.ErrorDetail),
                                        new XElement("FileId", fileDetail.FileId));

                        XDocument xFileDetails =
                            new XDocument(new XElement("BackupLog",
                            new XElement("FileDetails", xFileDetail)));

                        xFileDetails.Save(strCurrentCloudBackupPath);
                    }
                    else
                    {

                        // Requires the existing file to have a FileDetails element under its root;
                        // otherwise Element returns null, the Add call throws, and the exception
                        // is only logged.
                        XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                        XElement xFileDetails = xDocument.Root.Element("FileDetails");
                        XElement xFileDetail =
                                        new XElement("FileDetail",
                                        new XElement("SourceFilePath", fileDetail.SourceFileName),
                                        new XElement("DestinationFileName", fileDetail.DestinationFileName),
                                        new XElement("Status", fileDetail.Status),
                                        new XElement("ErrorDetail", fileDetail.ErrorDetail),
                                        new XElement("FileId", fileDetail.FileId));

                        xFileDetails.Add(xFileDetail);
                        xDocument.Save(strCurrentCloudBackupPath);
                    }
                }
            }

            catch (Exception ex)
            {
                // Messages of the whole inner-exception chain are joined without separators, then
                // the outermost exception's stack trace is added. For example, outer "A" wrapping
                // "B" gives "AB" + "StackTrace" + trace.
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger clog = CCommonClass.CLogger.GetInstance();
                clog.WriteErrorLog(errormessage, strProjectGuid, strJobGuid, strSessionId);

            }
            finally
            {
                // Release only when the wait succeeded, because ReleaseMutex throws if the calling
                // thread does not own the mutex.
                if (bMutexAcquired)
                {
                    m_MutexForBackupLogFile.ReleaseMutex();
                }
            }

        }

        //For updating file detail.

        public void UpdateFileDetail(
            CFileDetail fileDetail, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            // Updates the most recently appended FileDetail with the new Status, and with the
            // ErrorDetail when one is given; does nothing when the log file does not exist yet.
            bool bMutexAcquired = false;
            try
            {

                if (Mutex.TryOpenExisting("MutexForBackupLogFile_" + strJobGuid, out m_MutexForBackupLogFile))
                    m_MutexForBackupLogFile = Mutex.OpenExisting("MutexForBackupLogFile_" + strJobGuid);
                else
                    m_MutexForBackupLogFile = new Mutex(false, "MutexForBackupLogFile_" + strJobGuid);


                string strCurrentCloudBackupPath = CPathHandle.GetBackupLogPath(strProjectGuid,strJobGuid,strSessionId);
                bMutexAcquired = CCommonClass.CMutexWait.WaitOne(m_MutexForBackupLogFile);
                if (bMutexAcquired == true && System.IO.File.Exists(strCurrentCloudBackupPath) )
                {

                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                    IEnumerable<XElement> fileDetails = xDocument.Root.Element("FileDetails").Elements();
                    // The list is materialized so the last entry can be indexed. If FileDetails is
                    // empty, count is 0, index -1 throws ArgumentOutOfRangeException, and that is
                    // logged.
                    List<XElement> lstXele = fileDetails.ToList();
                    int count = lstXele.Count;

                    lstXele[count - 1].Element("Status").Value = fileDetail.Status;
                    // XElement.Value rejects null, so a null ErrorDetail leaves the earlier error
                    // text in place instead of failing.
                    if (fileDetail.ErrorDetail != null)
                    {
                        lstXele[count - 1].Element("ErrorDetail").Value = fileDetail.ErrorDetail;
                    }

                   
                    xDocument.Save(strCurrentCloudBackupPath);

                }

            }
            catch (Exception ex)
            {
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger clog = CCommonClass.CLogger.GetInstance();
                clog.WriteErrorLog(errormessage, strProjectGuid, strJobGuid, strSessionId);

            }
            finally
            {
                if (bMutexAcquired)
                {
                    m_MutexForBackupLogFile.ReleaseMutex();
                }
            }


        }

        /// <summary>
        /// Batch form of WriteBackupLog: writes one FileDetail per dictionary value, in the
        /// dictionary's enumeration order, under a single lock acquisition and a single save. Keys
        /// are not written.
        /// </summary>
        public void WriteOrAppendBackupLog(Dictionary<string,CFileDetail> filesDetails,
                                   string strProjectGuid, string strJobGuid, string strSessionId)
        {
            bool bMutexAcquired = false;
            try
            {

                if (Mutex.TryOpenExisting("MutexForBackupLogFile_" + strJobGuid, out m_MutexForBackupLogFile))
                    m_MutexForBackupLogFile = Mutex.OpenExisting("MutexForBackupLogFile_" + strJobGuid);
                else
                    m_MutexForBackupLogFile = new Mutex(false, "MutexForBackupLogFile_" + strJobGuid);

                string strCurrentCloudBackupPath = CPathHandle.GetBackupLogPath(strProjectGuid,strJobGuid,strSessionId);
                bMutexAcquired = CCommonClass.CMutexWait.WaitOne(m_MutexForBackupLogFile);
                if (bMutexAcquired == true)
                {

                    if (!System.IO.File.Exists(strCurrentCloudBackupPath))
                    {

                        // With an empty dictionary, a new file still gets an empty FileDetails
                        // element, so later appends find the container.
                        XElement xFileDetails = new XElement("FileDetails",
                                                           from fileDetail in filesDetails.Values
                                                           select new XElement("FileDetail",
                                                           new XElement("SourceFilePath", fileDetail.SourceFileName),
                                                           new XElement("DestinationFileName", fileDetail.DestinationFileName),
                                                           new XElement("Status", fileDetail.Status),
                                                           new XElement("ErrorDetail", fileDetail.ErrorDetail),
                                                           new XElement("FileId", fileDetail.FileId)));

                                      

                        XDocument xFileDetails1 =
                            new XDocument(new XElement("BackupLog",
                            xFileDetails));

                        xFileDetails1.Save(strCurrentCloudBackupPath);

                    }
                    else
                    {

                        XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                        XElement tFileDetails = xDocument.Root.Element("FileDetails");

                        // Entries go into the existing FileDetails list. With an empty dictionary
                        // the file is reloaded and saved unchanged.
                        foreach (CFileDetail fileDetail in filesDetails.Values)
                        {
                            XElement xFileDetail =
                                            new XElement("FileDetail",
                                            new XElement("SourceFilePath", fileDetail.SourceFileName),
                                            new XElement("DestinationFileName", fileDetail.DestinationFileName),
                                            new XElement("Status", fileDetail.Status),
                                            new XElement("ErrorDetail", fileDetail.ErrorDetail),
                                            new XElement("FileId", fileDetail.FileId));

                            tFileDetails.Add(xFileDetail);
                        }
                        xDocument.Save(strCurrentCloudBackupPath);
                    }
                }
            }

            catch (Exception ex)
            {
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger clog = CCommonClass.CLogger.GetInstance();
                clog.WriteErrorLog(errormessage, strProjectGuid, strJobGuid, strSessionId);

            }
            finally
            {
                if (bMutexAcquired)
                {
                    m_MutexForBackupLogFile.ReleaseMutex();
                }
            }

        }
    }
}
