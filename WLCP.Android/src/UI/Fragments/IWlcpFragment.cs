namespace WLCP.Android.UI.Fragments
{
    /// <summary>
    /// Base interface for <see cref="WlcpFragment"/>
    /// </summary>
    public interface IWlcpFragment
    {
        /// <summary>
        /// Load data to fragment
        /// </summary>
        void LoadFragment();

        /// <summary>
        /// Counterpart of LoadFragment; releases what loading set up.
        /// </summary>
        void UnloadFragment();
    }
}
