/*
 * Reads and writes a per-job XML status file that holds a single Status element. A named mutex
 * built from the job guid serializes access across threads, and across processes on the same
 * machine. Each method first opens that mutex if it exists, and otherwise creates it unowned. It
 * then waits through CMutexWait.WaitOne and touches the file only when the wait succeeds. It
 * releases the mutex in finally. Exceptions are logged, not thrown, so a reader gets a default
 * state instead of an error.
 */
using System;
using System.Linq;
using CCommonClass;
using System.Xml.Linq;
using System.IO;
using System.Threading;
using System.Data.SQLite;
using System.Windows.Forms;

namespace ReadWriteXml
{
	#region Job Status

	public class CReadWriteJobStatus
	{
		/// <summary>
		/// Reassigned at the start of every call to the mutex for that call's job guid; both
		/// methods use this field and the same name, so readers and writers of one job exclude each
		/// other.
		/// </summary>
		private Mutex m_MutexForReadJobRunningStatus;

		// Read the Job Running Status
		public EnumJobState ReadJobStatus(string strProjectGuid, string strJobGuid)
		{
			bool hasHandle = false;
			// Stays Completed when the file is missing, the wait fails, the text matches no case
			// below, or an exception is caught.
			EnumJobState enumEnumJobState = EnumJobState.Completed;
			try
			{
				if (Mutex.TryOpenExisting("MutexForJobRunningStatus_" + strJobGuid, out m_MutexForReadJobRunningStatus))
				{
					m_MutexForReadJobRunningStatus = Mutex.OpenExisting("MutexForJobRunningStatus_" + strJobGuid);
				}
				else
				{
					// Created with initiallyOwned false, so the WaitOne below is the only
					// acquisition and the finally block releases it exactly once.
					m_MutexForReadJobRunningStatus = new Mutex(false, "MutexForJobRunningStatus_" + strJobGuid);
				}
				// Its result decides both whether the file is read and whether finally calls
				// ReleaseMutex.
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForReadJobRunningStatus);
				if (hasHandle == true)
				{
					string strFilePath = CPathHandle.GetJobStatusPath(strProjectGuid, strJobGuid);
					if (File.Exists(strFilePath))
					{
						XDocument xDocument = XDocument.Load(strFilePath);
						// Takes the first child of the root, whatever its name;
						// WriteOrUpdateJobStatus puts Status there. A root with no children throws
						// ArgumentOutOfRangeException, which is logged, and the result stays
						// Completed.
						string strValue = xDocument.Root.Elements().ToList()[0].Value;

						// The comparisons are exact and case-sensitive against the enum names; for
						// example, "started" matches nothing and yields Completed.
						if (strValue == EnumJobState.Started.ToString())
						{
							enumEnumJobState = EnumJobState.Started;
						}
						else if (strValue == EnumJobState.Suspended.ToString())
						{
							enumEnumJobState = EnumJobState.Suspended;
						}
						else if (strValue == EnumJobState.Completed.ToString())
						{
							enumEnumJobState = EnumJobState.Completed;
						}
						else if (strValue == EnumJobState.Failed.ToString())
						{
							enumEnumJobState = EnumJobState.Failed;
						}
						else if (strValue == EnumJobState.CryptBreak.ToString())
						{
							enumEnumJobState = EnumJobState.CryptBreak;
						}
                        else if (strValue == EnumJobState.CompletedWithRemarks.ToString())
                        {
                            enumEnumJobState = EnumJobState.CompletedWithRemarks;
                        }
                        // The stop request of the job list, which every engine's poll waits for.
                        else if (strValue == EnumJobState.Stopping.ToString())
                        {
                            enumEnumJobState = EnumJobState.Stopping;
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// Joins the messages of the whole inner-exception chain with no separator; the
				// stack trace logged is that of the innermost exception, because ex is reassigned.
				string totalMessage = ex.Message;
				while (ex.InnerException != null)
				{
					ex = ex.InnerException;
					totalMessage += ex.Message;
				}
				CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", totalMessage, ex.StackTrace, DateTime.Now));
			}
			finally
			{
				// The release has its own try, so a failed release is logged and does not escape
				// this method.
				try
				{
					if (hasHandle)
					{
						m_MutexForReadJobRunningStatus.ReleaseMutex();
					}
				}
				catch (Exception ex)
				{
					string totalMessage = ex.Message;
					while (ex.InnerException != null)
					{
						ex = ex.InnerException;
						totalMessage += ex.Message;
					}
					CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", totalMessage, ex.StackTrace, DateTime.Now));
				}
			}
			return enumEnumJobState;
		}

		// Create Or Update Job Status File
		public void WriteOrUpdateJobStatus(EnumJobState enumJobState, string strProjectGuid, string strJobGuid)
		{
			bool hasHandle = false;
			try
			{
				if (Mutex.TryOpenExisting("MutexForJobRunningStatus_" + strJobGuid, out m_MutexForReadJobRunningStatus))
				{
					m_MutexForReadJobRunningStatus = Mutex.OpenExisting("MutexForJobRunningStatus_" + strJobGuid);
				}
				else
				{
					m_MutexForReadJobRunningStatus = new Mutex(false, "MutexForJobRunningStatus_" + strJobGuid);
				}

				// Computed before the wait, but used only while the mutex is held.
				string strFilePath = CPathHandle.GetJobStatusPath(strProjectGuid, strJobGuid);
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForReadJobRunningStatus);
				if (hasHandle == true)
				{
					if (!File.Exists(strFilePath))
					{
						// Creates the file on first use; for example, Suspended produces
						// <JobStatus><Status>Suspended</Status></JobStatus>, which is the layout
						// ReadJobStatus expects.
						XElement XelementJobStatus = new XElement("JobStatus",
																	new XElement("Status", enumJobState));
						XDocument XmlDocumentJobStatus = new XDocument(XelementJobStatus);
						XmlDocumentJobStatus.Save(strFilePath);
					}
					else
					{
						// For an existing file, only the Status value is replaced. If that element
						// is absent, Element returns null, the assignment throws, the error is
						// logged and the file is left unchanged.
						XDocument XmlDocumentJobStatus = XDocument.Load(strFilePath);
						string val;
						XmlDocumentJobStatus.Root.Element("Status").Value = val = enumJobState.ToString();
						XmlDocumentJobStatus.Save(strFilePath);

					}
				}
			}
			catch (Exception ex)
			{
				string totalMessage = ex.Message;
				while (ex.InnerException != null)
				{
					ex = ex.InnerException;
					totalMessage += ex.Message;
				}
				CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", totalMessage, ex.StackTrace, DateTime.Now));
			}
			finally
			{
				// This release has no inner try, so a failure here propagates to the caller.
				if (hasHandle)
				{
					m_MutexForReadJobRunningStatus.ReleaseMutex();
				}
			}
		}
	}
	#endregion
}
