using System.Threading;

namespace CCommonClass
{
    /// <summary>
    /// Waits for a named mutex the way WaitOne does, and also counts an abandoned one as taken:
    /// when the process that held it ended without releasing it, the wait throws, yet this thread
    /// then owns the mutex and has to release it.
    /// </summary>
    public static class CMutexWait
    {
        public static bool WaitOne(Mutex mutex)
        {
            try
            {
                return mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }
    }
}
