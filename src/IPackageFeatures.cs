/*
 * Features carry an Id, and a feature set finds one by it.
 */
namespace Bootstrapper.Core
{
    public interface IPackageFeature
    {
        string Id { get; }
    }

    public interface IPackageFeatures
    {
        IPackageFeature Get(string id);
    }
}
