// Stand-in for Hancom's HWP control module (dravalio.schoolmaster.hwpctrl_hamsu.Form1), which
// fills a table of an .hwp template through the HWP ActiveX control on Windows. Here it writes
// the rows it is given into the named output file, one line a row, the cells ('も'-separated)
// joined by tabs. Compiled only off Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace dravalio.schoolmaster.hwpctrl_hamsu
{
    public class Form1 : IDisposable
    {
        public void make_line_set_field_load_db3(List<string> rows, string template, bool merge, int rowcount,
            string mergefields, string keyfield, string fontsize, string outfile, string option1, string option2)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string row in rows)
            {
                sb.Append(string.Join("\t", row.Split('も'))).Append('\n');
            }
            File.WriteAllText(outfile, sb.ToString(), Encoding.UTF8);
        }

        public void Dispose()
        {
        }
    }
}
