using AsrScreenShowWpf.Model;
using ScreenShowServer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WebSocketSharp.Server;
using Xunit;

namespace AsrScreenShowWpf.Tests
{
    public class ControlTests : IDisposable
    {
        private readonly string wsUrl;
        /// <summary>
        /// Three lines per page: a fourth line makes Handle drop all but the last line and answer
        /// with code 2001.
        /// </summary>
        private readonly Screen screen = new Screen(3);
        private readonly WebSocketServer server;

        public ControlTests()
        {
            wsUrl = "ws://localhost:" + FreePort() + "/";
            server = Program.Start(wsUrl, screen);
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Port 0 lets the OS pick an unused port; the listener is stopped so that the server can
        /// bind that port next.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Polls every 20 ms for up to five seconds, then asserts once more so that a timeout fails
        /// the test.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        private Control Connected()
        {
            Control control = new Control(wsUrl);
            control.Connect();
            return control;
        }

        [Fact]
        public void ConnectClearsTheDisplayAndCloseReportsTheChange()
        {
            // The earlier client leaves one line, so an empty screen afterwards shows that the new
            // connection cleared it; Screen empties only on code 1002.
            Control earlier = Connected();
            earlier.SendShowContent(new Channel("1", "张三"), new Sentence("1", "你好", true, true));
            WaitFor(() => screen.Lines.Length == 1);

            Control control = new Control(wsUrl);
            List<bool> changes = new List<bool>();
            // The sender carries the open state as a bool: true on connect, false on close.
            control.ConnectStatusChange += (sender, e) => changes.Add((bool)sender);
            control.Connect();
            Assert.True(control.IsOpen);
            WaitFor(() => screen.Lines.Length == 0);
            control.Close();
            Assert.Equal(new[] { true, false }, changes);
            earlier.Close();
        }

        [Fact]
        public void ShowContentLeavesTheSpeakerLineOnTheDisplay()
        {
            Control control = Connected();
            control.SendShowContent(new Channel("1", "张三"), new Sentence("1", "你好", true, false));
            // A null channel adds no line, so this end sentence replaces the text after the fixed
            // "张三：" prefix on the same line.
            control.SendShowContent(null, new Sentence("1", "你好世界", false, true));
            WaitFor(() => screen.Lines.Length == 1 && screen.Lines[0] == "张三：你好世界");
            control.Close();
        }

        [Fact]
        public void MoreLinesThanAPageRaisePageDown()
        {
            Control control = Connected();
            ManualResetEventSlim pageDown = new ManualResetEventSlim();
            control.PageDown += (sender, e) => pageDown.Set();
            for (int i = 0; i < 4; i++)
            {
                control.SendShowContent(new Channel("1", "张三"), new Sentence(i.ToString(), "第" + i + "句", true, true));
            }
            Assert.True(pageDown.Wait(5000));
            control.Close();
        }

        [Fact]
        public void SendClearScreenEmptiesTheDisplay()
        {
            Control control = Connected();
            control.SendShowContent(new Channel("1", "张三"), new Sentence("1", "你好", true, true));
            WaitFor(() => screen.Lines.Length == 1);
            control.SendClearScreen();
            WaitFor(() => screen.Lines.Length == 0);
            control.Close();
        }

        [Fact]
        public void WithNothingListeningControlStaysClosedAndSendsNothing()
        {
            // With the server stopped, the test passes if Connect and both sends throw nothing.
            server.Stop();
            Control control = Connected();
            Assert.False(control.IsOpen);
            control.SendShowContent(new Channel("1", "张三"), new Sentence("1", "你好", true, true));
            control.SendClearScreen();
        }
    }
}
