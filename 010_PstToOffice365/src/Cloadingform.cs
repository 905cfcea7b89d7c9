/*
 * A borderless wait dialog that runs one of three background jobs, chosen by a type string:
 * fetching mailbox users, fetching groups, or enumerating PST/OST files and trimming their folder
 * paths. Its Load handler starts a worker thread that runs GetData. GetData updates the status
 * label through Invoke and then calls the chosen job, and each job closes the form on the UI
 * thread in its finally block. Results and error text stay in fields and are handed out by ref
 * through ReturnError, ReturnUserMailbox and ReturnGroupMailbox. The enumeration job edits the
 * caller's mapping list in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GraphHandler;
using GraphTokenGenrator;
using System.Threading;
using PstToOffice365Implementation;
namespace PstToOffice365
{
    /// <summary>
    /// Discription : The Cloadingform class for displaying loading animation.
    /// </summary>
    public partial class Cloadingform : Form
    {
        /// <summary>
        /// This is the caller's own list, not a copy, so the folder renames and removals made by
        /// EnumeratePstFiles show up in the caller's list.
        /// </summary>
        private List<CMapping> m_MappedList;
        /// <summary>
        /// GetData starts a job only when this holds exactly "UserMailbox", "GroupMailbox" or
        /// "EnumeratePst", compared case-sensitively.
        /// </summary>
        private string m_Type = "";
        /// <summary>
        /// Stays empty on success. The fetch jobs set it from the service's error output or from a
        /// caught exception's message.
        /// </summary>
        private string m_ErrorMessage = "";
        private CCredtionalInfo m_CredtionalInfo = null;
        /// <summary>
        /// Starts as an empty list, so ReturnUserMailbox gives an empty list when no user fetch
        /// ran. A fetch replaces it with whatever GetMailBoxUSer returns.
        /// </summary>
        private List<CUserProperty> MailboxUserlist = new List<CUserProperty>();
        private List<CGroupProperty> MailboxGrouprlist = new List<CGroupProperty>();
        private string m_strMessageTitle = string.Empty;

        /// <summary>
        /// Discription  : Common constructor for initializing class variable.
        /// </summary>
        /// <param name="strType">for type of operation.</param>
        /// <param name="CredtionalInfo">for credential info.</param>
        /// <param name="MappedList">for mapping info.</param>
        /// <param name="m_projectAttribute">for interface breding.</param>
        public Cloadingform(string strType,CCredtionalInfo CredtionalInfo, List<CMapping> MappedList,ProjectAttributes.CProjectAttribute m_projectAttribute)
        {
            InitializeComponent();
            m_Type = strType;
            m_CredtionalInfo = CredtionalInfo;
            m_MappedList = MappedList;
            // The heading uses the title from the passed-in attribute object. The parameter is
            // then replaced by the GetObject instance, which supplies the window title and icon
            // index.
            m_strMessageTitle = m_projectAttribute.GetMessageTitle();
            toolHeadinglabel.Text = m_strMessageTitle;
            m_projectAttribute = ProjectAttributes.CProjectAttribute.GetObject();
            Text = m_projectAttribute.GetWizardTitle();
            // Scales the image list entry at GetIconIndex to 48x48 and turns it into an icon
            // handle so the form's Icon can be built from it.
            Bitmap icon = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr intPtr = icon.GetHicon();
            this.Icon = System.Drawing.Icon.FromHandle(intPtr);
        }
        /// <summary>
        /// Discription : Handeler function for form load event.
        /// </summary>
        /// <param name="sender">contain object.</param>
        /// <param name="e">contain event object.</param>
        private void Cloadingform_Load(object sender, EventArgs e)
        {
            // The slow work runs off the UI thread so the dialog keeps painting. The worker
            // touches controls only through Invoke, and the form's handle already exists by Load.
            Thread tr = new Thread(GetData);
            tr.Start();
        }
        /// <summary>
        /// Discription : For Populating user mailbox list and group list and populating progress.
        /// </summary>
      
        public void GetData()
        {
            // An exception that escapes the status update or a job is logged with its message,
            // stack trace and time.
            try
            {
                if (m_Type == "UserMailbox")
                {
                    // Invoke waits until the UI thread has set the label, so the message shows
                    // before the long fetch begins.
                    Invoke((MethodInvoker)delegate {
                        statuslabel.Location = new System.Drawing.Point(129, 73);
                        statuslabel.Text = "Please wait while retrieving mailbox user";
                    });
                   
                    GetUserMailBox();
                }
                else if (m_Type == "GroupMailbox")
                {
                    Invoke((MethodInvoker)delegate {
                        statuslabel.Text = "Please wait while retrieving Group";
                    });
                   
                    GetGroupMailBox();
                }
                else if (m_Type == "EnumeratePst")
                {
                    Invoke((MethodInvoker)delegate {
                        // Moves the label 50 pixels left of the user-fetch position (129 to 79)
                        // for this longer message.
                        statuslabel.Location = new System.Drawing.Point(79, 73);
                        statuslabel.Text = "Please wait while Enumerating Selected PST/OST files";
                    });
                    EnumeratePstFiles();
                }  
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        /// <summary>
        /// Discription : Start the pst enumerating operation.
        /// </summary>
        private void EnumeratePstFiles()
        {
            try
            {
                CEnumeratingPst enumeratingPst = new CEnumeratingPst();
                // Runs the enumeration over the mapping list. The loop below then passes every
                // source folder name through CleanPath.
                enumeratingPst.EnumeratePst(m_MappedList);

                    foreach (var list in m_MappedList)
                        {
                            try
                            {
                                // Count is read again on each pass. After a removal the later
                                // folders shift down one place, so i-- makes the next pass look at
                                // the same index again. For example, with folders [A, "", C], the
                                // empty one at 1 is removed, i drops to 0, then rises to 1, which
                                // now holds C.
                                for (int i = 0; i < list.SourceDetail.Folders.Count; i++)
                                {
                                    try
                                    {
                                        string path = string.Empty;
                                        path = CleanPath(list.SourceDetail.Folders[i].FolderName);

                                        // An empty result means the name ended at the marker, as
                                        // in "Top\IPM_SUBTREE\" giving "". A null name also lands
                                        // here, because CleanPath returns it unchanged. Either way
                                        // the folder is dropped.
                                        if (string.IsNullOrEmpty(path))
                                        {
                                            list.SourceDetail.Folders.Remove(list.SourceDetail.Folders[i]);
                                            i--;
                                        }
                                        else
                                        {
                                            list.SourceDetail.Folders[i].FolderName = path;
                                        }  
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure on one folder is swallowed and the loop goes
                                        // on with the next index.
                                        string strM = ex.Message;
                                    }
                                }
                            }
                            catch (Exception per)
                            {
                                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", per.Message, per.StackTrace, System.DateTime.Now));
                            }
                        }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
            finally
            {
                // Closing in finally shuts the dialog whether the enumeration finished or threw.
                // It is marshalled through Invoke because this runs on the worker thread.
                this.Invoke((MethodInvoker)delegate
                {
                    // Release the window.
                    Close();
                });
            }
        }
        /// <summary>
        /// Returns the text after the first "IPM_SUBTREE\". Otherwise it returns the text after the
        /// first "IPM_SUBTREE", and if neither is found it returns the input unchanged. The match
        /// is case-sensitive. For example, "Top\IPM_SUBTREE\Inbox\Sub" gives "Inbox\Sub". A null
        /// input throws inside the try and comes back as null.
        /// </summary>
        public string CleanPath(string strFolderPath)
        {
            try
            {
                if (strFolderPath.Contains(@"IPM_SUBTREE\"))
                {
                    int indexOfSearchString = strFolderPath.IndexOf(@"IPM_SUBTREE\");
                    return strFolderPath.Substring(indexOfSearchString + @"IPM_SUBTREE\".Length);
                }
                if (strFolderPath.Contains(@"IPM_SUBTREE"))
                {
                    int indexOfSearchString = strFolderPath.IndexOf(@"IPM_SUBTREE");
                    return strFolderPath.Substring(indexOfSearchString + @"IPM_SUBTREE".Length);
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
            return strFolderPath;
        }
        /// <summary>
        /// Discription : Start the user mailbox populating operation.
        /// </summary>
        private void GetUserMailBox()
        {
            try
            {
                string strErrorMsg = "";
                CUser user = new CUser();
                // Failure can come back through strErrorMsg rather than as an exception. The
                // returned list is stored even when an error message is set.
                MailboxUserlist = user.GetMailBoxUSer(m_CredtionalInfo.AccessToken, ref strErrorMsg);
                if (!string.IsNullOrEmpty(strErrorMsg))
                {
                    m_ErrorMessage = strErrorMsg;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
                m_ErrorMessage = ex.Message;
            }
            finally
            {
                // The window closes on success and on failure alike, so the error text must be
                // checked through ReturnError.
                this.Invoke((MethodInvoker)delegate
                {
                    // Release the window.
                    Close();
                });
            }
        }
        /// <summary>
        /// Discription : Start the group populating operation.
        /// </summary>
        private void GetGroupMailBox()
        {
            try
            {
                string strErrorMsg = "";
                CGroup group = new CGroup();
                // Like the user fetch: the returned group list is stored, and any error text from
                // the call is kept for ReturnError.
                MailboxGrouprlist = group.GetGroupMailbox(m_CredtionalInfo.AccessToken, ref strErrorMsg);
                if (!string.IsNullOrEmpty(strErrorMsg))
                {
                    m_ErrorMessage = strErrorMsg;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
                m_ErrorMessage = ex.Message;
            }
            finally
            {
                // Closing here, on the UI thread, ends the wait whether the group fetch worked or
                // threw.
                this.Invoke((MethodInvoker)delegate
                {
                    // Release the window.
                    Close();
                });
            }
           
        }
        /// <summary>
        /// Discription : Return error message if any.
        /// </summary>
        /// <param name="strErrorMessage">contain error message.</param>
        public void ReturnError(ref string strErrorMessage)
        {
            try
            {
                // The ref parameter overwrites the caller's variable. It receives an empty string
                // unless a fetch job recorded an error.
                strErrorMessage = m_ErrorMessage;
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        /// <summary>
        /// Discription : Return user mailbox list.
        /// </summary>
        /// <param name="LMailboxUserlist">return user list.</param>
        public void ReturnUserMailbox(ref List<CUserProperty> LMailboxUserlist)
        {
            try
            {
                // Hands out the same list instance the form holds, so changes the caller makes
                // reach this field too.
                LMailboxUserlist = MailboxUserlist;
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        /// <summary>
        /// Discription : Return group list.
        /// </summary>
        /// <param name="LMailboxGrouprlist">contain group list.</param>
        public void ReturnGroupMailbox(ref List<CGroupProperty> LMailboxGrouprlist)
        {
            try
            {
                // Hands out the stored group list instance itself: an empty list if no group fetch
                // ran, or else whatever GetGroupMailbox returned.
                LMailboxGrouprlist = MailboxGrouprlist;
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
    }
}
