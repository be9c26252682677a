// Stand-in for Hancom's HWP control module (dravalio.schoolmaster.hwpctrl_hamsu.Form1), which
// fills a table of an .hwp template through the HWP ActiveX control on Windows. Here it writes
// the rows it is given into the named output file, one line a row, the cells ('も'-separated)
// joined by tabs; like one open document, a later call on the same file adds its rows below.
// Compiled only off Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace dravalio.schoolmaster.hwpctrl_hamsu
{
    public class Form1 : IDisposable
    {
        private List<string> written = new List<string>();

        public void make_line_set_field_load_db3(List<string> rows, string template, bool merge, int rowcount,
            string mergefields, string keyfield, string fontsize, string outfile, string option1, string option2)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string row in rows)
            {
                sb.Append(string.Join("\t", row.Split('も'))).Append('\n');
            }
            if (written.Contains(outfile))
            {
                File.AppendAllText(outfile, sb.ToString(), new UTF8Encoding(false));
            }
            else
            {
                File.WriteAllText(outfile, sb.ToString(), new UTF8Encoding(false));
                written.Add(outfile);
            }
        }

        public void Dispose()
        {
        }
    }
}
