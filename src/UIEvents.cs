/*
 * Events for the user interface: error and exit codes as ints, a typed error event, restart
 * display and shutdown.
 */
using Prism.Events;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Bootstrapper.Core
{
    public class ErrorEvent : PubSubEvent<int> { }
    public class ErrorEvent<TArgs> : PubSubEvent<TArgs> where TArgs : ErrorEventArgs { }
    public class ExitEvent : PubSubEvent<int> { }
    public class DisplayErrorEvent : PubSubEvent<int> 
    {
        /// <summary>
        /// This overload ignores the requested thread option and always subscribes on the UI
        /// thread, so error display handlers registered through it run where they can touch
        /// controls.
        /// </summary>
        public override SubscriptionToken Subscribe(System.Action<int> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, System.Predicate<int> filter)
        {
            return base.Subscribe(action, ThreadOption.UIThread, keepSubscriberReferenceAlive, filter);
        }
    }
    public class DisplayRestartEvent : PubSubEvent { }
    public class ShutdownEvent : PubSubEvent<ShutdownEventArgs> { }
}
