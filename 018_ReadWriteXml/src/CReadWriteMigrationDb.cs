/*
 * Keeps a small SQLite database of Internet message ids, with one table each for emails, events,
 * tasks and contacts, so a caller can record which source items it has handled and later ask
 * whether an id is already recorded. The constructor builds the file path from the project id, job
 * id and file name, opens the connection, and creates any missing tables and indexes. After that,
 * the Add methods insert ids and CheckIsExist queries them through the same open connection until
 * CloseDb closes it. Every method catches its own exceptions instead of throwing, and most write
 * them to the shared error log, so a failed step is visible only there.
 */
using CCommonClass;
using System;
using System.Data.SQLite;

namespace ReadWriteXml
{
    public  class CReadWriteMigrationDb
    {
        /// <summary>
        /// The single connection used by every query in this class. It stays open from the
        /// constructor until CloseDb. If creating or opening it fails, the error is only logged,
        /// and later calls log their own failures.
        /// </summary>
        SQLiteConnection m_Connection;
        /// <summary>
        /// These values are kept as given to the constructor, and GetDbPath reads them to build
        /// m_DbFilePath.
        /// </summary>
        public string m_strProjectId = string.Empty;
        public string m_strJobId = string.Empty;
        public string m_strFileName = string.Empty;

        /// <summary>
        /// The full path of the SQLite file, set once by GetDbPath. It stays empty if the folder
        /// lookup throws.
        /// </summary>
        private string m_DbFilePath = string.Empty;

        /// <summary>
        /// The order of steps matters here: the path must be resolved before OpenDb puts it into
        /// the connection string. No exception leaves the constructor, because every failure is
        /// logged instead.
        /// </summary>
        public CReadWriteMigrationDb(string strProjectId, string strJobGuid, string strFileName)
        {
            m_strProjectId = strProjectId;
            m_strJobId = strJobGuid;
            m_strFileName = strFileName;

            GetDbPath();
            OpenDb();
        }

        private void OpenDb()
        {
            try
            {
                // System.Data.SQLite creates the file when it does not exist, so the first run for
                // a job gets a new, empty database that InitiliazeDb then fills with tables.
                m_Connection = new SQLiteConnection("Data Source=" + m_DbFilePath);
                m_Connection.Open();

                // This runs only after Open succeeds, because the CREATE statements need an open
                // connection.
                InitiliazeDb();
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                // The loop walks down to the innermost exception, so the stack trace written below
                // belongs to that innermost one.
                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }

        /// <summary>
        /// Creates the four tables in turn. Each Create method catches and logs its own errors, so
        /// one table failing does not stop the ones after it from being created.
        /// </summary>
        private void InitiliazeDb()
        {
            try
            {
                CreateEmailTable();
                CreateEventTable();
                CreateTaskTable();
                CreateContactTable();
            }
            catch (Exception exception)
            {
                string message = exception.Message;
            }
        }

        /// <summary>
        /// Both statements use IF NOT EXISTS, so running this against an existing database keeps
        /// every row already stored. The index is not unique: it speeds up the lookup in
        /// CheckIsExist but does not reject an id that is inserted twice.
        /// </summary>
        private void CreateContactTable()
        {
            try
            {
                SQLiteCommand UITableCommand = new SQLiteCommand(
                    "Create table IF NOT EXISTS tbSourceContact ([Source Contact Internet Message Id] varchar(50))", m_Connection);
                UITableCommand.ExecuteNonQuery();

                SQLiteCommand UItableindexCommand = new SQLiteCommand(
                    " create index IF NOT EXISTS [Idx tbSourceContact ] on tbSourceContact([Source Contact Internet Message Id]); ", m_Connection);
                UItableindexCommand.ExecuteNonQuery();

            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// This follows the same pattern as CreateContactTable, for task ids. The column name must
        /// stay identical to the one CheckIsExist picks for "Task".
        /// </summary>
        private void CreateTaskTable()
        {
            try
            {
                SQLiteCommand UITableCommand = new SQLiteCommand(
                    "Create table IF NOT EXISTS tbSourceTask ([Source Task Internet Message Id] varchar(50))", m_Connection);
                UITableCommand.ExecuteNonQuery();

                SQLiteCommand UItableindexCommand = new SQLiteCommand(
                    " create index IF NOT EXISTS [Idx tbSourceTask ] on tbSourceTask([Source Task Internet Message Id]); ", m_Connection);
                UItableindexCommand.ExecuteNonQuery();

            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// This follows the same pattern for event ids. The column name must stay identical to the
        /// one CheckIsExist picks for "Event".
        /// </summary>
        private void CreateEventTable()
        {
            try
            {
                SQLiteCommand UITableCommand = new SQLiteCommand(
                    "Create table IF NOT EXISTS tbSourceEvent ([Source Event Internet Message Id] varchar(50))", m_Connection);
                UITableCommand.ExecuteNonQuery();

                SQLiteCommand UItableindexCommand = new SQLiteCommand(
                    " create index IF NOT EXISTS [Idx tbSourceEvent ] on tbSourceEvent([Source Event Internet Message Id]); ", m_Connection);
                UItableindexCommand.ExecuteNonQuery();

            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// This follows the same pattern for email ids. The column name must stay identical to the
        /// one CheckIsExist picks for "Email".
        /// </summary>
        private void CreateEmailTable()
        {
            try
            {
                SQLiteCommand UITableCommand = new SQLiteCommand(
                    "Create table IF NOT EXISTS tbSourceEmail ([Source Email Internet Message Id] varchar(50))", m_Connection);
                UITableCommand.ExecuteNonQuery();

                SQLiteCommand UItableindexCommand = new SQLiteCommand(
                    " create index IF NOT EXISTS [Idx tbSourceEmail] on tbSourceEmail([Source Email Internet Message Id]); ", m_Connection);
                UItableindexCommand.ExecuteNonQuery();

            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// Null or empty ids are skipped, so nothing is written for them. The id is bound as a
        /// parameter, not joined into the SQL text. Nothing checks for an existing row, so an id
        /// added twice is stored twice; CheckIsExist still just reports it as present.
        /// </summary>
        public void AddEmail(string InternetMessageId)
        {
            try
            {
                if (!string.IsNullOrEmpty(InternetMessageId))
                {
                    SQLiteCommand addCommand = new SQLiteCommand(
                        "INSERT INTO  tbSourceEmail  VALUES (@InternetMessageId)", m_Connection);
                    // The parameter name must match the @InternetMessageId placeholder in the
                    // INSERT text above.
                    addCommand.Parameters.AddWithValue("@InternetMessageId", InternetMessageId);
                    addCommand.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// Same rules as AddEmail, for contacts: empty ids are ignored and repeats are stored
        /// again.
        /// </summary>
        public void AddContact(string InternetMessageId)
        {
            try
            {
                if (!string.IsNullOrEmpty(InternetMessageId))
                {
                    SQLiteCommand addCommand = new SQLiteCommand(
                        "INSERT INTO  tbSourceContact  VALUES (@InternetMessageId)", m_Connection);
                    addCommand.Parameters.AddWithValue("@InternetMessageId", InternetMessageId);
                    addCommand.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// Same rules as AddEmail, for tasks: empty ids are ignored and repeats are stored again.
        /// </summary>
        public void AddTask(string InternetMessageId)
        {
            try
            {
                if (!string.IsNullOrEmpty(InternetMessageId))
                {
                    SQLiteCommand addCommand = new SQLiteCommand(
                        "INSERT INTO  tbSourceTask  VALUES (@InternetMessageId)", m_Connection);
                    addCommand.Parameters.AddWithValue("@InternetMessageId", InternetMessageId);
                    addCommand.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }

        /// <summary>
        /// Same rules as AddEmail, for events: empty ids are ignored and repeats are stored again.
        /// </summary>
        public void AddEvent(string InternetMessageId)
        {
            try
            {
                if (!string.IsNullOrEmpty(InternetMessageId))
                {
                    SQLiteCommand addCommand = new SQLiteCommand(
                        "INSERT INTO  tbSourceEvent  VALUES (@InternetMessageId)", m_Connection);
                    addCommand.Parameters.AddWithValue("@InternetMessageId", InternetMessageId);
                    addCommand.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// Maps strType to its table and column, then returns true when at least one row holds the
        /// id. The match on strType is case-sensitive, so only "Email", "Contact", "Task" or
        /// "Event" select a table. A null or empty id returns false without running a query. A
        /// query error is logged and also yields false, so false can mean either absent or not
        /// checked.
        /// </summary>
        public bool CheckIsExist(string strType, string InternetMessageId)
        {
            // This starts as false and is only set inside the read loop, so every early exit and
            // every error path returns false.
            bool isPresent = false;
            try
            {
                if (!string.IsNullOrEmpty(InternetMessageId))
                {
                    string tablename = string.Empty;
                    string columnname = string.Empty;
                    if (strType == "Email")
                    {
                        tablename = "tbSourceEmail";
                        columnname = "Source Email Internet Message Id";
                    }
                    else if (strType == "Contact")
                    {
                        tablename = "tbSourceContact";
                        columnname = "Source Contact Internet Message Id";
                    }
                    else if (strType == "Task")
                    {
                        tablename = "tbSourceTask";
                        columnname = "Source Task Internet Message Id";
                    }
                    else if (strType == "Event")
                    {
                        tablename = "tbSourceEvent";
                        columnname = "Source Event Internet Message Id";
                    }

                    // Table and column names cannot be SQL parameters, so they are joined into the
                    // text from the fixed pairs chosen above, while the id itself stays a
                    // parameter. The brackets are required because the column names contain
                    // spaces.
                    SQLiteCommand readCommand = new SQLiteCommand("select ["+columnname+"] from "+tablename+" where ["+ columnname +"] == @InternetMessageId", m_Connection);
                    readCommand.Parameters.AddWithValue("@InternetMessageId", InternetMessageId);
                    SQLiteDataReader reader = readCommand.ExecuteReader();
                    // Finding one row is enough. For example, an id that AddEmail stored twice
                    // yields two rows, and the result is still simply true.
                    while (reader.Read())
                    {
                        isPresent = true;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }

            return isPresent;
        }
        /// <summary>
        /// Asks CPathHandle for this project and job's database folder and appends m_strFileName to
        /// it. If the lookup throws, m_DbFilePath keeps its empty value and the error is logged.
        /// </summary>
        private void GetDbPath()
        {
            try
            {
                string strDbFilePath = CPathHandle.GetDbPath(m_strProjectId, m_strJobId);
                m_DbFilePath = System.IO.Path.Combine(strDbFilePath, m_strFileName);
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
        /// <summary>
        /// Closes the shared connection. Add and CheckIsExist calls made after this fail and are
        /// only logged.
        /// </summary>
        public void CloseDb()
        {
            try
            {
                m_Connection.Close();
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
        }
    }
}
