using CCommonClass;

namespace GraphHandler
{
    /// <summary>
    /// The Graph handler's migration log: the suite's log (CCommonClass.CLogger) under the name
    /// the handler's classes use.
    /// </summary>
    public class CGraphLogger
    {
        private static readonly CGraphLogger m_Instance = new CGraphLogger();

        private CGraphLogger()
        {
        }

        public static CGraphLogger GetInstance()
        {
            return m_Instance;
        }

        public void WriteMigrationLog(string message)
        {
            CLogger.GetInstance()?.WriteMigrationLog(message);
        }
    }
}
