/*
 * Declares one Prism PubSubEvent type per bootstrapper engine callback, most of them carrying the
 * matching WiX engine event-args type as their payload. Handlers subscribe and publish through the
 * event aggregator instead of hooking the engine directly, so code that raises engine events and
 * code that reacts to them never need a reference to each other.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Prism.Events;

namespace Bootstrapper.Core
{
    public class ApplyCompleteEvent : PubSubEvent<ApplyCompleteEventArgs> { }
    public class CacheAcquireCompleteEvent : PubSubEvent<CacheAcquireCompleteEventArgs> { }
    public class DetectBeginEvent : PubSubEvent<DetectBeginEventArgs> { }
    public class DetectCompleteEvent : PubSubEvent<DetectCompleteEventArgs> { }
    public class DetectMsiFeatureEvent : PubSubEvent<DetectMsiFeatureEventArgs> { }
    public class DetectRelatedBundleEvent : PubSubEvent<DetectRelatedBundleEventArgs> { }
    /// <summary>
    /// Unlike its neighbours, this event carries a plain string instead of an engine event-args
    /// object.
    /// </summary>
    public class DetectPackageBeginEvent : PubSubEvent<string> { }
    public class DetectRelatedMsiPackageEvent : PubSubEvent<DetectRelatedMsiPackageEventArgs> { }
    public class ExecuteMsiMessageEvent : PubSubEvent<ExecuteMsiMessageEventArgs> { }
    public class ExecutePackageBeginEvent : PubSubEvent<ExecutePackageBeginEventArgs> { }
    public class ExecuteProgressEvent : PubSubEvent<ExecuteProgressEventArgs> { }
    public class PlanCompleteEvent : PubSubEvent<PlanCompleteEventArgs> { }
    public class PlanPackageCompleteEvent : PubSubEvent<PlanPackageCompleteEventArgs> { }
    public class PlanRelatedBundleEvent : PubSubEvent<PlanRelatedBundleEventArgs> { }
    public class ProgressEvent : PubSubEvent<ProgressEventArgs> { }
    public class ResolveSourceEvent : PubSubEvent<ResolveSourceEventArgs> { }
}
