// Stands in for Android.App.Dialog and AlertDialog (with its Builder) of Mono.Android: a shown dialog sits on top of the screen until dismissed.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>A window over the activity; the back key cancels it when it is cancelable.</summary>
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context);
        }

        public Context Context { get; }

        public Window Window { get; }

        internal string Title { get; private set; }

        internal bool Cancelable { get; set; } = true;

        public bool IsShowing { get; private set; }

        public void SetTitle(string title) => Title = title;

        /// <summary>
        /// The flag is ignored in this stub, unlike Android, where true makes a touch outside the
        /// dialog's window cancel the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetContentView(View view) => Window.SetContent(view);

        public T FindViewById<T>(int id) where T : View => Window.Content.FindViewById<T>(id);

        public virtual void Show()
        {
            if (IsShowing)
                return;
            OnBeforeShow();
            IsShowing = true;
            AppHost.ShowDialog(this);
        }

        /// <summary>Builds the content before the first show.</summary>
        internal virtual void OnBeforeShow()
        {
        }

        public void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            AppHost.RemoveDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Cancels: CancelEvent, then dismissed.</summary>
        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public event EventHandler CancelEvent;

        public event EventHandler DismissEvent;
    }

    /// <summary>A dialog with a title, a message or list, an optional custom view and up to three buttons.</summary>
    public class AlertDialog : Dialog
    {
        private readonly Builder.Parameters _parameters;
        private View _customView;
        private bool _built;

        internal AlertDialog(Context context, Builder.Parameters parameters) : base(context)
        {
            _parameters = parameters;
            Cancelable = parameters.Cancelable;
            if (parameters.Title != null)
                SetTitle(parameters.Title);
        }

        public void SetView(View view) => _customView = view;

        internal override void OnBeforeShow()
        {
            if (_built)
                return;
            _built = true;
            var p = _parameters;
            var content = new LinearLayout(Context);
            if (p.CustomTitle != null)
                content.AddView(p.CustomTitle);
            if (p.Message != null)
                content.AddView(new TextView(Context) { Id = Android.Resource.Id.Message, Text = p.Message });
            if (p.Items != null)
            {
                var list = new ListView(Context) { Id = Android.Resource.Id.List, ChoiceMode = ChoiceMode.Single };
                list.Adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleListItem1, p.Items);
                list.SetItemChecked(p.CheckedItem, true);
                list.ItemClick += (s, e) => p.ItemsHandler?.Invoke(this, new DialogClickEventArgs(e.Position));
                content.AddView(list);
            }
            var custom = _customView ?? CreateCustomView();
            if (custom != null)
            {
                var frame = new FrameLayout(Context) { Id = Android.Resource.Id.Custom };
                frame.AddView(custom);
                content.AddView(frame);
            }
            AddButton(content, Android.Resource.Id.Button1, p.Positive, -1);
            AddButton(content, Android.Resource.Id.Button2, p.Negative, -2);
            AddButton(content, Android.Resource.Id.Button3, p.Neutral, -3);
            SetContentView(content);
        }

        /// <summary>The content of a subclass's own dialog (date or time entry).</summary>
        internal virtual View CreateCustomView() => null;

        private void AddButton(ViewGroup content, int id, (string Text, EventHandler<DialogClickEventArgs> Handler)? button, int which)
        {
            if (button == null)
                return;
            var view = new Button(Context) { Id = id, Text = button.Value.Text };
            var handler = button.Value.Handler;
            view.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            content.AddView(view);
        }

        /// <summary>Collects the parts of an alert dialog; Create makes a dialog of what was set so far.</summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly Parameters _parameters = new Parameters();

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title)
            {
                _parameters.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _parameters.Message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _parameters.Cancelable = cancelable;
                return this;
            }

            public Builder SetCustomTitle(View view)
            {
                _parameters.CustomTitle = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _parameters.Positive = (text, handler);
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.GetString(textId), handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _parameters.Negative = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.GetString(textId), handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _parameters.Neutral = (text, handler);
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                _parameters.Items = items;
                _parameters.CheckedItem = checkedItem;
                _parameters.ItemsHandler = handler;
                return this;
            }

            public AlertDialog Create() => new AlertDialog(_context, _parameters.Copy());

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            internal sealed class Parameters
            {
                internal string Title;
                internal string Message;
                internal bool Cancelable = true;
                internal View CustomTitle;
                internal (string, EventHandler<DialogClickEventArgs>)? Positive;
                internal (string, EventHandler<DialogClickEventArgs>)? Negative;
                internal (string, EventHandler<DialogClickEventArgs>)? Neutral;
                internal IList<string> Items;
                internal int CheckedItem;
                internal EventHandler<DialogClickEventArgs> ItemsHandler;

                internal Parameters Copy() => (Parameters)MemberwiseClone();
            }
        }
    }
}
