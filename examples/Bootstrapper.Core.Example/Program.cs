/*
 * Turns each driver setup path given after the payload root into a DriverSetupFilePayload and
 * prints its name, relative path, architecture and hash. It then publishes sample events through
 * one EventAggregator to console subscribers, locks and unlocks the "ALL" id, looks features up by
 * id, and prints a MupReturnCode. The top-level statements run in order, and the Feature record
 * declared at the end supplies the items for PackageFeatures.
 */
using System;
using Bootstrapper.Core;
using Intel.Deployment.Package;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Prism.Events;

// Usage: Bootstrapper.Core.Example <payload root> <driver setup file>...
foreach (var path in args[1..])
{
    // The tests expect a path that is not exactly four segments below the root to throw
    // FormatException. One bad argument therefore prints its message, and the loop carries on with
    // the next path.
    try
    {
        var payload = new DriverSetupFilePayload(args[0], path);
        Console.WriteLine($"{payload.Name}: {payload.RelativePath}, architecture {payload.Architecture}, hash {payload.Hash}");
    }
    catch (FormatException e)
    {
        Console.WriteLine(e.Message);
    }
}

var aggregator = new EventAggregator();
aggregator.GetEvent<ApplyCompleteEvent>().Subscribe(e => Console.WriteLine($"ApplyComplete: status {e.Status}, restart {e.Restart}"));
// The filter runs before the handler, so publishing "Runtime" prints nothing and "DriverPackage"
// prints.
aggregator.GetEvent<DetectPackageBeginEvent>().Subscribe(id => Console.WriteLine($"DetectPackageBegin: {id}"), ThreadOption.PublisherThread, false, id => id.StartsWith("Driver"));
aggregator.GetEvent<DetectionCompleteEvent>().Subscribe(e => Console.WriteLine($"DetectionComplete: {e.Action}, upgrade {e.IsUpgrade}, downgrade {e.IsDowngrade}"));
aggregator.GetEvent<NextPageEvent>().Subscribe(() => Console.WriteLine("NextPage"));
aggregator.GetEvent<ExitEvent>().Subscribe(code => Console.WriteLine($"Exit: {code}"));
// All of these subscriptions use the publisher thread, so each Publish runs its handler before
// returning and the lines print in publish order.
aggregator.GetEvent<ApplyCompleteEvent>().Publish(new ApplyCompleteEventArgs(0, ApplyRestart.RestartRequired));
aggregator.GetEvent<DetectPackageBeginEvent>().Publish("Runtime");
aggregator.GetEvent<DetectPackageBeginEvent>().Publish("DriverPackage");
// IsDowngrade keeps its default of false and prints as False.
aggregator.GetEvent<DetectionCompleteEvent>().Publish(new DetectionCompleteEventArgs { Action = BundleAction.Install, IsUpgrade = true });
aggregator.GetEvent<NextPageEvent>().Publish();
aggregator.GetEvent<ExitEvent>().Publish(3010);

// The interpolation is evaluated left to right, so Unlock finds the lock that was just taken. The
// tests treat "ALL" in any case as one global lock, and leaving the using block releases anything
// still held.
using (var mutexes = new MutexManager())
{
    IMutexManager manager = mutexes;
    Console.WriteLine($"Lock ALL: {manager.Lock("ALL")}, Unlock ALL: {manager.Unlock("ALL")}");
}

var features = new PackageFeatures { new Feature("Driver"), new Feature("Tools") };
// Get matches ids exactly. "Tools" finds its feature, while "Docs" gives null, which ?. and ??
// turn into "none".
Console.WriteLine($"Feature Tools: {features.Get("Tools")?.Id ?? "none"}, feature Docs: {features.Get("Docs")?.Id ?? "none"}");

var reboot = new MupReturnCode("Reboot", 1641, 3010);
Console.WriteLine($"{reboot.Name}: {string.Join(", ", reboot.Codes)}");

/// <summary>
/// The positional Id property satisfies IPackageFeature.Id, so a one-line record is enough to fill
/// PackageFeatures.
/// </summary>
record Feature(string Id) : IPackageFeature;
