/*
 * Holds the words to mask and the string repeated once per masked character.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AsrScreenShowWpf.Model
{
    public class FobiddenWord
    {
        public List<string> Words { get; set; }
        public string ReplaceWord { get; set; }

        public FobiddenWord()
        {
            Words = new List<string>();
            ReplaceWord = "*";
        }

        public FobiddenWord(string word, string replaceWord)
        {
            // Full-width commas become ASCII first, so "a，b,c" yields a, b and c; empty entries
            // from doubled or trailing commas stay in the list.
            word = word.Replace("，", ",");
            string[] split = word.Split(',');
            Words = split.ToList();
            ReplaceWord = replaceWord;
        }

        public void Update(string word, string replaceWord)
        {
            word = word.Replace("，", ",");
            string[] split = word.Split(',');
            Words = split.ToList();
            ReplaceWord = replaceWord;
        }
    }
}
