/*
 * Locks and releases ids, reporting success of each as a bool.
 */
namespace Bootstrapper.Core
{
    public interface IMutexManager
    {
        bool Lock(string id);
        bool Unlock(string id);
    }
}
