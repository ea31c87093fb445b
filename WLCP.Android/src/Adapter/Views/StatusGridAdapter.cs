/*
 * Binds a list of parameter accessors to RecyclerView cells that show a name, a value with its
 * unit and, for integer items past the first three positions, a graph drawn as an arc, a clipped
 * bar or a circular progress bar. OnCreateViewHolder sizes each cell from the parent's measured
 * size. OnBindViewHolder passes each holder through CreateGridItemLayout, which resets the layout,
 * splits the value into number and unit, and then either builds a compact cell or hands off to
 * CreateShapeType. Each holder keeps its own running Min and Max, so a graph's scale comes from
 * the values that holder has already shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Support.V4.Content.Res;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Core.Device;
using WLCP.Core.Platform_features;

namespace WLCP.Android.Adapter.Views
{
    public class StatusGridAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds the caller's list itself, so RemoveAllViews and AddItems change that same list.
        /// </summary>
        private readonly IList<ParameterAccessor> _items;
        private readonly Context _context;
        /// <summary>
        /// Indexed by item position in CreateShapeType to pick the graph style; it is read only for
        /// integer items past position 2, so it needs an entry at each such position.
        /// </summary>
        private readonly IList<IStatusParameterSortHelper> _graphStyle;
        private const string MotorDirection = "Motor Direction";
        /// <summary>
        /// Cell height in pixels, set in OnCreateViewHolder as the parent's measured height divided
        /// by 5.3; for example, a 1060 px parent gives 200.
        /// </summary>
        private int _height;
        private int _width;
        /// <summary>
        /// Captured from the first holder ever bound and restored on every bind, because
        /// BuildSmallCellLayout replaces these parameters with centred ones that a recycled holder
        /// would otherwise keep at a graph position.
        /// </summary>
        private ViewGroup.LayoutParams _originalLayoutParameters;
        private bool _originalLayoutParametersSet;

        private static StatusViewModel StatusVm => ViewModelLocator.Current.Status;


        /// <summary>
        /// Matches an optional run of digits, then optionally one '.', ',' or '/', then at least
        /// one digit, so "12.5" and "3/4" each match whole.
        /// </summary>
        public static Regex DigitsOnly { get; } = new Regex(@"\d*([.,\/]?\d+)");

        public event EventHandler<int> ItemClick;

        public StatusGridAdapter(Context context, IList<ParameterAccessor> items, IList<IStatusParameterSortHelper> graphStyle)
        {
            _context = context;
            _items = items;
            _graphStyle = graphStyle;
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is StatusViewHolder viewHolderStatus)) return;

            viewHolderStatus = CreateGridItemLayout(viewHolderStatus, _items[position], position);
            // Layout and value are applied before this check, so an item without a name still
            // shows its value.
            if (_items[position].Name == null) return;

            viewHolderStatus.NameTextView.Text = _items[position].Name;

            if (_items[position].Name.Equals(MotorDirection))
                viewHolderStatus.MotorDirectionImageView.Visibility = ViewStates.Visible;
        }

        private StatusViewHolder CreateGridItemLayout(StatusViewHolder myHolder, ParameterAccessor parameterAccessor,
            int position)
        {
            if (parameterAccessor == null) return myHolder;
            // Graph cells are two rows tall; BuildSmallCellLayout later sets the height of these
            // same parameters back to one row.
            var parms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, _height * 2);
            myHolder.ItemMainLayout.LayoutParameters = parms;

            myHolder.GraphValueTextView.Visibility = ViewStates.Visible;
            myHolder.HelperLayout.Visibility = ViewStates.Gone;
            if (!_originalLayoutParametersSet)
            {
                _originalLayoutParameters = myHolder.GraphValueTextView.LayoutParameters;
                _originalLayoutParametersSet = true;
            }
            myHolder.GraphValueTextView.LayoutParameters = _originalLayoutParameters;

            string value = string.Empty;
            if (parameterAccessor.Value == null) return myHolder;

            // HEX and BIN values are shown raw with no unit, and value stays empty, so past
            // position 2 such an item gets an ActualValue of 0.
            if (parameterAccessor.Formatter == "HEX" || parameterAccessor.Formatter == "BIN")
            {
                myHolder.GraphValueTextView.Text = parameterAccessor.Value;
            }
            else
            {
                var (item1, item2) = StatusVm.ParseValues(parameterAccessor.Value);
                string unit = item1;
                value = item2;

                // An integer with no number becomes "0", so the text reads "0 unit" and the parse
                // below yields 0.
                if (string.IsNullOrEmpty(value)) 
                    value = parameterAccessor.Type == ParameterType.Integer ? "0" : "";

                myHolder.ValueUnitTextView.Text = unit;
                myHolder.GraphValueTextView.Text = value + " " + unit;
            }

            // Positions 0, 1 and 2 get a compact one-row cell with centred text and no graph.
            if (position <= 2)
            {
                return BuildSmallCellLayout(myHolder);
            }

            // Parsed with the invariant culture, so '.' is the decimal point; any text that fails
            // to parse gives 0.
            double actualValue = double.TryParse(value, NumberStyles.Any,
                CultureInfo.InvariantCulture, out double num) ? num : 0;
            myHolder.ActualValue = actualValue;

            return CreateShapeType(myHolder, parameterAccessor, position);
        }

        private StatusViewHolder BuildSmallCellLayout(StatusViewHolder myHolder)
        {
            var unit = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
            myHolder.GraphArcLayout.Visibility = ViewStates.Gone;
            myHolder.GraphRectLayout.Visibility = ViewStates.Gone;
            myHolder.GraphCircleLayout.Visibility = ViewStates.Gone;
            myHolder.HelperLayout.Visibility = ViewStates.Gone;

            unit.AddRule(LayoutRules.CenterVertical);
            unit.AddRule(LayoutRules.CenterHorizontal);
            unit.SetMargins(0, 0, 0, 0);

            myHolder.ItemMainLayout.LayoutParameters.Height = _height;

            myHolder.GraphValueTextView.SetTextSize(ComplexUnitType.Dip, 17);

            myHolder.GraphValueTextView.LayoutParameters = unit;
            return myHolder;
        }

        private StatusViewHolder BuildLastCellLayout(StatusViewHolder myHolder)
        {
            var unit = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
            myHolder.GraphArcLayout.Visibility = ViewStates.Gone;
            myHolder.GraphRectLayout.Visibility = ViewStates.Gone;
            myHolder.GraphCircleLayout.Visibility = ViewStates.Gone;
            myHolder.HelperLayout.Visibility = ViewStates.Gone;

            myHolder.NameTextView.Text = "Status Message";

            unit.AddRule(LayoutRules.AlignParentBottom);
            unit.AddRule(LayoutRules.CenterHorizontal);
            unit.SetMargins(0, 0, 0, 15);

            myHolder.ItemMainLayout.LayoutParameters.Height = Convert.ToInt32(_height / 1.5);

            myHolder.GraphValueTextView.SetTextSize(ComplexUnitType.Dip, 15);

            myHolder.GraphValueTextView.LayoutParameters = unit;
            return myHolder;
        }

        private StatusViewHolder CreateShapeType(StatusViewHolder myHolder, IParameterViewModel param, int position)
        {
            myHolder.GraphValueTextView.SetTextSize(ComplexUnitType.Dip, 22);

            // Non-integer items show only their value text, with all three graph layouts hidden.
            if (param.Type != ParameterType.Integer)
            {
                myHolder.GraphArcLayout.Visibility = ViewStates.Gone;
                myHolder.GraphRectLayout.Visibility = ViewStates.Gone;
                myHolder.GraphCircleLayout.Visibility = ViewStates.Gone;

                return myHolder;
            }

            // Min and Max live on the holder. They start at the first value it shows for a
            // position and afterwards only widen.
            bool samePosition = myHolder.BoundPosition == position;
            // Recording the position lets the next bind tell whether this holder was recycled to
            // another item, in which case the range restarts.
            myHolder.BoundPosition = position;

            if (!myHolder.IsInitialized || !samePosition)
            {
                // For a positive first value such as 40, Min and Max are both 40, so the bar and
                // circle start full and the arc sweep is 0.
                myHolder.Max = myHolder.ActualValue;
                myHolder.Min = myHolder.ActualValue;

                myHolder.IsInitialized = true;
            }
            else
            {
                if (myHolder.ActualValue > myHolder.Max)
                    myHolder.Max = myHolder.ActualValue;

                if (myHolder.ActualValue < myHolder.Min)
                    myHolder.Min = myHolder.ActualValue;
            }

            if (_graphStyle[position].Style == GraphStyle.Arc)
            {
                myHolder.GraphArcLayout.Visibility = ViewStates.Visible;
                myHolder.GraphRectLayout.Visibility = ViewStates.Gone;
                myHolder.GraphCircleLayout.Visibility = ViewStates.Gone;

                myHolder.HelperLayout.Visibility = ViewStates.Visible;

                // The arc starts at 0 degrees and sweeps by CalculateArcAngle's result, which lies
                // between -180 and 0 for values within Min and Max.
                var shapeDrawableArc = new ShapeDrawable(new ArcShape(0, CalculateArcAngle(myHolder.ActualValue, myHolder.Min, myHolder.Max)));
                shapeDrawableArc.SetIntrinsicHeight(_context.Resources!.GetDimensionPixelSize(Resource.Dimension.PaddingHorizontalSmall) + _context.Resources.GetDimensionPixelSize(Resource.Dimension.PaddingVerticalSmall));
                shapeDrawableArc.SetIntrinsicWidth(_context.Resources!.GetDimensionPixelSize(Resource.Dimension.PaddingHorizontalNormal) + _context.Resources.GetDimensionPixelSize(Resource.Dimension.PaddingVerticalSmall));
                shapeDrawableArc.Paint.Color = Color.LightGray;

                myHolder.GraphArcDrawableImageView.SetImageBitmap(null);
                myHolder.GraphArcDrawableImageView.SetImageDrawable(null);

                myHolder.GraphArcDrawableImageView.SetImageDrawable(shapeDrawableArc);
            }

            if (_graphStyle[position].Style == GraphStyle.Rectangle)
            {
                myHolder.GraphArcLayout.Visibility = ViewStates.Gone;
                myHolder.GraphRectLayout.Visibility = ViewStates.Visible;
                myHolder.GraphCircleLayout.Visibility = ViewStates.Gone;

                myHolder.HelperLayout.Visibility = ViewStates.Gone;

                // Fraction of the running Max; for example, 25 with a Max of 100 gives 0.25.
                double width = (myHolder.ActualValue / myHolder.Max) ;

                // ClipDrawable levels run from 0 to 10000, so 0.25 becomes 2500 and only the left
                // quarter of the orange colour is drawn.
                var level = 10000 * width;
                var clipDrawable = new ClipDrawable(
                    new ColorDrawable(new Color(ResourcesCompat.GetColor(_context.Resources, Resource.Color.orange_light, _context.Theme))),
                    GravityFlags.Left, ClipDrawableOrientation.Horizontal);

                myHolder.GraphRectDrawableImageView.SetImageDrawable(clipDrawable);
                ((ClipDrawable)myHolder.GraphRectDrawableImageView.Drawable).SetLevel((int)level);
            }

            if (_graphStyle[position].Style == GraphStyle.Circle)
            {
                myHolder.GraphArcLayout.Visibility = ViewStates.Gone;
                myHolder.GraphRectLayout.Visibility = ViewStates.Gone;
                myHolder.GraphCircleLayout.Visibility = ViewStates.Visible;

                myHolder.HelperLayout.Visibility = ViewStates.Gone;

                myHolder.GraphCircleProgressBar.Max = 100;
                // Progress is the truncated percentage of Max; for example, 33 of 40 gives 82.
                myHolder.GraphCircleProgressBar.Progress = (int) ((myHolder.ActualValue / myHolder.Max) * 100);
            }

            return myHolder;
        }


        /// <summary>
        /// Measures positive values against max and negative ones against min. For example, 50 with
        /// a max of 100 gives -90, -5 with a min of -10 gives -90, and a value at its bound gives
        /// 0. Zero, or a bound within 0.01 of zero, gives -180.
        /// </summary>
        public float CalculateArcAngle(double value, double min, double max)
        {
            if (value > 0)
            {
                if (Math.Abs(max) > 0.01)
                    return 180f * ((float)value / (float)max) - 180f;
            }
            else if (value < 0 && Math.Abs(min) > 0.01)
            {
                return 180f * ((float)value * -1f / ((float)min * -1f)) - 180f;
            }

            return -180;
        }

        /// <summary>
        /// Places value on a span from -|min| to |max| as a fraction; with a min of -10, a max of
        /// 30 and a value of 10, it gives 20 / 40 = 0.5.
        /// </summary>
        public float CalculateRectWidth(double value, double min, double max)
        {
            return (float)(Math.Abs(min) + value) / (float)(Math.Abs(min) + Math.Abs(max));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = (LayoutInflater)parent.Context.GetSystemService(Context.LayoutInflaterService);
            // Recomputed each time a holder is created, and every cell is as wide as the parent.
            _height = (int)(Convert.ToDouble(parent.MeasuredHeight) / 5.3);
            _width = parent.MeasuredWidth;
            var view = inflater.Inflate(Resource.Layout.dashboard_item_status, parent, false);
            view.LayoutParameters = new RecyclerView.LayoutParams(_width, _height);

            // The holder gets OnClick as its callback, which forwards the clicked position to
            // ItemClick subscribers.
            return new StatusViewHolder(view, OnClick);
        }

        public void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        public override int ItemCount => _items.Count;

        /// <summary>
        /// Clears the shared list; neither this method nor AddItems raises a change notification.
        /// </summary>
        public void RemoveAllViews()
        {
            _items.Clear();
        }

        public void AddItems(IList<ParameterAccessor> items)
        {
            foreach (var item in items)
            {
                _items.Add(item);
            }
        }
    }
}
