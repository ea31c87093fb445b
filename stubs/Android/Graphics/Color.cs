// Stands in for Android.Graphics (Color, Rect, Typeface, TypefaceStyle, Paint, Bitmap) of Mono.Android.
namespace Android.Graphics
{
    /// <summary>An ARGB colour.</summary>
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b) : this(unchecked((int)0xff000000) | (r << 16) | (g << 8) | b)
        {
        }

        public static Color Black => new Color(unchecked((int)0xff000000));

        public static Color LightGray => new Color(unchecked((int)0xffd3d3d3));

        public int ToArgb() => _argb;

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + _argb.ToString("x8");
    }

    /// <summary>A rectangle.</summary>
    public class Rect : Java.Lang.Object
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }

    /// <summary>A font.</summary>
    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
    }

    /// <summary>Font style.</summary>
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    /// <summary>How shapes are drawn.</summary>
    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
    }

    /// <summary>A picture in memory.</summary>
    public class Bitmap : Java.Lang.Object
    {
    }
}
