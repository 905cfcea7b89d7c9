/*
 * Shows a list of destination objects in a grid as user name and email id, lets the user filter it
 * through a search box with gray placeholder text, and returns the object in the selected row.
 * showObjects stores the full list and fills the grid. tbsearchbox_TextChanged filters that stored
 * list without regard to case and rebuilds the rows. GetSelectedUser reads the object back from
 * the selected row's Tag, which ties each row to its IDestinationObject. The placeholder is
 * recognised by its gray ForeColor in Click and Enter, and by its exact text in TextChanged.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MsgToOffice365
{
    public class CUserControlShowDestinationUser : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Most recent search text and its length, both written on each real text change.
        /// </summary>
        private string strLastSearch = "";
        int iLastSearchLength;
        /// <summary>
        /// Full list from showObjects. The filter always searches this list, not the grid rows, so
        /// deleting characters widens the results again. It is null until showObjects runs, and a
        /// text change before then throws and is logged.
        /// </summary>
        List<IDestinationObject> m_destinationObjectList;
        string m_strMessageTitle;
        private Label label5;
        private TextBox tbsearchbox;
        private DataGridView showUserMailboxdg;
        private DataGridViewTextBoxColumn UserName;
        private DataGridViewTextBoxColumn UserPrincipleName;

        public CUserControlShowDestinationUser(string strMessageTitle)
        {
            InitializeComponent();
            m_strMessageTitle = strMessageTitle;
        }

        /// <summary>
        /// Click and Enter both clear the placeholder because focus can also arrive by keyboard.
        /// Gray color is the marker, so black text the user typed is not wiped.
        /// </summary>
        private void tbsearchbox_Click(object sender, EventArgs e)
        {
            if (tbsearchbox.ForeColor == Color.Gray)
            {
                // Setting Text to "" raises TextChanged, and an empty filter matches every object
                // because any string contains "", so the full list is shown.
                tbsearchbox.Text = "";
                tbsearchbox.ForeColor = Color.Black;
            }
        }

        private void tbsearchbox_Enter(object sender, EventArgs e)
        {
            if (tbsearchbox.ForeColor == Color.Gray)
            {
                tbsearchbox.Text = "";
                tbsearchbox.ForeColor = Color.Black;
            }
        }

        private void tbsearchbox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                showUserMailboxdg.SuspendLayout();
                // Skipping the placeholder text stops it from being used as a filter when
                // tbsearchbox_Leave puts it back; the grid keeps its current rows.
                if (tbsearchbox.Text != "Search by Username or User Principal Name")
                {
                    iLastSearchLength = tbsearchbox.Text.Length;
                    strLastSearch = tbsearchbox.Text;
                    // Both sides are lowercased, so a search of "ADM" becomes "adm" and matches an
                    // object whose user name is "Administrator" or whose email id contains "adm".
                    List<IDestinationObject> ObjectList = m_destinationObjectList.Where(x => x.GetUserName().ToLower().Contains(strLastSearch.ToLower()) || x.GetUserEmailId().ToLower().Contains(strLastSearch.ToLower())).ToList();
                    // Either branch clears the grid first; when nothing matches, the grid is left
                    // with no rows.
                    if (ObjectList.Count > 0)
                    {
                        showUserMailboxdg.Rows.Clear();
                        int contRow = 0;
                        foreach (IDestinationObject cntObject in ObjectList)
                        {
                            contRow = showUserMailboxdg.Rows.Add(cntObject.GetUserName(), cntObject.GetUserEmailId());
                            // The Tag carries the object itself, so selection does not depend on
                            // row positions, which change with every filter.
                            showUserMailboxdg.Rows[contRow].Tag = cntObject;
                        }
                    }
                    else
                    {
                        showUserMailboxdg.Rows.Clear();
                    }
                }
                showUserMailboxdg.ResumeLayout();
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlShowDestinationUser.cs", "tbsearchbox_TextChanged", 80);
            }
        }

        /// <summary>
        /// Replaces the stored list and shows all of it, whatever the search box currently holds. A
        /// null list leaves the grid cleared and logs the exception from the loop.
        /// </summary>
        public void showObjects(List<IDestinationObject> destinationObjectList)
        {
            try
            {
                m_destinationObjectList = destinationObjectList;
                showUserMailboxdg.Rows.Clear();
                foreach (IDestinationObject cntObject in m_destinationObjectList)
                {
                    int contRow = showUserMailboxdg.Rows.Add(cntObject.GetUserName(), cntObject.GetUserEmailId());
                    showUserMailboxdg.Rows[contRow].Tag = cntObject;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlShowDestinationUser.cs", "showObjects", 99);
            }
        }

        /// <summary>
        /// MultiSelect is false and selection is by full row, so at most one row is selected and
        /// the first entry is that row. With no selection a message box is shown, false is returned
        /// and destinationObject keeps its earlier value.
        /// </summary>
        public bool GetSelectedUser(ref IDestinationObject destinationObject)
        {
            try
            {
                DataGridViewSelectedRowCollection selItem = showUserMailboxdg.SelectedRows;
                if (selItem.Count > 0)
                {
                    destinationObject = (IDestinationObject)selItem[0].Tag;
                    return true;
                }
                else
                {
                    MessageBox.Show("Please select one Mailbox user",m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlShowDestinationUser.cs", "GetSelectedUser", 122);
            }
            return true;
        }

        /// <summary>
        /// Clearing the selection makes a later GetSelectedUser return false until the user picks a
        /// row again.
        /// </summary>
        internal void ClearSelectection()
        {
            showUserMailboxdg.ClearSelection();
        }

        /// <summary>
        /// The placeholder comes back only when the box is empty. The gray color marks it for Click
        /// and Enter, and the TextChanged raised by setting Text ignores it.
        /// </summary>
        private void tbsearchbox_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbsearchbox.Text))
            {
                tbsearchbox.ForeColor = Color.Gray;
                tbsearchbox.Text = "Search by Username or User Principal Name";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fill weights of 80 and 120 split the grid width 2:3 between the user name and user
        /// principal name columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.label5 = new System.Windows.Forms.Label();
            this.tbsearchbox = new System.Windows.Forms.TextBox();
            this.showUserMailboxdg = new System.Windows.Forms.DataGridView();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserPrincipleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.showUserMailboxdg)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label5.Location = new System.Drawing.Point(14, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(198, 16);
            this.label5.TabIndex = 9;
            this.label5.Text = "Select Destination Mailbox User";
            // 
            // tbsearchbox
            // 
            this.tbsearchbox.ForeColor = System.Drawing.Color.Gray;
            this.tbsearchbox.Location = new System.Drawing.Point(19, 46);
            this.tbsearchbox.Name = "tbsearchbox";
            this.tbsearchbox.Size = new System.Drawing.Size(536, 20);
            this.tbsearchbox.TabIndex = 4;
            this.tbsearchbox.Text = "Search by Username or User Principal Name";
            this.tbsearchbox.Click += new System.EventHandler(this.tbsearchbox_Click);
            this.tbsearchbox.TextChanged += new System.EventHandler(this.tbsearchbox_TextChanged);
            this.tbsearchbox.Enter += new System.EventHandler(this.tbsearchbox_Enter);
            this.tbsearchbox.Leave += new System.EventHandler(this.tbsearchbox_Leave);
            // 
            // showUserMailboxdg
            // 
            this.showUserMailboxdg.AllowUserToAddRows = false;
            this.showUserMailboxdg.AllowUserToDeleteRows = false;
            this.showUserMailboxdg.AllowUserToResizeRows = false;
            this.showUserMailboxdg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showUserMailboxdg.BackgroundColor = System.Drawing.Color.White;
            this.showUserMailboxdg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showUserMailboxdg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserName,
            this.UserPrincipleName});
            this.showUserMailboxdg.GridColor = System.Drawing.Color.Black;
            this.showUserMailboxdg.Location = new System.Drawing.Point(18, 72);
            this.showUserMailboxdg.MultiSelect = false;
            this.showUserMailboxdg.Name = "showUserMailboxdg";
            this.showUserMailboxdg.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.showUserMailboxdg.RowHeadersVisible = false;
            this.showUserMailboxdg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.showUserMailboxdg.Size = new System.Drawing.Size(961, 407);
            this.showUserMailboxdg.TabIndex = 5;
            // 
            // UserName
            // 
            this.UserName.FillWeight = 80F;
            this.UserName.HeaderText = "User Name";
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            // 
            // UserPrincipleName
            // 
            this.UserPrincipleName.FillWeight = 120F;
            this.UserPrincipleName.HeaderText = "User Principal Name";
            this.UserPrincipleName.Name = "UserPrincipleName";
            this.UserPrincipleName.ReadOnly = true;
            // 
            // CUserControlShowDestinationUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.label5);
            this.Controls.Add(this.showUserMailboxdg);
            this.Controls.Add(this.tbsearchbox);
            this.Name = "CUserControlShowDestinationUser";
            this.Size = new System.Drawing.Size(993, 488);
            ((System.ComponentModel.ISupportInitialize)(this.showUserMailboxdg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
