// Stands in for Android.Widget.ImageView and ImageButton of Mono.Android: they keep the name of the picture they show.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
    /// <summary>Shows a picture.</summary>
    public class ImageView : View
    {
        private Drawable _drawable;

        public ImageView(Context context) : base(context)
        {
        }

        /// <summary>The drawable resource shown, for the screen print.</summary>
        internal string ImageName
        {
            get => _drawable?.ToString();
            set => _drawable = value == null ? null : new Drawable { Name = value };
        }

        public Drawable Drawable => _drawable;

        public void SetImageResource(int resId) => ImageName = ResourceTable.NameOf("drawable", resId) ?? "0x" + resId.ToString("x");

        public void SetImageDrawable(Drawable drawable) => _drawable = drawable;

        public void SetImageBitmap(Bitmap bitmap) => _drawable = bitmap == null ? null : new Drawable { Name = "bitmap" };
    }

    /// <summary>A button showing a picture.</summary>
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }
    }
}
