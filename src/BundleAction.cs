namespace Intel.Deployment.Package
{
    /// <summary>
    /// The actions that detection plans for a bundle.
    /// </summary>
    public enum BundleAction
    {
        Install,
        Modify,
        Repair,
        Uninstall
    }
}
