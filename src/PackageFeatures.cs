/*
 * An observable collection of package features with a linear lookup by Id.
 */
using System.Collections.ObjectModel;

namespace Bootstrapper.Core
{
    public class PackageFeatures : ObservableCollection<IPackageFeature>, IPackageFeatures
    {
        public IPackageFeature Get(string id)
        {
            foreach (var feature in this)
            {
                // The first match in collection order is returned, and null is returned when
                // nothing matches.
                if (feature.Id == id)
                {
                    return feature;
                }
            }
            return null;
        }
    }
}
