/*
 * Events raised inside the application itself: parameterless start and cancel signals, and a
 * detection result holding the chosen BundleAction plus upgrade and downgrade flags.
 */
using Intel.Deployment.Package;
using Prism.Events;

namespace Bootstrapper.Core
{
    public class StartEngineEvent : PubSubEvent { }
    public class StartInstallationEvent : PubSubEvent { }
    public class CancelInstallEvent : PubSubEvent { }

    public class DetectionCompleteEvent : PubSubEvent<DetectionCompleteEventArgs>
    {
    }

    public class DetectionCompleteEventArgs
    {
        public BundleAction Action { get; set; }
        public bool IsDowngrade { get; set; }
        public bool IsUpgrade { get; set; }
    }
}
