/*
 * Keeps per-session migration summary XML files and reads them back. Each file holds a JobStatus
 * element and a MigratedPstList with one MigratedPst element per PST. The current session number
 * comes from the TotalMigration element of the job history file. Two named mutexes per job guid
 * guard these files, one for the summary file and one for the history file. Write, read and update
 * of a given session take only the summary lock. The methods that first look up the latest session
 * take the history lock and then the summary lock, so the history-then-summary order is kept.
 * Every method logs exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using CCommonClass;
using System.Threading;
using System.Windows.Forms;

namespace ReadWriteXml
{
	public class CReadWriteMigrationSummary
	{
		//MigratedPst Summary File reports working with create, update, append and read xml file functions
		private Mutex m_MutexForMigrationSummaryFile;
		/// <summary>
		/// Reassigned on each call to the history-file mutex for that call's job guid. Only the
		/// three methods that look up the latest session use it.
		/// </summary>
		private Mutex m_MutexForJobHistoryFile;

		/// <summary>
		/// Adds one record for a PST to the given session's summary file and creates the file on
		/// first call. The record is always appended, so writing the same PST twice leaves two
		/// records.
		/// </summary>
		public void WriteMigrationSummary(string strProjectGuid, string strJobGuid, int sessionId,
					CMigrationSummary migrationSummaryobj)
		{
			bool hasHandle = false;
			try
			{
				// The lock name uses only the job guid, so all sessions of one job share a single
				// summary lock.
				if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
				{
					m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
				}
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);
				// Session, project and job together choose the file; each session therefore has
				// its own summary file.
				string strPathMigratedSummary = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());

				if (!File.Exists(strPathMigratedSummary))
				{
					// Element names match the CMigrationSummary property names that the readers
					// below look up; a null property gives an empty element, which reads back as
					// "".
					XElement oXElementMigratedPst = new XElement("MigratedPst", new XElement("SelectedPstPath", migrationSummaryobj.SelectedPstPath),
														new XElement("DestinationUser", migrationSummaryobj.DestinationUser),
														new XElement("DestinationUserType", migrationSummaryobj.DestinationUserType),
														new XElement("DestinationType", migrationSummaryobj.DestinationType),
														new XElement("SelectedFolderCount", migrationSummaryobj.SelectedFolderCount),
														new XElement("MigrationPstDetailPath", migrationSummaryobj.MigrationPstDetailPath),
														new XElement("StartDateTime", migrationSummaryobj.StartDateTime),
														new XElement("EndDateTime", migrationSummaryobj.EndDateTime),
														new XElement("Status", migrationSummaryobj.Status),
														new XElement("Remark", migrationSummaryobj.Remark));
					// A new file starts with JobStatus "Running" and a list that already holds
					// this first record.
					XDocument oXmlDocMigrationSummary = new XDocument(new XElement("MigrationSummary",
														new XElement("JobStatus", "Running"),
														new XElement("MigratedPstList", oXElementMigratedPst)));
					oXmlDocMigrationSummary.Save(strPathMigratedSummary);
				}
				else
				{
					XDocument oXmlDocMigrationSummary = XDocument.Load(strPathMigratedSummary);

					XElement oXElementMigratedPst = new XElement("MigratedPst", new XElement("SelectedPstPath", migrationSummaryobj.SelectedPstPath),
														new XElement("DestinationUser", migrationSummaryobj.DestinationUser),
														new XElement("DestinationUserType", migrationSummaryobj.DestinationUserType),
														new XElement("DestinationType", migrationSummaryobj.DestinationType),
														new XElement("SelectedFolderCount", migrationSummaryobj.SelectedFolderCount),
														new XElement("MigrationPstDetailPath", migrationSummaryobj.MigrationPstDetailPath),
														new XElement("StartDateTime", migrationSummaryobj.StartDateTime),
														new XElement("EndDateTime", migrationSummaryobj.EndDateTime),
														new XElement("Status", migrationSummaryobj.Status),
														new XElement("Remark", migrationSummaryobj.Remark));

					// Recreates the list element if it is missing, so that the Add below always
					// has a parent.
					if (oXmlDocMigrationSummary.Root.Element("MigratedPstList") == null)
					{
						XElement oXelementMigratedPstList = new XElement("MigratedPstList");
						oXmlDocMigrationSummary.Root.Add(oXelementMigratedPstList);
					}
					// New records go at the end, so readers get them back in write order.
					oXmlDocMigrationSummary.Root.Element("MigratedPstList").Add(oXElementMigratedPst);
					oXmlDocMigrationSummary.Save(strPathMigratedSummary);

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
				if (hasHandle)
				{
					m_MutexForMigrationSummaryFile.ReleaseMutex();
				}
			}
		}


		/// <summary>
		/// Appends records of one session to the caller's list without clearing it; a missing file
		/// leaves the list unchanged.
		/// </summary>
		public void ReadMigrationSummary(List<CMigrationSummary> migrationSummaryobj, string strProjectGuid, string strJobGuid,
												int sessionId)
		{
			bool hasHandle = false;
			try
			{
				if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
				{
					m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
				}
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);
				string strPathMigratedSummary = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());
				if (File.Exists(strPathMigratedSummary))
				{
					// Opened read-only, because this method only loads the document.
					using (FileStream oFileStream = new FileStream(strPathMigratedSummary, FileMode.Open, FileAccess.Read))
					{
						XDocument oXmlDocJobSummary = XDocument.Load(oFileStream);
						// A document without MigratedPstList throws NullReferenceException; it is
						// caught by the outer handler and logged, and no records are added.
						List<XElement> oXElementMigratedPstList = oXmlDocJobSummary.Root.Element("MigratedPstList").Elements().ToList();
						foreach (XElement oXelementMigratedPst in oXElementMigratedPstList)
						{
							// Per-record try: a record missing any child element throws, is
							// skipped without being logged, and the remaining records are still
							// read.
							try
							{
								CMigrationSummary oCMigrationSummary = new CMigrationSummary()
								{
									SelectedPstPath = oXelementMigratedPst.Element("SelectedPstPath").Value,
									DestinationUser = oXelementMigratedPst.Element("DestinationUser").Value,
									DestinationUserType = oXelementMigratedPst.Element("DestinationUserType").Value,
									DestinationType = oXelementMigratedPst.Element("DestinationType").Value,
									SelectedFolderCount = oXelementMigratedPst.Element("SelectedFolderCount").Value,
									MigrationPstDetailPath = oXelementMigratedPst.Element("MigrationPstDetailPath").Value,
									StartDateTime = oXelementMigratedPst.Element("StartDateTime").Value,
									EndDateTime = oXelementMigratedPst.Element("EndDateTime").Value,
									Status = oXelementMigratedPst.Element("Status").Value,
									Remark = oXelementMigratedPst.Element("Remark").Value
								};
								migrationSummaryobj.Add(oCMigrationSummary);
							}
							catch (Exception ex)
							{
								string totalMessage = ex.Message;
								while (ex.InnerException != null)
								{
									ex = ex.InnerException;
									totalMessage += ex.Message;
								}
							}
						}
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
				if (hasHandle)
				{
					m_MutexForMigrationSummaryFile.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// Edits the first record whose SelectedPstPath equals PstPath ignoring case, and sets only
		/// the fields passed as non-empty. For example, with PstPath "C:\A.pst", PstStatus "Done"
		/// and empty Remark and EndTime, only that record's Status becomes "Done". An empty PstPath
		/// exits the loop at the first record, so only JobStatus can change.
		/// </summary>
		public void UpdateMigrationSummary(string strProjectGuid, string strJobGuid, int sessionId, string PstPath, string Remark
										, string Status, string PstStatus, string EndTime)
		{
			bool hasHandle = false;
			try
			{
				if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
				{
					m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
				}
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);
				string strPathMigratedSummary = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());

				if (File.Exists(strPathMigratedSummary))
				{
					// ReadWrite lets the same handle load the document and then overwrite it while
					// the lock is held.
					using (FileStream oFileStream = new FileStream(strPathMigratedSummary, FileMode.Open, FileAccess.ReadWrite))
					{
						XDocument oXmlDocJobSummary = XDocument.Load(oFileStream);
						List<XElement> oXElementMigratedPstList = oXmlDocJobSummary.Root.Element("MigratedPstList").Elements().ToList();
						foreach (XElement oXelementMigratedPst in oXElementMigratedPstList)
						{
							// This object only holds the path for the comparison; it is never
							// stored.
							CMigrationSummary oCMigrationSummary = new CMigrationSummary();

							oCMigrationSummary.SelectedPstPath = oXelementMigratedPst.Element("SelectedPstPath").Value;
							if (string.IsNullOrEmpty(PstPath))
							{
								break;
							}
							else if (oCMigrationSummary.SelectedPstPath.ToLower() == PstPath.ToLower())
							{
								if (!string.IsNullOrEmpty(Remark))
								{
									oXelementMigratedPst.Element("Remark").Value = Remark;
								}
								if (!string.IsNullOrEmpty(PstStatus))
								{
									oXelementMigratedPst.Element("Status").Value = PstStatus;
								}
								if (!string.IsNullOrEmpty(EndTime))
								{

									oXelementMigratedPst.Element("EndDateTime").Value = EndTime;

								}
								break;
							}
						}
						// JobStatus is set even when no record matched PstPath.
						if (!string.IsNullOrEmpty(Status))
						{
							oXmlDocJobSummary.Root.Element("JobStatus").Value = Status;
						}
						// Rewinds and truncates before saving, so a document shorter than the old
						// one leaves no stale bytes at the end of the file.
						oFileStream.Seek(0, SeekOrigin.Begin);
						oFileStream.SetLength(0);
						oXmlDocJobSummary.Save(oFileStream);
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
				if (hasHandle)
				{
					m_MutexForMigrationSummaryFile.ReleaseMutex();
				}
			}
		}
		/// <summary>
		/// Returns the records of the latest session. That session is found from TotalMigration in
		/// the history file, and ReadMigrationSummary then reads its records. If the history file
		/// is missing, the wait fails or an error occurs, the result is an empty or partial list.
		/// </summary>
		public List<CMigrationSummary> ReadLastMigrationSummary(string strProjectGuid, string strJobGuid)
		{
			bool hasHandle = false;
			string sessionId = string.Empty;

			List<CMigrationSummary> listMigrationSummary = new List<CMigrationSummary>();
			try
			{
				// The history lock is held here while the history file is read, and
				// ReadMigrationSummary then takes the summary lock, keeping the history-then-summary
				// order.
				if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
				{
					m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);
				}
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
				if (hasHandle == true)
				{

					string sessionXmlPath = CPathHandle.GetJobHistoryPath(strProjectGuid, strJobGuid);
					if (File.Exists(sessionXmlPath))
					{

						using (FileStream oFileStream = new FileStream(sessionXmlPath, FileMode.Open, FileAccess.Read))
						{
							XDocument oXmlDocJobSummary = XDocument.Load(oFileStream);
							sessionId = oXmlDocJobSummary.Root.Element("TotalMigration").Value;
							// Convert.ToInt32 throws FormatException for non-numeric text such as
							// "", and that error is logged through the handler below.
							ReadMigrationSummary(listMigrationSummary, strProjectGuid, strJobGuid, Convert.ToInt32(sessionId));

						}
					}

				}
			}
			catch (Exception ex)
			{
				string totalMessage = ex.Message;
				// The outer exception is kept, so its stack trace is logged rather than that of
				// the innermost one.
				Exception originalException = ex;
				while (ex.InnerException != null)
				{
					ex = ex.InnerException;
					totalMessage += ex.Message;
				}
				totalMessage += "StackTrace" + originalException.StackTrace;
				// Passes the session id to the logger; it is still empty if the failure happened
				// before TotalMigration was read.
				CLogger.GetInstance().WriteErrorLog(totalMessage, strProjectGuid, strJobGuid, sessionId);
			}
			finally
			{
				if (hasHandle)
				{
					m_MutexForJobHistoryFile.ReleaseMutex();
				}
			}

			return listMigrationSummary;
		}

		/// <summary>
		/// Does the same lookup as ReadLastMigrationSummary but reads the records inline while
		/// holding both locks. The session id goes to GetMigratedSummaryPath as the raw string,
		/// without an int round trip, so text like "03" reaches it unchanged.
		/// </summary>
		public List<CMigrationSummary> ReadRunningMigrationSummary(string strProjectGuid, string strJobGuid)
		{
			string sessionId = string.Empty;
			bool hasHandle = false;
			bool hasHandleOfSummary = false;

			List<CMigrationSummary> listMigrationSummary = new List<CMigrationSummary>();
			try
			{
				if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
				{
					m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);
				}
				if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
				{
					m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
				}

				string sessionXmlPath = CPathHandle.GetJobHistoryPath(strProjectGuid, strJobGuid);
				// The summary lock is taken only after the history lock succeeds and the history
				// file exists, which keeps the history-then-summary order.
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
				if (hasHandle && File.Exists(sessionXmlPath))
				{
					sessionId = XDocument.Load(sessionXmlPath).Root.Element("TotalMigration").Value;
					string xmlPath = "";
					xmlPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId);

					hasHandleOfSummary = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);
					if (hasHandleOfSummary && File.Exists(xmlPath))
					{
						using (FileStream oFileStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read))
						{
							XDocument oXmlDocJobSummary = XDocument.Load(oFileStream);
							List<XElement> oXElementMigratedPstList = oXmlDocJobSummary.Root.Element("MigratedPstList").Elements().ToList();
							// There is no per-record try here, so one malformed record stops the
							// loop; records added before it stay in the returned list.
							foreach (XElement oXelementMigratedPst in oXElementMigratedPstList)
							{
								CMigrationSummary oCMigrationSummary = new CMigrationSummary()
								{
									SelectedPstPath = oXelementMigratedPst.Element("SelectedPstPath").Value,
									DestinationUser = oXelementMigratedPst.Element("DestinationUser").Value,
									DestinationUserType = oXelementMigratedPst.Element("DestinationUserType").Value,
									DestinationType = oXelementMigratedPst.Element("DestinationType").Value,
									SelectedFolderCount = oXelementMigratedPst.Element("SelectedFolderCount").Value,
									MigrationPstDetailPath = oXelementMigratedPst.Element("MigrationPstDetailPath").Value,
									StartDateTime = oXelementMigratedPst.Element("StartDateTime").Value,
									EndDateTime = oXelementMigratedPst.Element("EndDateTime").Value,
									Status = oXelementMigratedPst.Element("Status").Value,
									Remark = oXelementMigratedPst.Element("Remark").Value
								};
								listMigrationSummary.Add(oCMigrationSummary);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				string totalMessage = ex.Message;
				Exception originalException = ex;
				while (ex.InnerException != null)
				{
					ex = ex.InnerException;
					totalMessage += ex.Message;
				}
				totalMessage += "StackTrace" + originalException.StackTrace;
				CLogger.GetInstance().WriteErrorLog(totalMessage, strProjectGuid, strJobGuid, sessionId);
			}
			finally
			{
				// Each release depends on its own flag, so a lock that was never acquired is never
				// released.
				if (hasHandle)
				{
					m_MutexForJobHistoryFile.ReleaseMutex();
				}
				if (hasHandleOfSummary)
				{
					m_MutexForMigrationSummaryFile.ReleaseMutex();
				}
			}
			return listMigrationSummary;
		}

		/// <summary>
		/// Sets every record still marked "Running", in any case, to Status, and sets the job
		/// status when Status is not empty. The latest session is found through the history file.
		/// </summary>
		public void updateLastMigrationSummary(string strProjectGuid, string strJobGuid, string Status)
		{
			bool hasHandle = false;
			bool hasHandleOfSummary = false;
			try
			{
				// Stays empty if the history file is missing, and then the summary lock is never
				// taken.
				string sessionId = string.Empty;
				if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
				{
					m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);
				}
				if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
				{
					m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
				}
				else
				{
					m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
				}
				hasHandle = CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
				if (hasHandle == true)
				{

					string xmlPath = CPathHandle.GetJobHistoryPath(strProjectGuid, strJobGuid);
					if (File.Exists(xmlPath))
					{
						// This stream closes before the summary file is opened, but the history
						// lock is still held until finally.
						using (FileStream oFileStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read))
						{
							XDocument oXmlDocJobSummary = XDocument.Load(oFileStream);
							sessionId = oXmlDocJobSummary.Root.Element("TotalMigration").Value;
						}
						xmlPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());

						hasHandleOfSummary = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);
						if (hasHandleOfSummary && File.Exists(xmlPath))
						{
							using (FileStream oFileStream = new FileStream(xmlPath, FileMode.Open, FileAccess.ReadWrite))
							{
								XDocument oXmlDocJobSummary = XDocument.Load(oFileStream);
								List<XElement> oXElementMigratedPstList = oXmlDocJobSummary.Root.Element("MigratedPstList").Elements().ToList();
								foreach (XElement oXelementMigratedPst in oXElementMigratedPstList)
								{
									// With an empty Status, running records become empty strings
									// while JobStatus is left unchanged.
									if (oXelementMigratedPst.Element("Status").Value.ToLower() == "running")
									{
										oXelementMigratedPst.Element("Status").Value = Status;
									}
								}
								if (!string.IsNullOrEmpty(Status))
								{
									oXmlDocJobSummary.Root.Element("JobStatus").Value = Status;
								}
								// Truncates before saving, for the same reason as in
								// UpdateMigrationSummary.
								oFileStream.Seek(0, SeekOrigin.Begin);
								oFileStream.SetLength(0);
								oXmlDocJobSummary.Save(oFileStream);
							}
						}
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
				// Releases in the reverse order of acquisition: the summary lock first, then the
				// history lock.
				if (hasHandleOfSummary)
				{
					m_MutexForMigrationSummaryFile.ReleaseMutex();
				}
				if (hasHandle)
				{
					m_MutexForJobHistoryFile.ReleaseMutex();
				}
			}
		}
	}
}
