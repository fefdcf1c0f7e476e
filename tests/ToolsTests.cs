/*
 * Tests for the UniExpTools helpers, which read "name:value;" pair text into dictionaries, edit
 * those dictionaries by command text, check conditions against them, merge them, read numbers and
 * times from text, and switch menu languages. Most tests build a small dictionary with
 * PairTextToDictionary, pass it with command text to a helper, and check both the return code (1
 * for success, -1 for failure) and the changed dictionary.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace UniExp.Tests
{
    public class ToolsTests
    {
        private UniExpTools.UniExpTools Tools = new UniExpTools.UniExpTools();

        [Fact]
        public void PairTextIsParsedIntoVariables()
        {
            Dictionary<string, string> Vars = new Dictionary<string, string>();
            // The text before "#" is skipped. " 1 " is trimmed, "t:12:30" keeps everything after
            // the first colon, "x|y" turns into "x;y", "yes" becomes "Yes", and "[#]" ends the
            // pairs, so "noise" is never read.
            Assert.Equal(1, Tools.GetVariables(Vars, "[FOR_ALL][]SetVariable#a: 1 ;t:12:30;list:x|y;ok:yes;cut:5[#];noise"));
            Assert.Equal("1", Vars["a"]);
            Assert.Equal("12:30", Vars["t"]);
            Assert.Equal("x;y", Vars["list"]);
            Assert.Equal("Yes", Vars["ok"]);
            Assert.Equal("5", Vars["cut"]);
            Assert.False(Vars.ContainsKey("noise"));
            // A null dictionary gives -1 instead of an exception.
            Assert.Equal(-1, Tools.GetPairs(null, "a:1"));

            Assert.Equal("2", Tools.GetValueByNameFromPairsText("a:1;b:2;c:3", "b"));
            Assert.Equal("1", Tools.GetValueByNameFromPairsText("a:1;b:2", "a"));
            Assert.Equal("", Tools.GetValueByNameFromPairsText("a:1", "z"));
            // Names must match whole, so "ab" is not taken for "a". In "x:a:1" below there is only
            // one pair, named x.
            Assert.Equal("2", Tools.GetValueByNameFromPairsText("ab:1;a:2", "a"));
            Assert.Equal("", Tools.GetValueByNameFromPairsText("x:a:1", "a"));
            Assert.Equal("a:1;b:2;", Tools.DictionaryToPairText(Tools.PairTextToDictionary("a:1;b:2")));
            // Round-tripping keeps "|", unlike GetVariables above.
            Assert.Equal("list:x|y;", Tools.DictionaryToPairText(Tools.PairTextToDictionary("list:x|y")));
        }

        /// <summary>
        /// The later Keys and Values checks depend on this insertion order: a, b, c, d.
        /// </summary>
        private Dictionary<string, string> Abcd()
        {
            return Tools.PairTextToDictionary("a:1;b:2;c:3;d:4");
        }

        [Fact]
        public void VariablesAreRemovedByNameFromAKeyOrAll()
        {
            Dictionary<string, string> Vars = Abcd();
            // Names not in the dictionary, such as zz, are ignored and the call still returns 1.
            Assert.Equal(1, Tools.RemoveVariables(Vars, "RemoveVariable#b;zz"));
            Assert.Equal(new[] { "a", "c", "d" }, Vars.Keys);

            Vars = Abcd();
            // "FROM:b" removes b and every entry after it, leaving only a.
            Assert.Equal(1, Tools.RemoveVariables(Vars, "[MASTER_EVENT][]RemoveVariable#FROM:b"));
            Assert.Equal(new[] { "a" }, Vars.Keys);

            // A FROM name that is not present gives -1.
            Assert.Equal(-1, Tools.RemoveVariables(Vars, "RemoveVariable#FROM:missing"));
            Assert.Equal(1, Tools.RemoveVariables(Vars, "RemoveVariable#ALL"));
            Assert.Empty(Vars);
        }

        [Fact]
        public void VariablesAreResetByNameFromAKeyOrAll()
        {
            Dictionary<string, string> Vars = Abcd();
            // Resetting keeps the key and sets its value to "".
            Tools.ResetVariables(Vars, "ResetVariable#a");
            Assert.Equal(new[] { "", "2", "3", "4" }, Vars.Values);

            Vars = Abcd();
            // Values from c onward are blanked, so c and d become "".
            Assert.Equal(1, Tools.ResetVariables(Vars, "[MASTER_EVENT][]ResetVariable#FROM:c"));
            Assert.Equal(new[] { "1", "2", "", "" }, Vars.Values);
            Assert.Equal(-1, Tools.ResetVariables(Vars, "ResetVariable#FROM:missing"));

            Tools.ResetVariables(Vars, "ResetVariable#ALL");
            Assert.Equal(4, Vars.Count);
            Assert.All(Vars.Values, v => Assert.Equal("", v));
        }

        [Fact]
        public void ConditionsCompareNumbersAndTextAndFailOnMissingValues()
        {
            Dictionary<string, string> Vars = Tools.PairTextToDictionary("x:5;name:abc;word:5.0");
            // Meets parses the condition text and tests it against Vars.
            System.Func<string, bool> Meets = c => Tools.IfMeetConditions(Vars, Tools.PairTextToDictionary(c));

            Assert.True(Meets("x:<6"));
            Assert.False(Meets("x:<5"));
            Assert.True(Meets("x:<=5"));
            Assert.True(Meets("x:>4"));
            Assert.False(Meets("x:>5"));
            Assert.True(Meets("x:>=5"));
            // With an operator the values compare as numbers, so "=5.0" matches x = "5".
            Assert.True(Meets("x:=5.0"));
            Assert.True(Meets("x:5"));
            // Without an operator the values compare as text, so "5.0" does not equal "5".
            Assert.False(Meets("word:5"));
            Assert.True(Meets("x:>4;word:>=5"));
            Assert.False(Meets("x:>4;word:<5"));

            Assert.True(Meets("name:abc"));
            Assert.False(Meets("name:abd"));
            // A missing variable, a non-numeric operand and an empty condition set all count as
            // not met.
            Assert.False(Meets("missing:1"));
            Assert.False(Meets("x:<abc"));
            Assert.False(Tools.IfMeetConditions(Vars, new Dictionary<string, string>()));
        }

        [Fact]
        public void LanguageSwitchGoesPastMenuSeparators()
        {
            using (Form Window = new Form())
            {
                MenuStrip Menu = new MenuStrip();
                ToolStripMenuItem FileMenu = new ToolStripMenuItem("File");
                FileMenu.DropDownItems.Add(new ToolStripSeparator());
                Menu.Items.Add(FileMenu);
                Menu.Items.Add(new ToolStripSeparator());
                Window.Controls.Add(Menu);

                // Separators appear both in the top menu and in a drop-down. The test checks that
                // SetLanguage runs over both without throwing.
                Assert.Null(Record.Exception(() => Tools.SetLanguage(Window, typeof(UniExpMaster.UniExpMaster))));
            }
        }

        [Fact]
        public void MergeOverwritesAndAdds()
        {
            Dictionary<string, string> Target = Tools.PairTextToDictionary("a:1;b:2");
            // b is overwritten with 9 and c is added at the end.
            Tools.MergeDictionary(Target, Tools.PairTextToDictionary("b:9;c:3"));
            Assert.Equal("a:1;b:9;c:3;", Tools.DictionaryToPairText(Target));

            Dictionary<string, string> Empty = new Dictionary<string, string>();
            Tools.MergeDictionary(Empty, Tools.PairTextToDictionary("c:3"));
            Assert.Equal("3", Empty["c"]);
        }

        [Fact]
        public void NumbersAndTimesAreReadFromText()
        {
            // The minus is kept only when it stands right before a digit, so "-x7" gives "7".
            Assert.Equal("-12.5", Tools.GetFirstNumStr("ab-12.5cd"));
            Assert.Equal("7", Tools.GetFirstNumStr("-x7"));
            Assert.Equal("", Tools.GetFirstNumStr(""));

            // The fraction follows a colon, so 10:00:01:500000 minus 10:00:00:000000 is 1.5 s =
            // 1500 ms. An empty time gives 0, and a dot before the fraction throws
            // FormatException.
            Assert.Equal(1500, Tools.CalTimeDiffInMS("2020-01-01 10:00:01:500000", "2020-01-01 10:00:00:000000"));
            Assert.Equal(0, Tools.CalTimeDiffInMS("", "2020-01-01 10:00:00:000000"));
            Assert.Throws<System.FormatException>(() => Tools.CalTimeDiffInMS("2020-01-01 10:00:01.5", "2020-01-01 10:00:00:000000"));
        }
    }
}
