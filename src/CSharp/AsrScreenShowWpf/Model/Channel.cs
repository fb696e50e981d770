/*
 * Source of a sentence; the preview prefixes each new line with its name and a full-width colon.
 */
namespace AsrScreenShowWpf.Model
{
    public class Channel
    {
        public string id { get; set; }
        public string name { get; set; }

        public Channel(string id, string name)
        {
            this.id = id;
            this.name = name;
        }
    }
}
