/*
 * Holds the views of one status list row along with a value range for that row. The constructor
 * looks up the row's child views and builds two half-disc arc shapes for the arc graph: a larger
 * colored one behind a white one. Min and Max return bounds set by the caller, or fall back to 5%
 * below or above ActualValue. IsInitialized ties these values together: clearing it wipes
 * ActualValue and both bounds.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace WLCP.Android.Adapter.Views
{
    public class StatusViewHolder : RecyclerView.ViewHolder
    {
        public StatusViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            // The listener is optional; without one, clicks do nothing. The position is read at
            // click time.
            itemView.Click += (s, e) => listener?.Invoke(AdapterPosition);

            StatusContentHolderLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.ks_status_content_layout);
            NameTextView = itemView.FindViewById<TextView>(Resource.Id.param_name_textView);
            ValueUnitTextView = itemView.FindViewById<TextView>(Resource.Id.value_unit);
            GraphValueTextView = itemView.FindViewById<TextView>(Resource.Id.graph_value_textView);
            GraphArcLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.ks_status_rela_layout1);
            GraphRectLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.status_rect_graph_layout);
            GraphCircleLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.status_graph_circle_progressbar_layout);
            ItemMainLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.list_item_status_container);
            MotorDirectionImageView = itemView.FindViewById<ImageView>(Resource.Id.value_unit_direction);
            GraphArcDrawableImageView = itemView.FindViewById<ImageView>(Resource.Id.ks_status_arc_drawable1);
            GraphRectDrawableImageView = itemView.FindViewById<ImageView>(Resource.Id.ks_status_rect_drawable);
            GraphCircleProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.graph_circle_progressbar);
            HelperLayout = itemView.FindViewById<LinearLayout>(Resource.Id.status_helper_layout);
            // These two image views are not kept as properties; they only host the arc drawables
            // built in InitializeArc.
            ImageView shapeBgImageView = itemView.FindViewById<ImageView>(Resource.Id.ks_status_arc_drawable2);
            ImageView shapeFrontImageView = itemView.FindViewById<ImageView>(Resource.Id.ks_stastus_arc_drawable3);
            // The foreground arc is forced visible, whatever the layout declares.
            shapeFrontImageView.Visibility = ViewStates.Visible;

            InitializeArc(itemView, shapeBgImageView, shapeFrontImageView);
        }

        private void InitializeArc(View itemView, ImageView shapeBg, ImageView shapeFront)
        {
            // ArcShape(0, -180) starts at the 3 o'clock position and sweeps 180 degrees
            // counterclockwise, so each drawable fills the upper half of its oval.
            _backgroundShape = new ShapeDrawable(new ArcShape(0, -180));
            _foregroundArcShape = new ShapeDrawable(new ArcShape(0, -180));

            // Height and width each add status_graph_height_offset, which makes the background arc
            // larger than the foreground arc, sized with the bare dimensions.
            _backgroundShape.SetIntrinsicHeight(itemView.Resources.GetDimensionPixelSize(Resource.Dimension.status_graph_height) + itemView.Resources.GetDimensionPixelSize(Resource.Dimension.status_graph_height_offset));
            _backgroundShape.SetIntrinsicWidth(itemView.Resources.GetDimensionPixelSize(Resource.Dimension.status_graph_width) + itemView.Resources.GetDimensionPixelSize(Resource.Dimension.status_graph_height_offset));
            // The background is painted in a fixed opaque RGB color and the foreground in white;
            // neither color comes from resources.
            _backgroundShape.Paint.Color = new Color(31, 97, 163);
            shapeBg.SetImageDrawable(_backgroundShape);

            _foregroundArcShape.SetIntrinsicHeight(itemView.Resources.GetDimensionPixelSize(Resource.Dimension.status_graph_height));
            _foregroundArcShape.SetIntrinsicWidth(itemView.Resources.GetDimensionPixelSize(Resource.Dimension.status_graph_width));
            _foregroundArcShape.Paint.Color = new Color(255, 255, 255);
            shapeFront.SetImageDrawable(_foregroundArcShape);
        }

        private ShapeDrawable _backgroundShape;
        private ShapeDrawable _foregroundArcShape;

        /// <summary>
        /// The constructor never sets this, so it stays 0 until a caller assigns it.
        /// </summary>
        public float RectGraphWidthMultiplier { get; set; }

        public RelativeLayout StatusContentHolderLayout { get; set; }

        public TextView NameTextView { get; set; }

        public TextView ValueUnitTextView { get; set; }

        public TextView GraphValueTextView { get; set; }

        public RelativeLayout GraphArcLayout { get; set; }
        public RelativeLayout GraphRectLayout { get; set; }
        public RelativeLayout GraphCircleLayout { get; set; }

        /// <summary>
        /// Not assigned in the constructor; it stays null until a caller sets it.
        /// </summary>
        public ShapeDrawable GraphDrawable { get; set; }

        public ImageView GraphArcDrawableImageView { get; set; }

        public ImageView GraphRectDrawableImageView { get; set; }

        public ProgressBar GraphCircleProgressBar { get; set; }

        public LinearLayout HelperLayout { get; private set; }

        public ImageView MotorDirectionImageView { get; set; }

        public RelativeLayout ItemMainLayout { get; set; }

        /// <summary>
        /// Null means no explicit upper bound, in which case Max derives one from ActualValue.
        /// </summary>
        private double? _max = null;

        public double Max
        {
            get
            {
                if (_max != null)
                {
                    return (double)_max;
                }
                else
                {
                    // Example: with ActualValue 200 and no bound set, this returns 210. Setting
                    // IsInitialized to false right after resets ActualValue to 0, so a following
                    // unset Min read returns 0.
                    double max = this.ActualValue * 1.05;
                    IsInitialized = false;
                    return max;
                }
            }
            set
            {
                this._max = value;
            }
        }

        private double? _min = null;

        public double Min
        {
            get
            {
                if (_min != null)
                {
                    return (double)_min;
                }
                else
                {
                    // With ActualValue 200 and no lower bound, this returns 190. It also clears
                    // IsInitialized, which zeroes ActualValue and drops any Max already set.
                    double min = this.ActualValue * 0.95;
                    IsInitialized = false;
                    return min;
                }
            }
            set
            {
                this._min = value;
            }
        }

        private bool _isInitialized = false;

        /// <summary>
        /// Assigning false, even when the flag is already false, resets ActualValue to 0 and both
        /// bounds to null. Assigning true only raises the flag and keeps the current values.
        /// </summary>
        public bool IsInitialized
        {
            get { return _isInitialized; }
            set
            {
                if (!value)
                {
                    this.ActualValue = 0d;
                    this._min = null;
                    this._max = null;
                }
                _isInitialized = value;
            }
        }

        /// <summary>
        /// Feeds the fallback bounds in Min and Max, which derive from it only while no explicit
        /// bound is set.
        /// </summary>
        public double ActualValue { get; set; }

        /// <summary>
        /// The adapter position whose values Min and Max were collected from; -1 before the first
        /// bind.
        /// </summary>
        public int BoundPosition { get; set; } = -1;
    }
}
