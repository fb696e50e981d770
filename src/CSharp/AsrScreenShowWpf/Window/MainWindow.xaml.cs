/*
 * Preview window that mirrors the captions in one paragraph: finished text sits in runs placed
 * before a single Changing run, which shows the still-growing end of the current sentence. Public
 * updates go through ChangeUI so they run on the window's thread. The window also edits the
 * forbidden-word list and the replacement choice, saving both to application settings and updating
 * the shared FobiddenWord the provider masks with. Closing only hides it.
 */
using AsrScreenShowWpf.Model;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AsrScreenShowWpf.Window
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : MetroWindow
    {


        public event RoutedEventHandler CleanButtonClick;
        public event RoutedEventHandler FobiddenWordChanged;
        /// <summary>
        /// Count of characters of the current sentence already moved into fixed runs; reset to 0
        /// when the sentence ends.
        /// </summary>
        private int currentSubStringIndex;
        private string tail = "";
        /// <summary>
        /// Most characters the Changing run holds before its front part is frozen into a fixed run.
        /// </summary>
        public int MaxChangingLen = 15;
        private string previewName;
        public FobiddenWord fobiddenWord;
        public MainWindow()
        {
            InitializeComponent();
            currentSubStringIndex = 0;
            Changing.Text = "";
            previewName = "";
            // If these assignments raise the text or selection handlers, FobiddenWordChanged is
            // still unsubscribed, so nothing is written back and the not-yet-built fobiddenWord is
            // not touched.
            ForbiddenTb.Text = AsrScreenShowWpf.Properties.Settings.Default.ForbiddenWord;
            ReplaceBox.SelectedIndex = Properties.Settings.Default.CurrentReplaceIndex;
            fobiddenWord = new FobiddenWord(ForbiddenTb.Text, GetReplaceWordBySelectIndex(ReplaceBox .SelectedIndex));
            FobiddenWordChanged += MainWindow_FobiddenWordChanged;
            this.Hide();
        }

        /// <summary>
        /// Index 0 gives "*", 1 "#", 2 a space and 3 an empty string that deletes masked words; any
        /// other index, including -1 for no selection, falls back to "*".
        /// </summary>
        private string GetReplaceWordBySelectIndex(int index)
        { 
            switch (index)
            {
                case 0:
                    return "*";
                case 1:
                    return "#";
                case 2:
                    return " ";
                case 3:
                    return "";
                default:
                    return "*";
            }
        }

        void MainWindow_FobiddenWordChanged(object sender, RoutedEventArgs e)
        {
            fobiddenWord.Update(ForbiddenTb.Text, GetReplaceWordBySelectIndex(ReplaceBox.SelectedIndex));
        }


        public void ShowPreview()
        {
            Action action = () =>
            {
                this.Show();
                this.Activate();
            };
            ChangeUI(action);
            
        }


        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            if (CleanButtonClick != null)
            {
                CleanButtonClick(sender, e);
            }
        }


        private void ChangeUI(Action run)
        {
           
            // Dispatcher.Invoke is synchronous, so callers on other threads wait and updates are
            // applied in call order.
            if (!this.CheckAccess())
            {
                this.Dispatcher.Invoke(run);
            }
            else
            {
                run();
            }

        }

        private void AddNewRunBeforeChangingRun(string text)
        {
            Run run = new Run();
            run.Text = text;
            AddNewRunBeforeChangingRun(run);
        }

        private void AddNewRunBeforeChangingRun(Inline run)
        {
            // Changing is the anchor for all inserts; after a Clear it is re-added at the end so
            // new text lands before it.
            if (!MainParagraph.Inlines.Contains(Changing))
            {
                MainParagraph.Inlines.Add(Changing);
            }
            MainParagraph.Inlines.InsertBefore(Changing, run);
        }

        public void SetStatus(bool isOpen)
        {
            Action action = () =>
            {
                if (isOpen)
                {
                    StatusLabel.Content = "已连接";
                    StatusLabel.Foreground = new SolidColorBrush(Colors.SpringGreen);
                }
                else
                {
                    StatusLabel.Content = "未连接";
                    StatusLabel.Foreground = new SolidColorBrush(Colors.Red);
                }
                

            };
            ChangeUI(action);


        }


        /// <summary>
        /// Example with MaxChangingLen 15: at index 0, a 20-character unfinished text freezes
        /// characters 0–4 into a run, sets the index to 5 and shows 5–19 in Changing; a later
        /// 22-character text freezes 5–6 and shows 7–21.
        /// </summary>
        private void WordChanging(Sentence sentence)
        {
            int textLen = sentence.text.Length;
            string text = sentence.text;
            if (sentence.isEnd == false)
            {
                if (textLen > MaxChangingLen + currentSubStringIndex)
                {
                    int subLength = textLen - MaxChangingLen - currentSubStringIndex;
                    string sub = text.Substring(currentSubStringIndex, subLength);
                    currentSubStringIndex += subLength;
                    AddNewRunBeforeChangingRun(sub);
                }
                // Math.Min keeps Substring in range if the text has shrunk below the frozen index,
                // which leaves Changing empty.
                string subMax = text.Substring(Math.Min(currentSubStringIndex, textLen));
                Changing.Text = subMax + tail;

                if (!MainParagraph.Inlines.Contains(Changing))
                {
                    MainParagraph.Inlines.Add(Changing);
                }
            }
            else
            {
                // The rest of the finished sentence that was not yet frozen becomes a fixed run
                // (an empty one if nothing is left), and the state resets for the next sentence.
                string remainder = string.Empty;
                if (textLen > currentSubStringIndex)
                    remainder = text.Substring(currentSubStringIndex);
                AddNewRunBeforeChangingRun(remainder);
                Changing.Text = "";
                currentSubStringIndex = 0;
            }
        }

        public void SetShowContent(Channel channel, Sentence sentence)
        {
            Action action = () =>
            {
                if (channel != null)
                {
                    previewName = channel.name;

                    // The line break only separates from earlier content, so a cleared paragraph
                    // starts without a blank line.
                    if (MainParagraph.Inlines.Count > 0)
                    {
                        AddNewRunBeforeChangingRun(new LineBreak());
                    }
                    AddNewRunBeforeChangingRun(channel.name + "：");
                }
                else
                {
                    // With no channel, the last name is reinserted only when the paragraph has
                    // been emptied, so a continuing speaker stays labelled.
                    if (MainParagraph.Inlines.Count == 0 && !string.IsNullOrWhiteSpace(previewName))
                    {
                        AddNewRunBeforeChangingRun(previewName + "：");
                    }
                }
                WordChanging(sentence);

            };

            ChangeUI(action);
        }

        public void ClearText()
        {
            Action action = () =>
            {
                MainParagraph.Inlines.Clear();
            };
            ChangeUI(action);
           
        }

        /// <summary>
        /// On page-down, when nothing is changing, keeps only the last line: it walks back from the
        /// inline before Changing to the nearest LineBreak and joins those runs into one, e.g. [A：,
        /// hi, LineBreak, B：, yo, Changing] becomes [B：yo, Changing]; while text is still changing
        /// it clears everything.
        /// </summary>
        public void LeaveLastLineText()
        {
            Action action = () =>
            {
                if (string.IsNullOrEmpty(Changing.Text))
                {
                    if (MainParagraph.Inlines.Count > 1)
                    {
                        string text = string.Concat(MainParagraph.Inlines.Reverse().Skip(1).TakeWhile(a => !(a is LineBreak)).Reverse().Select(a => (a as Run).Text));
                        MainParagraph.Inlines.Clear();
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            AddNewRunBeforeChangingRun(text);
                        }

                    }
                }
                else
                {
                    MainParagraph.Inlines.Clear();
                }
            };
            ChangeUI(action);

        }

        public void LeaveLastOneLine()
        {
            Action action = () =>
            {
                MainParagraph.Inlines.Clear();
            };
            ChangeUI(action);
        }

        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps this instance, which the provider holds and reuses, alive
            // and only hides it.
            e.Cancel = true;
            this.Hide();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (FobiddenWordChanged != null)
            {
                FobiddenWordChanged(sender, e);
                // The list is re-split and the settings are saved on every text change.
                AsrScreenShowWpf.Properties.Settings.Default.ForbiddenWord = (sender as TextBox).Text;
                AsrScreenShowWpf.Properties.Settings.Default.Save();
            }
          

        }

        private void ReplaceBox_Selected(object sender, RoutedEventArgs e)
        {
            if (FobiddenWordChanged != null)
            {
                FobiddenWordChanged(sender, e);
                // Saves the index that the constructor restores at startup.
                AsrScreenShowWpf.Properties.Settings.Default.CurrentReplaceIndex = ReplaceBox.SelectedIndex;
                AsrScreenShowWpf.Properties.Settings.Default.Save();

            }
        }
    }
}
