// Stands in for Android.Util.DisplayMetrics and ComplexUnitType of Mono.Android.
namespace Android.Util
{
    /// <summary>Size and density of the screen.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1;

        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }

    /// <summary>Units of a dimension.</summary>
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }
}
