// Stands in for the Android.Widget layouts (FrameLayout, LinearLayout, RelativeLayout, RadioGroup, ScrollView, Toolbar) of Mono.Android.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>Stacks its children.</summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    /// <summary>Lines up its children.</summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        /// <summary>Layout parameters of a LinearLayout child.</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    /// <summary>Places children relative to each other.</summary>
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        /// <summary>Layout parameters of a RelativeLayout child, with its rules.</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public void AddRule(LayoutRules verb)
            {
            }

            public void AddRule(LayoutRules verb, int subject)
            {
            }
        }
    }

    /// <summary>Rules of a RelativeLayout child.</summary>
    public enum LayoutRules
    {
        Below = 3,
        AlignParentBottom = 12,
        CenterHorizontal = 14,
        CenterVertical = 15
    }

    /// <summary>Holds radio buttons of which at most one is checked.</summary>
    public class RadioGroup : LinearLayout
    {
        private bool _checking;

        public RadioGroup(Context context) : base(context)
        {
        }

        public int CheckedRadioButtonId { get; private set; } = NoId;

        public void Check(int id)
        {
            if (FindViewById(id) is RadioButton button)
                button.Checked = true;
            else
                CheckedRadioButtonId = id;
        }

        public void ClearCheck()
        {
            foreach (var child in Children)
            {
                if (child is RadioButton button)
                    button.Checked = false;
            }
            CheckedRadioButtonId = NoId;
        }

        /// <summary>A child was checked or unchecked: only one stays checked.</summary>
        internal void ChildChecked(CompoundButton button)
        {
            if (_checking)
                return;
            _checking = true;
            if (button.Checked)
            {
                foreach (var child in Children)
                {
                    if (child != button && child is RadioButton other)
                        other.Checked = false;
                }
                CheckedRadioButtonId = button.Id;
            }
            else if (CheckedRadioButtonId == button.Id)
            {
                CheckedRadioButtonId = NoId;
            }
            _checking = false;
        }

        /// <summary>Layout parameters of a RadioGroup child.</summary>
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    /// <summary>Scrolls its one child.</summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public bool SmoothScrollingEnabled { get; set; }

        public void SmoothScrollTo(int x, int y)
        {
        }
    }

    /// <summary>The action bar at the top of a screen.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }
}
