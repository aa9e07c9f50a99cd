using System;
using System.Threading;

namespace Bootstrapper.Core
{
    /// <summary>
    /// A named system mutex that is released, if still held, when disposed.
    /// </summary>
    internal class AutoReleaseMutex : IDisposable
    {
        private readonly Mutex mutex;
        private bool held;

        public AutoReleaseMutex(string name)
        {
            mutex = new Mutex(false, name);
        }

        /// <summary>
        /// Takes the mutex without waiting; an abandoned mutex counts as taken.
        /// </summary>
        public bool Lock()
        {
            try
            {
                held = mutex.WaitOne(0);
            }
            catch (AbandonedMutexException)
            {
                held = true;
            }
            return held;
        }

        /// <summary>
        /// False where this instance does not hold the mutex or another thread owns it.
        /// </summary>
        public bool Unlock()
        {
            if (!held)
            {
                return false;
            }
            try
            {
                mutex.ReleaseMutex();
            }
            catch (ApplicationException)
            {
                return false;
            }
            held = false;
            return true;
        }

        public void Dispose()
        {
            Unlock();
            mutex.Dispose();
        }
    }
}
