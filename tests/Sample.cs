using System.Collections.Generic;
using System.Linq;
using System.Xml;
using example;

namespace tests
{
    // Rows for the jobs' databases, and a reader of the written documents.
    public static class Sample
    {
        // The theme-integrated lessons (주): three in the first semester (weeks 1 and 2), two in the
        // second (week 20), the first two under one topic; the project (tong) of each semester.
        public static void Jujae()
        {
            // Week 2 has 3.9 for 주 and 3.10 for 국. Week 21's 8.31 is a 주 day with no lesson left
            // for it.
            Databases.Exec("bin/year_table.mdb", "INSERT INTO time_table VALUES ('2', 5, 20);"
                + "INSERT INTO year_table VALUES (1, '1', '3.2', '월', '1', '주'), (2, '1', '3.3', '화', '1', '주'),"
                + " (3, '2', '3.9', '월', '1', '주'), (4, '2', '3.10', '화', '1', '국'),"
                + " (5, '20', '8.24', '월', '1', '주'), (6, '20', '8.25', '화', '1', '주'), (7, '21', '8.31', '월', '1', '주');");
            // The nineteenth column holds the standards: 'コ' between them, and 'レ' between
            // subject, code and text.
            Databases.Exec("bin/sj1.mdb", "INSERT INTO 주 VALUES"
                + " (1, 1, '1. 봄 동산', '봄 꽃 관찰하기', '1', '3', '10~11', '관찰 기록', '슬', '봄 꽃', '3.2', '월', '1', '봄', '3월 1주', '꽃 이름 알기', '1', '(1~3)', '국レ2국01-01レ소리 내어 읽기コ슬レ2슬01-02レ봄 꽃 관찰', '', '꽃'),"
                + " (2, 1, '1. 봄 동산', '봄 노래 부르기', '2', '3', '12~13', '', '즐', '봄 꽃', '3.3', '화', '2', '봄', '3월 1주', '노래 익히기', '1', '(2~3)', '', '2즐01-01レ노래', '노래'),"
                + " (3, 1, '2. 봄 나들이', '', '3', '3', '14~15', '', '바', '봄 나들이', '3.9', '월', '1', '봄', '3월 2주', '약속 정하기', '2', '(3~3)', '', '', '약속');"
                + "INSERT INTO tong VALUES (1, '봄을 느끼며 함께 하는 프로젝트', '봄');"
                + "INSERT INTO tongnae VALUES (1, 1, '3.2'), (1, 3, '3.9');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 주 VALUES"
                + " (1, 2, '5. 가을 숲', '낙엽 모으기', '1', '2', '40~41', '', '슬', '가을 숲', '8.24', '월', '1', '가을', '8월 4주', '낙엽 관찰', '20', '(1~2)', '', '', '낙엽'),"
                + " (2, 2, '5. 가을 숲', '가을 노래', '2', '2', '42~43', '', '즐', '가을 숲', '8.25', '화', '2', '가을', '8월 4주', '노래', '20', '(2~2)', '', '', '노래');"
                + "INSERT INTO tong VALUES (2, '가을 프로젝트', '가을');");
        }

        // Lessons past the days: a fourth in the first semester (three days) and two more in the
        // second (three days, two lessons), under no project; the jobs print one lesson a day.
        public static void Overrun()
        {
            Databases.Exec("bin/sj1.mdb", "INSERT INTO 주 VALUES"
                + " (4, 9, '3. 여름', '물놀이', '1', '1', '16~17', '', '즐', '여름', '3.10', '화', '1', '여름', '3월 2주', '물놀이', '2', '(1~1)', '', '', '물');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 주 VALUES"
                + " (3, 9, '6. 추석', '추석 알아보기', '1', '2', '44~45', '', '바', '추석', '8.31', '월', '1', '추석', '9월 1주', '명절', '21', '(1~2)', '', '', '추석'),"
                + " (4, 9, '6. 추석', '송편 빚기', '2', '2', '46~47', '', '즐', '추석', '9.1', '화', '1', '추석', '9월 1주', '송편', '21', '(2~2)', '', '', '송편');");
        }

        // Asserts that the cells stand side by side, in order, among the texts.
        public static void Row(List<string> texts, params string[] cells)
        {
            // A match is any run of consecutive texts, not a whole table row. An empty cells list
            // passes at once.
            for (int i = 0; i + cells.Length <= texts.Count; i++)
            {
                if (texts.GetRange(i, cells.Length).SequenceEqual(cells)) return;
            }
            throw new Xunit.Sdk.XunitException("No row " + string.Join(" | ", cells) + " in " + string.Join(" | ", texts));
        }

        // Asserts that no two cells of a table of the document cover the same place.
        public static void Cells(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode table in doc.SelectNodes("//TABLE"))
            {
                HashSet<string> covered = new HashSet<string>();
                // "ROW/CELL" takes only this table's own cells. A nested table is checked on its
                // own pass, since //TABLE finds it too.
                foreach (XmlElement cell in table.SelectNodes("ROW/CELL"))
                {
                    // GetAttribute gives "" for a missing attribute, and int.Parse then throws
                    // FormatException. So every cell must carry both addresses and both spans.
                    int row = int.Parse(cell.GetAttribute("RowAddr")), col = int.Parse(cell.GetAttribute("ColAddr"));
                    for (int r = row; r < row + int.Parse(cell.GetAttribute("RowSpan")); r++)
                        for (int c = col; c < col + int.Parse(cell.GetAttribute("ColSpan")); c++)
                            if (!covered.Add(r + "," + c)) throw new Xunit.Sdk.XunitException("Cells overlap at row " + r + ", column " + c + " of " + path);
                }
            }
        }

        // The text of every CHAR of an HML document, which must parse as XML.
        public static List<string> Texts(string path)
        {
            XmlDocument doc = new XmlDocument();
            // Load throws XmlException on a document that is not well-formed, which fails the
            // test.
            doc.Load(path);
            List<string> texts = new List<string>();
            // InnerText gives the text with entities decoded, so a written "&lt;" reads back as
            // "<" and the tests compare plain text.
            foreach (XmlNode node in doc.SelectNodes("//CHAR")) texts.Add(node.InnerText);
            return texts;
        }
    }
}
