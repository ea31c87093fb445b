// Stands in for Android.Text.Method (IMovementMethod, LinkMovementMethod, ScrollingMovementMethod) and Android.Text.Style.ClickableSpan of Mono.Android.
namespace Android.Text.Method
{
    /// <summary>How a text view moves through its text.</summary>
    public interface IMovementMethod
    {
    }

    /// <summary>Lets the user tap links in a text view.</summary>
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static LinkMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    /// <summary>Lets the user scroll a text view.</summary>
    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}

namespace Android.Text.Style
{
    /// <summary>A span the user can tap.</summary>
    public abstract class ClickableSpan : Java.Lang.Object
    {
        public abstract void OnClick(Views.View widget);
    }
}
