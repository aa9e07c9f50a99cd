/*
 * Checks that each engine, flow, error and display event can be fetched from an EventAggregator
 * and delivers its payload to subscribers. Two helpers subscribe and publish once on the shared
 * aggregator and return what the handler saw. That works because publisher-thread handlers finish
 * before Publish returns. The last test builds a separate aggregator while a test context is
 * current, so DisplayErrorEvent handlers are posted there and run only when the test drains that
 * context.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Intel.Deployment.Package;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Prism.Events;
using Xunit;

namespace Bootstrapper.Core.Tests
{
    public class EventTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for every test, so each test starts with fresh
        /// events. Within one test, GetEvent returns the same event object for a type, so
        /// subscriptions add up.
        /// </summary>
        private readonly EventAggregator aggregator = new EventAggregator();

        // Stands for the UI thread: posted callbacks wait until Run.
        private class UIContext : SynchronizationContext
        {
            /// <summary>
            /// Run starts as an empty action and each Post chains one more call onto it. Invoking
            /// Run replays the posted callbacks in the order they were posted.
            /// </summary>
            public Action Run = () => { };

            public override void Post(SendOrPostCallback d, object state) => Run += () => d(state);
        }

        /// <summary>
        /// Subscribes a handler that stores the payload, then publishes it. If the handler never
        /// runs, the result is default(TPayload), so the caller's assert fails.
        /// </summary>
        private TPayload Carried<TEvent, TPayload>(TPayload payload) where TEvent : PubSubEvent<TPayload>, new()
        {
            var received = default(TPayload);
            aggregator.GetEvent<TEvent>().Subscribe(p => received = p);
            aggregator.GetEvent<TEvent>().Publish(payload);
            return received;
        }

        /// <summary>
        /// Returns false unless the handler actually ran during Publish.
        /// </summary>
        private bool Reached<TEvent>() where TEvent : PubSubEvent, new()
        {
            var reached = false;
            aggregator.GetEvent<TEvent>().Subscribe(() => reached = true);
            aggregator.GetEvent<TEvent>().Publish();
            return reached;
        }

        [Fact]
        public void EngineEventsCarryTheirArgsThroughFilters()
        {
            var args = new ApplyCompleteEventArgs(0, ApplyRestart.None);
            // Assert.Same proves the subscriber gets the very instance that was published.
            Assert.Same(args, Carried<ApplyCompleteEvent, ApplyCompleteEventArgs>(args));

            var packages = new List<string>();
            // The filter rejects "skip" before the handler is called, so only "driver" reaches the
            // list.
            aggregator.GetEvent<DetectPackageBeginEvent>().Subscribe(packages.Add, ThreadOption.PublisherThread, false, id => id != "skip");
            aggregator.GetEvent<DetectPackageBeginEvent>().Publish("skip");
            aggregator.GetEvent<DetectPackageBeginEvent>().Publish("driver");
            Assert.Equal(new[] { "driver" }, packages);
        }

        [Fact]
        public void FlowAndNavigationEventsReachSubscribers()
        {
            // Reached's constraint requires each of these types to be a payloadless PubSubEvent
            // with a public parameterless constructor.
            Assert.True(Reached<StartEngineEvent>());
            Assert.True(Reached<StartInstallationEvent>());
            Assert.True(Reached<CancelInstallEvent>());
            Assert.True(Reached<NextPageEvent>());
            Assert.True(Reached<PreviousPageEvent>());
            Assert.True(Reached<CancelEvent>());
            var args = new DetectionCompleteEventArgs { Action = BundleAction.Repair, IsUpgrade = true };
            Assert.Same(args, Carried<DetectionCompleteEvent, DetectionCompleteEventArgs>(args));
        }

        [Fact]
        public void ErrorExitAndShutdownEventsReachSubscribers()
        {
            // ErrorEvent carries an int, while ErrorEvent<ErrorEventArgs> is a distinct type that
            // GetEvent keeps as a separate event.
            Assert.Equal(5, Carried<ErrorEvent, int>(5));
            var error = new ErrorEventArgs(ErrorType.Elevate, "driver", 5, "denied", 0, new string[0], 0);
            Assert.Same(error, Carried<ErrorEvent<ErrorEventArgs>, ErrorEventArgs>(error));
            Assert.Equal(3010, Carried<ExitEvent, int>(3010));
            Assert.True(Reached<DisplayRestartEvent>());
            var shutdown = new ShutdownEventArgs();
            Assert.Same(shutdown, Carried<ShutdownEvent, ShutdownEventArgs>(shutdown));
        }

        [Fact]
        public void DisplayErrorSubscribersRunThroughTheUIContext()
        {
            // The aggregator captures the current context when it is constructed, so the test
            // context is set only around that construction. The previous context is restored right
            // after, leaving the rest of the thread unaffected.
            var previous = SynchronizationContext.Current;
            var ui = new UIContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            var uiAggregator = new EventAggregator();
            SynchronizationContext.SetSynchronizationContext(previous);
            var received = new List<int>();
            var displayError = uiAggregator.GetEvent<DisplayErrorEvent>();
            displayError.Subscribe(received.Add);
            // This subscription asks for the publisher thread, yet the list stays empty after both
            // publishes, so DisplayErrorEvent's Subscribe sends every handler through the UI
            // context.
            displayError.Subscribe(received.Add, ThreadOption.PublisherThread, false, code => code > 1);

            // Publish(1) posts 1 for the first handler, and the filter drops it for the second
            // because 1 > 1 is false. Publish(2) posts 2 twice. Run then yields 1, 2, 2.
            displayError.Publish(1);
            displayError.Publish(2);
            Assert.Empty(received);
            ui.Run();
            Assert.Equal(new[] { 1, 2, 2 }, received);
        }
    }
}
