// Replacement for the maker's SchedulerGUI library, which is not part of this source: the schedule
// dialog that 015's CUserControlScheduling opens. The user picks one time, daily, weekly or monthly
// with a start date and time; GetTrigger gives the matching Task Scheduler trigger and GetSummary a
// readable line. OK keeps the new schedule; Cancel puts back the last one kept.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using CCommonClass;

namespace SchedulerGUI
{
    /// <summary>
    /// A modal form that keeps one Trigger in m_trigger and moves it between that field and its
    /// controls: LoadTrigger copies it into the pickers, interval boxes and day check boxes, and
    /// BuildTrigger reads them back into a new trigger whose start is the picked date plus the
    /// picked hour and minute, with seconds dropped. After construction, m_trigger changes only
    /// when OK passes its check that a weekly schedule has at least one day ticked; any other close
    /// reloads the controls from it. Check box i stands for DayOfWeek i and for bit 1 &lt;&lt; i,
    /// so Sunday is index 0 and flag 1. Exceptions in the handlers and in GetSummary are logged
    /// through CLogger, and GetSummary then gives an empty string.
    /// </summary>
    public class JobSchedule : Form
    {
        private Trigger m_trigger;

        /// <summary>
        /// Opens on the given trigger; null means one time, today at the current minute.
        /// </summary>
        public JobSchedule(Trigger trigger)
        {
            InitializeComponent();
            m_trigger = trigger;
            if (m_trigger == null)
            {
                DateTime now = DateTime.Now;
                m_trigger = new TimeTrigger { StartBoundary = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0) };
            }
            LoadTrigger(m_trigger);
        }

        /// <summary>The trigger last confirmed with OK (or the one the dialog was opened on).</summary>
        public Trigger GetTrigger()
        {
            return m_trigger;
        }

        /// <summary>E.g. "At 10:30 AM every Monday, Friday of every week, starting 02 January 2030".</summary>
        public string GetSummary()
        {
            try
            {
                string strAt = "At " + m_trigger.StartBoundary.ToString("hh:mm tt") + " ";
                string strStart = ", starting " + m_trigger.StartBoundary.ToString("dd MMMM yyyy");
                if (m_trigger is DailyTrigger daily)
                {
                    return strAt + (daily.DaysInterval == 1 ? "every day" : "every " + daily.DaysInterval + " days") + strStart;
                }
                else if (m_trigger is WeeklyTrigger weekly)
                {
                    List<string> lstDays = new List<string>();
                    foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                    {
                        if ((weekly.DaysOfWeek & (DaysOfTheWeek)(1 << (int)day)) != 0)
                        {
                            lstDays.Add(day.ToString());
                        }
                    }
                    return strAt + "every " + string.Join(", ", lstDays) + " of " + (weekly.WeeksInterval == 1 ? "every week" : "every " + weekly.WeeksInterval + " weeks") + strStart;
                }
                else if (m_trigger is MonthlyTrigger monthly)
                {
                    return strAt + "on day " + string.Join(", ", monthly.DaysOfMonth) + " of every month" + strStart;
                }
                return strAt + "on " + m_trigger.StartBoundary.ToString("dd MMMM yyyy");
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            return "";
        }

        private void LoadTrigger(Trigger trigger)
        {
            dtpStartDate.Value = trigger.StartBoundary.Date;
            dtpStartTime.Value = trigger.StartBoundary;
            for (int i = 0; i < 7; i++)
            {
                m_dayCheckBoxes[i].Checked = i == (int)trigger.StartBoundary.DayOfWeek;
            }
            if (trigger is DailyTrigger daily)
            {
                nudDaysInterval.Value = daily.DaysInterval;
                rbDaily.Checked = true;
            }
            else if (trigger is WeeklyTrigger weekly)
            {
                nudWeeksInterval.Value = weekly.WeeksInterval;
                for (int i = 0; i < 7; i++)
                {
                    m_dayCheckBoxes[i].Checked = (weekly.DaysOfWeek & (DaysOfTheWeek)(1 << i)) != 0;
                }
                rbWeekly.Checked = true;
            }
            else if (trigger is MonthlyTrigger monthly)
            {
                nudDayOfMonth.Value = monthly.DaysOfMonth[0];
                rbMonthly.Checked = true;
            }
            else
            {
                rbOnce.Checked = true;
            }
            ShowRecurrencePanel();
        }

        private Trigger BuildTrigger()
        {
            Trigger trigger;
            if (rbDaily.Checked)
            {
                trigger = new DailyTrigger((short)nudDaysInterval.Value);
            }
            else if (rbWeekly.Checked)
            {
                DaysOfTheWeek days = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (m_dayCheckBoxes[i].Checked)
                    {
                        days |= (DaysOfTheWeek)(1 << i);
                    }
                }
                trigger = new WeeklyTrigger(days, (short)nudWeeksInterval.Value);
            }
            else if (rbMonthly.Checked)
            {
                trigger = new MonthlyTrigger((int)nudDayOfMonth.Value);
            }
            else
            {
                trigger = new TimeTrigger();
            }
            trigger.StartBoundary = dtpStartDate.Value.Date + new TimeSpan(dtpStartTime.Value.Hour, dtpStartTime.Value.Minute, 0);
            return trigger;
        }

        private void ShowRecurrencePanel()
        {
            panelDaily.Visible = rbDaily.Checked;
            panelWeekly.Visible = rbWeekly.Checked;
            panelMonthly.Visible = rbMonthly.Checked;
        }

        private void rbRecurrence_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ShowRecurrencePanel();
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (rbWeekly.Checked && Array.TrueForAll(m_dayCheckBoxes, cb => !cb.Checked))
                {
                    MessageBox.Show("Please select at least one day of the week.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                m_trigger = BuildTrigger();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void JobSchedule_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancel or the close box: show the kept schedule again next time.
                if (DialogResult != DialogResult.OK)
                {
                    LoadTrigger(m_trigger);
                }
                // ShowDialog made the active form the owner; letting go of it here spares Mono's
                // finalizer a layout of the owner after the window system is gone.
                Owner = null;
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private RadioButton rbOnce;
        private RadioButton rbDaily;
        private RadioButton rbWeekly;
        private RadioButton rbMonthly;
        private DateTimePicker dtpStartDate;
        private DateTimePicker dtpStartTime;
        private Panel panelDaily;
        private NumericUpDown nudDaysInterval;
        private Panel panelWeekly;
        private NumericUpDown nudWeeksInterval;
        private CheckBox[] m_dayCheckBoxes;
        private Panel panelMonthly;
        private NumericUpDown nudDayOfMonth;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            GroupBox groupBoxRecurrence = new GroupBox { Text = "Run", Location = new Point(12, 12), Size = new Size(110, 130) };
            rbOnce = new RadioButton { Name = "rbOnce", Text = "One time", Location = new Point(10, 20), AutoSize = true };
            rbDaily = new RadioButton { Name = "rbDaily", Text = "Daily", Location = new Point(10, 45), AutoSize = true };
            rbWeekly = new RadioButton { Name = "rbWeekly", Text = "Weekly", Location = new Point(10, 70), AutoSize = true };
            rbMonthly = new RadioButton { Name = "rbMonthly", Text = "Monthly", Location = new Point(10, 95), AutoSize = true };
            foreach (RadioButton rb in new RadioButton[] { rbOnce, rbDaily, rbWeekly, rbMonthly })
            {
                rb.CheckedChanged += new EventHandler(rbRecurrence_CheckedChanged);
                groupBoxRecurrence.Controls.Add(rb);
            }

            Label labelStart = new Label { Text = "Start:", Location = new Point(135, 20), AutoSize = true };
            dtpStartDate = new DateTimePicker { Name = "dtpStartDate", Format = DateTimePickerFormat.Short, Location = new Point(180, 16), Size = new Size(110, 20) };
            dtpStartTime = new DateTimePicker { Name = "dtpStartTime", Format = DateTimePickerFormat.Time, ShowUpDown = true, Location = new Point(300, 16), Size = new Size(100, 20) };

            panelDaily = new Panel { Name = "panelDaily", Location = new Point(135, 50), Size = new Size(330, 90) };
            nudDaysInterval = new NumericUpDown { Name = "nudDaysInterval", Minimum = 1, Maximum = 365, Location = new Point(75, 3), Size = new Size(50, 20) };
            panelDaily.Controls.Add(new Label { Text = "Recur every", Location = new Point(0, 5), AutoSize = true });
            panelDaily.Controls.Add(nudDaysInterval);
            panelDaily.Controls.Add(new Label { Text = "days", Location = new Point(130, 5), AutoSize = true });

            panelWeekly = new Panel { Name = "panelWeekly", Location = new Point(135, 50), Size = new Size(330, 90) };
            nudWeeksInterval = new NumericUpDown { Name = "nudWeeksInterval", Minimum = 1, Maximum = 52, Location = new Point(75, 3), Size = new Size(50, 20) };
            panelWeekly.Controls.Add(new Label { Text = "Recur every", Location = new Point(0, 5), AutoSize = true });
            panelWeekly.Controls.Add(nudWeeksInterval);
            panelWeekly.Controls.Add(new Label { Text = "weeks on:", Location = new Point(130, 5), AutoSize = true });
            m_dayCheckBoxes = new CheckBox[7];
            for (int i = 0; i < 7; i++)
            {
                string strDay = ((DayOfWeek)i).ToString();
                m_dayCheckBoxes[i] = new CheckBox { Name = "cb" + strDay, Text = strDay, Location = new Point(i % 4 * 82, 30 + i / 4 * 25), AutoSize = true };
                panelWeekly.Controls.Add(m_dayCheckBoxes[i]);
            }

            panelMonthly = new Panel { Name = "panelMonthly", Location = new Point(135, 50), Size = new Size(330, 90) };
            nudDayOfMonth = new NumericUpDown { Name = "nudDayOfMonth", Minimum = 1, Maximum = 31, Location = new Point(35, 3), Size = new Size(50, 20) };
            panelMonthly.Controls.Add(new Label { Text = "Day", Location = new Point(0, 5), AutoSize = true });
            panelMonthly.Controls.Add(nudDayOfMonth);
            panelMonthly.Controls.Add(new Label { Text = "of every month", Location = new Point(90, 5), AutoSize = true });

            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(305, 155), Size = new Size(75, 23) };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(390, 155), Size = new Size(75, 23) };

            this.Controls.AddRange(new Control[] { groupBoxRecurrence, labelStart, dtpStartDate, dtpStartTime, panelDaily, panelWeekly, panelMonthly, btnOK, btnCancel });
            this.Name = "JobSchedule";
            this.Text = "Schedule";
            this.ClientSize = new Size(480, 190);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.FormClosing += new FormClosingEventHandler(JobSchedule_FormClosing);
        }
    }
}
