// Stand-in for the help chatbot web service: what it answers, worked out from each message.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Chatbot.Stub
{
    /// <summary>
    /// Keeps the conversations and answers a message by the help topic its words name (alarms,
    /// reset, wizard, LCP copy, parameters, manual); a greeting opens a conversation, and a
    /// message naming no topic is quoted back with the topics as buttons.
    /// </summary>
    public sealed class ChatbotBrain
    {
        private sealed class Topic
        {
            public string Name;
            public string[] Words;
            public string Answer;
            public string LinkText;
            public string LinkQuestion;
            public bool OpensManual;
        }

        private static readonly Topic[] Topics =
        {
            new Topic
            {
                Name = "Alarms", Words = new[] { "alarm", "fault", "warning", "error" },
                Answer = "The alarm log in the side menu lists the drive's alarms; tap one to see its details.",
                LinkText = "alarm log", LinkQuestion = "How do I reset an alarm?"
            },
            new Topic
            {
                Name = "Reset", Words = new[] { "reset", "acknowledge" },
                Answer = "Open Active alarms and tap Reset once the cause is removed.",
                LinkText = "Active alarms", LinkQuestion = "Show the alarm log"
            },
            new Topic
            {
                Name = "Wizard", Words = new[] { "wizard", "setup", "commission", "start up" },
                Answer = "The setup wizard walks through the motor data page by page; tap Next to confirm each page.",
                LinkText = "motor data", LinkQuestion = "Which parameters hold the motor data?"
            },
            new Topic
            {
                Name = "LCP copy", Words = new[] { "lcp", "backup", "back up", "restore", "copy" },
                Answer = "LCP copy backs up a setup to the phone or to the drive's panel and restores it later.",
                LinkText = "restores", LinkQuestion = "How do I restore a backup?"
            },
            new Topic
            {
                Name = "Parameters", Words = new[] { "parameter", "motor", "speed", "menu" },
                Answer = "The main menu lists every parameter group; search a parameter by its number, e.g. 1-20.",
                LinkText = "main menu", LinkQuestion = "Show the setup wizard"
            },
            new Topic
            {
                Name = "Manual", Words = new[] { "manual", "document", "guide" },
                Answer = "The drive's manual describes every parameter.",
                LinkText = "manual", OpensManual = true
            }
        };

        private readonly ConcurrentDictionary<string, int> _conversations = new ConcurrentDictionary<string, int>();
        private readonly string _manualUrl;

        public ChatbotBrain(string manualUrl)
        {
            _manualUrl = manualUrl;
        }

        public ChatResponse Answer(ChatRequest request)
        {
            var id = request.ConversationId;
            if (id == null || !_conversations.ContainsKey(id))
            {
                id = Guid.NewGuid().ToString("N");
                _conversations[id] = 0;
                if (string.IsNullOrWhiteSpace(request.Message))
                {
                    var greeting = (request.Language ?? string.Empty).StartsWith("de", StringComparison.OrdinalIgnoreCase)
                        ? "Hallo! Wobei kann ich helfen?"
                        : "Hello! What can I help you with?";
                    return new ChatResponse { ConversationId = id, Messages = { Reply(greeting), TopicButtons("Choose a topic:") } };
                }
            }

            var count = _conversations.AddOrUpdate(id, 1, (_, n) => n + 1);
            var text = request.Message ?? string.Empty;
            var topics = Topics.Where(t => t.Words.Any(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            var response = new ChatResponse { ConversationId = id };
            if (topics.Count == 0)
            {
                response.Messages.Add(TopicButtons($"I found nothing about \"{text.Trim()}\" (question {count}). Try one of these topics:"));
                return response;
            }

            foreach (var topic in topics)
            {
                response.Messages.Add(WithLink(topic));
            }

            return response;
        }

        private ChatMessage WithLink(Topic topic)
        {
            var start = topic.Answer.IndexOf(topic.LinkText, StringComparison.Ordinal);
            return new ChatMessage
            {
                Type = "BotAction",
                Text = topic.Answer,
                Actions =
                {
                    new ChatAction
                    {
                        Type = topic.OpensManual ? "OpenLink" : "LinkAction",
                        StartIndex = start,
                        Text = topic.LinkText,
                        DataAutoFillText = topic.OpensManual ? _manualUrl : topic.LinkQuestion
                    }
                }
            };
        }

        private static ChatMessage Reply(string text)
        {
            return new ChatMessage { Type = "Reply", Text = text };
        }

        private static ChatMessage TopicButtons(string text)
        {
            var message = new ChatMessage { Type = "BotAction", Text = text };
            foreach (var topic in Topics)
            {
                message.Actions.Add(new ChatAction { Type = "ButtonAction", Text = topic.Name, DataAutoFillText = topic.Name });
            }

            return message;
        }
    }
}
