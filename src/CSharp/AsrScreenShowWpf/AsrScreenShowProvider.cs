/*
 * Keeps one shared preview window and one WebSocket link to a caption display, and forwards
 * recognized sentences to both. InitWindow builds the window once and can show it; StartControl
 * opens a fresh connection and wires its status and page-down events back into the window.
 * SetShowContent acts only while the connection is open: it masks forbidden words in the sentence
 * text when the window exists, updates the preview, then sends the same masked sentence to the
 * display. The window's clean button clears both the preview and the remote screen.
 */
using AsrScreenShowWpf.Model;
using AsrScreenShowWpf.Window;
using MyLog.Log4;
using Newtonsoft.Json.Linq;
using System;
using System.Windows;

namespace AsrScreenShowWpf
{
    public class AsrScreenShowProvider
    {
        private static AsrScreenShowProvider instance = new AsrScreenShowProvider();

        public static AsrScreenShowProvider Instance  { get { return instance; } }
        
        private Control control;
        private MainWindow mainWindow;
        private string currentName;

        public AsrScreenShowProvider()
        {

        }

        private static object Singleton_Lock = new object();


        public void InitWindow(bool isShow = true)
        {

            try
            {
                // Double-checked lock so concurrent first calls create the window only once; the
                // handler is attached inside, so repeated InitWindow calls never subscribe it
                // twice.
                if (mainWindow == null)
                {
                    lock (Singleton_Lock)
                    {
                        if (mainWindow == null)
                        {
                            mainWindow = new MainWindow();
                            mainWindow.CleanButtonClick += mainWindow_CleanButtonClick;
                        }
                    }
                }
                if (isShow == true)
                {
                    ShowPreview();
                }
            }
            catch (Exception e)
            {
                // The failure is logged, not rethrown; mainWindow may then stay null, which the
                // other members check before using it.
                Log.Error("预览window 初始化失败", e.ToString());
            }
        }

        private void ClearContent()
        {
            if (control != null)
            {
                control.SendClearScreen();
            }
        }

        void mainWindow_CleanButtonClick(object sender, RoutedEventArgs e)
        {
            mainWindow.ClearText();
            ClearContent();
        }

        /// <summary>
        /// Builds a mask of len copies of ReplaceWord: len 3 with "*" gives "***", while with "" it
        /// gives "" so the word is deleted.
        /// </summary>
        private string GetReplaceFromLength(int len)
        {
            string replace = "";
            for (int i = 0; i < len; i++)
            {
                replace += mainWindow.fobiddenWord.ReplaceWord;
            }
            return replace;
        }

        public void SetShowContent(Channel channel, Sentence sentence)
        {
            if (control != null && control.IsOpen == true)
            {
                if (channel != null)
                {
                    currentName = channel.name;
                }

                if (mainWindow != null)
                {
                    // sentence.text is overwritten in place, word by word in list order, so the
                    // caller's Sentence, the preview and the display all get the masked text;
                    // blank entries are skipped, and an empty one would make string.Replace throw.
                    mainWindow.fobiddenWord.Words.ForEach(a =>
                    {
                        if (!string.IsNullOrWhiteSpace(sentence.text) && !string.IsNullOrWhiteSpace(a))
                        {
                            sentence.text = sentence.text.Replace(a, GetReplaceFromLength(a.Length));                            
                        }
                    });
                    mainWindow.SetShowContent(channel, sentence);
                }
                control.SendShowContent(channel, sentence);
            }
        }

        public void StartControl(string wsUrl)
        {
            if (mainWindow != null)
            {
                mainWindow.SetStatus(false);
                mainWindow.ClearText();
            }
            control = new Control(wsUrl);
            // Subscribed before Connect so a status change raised while connecting reaches the
            // window.
            control.ConnectStatusChange += control_ConnectStatusChange;
            control.Connect();
            control.PageDown += control_PageDown;
        }

        void control_ConnectStatusChange(object sender, EventArgs e)
        {
            if (mainWindow != null)
            {
                // Control passes the new open state as the sender.
                mainWindow.SetStatus((bool)sender);
            }
        }

        void control_PageDown(object sender, EventArgs e)
        {
            if (mainWindow != null)
            {
                mainWindow.LeaveLastLineText();
            }
        }

        private void ShowPreview()
        {
            if (mainWindow != null)
            {
                mainWindow.ShowPreview();
            }
        }

        public void StopControl()
        {
            if (control != null)
            {
                control.Close();
                control = null;
            }
        }
        

    }
}
