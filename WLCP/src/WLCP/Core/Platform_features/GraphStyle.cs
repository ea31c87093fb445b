namespace WLCP.Core.Platform_features
{
    /// <summary>
    /// Chart style of a status tile; 0..2 index the chart drawables, NotSelected shows no chart.
    /// </summary>
    public enum GraphStyle
    {
        Arc = 0,
        Rectangle = 1,
        Circle = 2,
        NotSelected = 4
    }
}
