/*
 * Runs a help chat over the connected drive. InitializeBotAsync clears the conversation and sends
 * an empty message to open a new one, and SendMessage shows the user's text and passes it on.
 * AskAsync sends a ChatbotRequest with the conversation id and current language through the device
 * inside RunThinkingAsync. It then adds the reply messages to Messages, or a no-answer message
 * when nothing usable came back. The conversation id from each reply is kept for the next request.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Models;
using WLCP.Common.Source.ViewModels.clouds;
using WLCP.Core.Connection;
using WLCP.Core.Logger;
using WLCP.Core.Serialization;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Help screen: a chat with the help service (chatbot), reached through the connected drive's
    /// SendChatBotMessageAsync with JSON messages (ChatbotRequest / ChatbotResponse).
    /// </summary>
    public class HelpViewModel : WlcpViewModelBase
    {
        private readonly ISerializer _serializer;
        private readonly ISettings _settings;
        private readonly ILogger _logger;
        /// <summary>
        /// Null until the service returns one; it is sent with each request.
        /// </summary>
        private string _conversationId;

        public HelpViewModel(IDeviceConnection deviceConnection, ISerializer serializer, ISettings settings, ILogger logger) : base(deviceConnection)
        {
            _serializer = serializer;
            _settings = settings;
            _logger = logger;
            Title = AppResources.Help_ChatbotTitle;
        }

        public string ChatbotTitle => AppResources.Help_ChatbotTitle;

        /// <summary>
        /// True once the help service opened the conversation.
        /// </summary>
        public bool IsChatbotInitialized { get; private set; }

        public ObservableCollection<IChatbotMessage> Messages { get; } = new ObservableCollection<IChatbotMessage>();

        /// <summary>
        /// Opens a conversation; the service's greeting is shown.
        /// </summary>
        public async Task InitializeBotAsync()
        {
            _conversationId = null;
            // The flag is set only here, so a failed opening leaves it false, and later sends pass
            // false as the initialized argument.
            IsChatbotInitialized = await AskAsync(string.Empty);
        }

        /// <summary>
        /// Shows the user's message and the service's answer.
        /// </summary>
        public async Task SendMessage(string text)
        {
            // Blank text and sends while IsThinking is set are dropped without showing anything.
            if (string.IsNullOrWhiteSpace(text) || IsThinking)
            {
                return;
            }

            Add(new ChatbotMessage { Type = MessageType.User, Text = text });
            await AskAsync(text);
        }

        private async Task<bool> AskAsync(string text)
        {
            ChatbotResponse response = null;
            await RunThinkingAsync(async () =>
            {
                // With no connected device nothing is sent; response stays null and the no-answer
                // message is shown.
                var device = Device;
                if (device == null)
                {
                    return;
                }

                var request = new ChatbotRequest { ConversationId = _conversationId, Message = text, Language = _settings.CurrentLanguage };
                try
                {
                    var answer = await device.SendChatBotMessageAsync(_serializer.Serialize(request), IsChatbotInitialized, CancellationToken);
                    // An empty answer counts as no answer; a deserialization error is caught below
                    // and also ends in the no-answer message.
                    response = string.IsNullOrEmpty(answer) ? null : _serializer.Deserialize<ChatbotResponse>(answer);
                }
                catch (Exception e)
                {
                    _logger?.Warning("The help service answered badly", e);
                }
            });

            // A reply without a message list counts as no reply; returning false here is what
            // leaves IsChatbotInitialized false after a failed opening.
            if (response?.Messages == null)
            {
                Add(new ChatbotMessage { Type = MessageType.Reply, Text = AppResources.Help_NoAnswer });
                return false;
            }

            // A reply without a conversation id keeps the previous one.
            _conversationId = response.ConversationId ?? _conversationId;
            foreach (var message in response.Messages)
            {
                // Null text and actions are replaced with empty ones, so each shown message has a
                // text and an action list.
                message.Text = message.Text ?? string.Empty;
                message.Actions = message.Actions ?? new System.Collections.Generic.List<ChatbotMessageAction>();
                Add(message);
            }

            return true;
        }

        private void Add(IChatbotMessage message)
        {
            Messages.Add(message);
            // The collection reports its own additions; this also notifies bindings to the
            // Messages property itself.
            RaisePropertyChanged(nameof(Messages));
        }
    }
}
