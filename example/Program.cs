// A host's use of AsrScreenShowProvider, as a speech-recognition program makes it.
// Start the display-end stand-in first, then: AsrScreenShowExample [wsUrl] [speaker]
// Each line typed is shown as recognition delivers it; the end of input stops it.
using AsrScreenShowWpf;
using AsrScreenShowWpf.Model;
using System;
using System.Threading;
using System.Windows;

namespace AsrScreenShowExample
{
    public static class Program
    {
        /// <summary>
        /// WPF objects must be created and used on a single-threaded apartment thread, so Main
        /// needs this attribute.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            string wsUrl = args.Length > 0 ? args[0] : "ws://localhost:4649/";
            string speaker = args.Length > 1 ? args[1] : "发言人";
            Application application = new Application();
            AsrScreenShowProvider provider = AsrScreenShowProvider.Instance;
            provider.InitWindow();
            provider.StartControl(wsUrl);
            // Run below blocks the main thread with the message loop, so console input is read on
            // a separate thread.
            new Thread(() =>
            {
                string line;
                for (int id = 1; (line = Console.ReadLine()) != null; id++)
                {
                    Channel channel = new Channel("1", speaker);
                    // Each line goes out as growing partial prefixes, then whole and final: "abc"
                    // sends "a" and "ab", then "abc" with isEnd.
                    for (int length = 1; length < line.Length; length++)
                    {
                        provider.SetShowContent(channel, new Sentence(id.ToString(), line.Substring(0, length), length == 1, false));
                        // The channel goes only with a line's first update; later updates of that
                        // line pass null.
                        channel = null;
                    }
                    // For an empty or one-character line no partials were sent, so this final
                    // update still carries the channel and is also the first.
                    provider.SetShowContent(channel, new Sentence(id.ToString(), line, line.Length <= 1, true));
                }
                provider.StopControl();
                // Shutdown has to run on the thread that owns the Application, so it is invoked
                // through its dispatcher.
                application.Dispatcher.Invoke(application.Shutdown);
            }).Start();
            application.Run();
        }
    }
}
