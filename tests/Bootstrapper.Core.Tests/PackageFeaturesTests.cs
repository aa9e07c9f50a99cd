/*
 * Checks that PackageFeatures raises CollectionChanged once per Add, and that Get returns the
 * stored instance for an exact, case-sensitive id and null otherwise.
 */
using Xunit;

namespace Bootstrapper.Core.Tests
{
    public class PackageFeaturesTests
    {
        /// <summary>
        /// A record supplies the Id property that IPackageFeature requires.
        /// </summary>
        private record Feature(string Id) : IPackageFeature;

        [Fact]
        public void GetFindsExactlyTheIdAndAddsNotify()
        {
            var features = new PackageFeatures();
            var changes = 0;
            features.CollectionChanged += (sender, e) => changes++;
            var wanted = new Feature("b");
            features.Add(new Feature("a"));
            features.Add(wanted);
            IPackageFeatures lookup = features;

            Assert.Equal(2, changes);
            Assert.Same(wanted, lookup.Get("b"));
            Assert.Null(lookup.Get("B"));
            Assert.Null(lookup.Get("c"));
        }
    }
}
