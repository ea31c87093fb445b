// Stand-in for the help chatbot web service (POST .../umbraco/api/ChatbotApi/Ask) that the drives' SendChatBotMessageAsync calls; serves on loopback.
using System;
using System.Threading;

namespace Chatbot.Stub
{
    /// <summary>
    /// Starts the stand-in chatbot on an address and port (default 127.0.0.1:5080) and runs until
    /// stopped; point the app at it with WLCP_CHATBOT_URL.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "127.0.0.1";
            var port = args.Length > 1 ? int.Parse(args[1]) : 5080;
            var server = new ChatbotServer(address, port).Start();
            Console.WriteLine($"Stand-in chatbot: WLCP_CHATBOT_URL={server.AskUrl}; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
