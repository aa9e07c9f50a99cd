/*
 * Exercises MutexManager with named mutexes, using a second manager on its own thread to test
 * whether an id is free. The owning thread can take its own mutex again, so it cannot answer that
 * question itself.
 */
using System;
using System.Threading;
using Xunit;

namespace Bootstrapper.Core.Tests
{
    /// <summary>
    /// A mutex belongs to a thread, so another holder is a manager on another thread.
    /// </summary>
    public class MutexManagerTests
    {
        /// <summary>
        /// Each test gets a fresh 32-hex-digit name, so tests never share a mutex.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Join ensures result is read only after the thread has set it. The other manager is
        /// disposed on that same thread, releasing what it took there.
        /// </summary>
        private static bool OnOtherThread(Func<MutexManager, bool> use)
        {
            var result = false;
            var thread = new Thread(() =>
            {
                using (var other = new MutexManager())
                {
                    result = use(other);
                }
            });
            thread.Start();
            thread.Join();
            return result;
        }

        // The second Lock shows that a refused id is not kept.
        private static bool LockedElsewhere(string id) => OnOtherThread(m => m.Lock(id) | m.Lock(id));

        [Fact]
        public void LockHoldsTheNamedMutexUntilUnlock()
        {
            IMutexManager manager = new MutexManager();

            Assert.True(manager.Lock(id));
            Assert.True(manager.Lock(id));
            Assert.False(LockedElsewhere(id));
            Assert.True(manager.Unlock(id));
            Assert.True(LockedElsewhere(id));
            // The test expects Unlock of an id never locked to report true.
            Assert.True(manager.Unlock("never-locked"));
        }

        [Fact]
        public void AllInAnyCaseIsOneGlobalLockReleasedOnDispose()
        {
            var manager = new MutexManager();

            Assert.True(manager.Lock("all"));
            // "all" and "ALL" name the same lock.
            Assert.False(LockedElsewhere("ALL"));
            manager.Dispose();
            Assert.True(LockedElsewhere("ALL"));
        }

        [Fact]
        public void FailedUnlockKeepsTheLock()
        {
            var manager = new MutexManager();
            manager.Lock(id);

            // Unlock from a thread that does not own the mutex fails, and the manager keeps its
            // hold, so the owner's later Unlock still succeeds.
            Assert.False(OnOtherThread(_ => manager.Unlock(id)));
            Assert.True(manager.Unlock(id));
            Assert.True(LockedElsewhere(id));
        }
    }
}
