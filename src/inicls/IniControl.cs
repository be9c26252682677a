/*
 * Reads one value from an INI file in a single UTF-8 pass, line by line, while tracking the
 * current section; section and key match without regard to case, and the first matching key wins.
 */
using System;
using System.IO;
using System.Text;

namespace inicls
{
    public class IniControl
    {
        // GetPrivateProfileString 처럼: 파일, 섹션, 키가 없으면 ""
        public static string getIni(string file, string section, string key)
        {
            if (!File.Exists(file)) return "";
            string now_section = null;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    now_section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                // Lines before any section header have a null section and never match a non-null
                // section, and lines without '=' are skipped.
                if (eq < 0 || !string.Equals(now_section, section, StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // The split is at the first '=', so "Path = a=b" gives "a=b".
                    return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
