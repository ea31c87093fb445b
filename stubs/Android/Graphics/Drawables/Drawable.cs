// Stands in for Android.Graphics.Drawables (Drawable, ShapeDrawable, ClipDrawable, ColorDrawable) and Drawables.Shapes of Mono.Android.
using Android.Views;

namespace Android.Graphics.Drawables
{
    /// <summary>Something that can be drawn; here it only keeps its name and level.</summary>
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The drawable resource name, for the screen print.</summary>
        internal string Name { get; set; }

        public int Level { get; private set; }

        public bool SetLevel(int level)
        {
            Level = level;
            return true;
        }

        public override string ToString() => Name ?? GetType().Name;
    }

    /// <summary>A drawable of a shape.</summary>
    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shapes.Shape shape)
        {
            Name = "shape:" + shape?.GetType().Name;
        }

        public Paint Paint { get; } = new Paint();

        public void SetIntrinsicHeight(int height)
        {
        }

        public void SetIntrinsicWidth(int width)
        {
        }
    }

    /// <summary>Shows part of another drawable, by level.</summary>
    public class ClipDrawable : Drawable
    {
        public ClipDrawable(Drawable drawable, GravityFlags gravity, ClipDrawableOrientation orientation)
        {
            Name = "clip:" + drawable;
        }
    }

    /// <summary>Clip direction.</summary>
    public enum ClipDrawableOrientation
    {
        Horizontal = 1,
        Vertical = 2
    }

    /// <summary>A plain colour.</summary>
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Name = color.ToString();
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    /// <summary>A geometric shape.</summary>
    public abstract class Shape : Java.Lang.Object
    {
    }

    /// <summary>An arc of an oval.</summary>
    public class ArcShape : Shape
    {
        public ArcShape(float startAngle, float sweepAngle)
        {
        }
    }
}
