// Stand-in for the subtitle display end (字幕显示端), the WebSocket server that AsrScreenShowWpf.Control
// talks to and that is not part of this project. It keeps the subtitle lines as the preview window builds them,
// prints each changed line on its console, and turns its page when it holds more lines than a page.
// Start: ScreenShowServer [wsUrl] [pageSize]; it runs until Enter or the end of its input.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace ScreenShowServer
{
    public class Screen
    {
        private readonly List<string> lines = new List<string>();
        private readonly int pageSize;
        private string name = "";
        private string fixedText = "";

        public Screen(int pageSize)
        {
            this.pageSize = pageSize;
        }

        public string[] Lines
        {
            get { lock (lines) return lines.ToArray(); }
        }

        /// <summary>
        /// Does the instruction; returns true when the page turned.
        /// </summary>
        public bool Handle(string message)
        {
            lock (lines)
            {
                JObject instruct = JObject.Parse(message);
                string code = (string)instruct["code"];
                if (code == "1002")
                {
                    lines.Clear();
                    fixedText = name;
                    Console.WriteLine("清屏");
                    return false;
                }
                if (code != "1001")
                {
                    return false;
                }
                JToken channel = instruct["data"]["channel"];
                JToken sentence = instruct["data"]["sentence"];
                if (channel != null)
                {
                    name = channel["name"] + "：";
                    fixedText = name;
                    lines.Add(fixedText);
                }
                if (sentence != null)
                {
                    if (lines.Count == 0)
                    {
                        lines.Add(fixedText);
                    }
                    lines[lines.Count - 1] = fixedText + sentence["text"];
                    if ((bool)sentence["isEnd"])
                    {
                        fixedText = lines[lines.Count - 1];
                    }
                }
                Console.WriteLine(lines[lines.Count - 1]);
                if (lines.Count <= pageSize)
                {
                    return false;
                }
                lines.RemoveRange(0, lines.Count - 1);
                return true;
            }
        }
    }

    public class ScreenService : WebSocketBehavior
    {
        public Screen Screen { get; set; }

        protected override void OnMessage(MessageEventArgs e)
        {
            if (Screen.Handle(e.Data))
            {
                Send(new JObject { { "code", "2001" } }.ToString());
            }
        }
    }

    public class Program
    {
        public static WebSocketServer Start(string wsUrl, Screen screen)
        {
            Uri uri = new Uri(wsUrl);
            WebSocketServer server = new WebSocketServer(uri.GetLeftPart(UriPartial.Authority));
            server.AddWebSocketService<ScreenService>(uri.AbsolutePath, service => service.Screen = screen);
            server.Start();
            return server;
        }

        public static void Main(string[] args)
        {
            string wsUrl = args.Length > 0 ? args[0] : "ws://localhost:4649/";
            int pageSize = args.Length > 1 ? int.Parse(args[1]) : 3;
            WebSocketServer server = Start(wsUrl, new Screen(pageSize));
            Console.WriteLine("字幕显示端 listening on " + wsUrl + ", press Enter to stop");
            Console.ReadLine();
            server.Stop();
        }
    }
}
