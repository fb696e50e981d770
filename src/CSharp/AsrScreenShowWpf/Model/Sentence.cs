/*
 * One recognition result: while isEnd is false the preview treats the text as still growing, and
 * isEnd true fixes it.
 */
namespace AsrScreenShowWpf.Model
{
    public class Sentence
    {
        public string id { get; set; }
        public string text { get; set; }
        public bool isStart { get; set; }
        public bool isEnd { get; set; }

        public Sentence(string id, string text, bool isStart, bool isEnd)
        {
            this.id = id;
            this.text = text;
            this.isStart = isStart;
            this.isEnd = isEnd;
        }
    }
}
