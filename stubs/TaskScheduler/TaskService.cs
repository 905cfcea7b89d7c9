// Stand-in for the TaskScheduler package (Microsoft.Win32.TaskScheduler), which only drives the
// Windows Task Scheduler service. It has the members the wizards and the job list call: a registered
// task is kept as an XML file named after the task in a per-user folder (<local application
// data>/TaskScheduler/Tasks), DeleteTask removes that file, and Task.Run starts the task's action, a
// .exe under mono when not on Windows. Triggers are stored, not fired.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskRunLevel
    {
        LUA,
        Highest
    }

    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        AllDays = 127
    }

    public class TaskService : IDisposable
    {
        /// <summary>The folder that keeps the registered tasks, one XML file each.</summary>
        internal static string TasksFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler", "Tasks"); }
        }

        /// <summary>The file that keeps the task of a path such as "\\name".</summary>
        internal static string TaskFile(string taskPath)
        {
            return Path.Combine(TasksFolder, taskPath.TrimStart('\\') + ".xml");
        }

        public TaskFolder RootFolder
        {
            get { return new TaskFolder(); }
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>Tasks live only in the root folder, so searching subfolders finds the same.</summary>
        public Task FindTask(string name, bool searchAllFolders = true)
        {
            return GetTask(name);
        }

        public Task GetTask(string taskPath)
        {
            string strName = taskPath.TrimStart('\\');
            string strFile = TaskFile(strName);
            if (!File.Exists(strFile))
            {
                return null;
            }
            using (FileStream stream = File.OpenRead(strFile))
            {
                return new Task(strName, (TaskDefinition)new XmlSerializer(typeof(TaskDefinition)).Deserialize(stream));
            }
        }

        public void Dispose()
        {
        }
    }

    public class TaskFolder
    {
        /// <summary>Registering under an existing name replaces that task.</summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            string strName = path.TrimStart('\\');
            Directory.CreateDirectory(TaskService.TasksFolder);
            using (FileStream stream = File.Create(TaskService.TaskFile(strName)))
            {
                new XmlSerializer(typeof(TaskDefinition)).Serialize(stream, definition);
            }
            return new Task(strName, definition);
        }

        /// <summary>Removes the stored task; a missing one throws only when exceptionOnNotExists.</summary>
        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            string strFile = TaskService.TaskFile(name);
            if (!File.Exists(strFile) && exceptionOnNotExists)
            {
                throw new FileNotFoundException("The task was not found.", name);
            }
            File.Delete(strFile);
        }
    }

    public class Task
    {
        internal Task(string strName, TaskDefinition definition)
        {
            Name = strName;
            Definition = definition;
        }

        public string Name { get; private set; }

        public TaskDefinition Definition { get; private set; }

        /// <summary>Starts each action of the task and returns without waiting for it.</summary>
        public void Run()
        {
            foreach (ExecAction action in Definition.Actions)
            {
                // The callers build Windows paths ("<dir>\TrackerEXE.exe").
                string strPath = Path.DirectorySeparatorChar == '\\' ? action.Path : action.Path.Replace('\\', '/');
                ProcessStartInfo startInfo = new ProcessStartInfo(strPath, action.Arguments ?? "");
                if (Path.DirectorySeparatorChar != '\\' && strPath.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    startInfo = new ProcessStartInfo("mono", "\"" + strPath + "\" " + (action.Arguments ?? ""));
                }
                startInfo.UseShellExecute = false;
                startInfo.WorkingDirectory = string.IsNullOrEmpty(action.WorkingDirectory) ? Path.GetDirectoryName(strPath) : action.WorkingDirectory;
                Process.Start(startInfo);
            }
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; set; } = new RegistrationInfo();

        public TaskSettings Settings { get; set; } = new TaskSettings();

        public TriggerCollection Triggers { get; set; } = new TriggerCollection();

        public TaskPrincipal Principal { get; set; } = new TaskPrincipal();

        public ActionCollection Actions { get; set; } = new ActionCollection();
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskSettings
    {
        /// <summary>TimeSpan.Zero means no limit.</summary>
        [XmlIgnore]
        public TimeSpan ExecutionTimeLimit { get; set; } = TimeSpan.FromHours(72);

        [XmlElement("ExecutionTimeLimit")]
        public string ExecutionTimeLimitText
        {
            get { return XmlConvert.ToString(ExecutionTimeLimit); }
            set { ExecutionTimeLimit = XmlConvert.ToTimeSpan(value); }
        }
    }

    public class TaskPrincipal
    {
        public TaskRunLevel RunLevel { get; set; }
    }

    public class ExecAction
    {
        public string Path { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }
    }

    public class ActionCollection : List<ExecAction>
    {
        public ExecAction Add(string path, string arguments = null, string workingDirectory = null)
        {
            ExecAction action = new ExecAction { Path = path, Arguments = arguments, WorkingDirectory = workingDirectory };
            Add(action);
            return action;
        }
    }

    public class TriggerCollection : List<Trigger>
    {
    }

    [XmlInclude(typeof(TimeTrigger)), XmlInclude(typeof(DailyTrigger)), XmlInclude(typeof(WeeklyTrigger)), XmlInclude(typeof(MonthlyTrigger))]
    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; } = DateTime.Now;
    }

    /// <summary>Runs once, at StartBoundary.</summary>
    public class TimeTrigger : Trigger
    {
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger()
        {
        }

        public DailyTrigger(short daysInterval)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; set; } = 1;
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger()
        {
        }

        public WeeklyTrigger(DaysOfTheWeek daysOfWeek, short weeksInterval = 1)
        {
            DaysOfWeek = daysOfWeek;
            WeeksInterval = weeksInterval;
        }

        public DaysOfTheWeek DaysOfWeek { get; set; } = DaysOfTheWeek.Sunday;

        public short WeeksInterval { get; set; } = 1;
    }

    public class MonthlyTrigger : Trigger
    {
        public MonthlyTrigger()
        {
        }

        public MonthlyTrigger(int dayOfMonth)
        {
            DaysOfMonth = new int[] { dayOfMonth };
        }

        public int[] DaysOfMonth { get; set; } = new int[] { 1 };
    }
}
