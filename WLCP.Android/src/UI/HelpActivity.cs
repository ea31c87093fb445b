/*
 * Chat screen for the help bot. An MvvmLight adapter renders HelpVm.Messages: messages of Reply
 * type use a plain layout, and every other type uses a second layout that also carries clickable
 * links and buttons. Text from the input field or from any action is sent through
 * HelpVm.SendMessage. OnCreate sets the layout, hides the floating button and status bar, wires
 * everything in Init, then starts the bot if the view model has not been initialized. Two bindings
 * keep the screen in step: message changes refresh the list and scroll to its end, and IsThinking
 * locks input and shows the progress overlay.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.UI;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.clouds;
using WLCP.Core.Device;
using Xamarin.Essentials;

namespace WLCP.Android.UI
{
    [Activity(WindowSoftInputMode = SoftInput.AdjustPan)]
    public class HelpActivity : SideMenuActivityBase
    {
        /// <summary>
        /// Holds a row's views and is stored in that row's Tag.
        /// </summary>
        public class ChatItemHolder : Java.Lang.Object
        {
            public TextView MessageBody { get; set; }
            public RelativeLayout RootLayout { get; set; }
            public LinearLayout ButtonLinearLayout { get; set; }
        }
        /// <summary>
        /// Read from the locator on each access, so every handler uses the instance current at that
        /// moment.
        /// </summary>
        private static HelpViewModel HelpVm => ViewModelLocator.Current.HelpVm;

        private EditText _inputField;
        private ImageButton _sendButton;
        private RelativeLayout _progressBar;
        private ListView _chatListView;
        /// <summary>
        /// The bindings are kept in fields so they stay referenced as long as the activity does;
        /// MvvmLight bindings that nothing holds can be collected and stop firing.
        /// </summary>
        Binding _progressBarBinding;
        Binding _messagesBinding;

        /// <summary>
        /// Lazy lookups, valid only after SetContentView has run in OnCreate.
        /// </summary>
        private EditText InputField
        { get { return _inputField ?? (_inputField = FindViewById<EditText>(Resource.Id.chat_input_field)); } }
        private ImageButton SendButton
        { get { return _sendButton ?? (_sendButton = FindViewById<ImageButton>(Resource.Id.chat_send_message)); } }
        private RelativeLayout ProgressBar
        { get { return _progressBar ?? (_progressBar = FindViewById<RelativeLayout>(Resource.Id.chat_progress_bar)); } }
        public ListView ChatListView { get
            { return _chatListView ?? (_chatListView = FindViewById<ListView>(Resource.Id.chat_list_view)); } }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.HelpLayout);
            
            ShowFloatingButton(false);
            ShowGeneralStatusBar(false);

            TitleTextView.Text = HelpVm.ChatbotTitle;

            // Init runs before the bot is initialized, so the adapter and bindings are already in
            // place when the first messages and thinking changes arrive.
            Init();
            if (HelpVm.IsChatbotInitialized == false) // The activity was resurrected from its destroyed-state (app closed)
            {
                await HelpVm.InitializeBotAsync();
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();
        }

        private void Init()
        {
            // Setup adapter:
            ChatListView.Adapter = HelpVm.Messages
                .GetAdapter((position, item, convertView) => ChatItemHolderTemplate(position, item, convertView));
            // Runs when the view model reports a change to Messages. The adapter is told to
            // reload, then the list jumps to the last row; with 5 messages it selects index 4.
            _messagesBinding = this.SetBinding(() => HelpVm.Messages)
                .WhenSourceChanges(() =>
                {
                    BaseAdapter adapter = (BaseAdapter)ChatListView.Adapter;
                    if (adapter != null)
                    {
                        adapter.NotifyDataSetChanged();
                    }
                    ChatListView.SetSelection(adapter.Count - 1);
                });

            

            // Setup the input events
            InputField.KeyPress += async (sender, e) =>
            {
                // Every key is passed through unhandled, so an empty field takes its first
                // character and Enter on an empty field sends nothing.
                e.Handled = false;
                if (InputField.Text != string.Empty)
                {
                    // Only the key-down half of Enter sends, so one press sends once. Marking the
                    // event handled keeps the field from processing the Enter key itself.
                    if ((e.Event.Action == KeyEventActions.Down) && (e.KeyCode == Keycode.Enter))
                    {
                        string message = InputField.Text;
                        // The field is cleared before awaiting the send, so a quick second press
                        // finds it empty and sends nothing, and the user can type the next message
                        // at once.
                        InputField.Text = String.Empty;
                        await HelpVm.SendMessage(message);
                        e.Handled = true;
                    }
                }
                
                
            };
            // Same send path as Enter, for taps on the button.
            SendButton.Click += async (sender, e) =>
            {
                if (InputField.Text != string.Empty)
                {
                    string message = InputField.Text;
                    InputField.Text = String.Empty;
                    await HelpVm.SendMessage(message);
                }
                    
            };

            // Setup thinking indicator
            _progressBarBinding = this.SetBinding(() => HelpVm.IsThinking).WhenSourceChanges(HandleIsThinking);
            
        }

        private void DisableUI()
        {
            InputField.Enabled = false;
            SendButton.Enabled = false;
        }
        private void EnableUI()
        {
            InputField.Enabled = true;
            SendButton.Enabled = true;
        }

        /// <summary>
        /// Disables input and shows the overlay while the bot is thinking, and reverses both when
        /// it stops. It is driven by the IsThinking binding set up in Init.
        /// </summary>
        private void HandleIsThinking()
        {
            if (HelpVm.IsThinking)
            {
                DisableUI();
                ProgressBar.Visibility = ViewStates.Visible;
            }
            else
            {
                EnableUI();
                ProgressBar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Ignores convertView and inflates a fresh row on every call, so buttons added for one
        /// message's actions never carry over into another message's row.
        /// </summary>
        private View ChatItemHolderTemplate(int position, IChatbotMessage item, View convertView)
        {
            ChatItemHolder holder = new ChatItemHolder();
            View row;
            if (item.Type == MessageType.Reply) // Message send by the bot
            {
                row = LayoutInflater.Inflate(Resource.Layout.ChatbotReplyMessage, null);
                holder.MessageBody = row.FindViewById<TextView>(Resource.Id.botReplyMessageBody);
                holder.RootLayout = row.FindViewById<RelativeLayout>(Resource.Id.botReplyRelativeLayout);
                holder.MessageBody.Text = item.Text;
            }
            else // Message send by the user
            {
                row = LayoutInflater.Inflate(Resource.Layout.ChatbotSendMessage, null);
                holder.MessageBody = row.FindViewById<TextView>(Resource.Id.userMessageMessageBody);
                holder.RootLayout = row.FindViewById<RelativeLayout>(Resource.Id.botMessageRelativeLayout);
                holder.ButtonLinearLayout = row.FindViewById<LinearLayout>(Resource.Id.botMessageActions);
                SpannableString spannableText = new SpannableString(item.Text);
                // Each lambda below captures the loop's action variable, which C# creates anew for
                // each foreach iteration, so every link or button sends its own action's
                // DataAutoFillText.
                foreach (IChatbotMessageAction action in item.Actions)
                {
                    if (action.Type == MessageActionType.LinkAction) // Show the action as a link
                    {
                        LinkActionClickableSpan linkAction = new LinkActionClickableSpan();
                        linkAction.Click += async (View v) =>
                        {
                            await HelpVm.SendMessage(action.DataAutoFillText);
                        };
                        // The span starts at StartIndex and covers the length of the action's
                        // text. For StartIndex 6 and text "help" it covers characters 6 to 9, with
                        // end index 10.
                        spannableText.SetSpan(linkAction, action.StartIndex, action.StartIndex + action.Text.Length, SpanTypes.ExclusiveExclusive);
                    }
                        
                    else if (action.Type == MessageActionType.ButtonAction) // Show the action as a button
                    {
                        Button btn = new Button(this);
                        RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
                        btn.LayoutParameters = lp;
                        btn.Text = action.Text;
                        btn.TextSize = 10;
                        // Both the TextView and View minimum sizes are zeroed, so the small 10sp
                        // buttons are not padded out to the default button size.
                        btn.SetMinHeight(0);
                        btn.SetMinimumHeight(0);
                        btn.SetMinWidth(0);
                        btn.SetMinimumWidth(0);
                        holder.ButtonLinearLayout.AddView(btn);

                        btn.Click += async (sender, e) =>
                        {
                            await HelpVm.SendMessage(action.DataAutoFillText);
                        };
                    }
                        
                    else if (action.Type == MessageActionType.OpenLink) // Open the link in a browser when clicked
                    {
                        LinkActionClickableSpan openLink = new LinkActionClickableSpan();
                        openLink.Click += async (View v) =>
                        {
                            // For this action type DataAutoFillText holds the address, which
                            // Xamarin.Essentials opens in the system-preferred browser view.
                            await Xamarin.Essentials.Browser.OpenAsync(new Uri(action.DataAutoFillText), BrowserLaunchMode.SystemPreferred);
                        };
                        spannableText.SetSpan(openLink, action.StartIndex, action.StartIndex + action.Text.Length, SpanTypes.ExclusiveExclusive);
                    }
                        
                }
                holder.MessageBody.TextFormatted = spannableText;
                // An empty body is hidden so a message made only of buttons shows no blank text
                // area.
                if (item.Text.Length == 0)
                {
                    holder.MessageBody.Visibility = ViewStates.Gone;
                }
                // LinkMovementMethod routes taps to the ClickableSpans; without it the links would
                // not respond.
                holder.MessageBody.MovementMethod = LinkMovementMethod.Instance;
            }
            row.Tag = holder;

            if (holder == null)
                return row;
            else
                holder.RootLayout.Tag = position;

            return row;
        }

        /// <summary>
        /// ClickableSpan that forwards taps to a delegate, so each span can carry its own async
        /// lambda.
        /// </summary>
        private class LinkActionClickableSpan: ClickableSpan
        {
            public Action<View> Click;
            public override void OnClick(View widget)
            {
                Click?.Invoke(widget);
            }
        }
    }
}
