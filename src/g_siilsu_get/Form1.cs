/*
 * Helpers for writing HML plan documents. They escape text, turn lines into paragraph tags, count
 * wrapped lines for a box, map subject and activity names, and number school weeks.
 * conv_subjfullname relies on conv_changche_yungyuk_fullname and falls back to the Class1 lookup.
 * conv_bangsisu is the only member that reads a database: it opens bin\year_table.mdb and runs two
 * queries in turn on one connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public class Form1
    {
        public Form1(int mode)
        {
        }

        // 서식 조각 파일의 전체 내용
        public string get_fromfile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        // HML 글자로 쓸 수 있게
        public string get_text(string s)
        {
            // & must be replaced first; if it were replaced later, it would turn the & of each new
            // &lt; into &amp;lt;. Example: a<b&c becomes a&lt;b&amp;c. Single quotes are left as
            // they are.
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        // 한 줄에 한 문단
        public string get_tag2(string parashape, string charshape, string text)
        {
            StringBuilder sb = new StringBuilder();
            // Splitting on '\n' and trimming '\r' makes "a\r\nb" two paragraphs, a and b. Empty
            // text still yields one empty paragraph. Lines are inserted unescaped.
            foreach (string line in text.Split('\n'))
            {
                sb.Append("<P ParaShape=\"" + parashape + "\" Style=\"0\"><TEXT CharShape=\"" + charshape + "\"><CHAR>" + line.TrimEnd('\r') + "</CHAR></TEXT></P>");
            }
            return sb.ToString();
        }

        // 그 너비, 그 글꼴로 줄바꿈했을 때의 줄 수
        public int get_boxlines(string text, float width, Font font)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                SizeF size = g.MeasureString(text, font, (int)width);
                // The line count is the measured height divided by one line's height. The 0.01
                // keeps a ratio like 2.004 from rounding up to 3, and the clamp counts even an
                // empty result as one line.
                int lines = (int)Math.Ceiling(size.Height / font.GetHeight(g) - 0.01);
                return lines < 1 ? 1 : lines;
            }
        }

        // ▶과목(n) 요약에서 세는 이름
        public string fix_subjsave(string longname)
        {
            switch (longname)
            {
                case "듣기·말하기":
                case "읽기":
                case "쓰기":
                    return "국어";
                case "자율활동":
                case "동아리활동":
                case "봉사활동":
                case "진로활동":
                case "안전한생활":
                    return "창의적 체험활동";
            }
            return longname;
        }

        // 창체 영역 코드를 sgs에 적힌 이름으로
        public string conv_changche_yungyuk_fullname(string code)
        {
            switch (code)
            {
                case "자":
                case "동":
                case "봉":
                case "진":
                case "안":
                    return dravalio.schoolmaster.smhamsu.Class1.convert_tolongname(code);
            }
            return "";
        }

        // 제목에 쓸 과목 이름: 창체 영역이 하나이면 그 영역 이름
        public string conv_subjfullname(string subjcode, string youngyuk)
        {
            // Only subject 창 with exactly one area takes the area name, trimmed of spaces and
            // quotes, so "'자'" looks up 자. Two or more areas, or a lookup that gives "", fall back
            // to the subject's own name.
            string[] codes = youngyuk.Split(',');
            if (subjcode == "창" && codes.Length == 1)
            {
                string fullname = conv_changche_yungyuk_fullname(codes[0].Trim().Trim('\''));
                if (fullname != "") return fullname;
            }
            return dravalio.schoolmaster.smhamsu.Class1.convert_tolongname(subjcode);
        }

        // 방학 주를 빼고 센 주 번호: [0] 1학기 (주 - 1), [1] 2학기 (주 - stw)
        public List<string>[] conv_bangsisu()
        {
            List<string>[] bangsisu = new List<string>[2];
            bangsisu[0] = new List<string>(30);
            bangsisu[1] = new List<string>(30);

            using OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb");
            conn.Open();
            OleDbCommand cmd = new OleDbCommand("Select st2, stw From time_table where u1 = '2'", conn);
            OleDbDataReader dr = cmd.ExecuteReader();
            dr.Read();
            // Rows with ano below st2 are semester 1; stw is the week that semester 2 counts from.
            int st2 = int.Parse(dr[0].ToString());
            int stw = int.Parse(dr[1].ToString());
            dr.Close();

            int[] start_week = new int[] { 1, stw };
            int[] count = new int[2];
            cmd = new OleDbCommand("Select ano, aweekt, ailsu From year_table order by ano", conn);
            dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                int hakgi = int.Parse(dr[0].ToString()) < st2 ? 0 : 1;
                int index = int.Parse(dr[1].ToString()) - start_week[hakgi];
                if (index < 0) continue;
                while (bangsisu[hakgi].Count <= index) bangsisu[hakgi].Add("");
                string ailsu = dr[2].ToString();
                // A week takes the next number at its first row with ailsu 1, 4 or 5, in ano
                // order. Other weeks stay "" and are not counted. Example with st2 5 and stw 20:
                // qualifying rows in weeks 1 and 3 give "1", "", "2", and a single one in week 21
                // gives "", "1".
                if (bangsisu[hakgi][index] == "" && (ailsu == "1" || ailsu == "4" || ailsu == "5"))
                {
                    count[hakgi]++;
                    bangsisu[hakgi][index] = count[hakgi].ToString();
                }
            }
            dr.Close();
            conn.Close();
            return bangsisu;
        }
    }
}
