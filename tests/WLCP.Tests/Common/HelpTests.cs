using System;
using System.Linq;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.clouds;
using Xunit;
using StandInChatbot = Chatbot.Stub.ChatbotServer;
using ChatbotSetting = WLCP.Core.Connection.ChatbotServer;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// The help chat on the demo drive through the app's wiring, against the stand-in chatbot on
    /// 127.0.0.1 (the chatbot address setting points there).
    /// </summary>
    public class HelpTests : IDisposable
    {
        private readonly AppWiring _app = new AppWiring();
        private readonly StandInChatbot _chatbot = new StandInChatbot().Start();

        public HelpTests()
        {
            ChatbotSetting.Url = _chatbot.AskUrl;
        }

        public void Dispose()
        {
            _chatbot.Dispose();
        }

        private async Task<HelpViewModel> OpenAsync()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
            var help = _app.Get<HelpViewModel>();
            await help.InitializeBotAsync();
            return help;
        }

        [Fact]
        public async Task AQuestionGetsTheChatbotsReply()
        {
            var help = await OpenAsync();
            Assert.True(help.IsChatbotInitialized);
            Assert.Equal(MessageType.Reply, help.Messages[0].Type);
            Assert.Equal("Hello! What can I help you with?", help.Messages[0].Text);
            Assert.Contains(help.Messages[1].Actions, a => a.Type == MessageActionType.ButtonAction && a.DataAutoFillText == "LCP copy");

            await help.SendMessage("How do I make a backup?");

            Assert.Equal(4, help.Messages.Count);
            Assert.Equal((MessageType.User, "How do I make a backup?"), (help.Messages[2].Type, help.Messages[2].Text));
            var answer = help.Messages[3];
            Assert.Equal(MessageType.BotAction, answer.Type);
            var link = answer.Actions.Single();
            Assert.Equal(MessageActionType.LinkAction, link.Type);
            Assert.Equal(link.Text, answer.Text.Substring(link.StartIndex, link.Text.Length));
            Assert.False(help.IsThinking);
        }

        [Fact]
        public async Task TheConversationGoesOnAndAnUnknownQuestionIsQuotedBack()
        {
            var help = await OpenAsync();
            await help.SendMessage("xyzzy");
            await help.SendMessage("plugh");

            Assert.Contains("\"xyzzy\" (question 1)", help.Messages[3].Text);
            Assert.Contains("\"plugh\" (question 2)", help.Messages[5].Text);
            Assert.Equal(6, help.Messages[5].Actions.Count(a => a.Type == MessageActionType.ButtonAction));
        }

        [Fact]
        public async Task TheManualIsOfferedAsALinkToOpen()
        {
            var help = await OpenAsync();
            await help.SendMessage("Where is the manual?");

            var open = help.Messages.Last().Actions.Single();
            Assert.Equal(MessageActionType.OpenLink, open.Type);
            Assert.Equal($"http://127.0.0.1:{_chatbot.Port}/manual", open.DataAutoFillText);
        }

        [Fact]
        public async Task WhenTheChatbotDoesNotAnswerTheUserIsTold()
        {
            _chatbot.Dispose();
            var help = await OpenAsync();

            Assert.False(help.IsChatbotInitialized);
            Assert.Equal(AppResources.Help_NoAnswer, help.Messages.Single().Text);

            await help.SendMessage("alarm");
            Assert.Equal(AppResources.Help_NoAnswer, help.Messages.Last().Text);
            Assert.Equal(3, help.Messages.Count);
        }
    }
}
