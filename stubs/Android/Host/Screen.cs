// Stands in for the phone's screen: says which views are on it, finds them by id name and prints them as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Preferences;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    /// <summary>The views on screen: the current activity's window and the dialogs over it.</summary>
    public static class Screen
    {
        /// <summary>True when the view and its ancestors are visible, it is in a shown window and not in a closed drawer.</summary>
        public static bool IsOnScreen(View view)
        {
            for (var current = view; current != null; current = current.Parent as View)
            {
                if (current.Visibility != ViewStates.Visible)
                    return false;
                if (current.Parent is DrawerLayout drawer && drawer.IsClosedDrawer(current))
                    return false;
                // Whether a view counts as on screen depends only on visibility flags, closed
                // drawers and its window being shown. Its size, position, scrolling and any view
                // drawn over it are never checked, so a view a user could not see on a phone can
                // still be found here.
                if (current.Parent is ViewRoot root)
                    return Windows().Contains(root.Window);
            }
            return false;
        }

        /// <summary>The on-screen view with the id name ("name" from the app's Resource.Id, or "android:name"); the top dialog is searched first.</summary>
        public static View Find(string idName)
        {
            var id = IdOf(idName);
            foreach (var window in Windows().Reverse())
            {
                var match = Descendants(window.Content).FirstOrDefault(v => v.Id == id && IsOnScreen(v));
                if (match != null)
                    return match;
            }
            // A view that is missing or hidden throws here. Android's FindViewById instead gives
            // null for an id it cannot find.
            throw new InvalidOperationException(idName + " is not on screen");
        }

        internal static int IdOf(string idName)
        {
            if (idName.StartsWith("android:"))
            {
                // The match ignores case, so "android:home" finds the Resource.Id field named
                // Home.
                var field = typeof(Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, idName.Substring(8), StringComparison.OrdinalIgnoreCase));
                if (field != null)
                    return (int)field.GetValue(null);
            }
            return ResourceTable.IdOf("id", idName) ?? throw new InvalidOperationException("The app has no id " + idName);
        }

        /// <summary>The screen as text: activity, dialog, last toast, then every visible view with an id or text.</summary>
        public static string Print()
        {
            var text = new StringBuilder();
            var activity = AppHost.CurrentActivity;
            text.AppendLine("activity: " + (activity == null ? "(none: the app is closed)" : activity.GetType().Name));
            var dialog = AppHost.CurrentDialog;
            if (dialog != null)
                text.AppendLine("dialog: " + (dialog.Title ?? dialog.GetType().Name));
            if (AppHost.LastToast != null)
                text.AppendLine("toast: " + AppHost.LastToast);
            if (MainThread.Crash != null)
                text.AppendLine("crash: " + MainThread.Crash.GetType().Name + ": " + MainThread.Crash.Message);
            foreach (var window in Windows())
            {
                text.AppendLine(window == activity?.Window ? "[activity]" : "[dialog]");
                PrintTree(window.Content, 1, text);
            }
            return text.ToString();
        }

        private static IEnumerable<Window> Windows()
        {
            var activity = AppHost.CurrentActivity;
            if (activity != null)
                yield return activity.Window;
            foreach (var dialog in AppHost.Dialogs)
                yield return dialog.Window;
        }

        private static IEnumerable<View> Descendants(View view)
        {
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.ToList())
                {
                    foreach (var descendant in Descendants(child))
                        yield return descendant;
                }
            }
        }

        private static void PrintTree(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var name = view.Id == View.NoId ? null : ResourceTable.NameOf("id", view.Id);
            var state = State(view);
            var shown = name != null || state.Length > 0;
            if (shown)
                text.AppendLine(new string(' ', depth * 2) + (name ?? "-") + " " + view.GetType().Name + state);
            if (view is ViewGroup group && !(view is PreferenceRow))
            {
                foreach (var child in group.Children.ToList())
                {
                    if (group is DrawerLayout drawer && drawer.IsClosedDrawer(child))
                    {
                        text.AppendLine(new string(' ', (depth + 1) * 2) + "(closed drawer)");
                        continue;
                    }
                    PrintTree(child, shown ? depth + 1 : depth, text);
                }
            }
        }

        /// <summary>The text and state of a view, as " \"text\" [state]".</summary>
        private static string State(View view)
        {
            var parts = new List<string>();
            switch (view)
            {
                case CompoundButton button:
                    parts.Add(button.Checked ? "checked" : "unchecked");
                    break;
                case SeekBar seek:
                    parts.Add("progress=" + seek.Progress + "/" + seek.Max);
                    break;
                case ProgressBar bar when bar.Progress > 0:
                    parts.Add("progress=" + bar.Progress + "/" + bar.Max);
                    break;
                case NumberPicker picker:
                    parts.Add("value=" + picker.Value + " [" + picker.MinValue + ".." + picker.MaxValue + "]");
                    break;
                case Spinner spinner:
                    parts.Add("selected=" + spinner.SelectedItemPosition + " of " + (spinner.Adapter?.Count ?? 0));
                    break;
                case ListView list:
                    parts.Add("items=" + (list.Adapter?.Count ?? 0));
                    break;
                case ViewPager pager:
                    parts.Add("page=" + pager.CurrentItem + " of " + (pager.Adapter?.Count ?? 0));
                    break;
                case TabLayout tabs:
                    parts.Add("tabs=" + string.Join("|", tabs.Tabs.Select(t => t.Position == tabs.SelectedPosition ? "*" + t.Text : t.Text)));
                    break;
                case BottomNavigationView navigation:
                    parts.Add("menu=" + string.Join("|", Enumerable.Range(0, navigation.Menu.Size()).Select(i => navigation.Menu.GetItem(i))
                        .Select(item => (item.IsChecked ? "*" : "") + (ResourceTable.NameOf("id", item.ItemId) ?? item.ItemId.ToString()))));
                    break;
                case Support.V7.Widget.RecyclerView recycler:
                    parts.Add("items=" + recycler.ChildCount);
                    break;
                case WebView web when web.Data != null:
                    parts.Add("page=\"" + Shorten(Text.Html.FromHtml(web.Data).ToString()) + "\"");
                    break;
                case OxyPlot.Xamarin.Android.PlotView plot:
                    parts.Add(plot.Model == null ? "no model" : "model=\"" + plot.Model.Title + "\" series=" + plot.Model.Series.Count);
                    break;
                case PreferenceRow row:
                    parts.Add("\"" + row.Preference.Title + "\"");
                    if (row.Preference.Summary != null)
                        parts.Add("summary=\"" + row.Preference.Summary + "\"");
                    if (row.Preference is TwoStatePreference twoState)
                        parts.Add(twoState.Checked ? "checked" : "unchecked");
                    if (row.Preference is ListPreference listPreference)
                        parts.Add("value=" + listPreference.Value + " entries=" + string.Join("|", listPreference.Entries));
                    break;
            }
            if (view is TextView textView)
            {
                if (textView.Text.Length > 0)
                    parts.Insert(0, "\"" + Shorten(textView.Text) + "\"");
                else if (!string.IsNullOrEmpty(textView.Hint))
                    parts.Insert(0, "hint=\"" + textView.Hint + "\"");
            }
            if (view is ImageView image && image.Drawable != null)
                parts.Add("image=" + image.Drawable);
            if (!view.Enabled)
                parts.Add("disabled");
            return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
        }

        private static string Shorten(string text)
        {
            text = text.Replace("\r", "").Replace("\n", "\\n");
            return text.Length > 120 ? text.Substring(0, 117) + "..." : text;
        }
    }
}
