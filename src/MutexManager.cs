/*
 * Holds named mutex locks keyed by the id each caller passes in. Lock reuses an existing entry and
 * maps "ALL", in any case, to one fixed global name. It stores a mutex only if acquiring it
 * succeeded. Unlock releases, disposes and removes an entry only after a successful release, and
 * Dispose disposes whatever entries remain.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Bootstrapper.Core
{
    public class MutexManager : IMutexManager, IDisposable
    {
        private const string GlobalMutexId = "Global\\EABA5729-DAE5-41FE-B7EE-FB2ACF650217";
        private readonly Dictionary<string, AutoReleaseMutex> mutexes = new Dictionary<string, AutoReleaseMutex>();
        private bool disposedValue;

        public bool Lock(string id)
        {
            // A repeated Lock on an id that is already held returns true without acquiring again.
            if (mutexes.ContainsKey(id))
            {
                return true;
            }

            var actualId = id;
            if (id.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
            {
                actualId = GlobalMutexId;
            }

            var mutex = new AutoReleaseMutex(actualId);
            if (mutex.Lock())
            {
                // The key is the caller's id, not the mapped name, so Unlock must be passed the
                // same string.
                mutexes[id] = mutex;
                return true;
            }

            // A mutex that could not be acquired is disposed rather than kept.
            mutex.Dispose();
            return false;
        }

        public bool Unlock(string id)
        {
            if (!mutexes.ContainsKey(id))
            {
                // Unlocking an id that is not held counts as success.
                return true;
            }

            var mutex = mutexes[id];
            if (mutex.Unlock())
            {
                mutex.Dispose();
                mutexes.Remove(id);
                return true;
            }

            // A failed release leaves the entry in place so Unlock can be retried.
            return false;
        }

        protected void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var m in mutexes.Values)
                    {
                        m.Dispose();
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
