/*
 * Backs a pager with an ordered list of IWlcpFragment. Every change made through the adapter
 * updates the list and then calls NotifyDataSetChanged. GetItemPosition reports fragments that are
 * no longer in the list as PositionNone, so the pager drops and rebuilds those pages.
 */
using System;
using System.Collections.Generic;
using Android.Support.V4.App;
using WLCP.Android.UI.Fragments;

namespace WLCP.Android.Adapter.Views
{
    public class WlcpFragmentAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// A public field, so callers that change it directly must call NotifyDataSetChanged
        /// themselves.
        /// </summary>
        public List<IWlcpFragment> Fragments;
        
        public WlcpFragmentAdapter(FragmentManager fm, int count, bool IsWizardFirstParam = true) : base(fm)
        {
            Fragments = new List<IWlcpFragment>();

            for (var i = 0; i < count; i++)
            {
                // Each page starts as a WlcpFragment built with the same flag.
                Fragments.Add(new WlcpFragment(IsWizardFirstParam));
            }
        }

        public override int Count => Fragments.Count;

        public override Fragment GetItem(int position)
        {
            // A negative position gives null. An entry that is not a Fragment also gives null
            // through the "as" cast, and a position at or beyond Count throws.
            return (position >= 0 ? Fragments[position] : null) as Fragment;
        }

        public override int GetItemPosition(Java.Lang.Object item)
        {
            // Anything that is not a WlcpFragment, or no longer in the list, gets PositionNone;
            // listed fragments report their current index.
            if (!(item is WlcpFragment f))
                return PositionNone;

            var pos = Fragments.IndexOf(f);

            return pos < 0 ? PositionNone : pos;
        }

        public void Add(IWlcpFragment fragment)
        {
            Fragments.Add(fragment);
            NotifyDataSetChanged();
        }

        public void AddAll(List<IWlcpFragment> fragments)
        {
            Fragments.Clear();
            Fragments.AddRange(fragments);
            NotifyDataSetChanged();
        }

        public void FillWithFragmentType(Type type, int count, bool IsWizardFirstParam = true)
        {
            Fragments.Clear();

            for (var i = 0; i < count; i++)
            {
                // The type needs a constructor taking one bool, or Activator throws. Instances
                // that are not IWlcpFragment become null entries.
                var instanceOfType = Activator.CreateInstance(type, IsWizardFirstParam);
                Fragments.Add(instanceOfType as IWlcpFragment);
            }

            NotifyDataSetChanged();
        }

        public void Replace(int index, IWlcpFragment fragment)
        {
            // When the type at the index already matches, nothing changes, so a new instance of
            // the same type does not replace the old one.
            if (Fragments[index].GetType() == fragment.GetType()) return;

            var fragments = new List<IWlcpFragment>();

            // Copies every entry and puts the new fragment at the given index; an out-of-range
            // index throws before anything is changed.
            for (var i = 0; i < Count; ++i)
            {
                if (i == index)
                {
                    fragments.Add(fragment);
                }
                else
                {
                    fragments.Add(Fragments[i]);
                }
            }

            // Update displayed fragments
            Fragments.Clear();
            Fragments.AddRange(fragments);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Fragments.Clear();
            NotifyDataSetChanged();
        }
    }
}
