/*
 * Lets the user choose between running a job at once and running it on a schedule, and gives that
 * choice to callers as a Task Scheduler Trigger plus a text summary. The constructor creates one
 * JobSchedule, takes its first trigger and summary, and checks Execute Immediate by default. The
 * Change Schedule button reopens the JobSchedule dialog and refreshes the trigger and label only
 * on OK. GetTrigger and GetSummary return null and "NA" while immediate execution is selected. The
 * two radio handlers turn the schedule controls on or off.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using SchedulerGUI;

namespace MsgToOffice365
{
    public class CUserControlScheduling : UserControl
    {
        public CUserControlScheduling()
        {
            InitializeComponent();
            // Checking this after InitializeComponent has wired the handlers raises
            // radioButtonExecuteImmediate_CheckedChanged, which disables the schedule button and
            // group box before the control is first shown.
            radioButtonExecuteImmediate.Checked = true;
            m_jobSchedule = new JobSchedule(null);
            // Taking the default trigger now means GetTrigger has a value even if the user picks
            // Schedule and never opens the dialog.
            m_trigger = m_jobSchedule.GetTrigger();
            labelScheduleDescription.Text = m_jobSchedule.GetSummary();
        }

        /// <summary>
        /// The same JobSchedule instance serves every dialog opening and every summary request for
        /// the control's lifetime.
        /// </summary>
        JobSchedule m_jobSchedule;
        /// <summary>
        /// Last trigger read from m_jobSchedule; it changes only here at construction and after the
        /// dialog closes with OK.
        /// </summary>
        Trigger m_trigger;
        private GroupBox groupBoxStartAt;
        private Label labelScheduleDescription;
        private Button btnSchedule;
        private RadioButton radioButtonSchedule;
        private RadioButton radioButtonExecuteImmediate;
        private Label label1;
        private IContainer components = null;

        private void btnSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = m_jobSchedule.ShowDialog();
                // Cancel or any other result keeps the earlier trigger and summary text.
                if (result == DialogResult.OK)
                {
                    m_trigger = m_jobSchedule.GetTrigger();
                    labelScheduleDescription.Text = m_jobSchedule.GetSummary();
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlScheduling.cs", "btnSchedule_Click", 43);
            }
        }

        /// <summary>
        /// A null result means execute immediately, so callers must check for it; null is also
        /// returned after a logged exception.
        /// </summary>
        public Trigger GetTrigger()
        {
            try
            {
                if (!radioButtonExecuteImmediate.Checked)
                {
                    return m_trigger;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlScheduling.cs", "GetTrigger", 60);
            }
            return null;
        }

        /// <summary>
        /// Reads the summary straight from m_jobSchedule rather than from the label. "NA" marks
        /// immediate execution, and the empty string is returned only after a logged exception.
        /// </summary>
        public string GetSummary()
        {
            try
            {
                if (radioButtonExecuteImmediate.Checked)
                {
                    return "NA";
                }
                else
                {
                    return m_jobSchedule.GetSummary();
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlScheduling.cs", "GetSummary", 80);
            }
            return "";
        }

        /// <summary>
        /// Each handler acts only when its own button becomes checked. The two radio buttons share
        /// a parent and uncheck each other automatically, so the one turning on sets the enabled
        /// state and the other's event does nothing.
        /// </summary>
        private void radioButtonExecuteImmediate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioButtonExecuteImmediate.Checked == true)
                {
                    groupBoxStartAt.Enabled = false;
                    btnSchedule.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlScheduling.cs", "radioButtonExecuteImmediate_CheckedChanged", 98);
            }
        }

        private void radioButtonSchedule_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioButtonSchedule.Checked == true)
                {
                    groupBoxStartAt.Enabled = true;
                    btnSchedule.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlScheduling.cs", "radioButtonSchedule_CheckedChanged", 115);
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
        /// The group box holding the summary label is the part enabled and disabled along with the
        /// Change Schedule button.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxStartAt = new System.Windows.Forms.GroupBox();
            this.labelScheduleDescription = new System.Windows.Forms.Label();
            this.btnSchedule = new System.Windows.Forms.Button();
            this.radioButtonSchedule = new System.Windows.Forms.RadioButton();
            this.radioButtonExecuteImmediate = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxStartAt.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxStartAt
            // 
            this.groupBoxStartAt.Controls.Add(this.labelScheduleDescription);
            this.groupBoxStartAt.Location = new System.Drawing.Point(19, 128);
            this.groupBoxStartAt.Name = "groupBoxStartAt";
            this.groupBoxStartAt.Size = new System.Drawing.Size(961, 344);
            this.groupBoxStartAt.TabIndex = 9;
            this.groupBoxStartAt.TabStop = false;
            // 
            // labelScheduleDescription
            // 
            this.labelScheduleDescription.AutoSize = true;
            this.labelScheduleDescription.Location = new System.Drawing.Point(10, 16);
            this.labelScheduleDescription.Name = "labelScheduleDescription";
            this.labelScheduleDescription.Size = new System.Drawing.Size(60, 13);
            this.labelScheduleDescription.TabIndex = 0;
            this.labelScheduleDescription.Text = "Description";
            // 
            // btnSchedule
            // 
            this.btnSchedule.BackColor = System.Drawing.Color.White;
            this.btnSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSchedule.Location = new System.Drawing.Point(106, 79);
            this.btnSchedule.Name = "btnSchedule";
            this.btnSchedule.Size = new System.Drawing.Size(123, 23);
            this.btnSchedule.TabIndex = 6;
            this.btnSchedule.Text = "Change Schedule";
            this.btnSchedule.UseVisualStyleBackColor = false;
            this.btnSchedule.Click += new System.EventHandler(this.btnSchedule_Click);
            // 
            // radioButtonSchedule
            // 
            this.radioButtonSchedule.AutoSize = true;
            this.radioButtonSchedule.Location = new System.Drawing.Point(19, 82);
            this.radioButtonSchedule.Name = "radioButtonSchedule";
            this.radioButtonSchedule.Size = new System.Drawing.Size(70, 17);
            this.radioButtonSchedule.TabIndex = 5;
            this.radioButtonSchedule.Text = "Schedule";
            this.radioButtonSchedule.UseVisualStyleBackColor = true;
            this.radioButtonSchedule.CheckedChanged += new System.EventHandler(this.radioButtonSchedule_CheckedChanged);
            // 
            // radioButtonExecuteImmediate
            // 
            this.radioButtonExecuteImmediate.AutoSize = true;
            this.radioButtonExecuteImmediate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonExecuteImmediate.Location = new System.Drawing.Point(19, 45);
            this.radioButtonExecuteImmediate.Name = "radioButtonExecuteImmediate";
            this.radioButtonExecuteImmediate.Size = new System.Drawing.Size(131, 19);
            this.radioButtonExecuteImmediate.TabIndex = 4;
            this.radioButtonExecuteImmediate.Text = "Execute Immediate";
            this.radioButtonExecuteImmediate.UseVisualStyleBackColor = true;
            this.radioButtonExecuteImmediate.CheckedChanged += new System.EventHandler(this.radioButtonExecuteImmediate_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select Schedule";
            // 
            // CUserControlScheduling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.groupBoxStartAt);
            this.Controls.Add(this.btnSchedule);
            this.Controls.Add(this.radioButtonSchedule);
            this.Controls.Add(this.radioButtonExecuteImmediate);
            this.Controls.Add(this.label1);
            this.Name = "CUserControlScheduling";
            this.Size = new System.Drawing.Size(993, 488);
            this.groupBoxStartAt.ResumeLayout(false);
            this.groupBoxStartAt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
