// Stands in for Android.Views.ViewGroup and its LayoutParams of Mono.Android.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    /// <summary>A view that holds child views.</summary>
    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        /// <summary>The children in order.</summary>
        internal IReadOnlyList<View> Children => _children;

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>
        /// Unlike Android, which gives a child with no layout parameters the group's default ones,
        /// this stub leaves LayoutParameters as it was, possibly null.
        /// </summary>
        public virtual void AddView(View child)
        {
            AddView(child, _children.Count);
        }

        /// <summary>
        /// An index of -1 throws here from List.Insert, whereas Android takes -1 to mean adding the
        /// child last.
        /// </summary>
        internal void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            _children.Insert(index, child);
            child.Parent = this;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
                child.Parent = null;
            _children.Clear();
        }

        internal void RemoveView(View child)
        {
            if (_children.Remove(child))
                child.Parent = null;
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>How big a child wants to be.</summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        /// <summary>Layout parameters with margins.</summary>
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
