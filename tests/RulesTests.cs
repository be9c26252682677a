/*
 * Checks three helpers: looking up a key within one INI section, turning a short subject code into
 * its long name, and escaping text and building paragraph markup for HML output. Parallel runs are
 * off for the assembly because Workdir.Make sets the process-wide current directory.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class RulesTests
    {
        [Fact]
        public void getIni_reads_a_key_and_gives_empty_for_what_is_missing()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "usd.ini");
            // The key ayear also sits under [other] as 1999, so the lookup must keep to [login];
            // the spaces around '=' must be trimmed to give "2026".
            File.WriteAllText(file, "[other]\nayear=1999\n[login]\nayear = 2026\nuser=서울_한빛초\n");

            Assert.Equal("2026", inicls.IniControl.getIni(file, "login", "ayear"));
            Assert.Equal("서울_한빛초", inicls.IniControl.getIni(file, "login", "user"));
            // A missing key, a missing section and a missing file each give an empty string.
            Assert.Equal("", inicls.IniControl.getIni(file, "login", "aname"));
            Assert.Equal("", inicls.IniControl.getIni(file, "set", "ayear"));
            Assert.Equal("", inicls.IniControl.getIni(Path.Combine(dir, "none.ini"), "login", "ayear"));
        }

        [Fact]
        public void convert_tolongname_names_known_codes_and_keeps_unknown_ones()
        {
            Assert.Equal("국어", dravalio.schoolmaster.smhamsu.Class1.convert_tolongname("국"));
            Assert.Equal("듣기·말하기", dravalio.schoolmaster.smhamsu.Class1.convert_tolongname("듣"));
            // A code with no long name comes back unchanged.
            Assert.Equal("행", dravalio.schoolmaster.smhamsu.Class1.convert_tolongname("행"));
        }

        [Fact]
        public void get_text_escapes_and_get_tag2_makes_a_paragraph_a_line()
        {
            dravalio.schoolmaster.g_siilsu_get.Form1 g = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
            // Each of <, >, & and the double quote is escaped.
            Assert.Equal("&lt;학습시기: 3&amp;4&gt; &quot;봄&quot;", g.get_text("<학습시기: 3&4> \"봄\""));
            // The "\r\n" splits the text into two P elements, each carrying the given ParaShape
            // and CharShape.
            Assert.Equal("<P ParaShape=\"6\" Style=\"0\"><TEXT CharShape=\"7\"><CHAR>봄</CHAR></TEXT></P>"
                + "<P ParaShape=\"6\" Style=\"0\"><TEXT CharShape=\"7\"><CHAR>여름</CHAR></TEXT></P>",
                g.get_tag2("6", "7", "봄\r\n여름"));
        }
    }
}
