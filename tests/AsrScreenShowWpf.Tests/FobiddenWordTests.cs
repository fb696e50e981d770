/*
 * Checks that FobiddenWord splits its word list on both ASCII and full-width commas, and that
 * Update replaces both the word list and the replacement string.
 */
using AsrScreenShowWpf.Model;
using Xunit;

namespace AsrScreenShowWpf.Tests
{
    public class FobiddenWordTests
    {
        [Fact]
        public void SplitsOnBothCommasAndUpdateReplacesWordsAndReplacement()
        {
            FobiddenWord fobiddenWord = new FobiddenWord("甲,乙，丙", "*");
            Assert.Equal(new[] { "甲", "乙", "丙" }, fobiddenWord.Words);

            fobiddenWord.Update("丁，戊", "#");
            Assert.Equal(new[] { "丁", "戊" }, fobiddenWord.Words);
            Assert.Equal("#", fobiddenWord.ReplaceWord);
        }
    }
}
