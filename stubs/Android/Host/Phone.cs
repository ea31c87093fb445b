// Stands in for the person holding the phone: starts the app and taps, types, selects and goes back, then waits for the app to settle.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Android.Preferences;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// Acts on the running app as a user would. Each action runs on the UI thread and returns once
    /// the app has been idle for a moment; a view must be on screen and enabled to take input.
    /// </summary>
    public static class Phone
    {
        /// <summary>How long the UI thread must be idle before an action counts as done.</summary>
        public static int SettleMilliseconds { get; set; } = 100;

        /// <summary>Loads the app assembly from the path and starts it.</summary>
        public static void Start(string appAssemblyPath)
        {
            var path = Path.GetFullPath(appAssemblyPath);
            var directory = Path.GetDirectoryName(path);
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                var candidate = Path.Combine(directory, name.Name + ".dll");
                return File.Exists(candidate) ? context.LoadFromAssemblyPath(candidate) : null;
            };
            Start(AssemblyLoadContext.Default.LoadFromAssemblyPath(path));
        }

        /// <summary>Starts the app of the assembly.</summary>
        public static void Start(Assembly app)
        {
            AppHost.Start(app);
            Settle();
        }

        /// <summary>The exception that crashed the app, or null while it runs.</summary>
        public static Exception Crash => MainThread.Crash;

        /// <summary>The screen as text.</summary>
        public static string Show() => MainThread.Invoke(Screen.Print);

        /// <summary>The on-screen view with the id name.</summary>
        public static View View(string idName) => MainThread.Invoke(() => Screen.Find(idName));

        /// <summary>Taps the view: a click, a tap on a text's first link, or on a preference row its toggle.</summary>
        public static void Tap(string idName) => Act(idName, view =>
        {
            if (view is TextView text && !text.HasOnClickListeners && text.TextFormatted is SpannableString spannable
                && spannable.Spans.FirstOrDefault(s => s.Span is ClickableSpan).Span is ClickableSpan link)
                return () => link.OnClick(text);
            return view.PerformTap;
        });

        /// <summary>Types the text into the EditText (or the first EditText inside the view), replacing its text.</summary>
        public static void Type(string idName, string text) => Act(idName, view =>
        {
            var edit = EditTextIn(view);
            return () => edit.Text = text;
        });

        /// <summary>Presses Enter in the EditText (or the first EditText inside the view).</summary>
        public static void Enter(string idName) => Act(idName, view =>
        {
            var edit = EditTextIn(view);
            return () => edit.PerformKey(Keycode.Enter);
        });

        /// <summary>
        /// Picks item N: of a spinner, list, recycler view, pager, tab row, seek bar (value),
        /// number picker (value), bottom navigation bar, radio group or list preference.
        /// </summary>
        public static void Select(string idName, int n) => Act(idName, view =>
        {
            if (n < 0 || n >= Items(view))
                throw new InvalidOperationException(idName + " has no item " + n);
            switch (view)
            {
                case Spinner spinner:
                    return () => spinner.SetSelection(n);
                case ListView list:
                    return () => list.PerformItemClick(n);
                case RecyclerView recycler:
                    return recycler.GetChildAt(n).PerformTap;
                case ViewPager pager:
                    return () => pager.SetCurrentItem(n, true);
                case TabLayout tabs:
                    return () => tabs.Select(n);
                case SeekBar seekBar:
                    return () => seekBar.Drag(n);
                case NumberPicker picker:
                    return () => picker.Pick(n);
                case BottomNavigationView navigation:
                    return () => navigation.Pick(n);
                case RadioGroup group:
                    return group.Children.OfType<RadioButton>().ElementAt(n).PerformTap;
                default:
                    var row = (PreferenceRow)view;
                    return () => row.Pick(n);
            }
        });

        /// <summary>How many items (or the highest value plus one) the view offers.</summary>
        private static int Items(View view)
        {
            switch (view)
            {
                case Spinner spinner: return spinner.Adapter?.Count ?? 0;
                case ListView list: return list.ChildCount;
                case RecyclerView recycler: return recycler.ChildCount;
                case ViewPager pager: return pager.Adapter?.Count ?? 0;
                case TabLayout tabs: return tabs.Tabs.Count;
                case SeekBar seekBar: return seekBar.Max + 1;
                case NumberPicker picker: return picker.MaxValue + 1;
                case BottomNavigationView navigation: return navigation.Menu.Size();
                case RadioGroup group: return group.Children.OfType<RadioButton>().Count();
                case PreferenceRow row when row.Preference is ListPreference list: return list.EntryValues.Length;
                default: throw new InvalidOperationException(view.GetType().Name + " has no items to select");
            }
        }

        /// <summary>The back key.</summary>
        public static void Back()
        {
            MainThread.Post(AppHost.Back);
            Settle();
        }

        /// <summary>Lets the app run for the time, then until it is idle.</summary>
        public static void Wait(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
            Settle();
        }

        /// <summary>
        /// Finds the view and prepares the input (a wrong id or item fails here, as the user's
        /// mistake); the input itself then runs on the UI thread, where an exception of the app
        /// crashes it as on a phone.
        /// </summary>
        private static void Act(string idName, Func<View, Action> prepare)
        {
            var input = MainThread.Invoke(() =>
            {
                var view = Screen.Find(idName);
                if (!view.Enabled)
                    throw new InvalidOperationException(idName + " is disabled");
                return prepare(view);
            });
            MainThread.Post(input);
            Settle();
        }

        private static EditText EditTextIn(View view)
        {
            if (view is EditText edit)
                return edit;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    if (child.Visibility == ViewStates.Visible && (child is EditText || child is ViewGroup))
                    {
                        try
                        {
                            return EditTextIn(child);
                        }
                        catch (InvalidOperationException)
                        {
                        }
                    }
                }
            }
            throw new InvalidOperationException("no text field in " + view.GetType().Name);
        }

        private static void Settle() => MainThread.WaitIdle(SettleMilliseconds, 30000);
    }
}
