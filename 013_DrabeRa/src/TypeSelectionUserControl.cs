using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CLoud_Interfaces;
using CCommonClass;

namespace DrabeRa
{
    /// <summary>
    /// Office 365 only: lists each source with its destination mailbox and the destination type
    /// chosen for it. The list is the wizard's shared mapping list, read when ShowMapping runs.
    /// </summary>
    public class TypeSelectionUserControl : UserControl
    {
        private List<IMapping> m_SourceDestinationMapping = null;
        private string m_MessageTitle = string.Empty;

        private IContainer components = null;
        private Label label1;
        private DataGridView showTypeMappingdg;
        private DataGridViewTextBoxColumn SourceMailbox;
        private DataGridViewTextBoxColumn DestinationMailbox;
        private DataGridViewComboBoxColumn DestinationType;

        public TypeSelectionUserControl(string MessageTitle, List<IMapping> SourceDestinationMapping)
        {
            InitializeComponent();
            m_MessageTitle = MessageTitle;
            m_SourceDestinationMapping = SourceDestinationMapping;
        }

        /// <summary>
        /// Redraws one row per mapping. A destination without a type gets "User", the only type
        /// the Office 365 destination enumerates.
        /// </summary>
        public void ShowMapping()
        {
            try
            {
                showTypeMappingdg.Rows.Clear();
                foreach (IMapping objMapping in m_SourceDestinationMapping)
                {
                    IDestinationObject destinationObject = objMapping.GetDestinationObject();
                    if (string.IsNullOrEmpty(destinationObject.GetDestinationType()))
                    {
                        destinationObject.SetDestinationType("User");
                    }
                    showTypeMappingdg.Rows.Add(objMapping.GetSourceObject().GetName(), destinationObject.GetUserEmailId(), destinationObject.GetDestinationType());
                }
            }
            catch (Exception ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void showTypeMappingdg_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Rows are in mapping order, so the row index picks the mapping.
                if (e.RowIndex >= 0 && e.ColumnIndex == 2)
                {
                    m_SourceDestinationMapping[e.RowIndex].GetDestinationObject().SetDestinationType(showTypeMappingdg.Rows[e.RowIndex].Cells[2].Value?.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void showTypeMappingdg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits the combo choice at once rather than when the cell loses focus.
            if (showTypeMappingdg.IsCurrentCellDirty)
            {
                showTypeMappingdg.CommitEdit(DataGridViewDataErrorContexts.Commit);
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.showTypeMappingdg = new System.Windows.Forms.DataGridView();
            this.SourceMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.showTypeMappingdg)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Destination Type";
            // 
            // SourceMailbox
            // 
            this.SourceMailbox.HeaderText = "Source Mailbox";
            this.SourceMailbox.Name = "SourceMailbox";
            this.SourceMailbox.ReadOnly = true;
            this.SourceMailbox.Width = 380;
            // 
            // DestinationMailbox
            // 
            this.DestinationMailbox.HeaderText = "Destination Mailbox";
            this.DestinationMailbox.Name = "DestinationMailbox";
            this.DestinationMailbox.ReadOnly = true;
            this.DestinationMailbox.Width = 380;
            // 
            // DestinationType
            // 
            this.DestinationType.HeaderText = "Type";
            this.DestinationType.Items.AddRange(new object[] { "User" });
            this.DestinationType.Name = "DestinationType";
            this.DestinationType.Width = 150;
            // 
            // showTypeMappingdg
            // 
            this.showTypeMappingdg.AllowUserToAddRows = false;
            this.showTypeMappingdg.AllowUserToDeleteRows = false;
            this.showTypeMappingdg.BackgroundColor = System.Drawing.Color.White;
            this.showTypeMappingdg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showTypeMappingdg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceMailbox,
            this.DestinationMailbox,
            this.DestinationType});
            this.showTypeMappingdg.Location = new System.Drawing.Point(17, 45);
            this.showTypeMappingdg.MultiSelect = false;
            this.showTypeMappingdg.Name = "showTypeMappingdg";
            this.showTypeMappingdg.RowHeadersVisible = false;
            this.showTypeMappingdg.Size = new System.Drawing.Size(960, 425);
            this.showTypeMappingdg.TabIndex = 1;
            this.showTypeMappingdg.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.showTypeMappingdg_CellValueChanged);
            this.showTypeMappingdg.CurrentCellDirtyStateChanged += new System.EventHandler(this.showTypeMappingdg_CurrentCellDirtyStateChanged);
            // 
            // TypeSelectionUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.showTypeMappingdg);
            this.Name = "TypeSelectionUserControl";
            this.Size = new System.Drawing.Size(993, 488);
            ((System.ComponentModel.ISupportInitialize)(this.showTypeMappingdg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
