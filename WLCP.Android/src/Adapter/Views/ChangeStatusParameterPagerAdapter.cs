/*
 * Pages a fixed set of fragments, one page per array slot: position i shows fragments[i] with
 * titles[i] as its title.
 */
using Android.Support.V4.App;
using Java.Lang;

namespace WLCP.Android.Adapter.Views
{
    internal class ChangeStatusParameterPagerAdapter : FragmentPagerAdapter
    {
        private readonly Fragment[] _fragments;
        private readonly ICharSequence[] _titles;

        public ChangeStatusParameterPagerAdapter(FragmentManager fm, Fragment[] fragments, ICharSequence[] titles) : base(fm)
        {
            _fragments = fragments;
            _titles = titles;
        }

        /// <summary>
        /// The page count comes from the fragment array alone, so titles must have at least as many
        /// entries.
        /// </summary>
        public override int Count => _fragments.Length;

        public override Fragment GetItem(int position) => _fragments[position];
        public override ICharSequence GetPageTitleFormatted(int position) => _titles[position];
    }
}
