/*
 * Builds an annual teaching-plan document for the integrated subjects and opens it. save_tonghap
 * reads the semester boundary and a week offset from year_table.mdb, and counts sessions per
 * subject for each semester. It then pairs the dated schedule rows of year_table with lesson rows
 * and event rows, taken from sj1.mdb for the first semester and sj2.mdb for the second. For each
 * semester it writes, it fills a header, one row fragment per date and a footer from template
 * files, replacing marker tokens with data, row spans and a computed row height. All sections are
 * concatenated into one text file under .\hwp\, which is then passed to Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds both year_table (dated schedule rows and the per-subject counts) and time_table
        /// (semester boundary and week offset); the relative path resolves against the working
        /// directory.
        /// </summary>
        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb";
        /// <summary>
        /// First-semester source for the lesson table, named by the first character of the subject
        /// label, and for the 행 event table.
        /// </summary>
        private string ConStrsj1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
        /// <summary>
        /// Second-semester counterpart of ConStrsj1, queried with the same table and column names.
        /// </summary>
        private string ConStrsj2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";

        /// <summary>
        /// hakgi 1 writes only the first semester, 2 writes only the second, and 0 writes both with
        /// a page break between them. With hakgi 2 the first semester is still read, so the annual
        /// total includes it. Throws if time_table has no u1 = '2' row, if a week value is not an
        /// integer, or if the INI values split below have too few parts.
        /// </summary>
        public void save_tonghap(int hakgi)
        {
            // The loop below runs once per label. Each label's first character names the lesson
            // table, and the joined labels name the output file.
            List<string> vs = new List<string>(1);
            vs.Add("통합");

            // Shared for the whole run: it loads every template, passes cell values through
            // get_text and, when enabled, supplies week labels.
            g_siilsu_get.Form1 g_siilsu_get_Form1 = new g_siilsu_get.Form1(1);
            List<string>[] re_bangsisu = null;
            bool is_bangsisu_saddo = false;
            // When bangno is "1", week numbers are swapped for labels from re_bangsisu: row [0]
            // serves the first semester and row [1] the second, both indexed by a zero-based week.
            if(IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                is_bangsisu_saddo = true;
                re_bangsisu = g_siilsu_get_Form1.conv_bangsisu();
            }

            // Parallel lists with one entry per printed row. weeks, dates and days come from
            // year_table; units, topics, chasis, pages and bigos come from the lesson table with
            // events spliced in. The two span lists hold the rowspans.
            List<string> weeks = new List<string>(150);
            List<string> dates = new List<string>(150);
            List<string> topics = new List<string>(150);
            List<string> units = new List<string>(150);
            List<string> week_spans = new List<string>(150);
            List<string> chasis = new List<string>(150);
            List<string> pages = new List<string>(150);
            List<string> bigos = new List<string>(150);
            List<string> unit_spans = new List<string>(150);
            List<string> days = new List<string>(150);
            // Zero-based positions, among the semester's dated rows, whose ailsu is "4"; events
            // are inserted at exactly these positions.
            List<int> event_stop = new List<int>(20);

            // Filled in sno order; the nth event is placed at the nth position in event_stop.
            List<string> event_node = new List<string>(150);
            List<string> event_name = new List<string>(150);
            List<string> event_subj = new List<string>(40);

            string year_24 = IniControl.getIni(".\\usd.ini", "login", "ayear");

            using OleDbConnection conn = new OleDbConnection(ConStr);
            conn.Open();
            using OleDbConnection connsj1 = new OleDbConnection(ConStrsj1);
            connsj1.Open();
            using OleDbConnection connsj2 = new OleDbConnection(ConStrsj2);
            connsj2.Open();

            // st2 is the ano that starts the second semester: rows below it count as first
            // semester and rows at or above it as second. stw feeds the second-semester week
            // renumbering. A matching row must exist, or reading dr[0] throws.
            OleDbCommand cmd = new OleDbCommand("Select st2, stw From time_table where u1 = '2'", conn);
            OleDbDataReader dr = cmd.ExecuteReader();
            dr.Read();
            int st2 = int.Parse(dr[0].ToString());
            int stw = int.Parse(dr[1].ToString());
            dr.Close();

            // Indexed like subjs: one_jusu counts rows with ano < st2, two_jusu counts rows with
            // ano >= st2, and tot_jusu holds their sum. These only feed the footer summaries.
            int[] one_jusu = new int[3];
            int[] two_jusu = new int[3];
            int[] tot_jusu = new int[3];

            string[] subjs = new string[] {"바", "슬", "즐"};

            for(int i=0; i<subjs.Length; i++)
            {
                // Uses the same ailsu filter as the row queries below, but those queries also take
                // subject 통, so a semester's row count can exceed the sum of these three counts.
                OleDbCommand cmd1 = new OleDbCommand("Select count(asubj) From year_table Where (ano < " + st2.ToString() + ") and (asubj = '" + subjs[i] + "') and (ailsu in ('1', '5', '4'))", conn);
                one_jusu[i] = (int)cmd1.ExecuteScalar();
                cmd1 = new OleDbCommand("Select count(asubj) From year_table Where (ano >= " + st2.ToString() + ") and (asubj = '" + subjs[i] + "') and (ailsu in ('1', '5', '4'))", conn);
                two_jusu[i] = (int)cmd1.ExecuteScalar();
                tot_jusu[i] = one_jusu[i] + two_jusu[i];
            }


            // With st2week set to "1", stw is decremented so that week stw prints as 1. For
            // example, stw 20 becomes 19, and week 20 then prints as 20 - 19 = 1.
            bool is_stw = true;
            if(IniControl.getIni(".\\sett.ini", "set", "st2week") != "1") is_stw = false;
            else stw--;

            // Every template is read from a file named by this prefix plus a suffix.
            string prt_path = ".\\prt_db\\sisucheck\\jindo_nal\\sisucheck_pfdb_";

            string str_out1 = g_siilsu_get_Form1.get_fromfile(prt_path + "2tablehead");
            string str_out2_1 = g_siilsu_get_Form1.get_fromfile(prt_path + "3row1");
            string str_out2_2 = g_siilsu_get_Form1.get_fromfile(prt_path + "3row2");
            // These two fragments are cut out of a row that continues a week or unit run, so the
            // cell spanning from above covers that row.
            string str_out_weekstop = g_siilsu_get_Form1.get_fromfile(prt_path + "cellweek2");
            string str_out_danstop = g_siilsu_get_Form1.get_fromfile(prt_path + "celldan2");
            string str_out3 = g_siilsu_get_Form1.get_fromfile(prt_path + "3row3");

            StringBuilder sb_data = new StringBuilder(1000000);
            StringBuilder sb_temp = new StringBuilder(10000);
            // Closes the current table and paragraph, then opens a paragraph with PageBreak set;
            // it is placed between semester sections.
            string texpage = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

            // The user value is split on '_' and its first two parts fill the レ학교 marker, so it
            // needs at least one '_'.
            string[] wi = IniControl.getIni(".\\usd.ini", "login", "user").Split(new char[] { '_' });
            string yR = IniControl.getIni(".\\usd.ini", "login", "aname");
            string ayear = IniControl.getIni(".\\inis.ini", "ayear", "ayear");

            int tot_csno = 0;

            // The preamble is the only content so far, so the font and colour markers below are
            // replaced in it alone.
            sb_data.Append(g_siilsu_get_Form1.get_fromfile(prt_path + "1pre")); 

            // gfont is split on 'ロ' and needs at least six parts. The parts map to the markers out
            // of order: part 4 goes to the first font, part 0 to the second, and so on.
            string[] gyangs = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split(new char[] { 'ロ' });

            sb_data.Replace("レ폰트1", gyangs[4]);
            sb_data.Replace("レ폰트2", gyangs[0]);
            sb_data.Replace("レ폰트3", gyangs[3]);
            sb_data.Replace("レ폰트4", gyangs[2]);
            sb_data.Replace("レ폰트5", gyangs[1]);
            sb_data.Replace("レ배경색1", gyangs[5]);

            // Set once any section has been written; a page break is inserted before a section
            // only when it is already set.
            bool is_first = false;

            for(int cs=0; cs<vs.Count; cs++)
            {
                string cschar = vs[cs];  
                // Only the first character names the lesson table, so with the single label here
                // that table is 통.
                string cschar0 = cschar[0].ToString();
                // Resets every list so nothing carries over between labels or semesters.
                weeks.Clear(); dates.Clear(); topics.Clear(); units.Clear();
                week_spans.Clear(); chasis.Clear(); pages.Clear(); bigos.Clear();
                unit_spans.Clear(); chasis.Clear(); pages.Clear(); bigos.Clear();
                unit_spans.Clear(); days.Clear(); event_stop.Clear();
                event_node.Clear(); event_name.Clear(); event_subj.Clear();

                // Counts the rows read, so each ailsu 4 row records its own zero-based position.
                int mok = 0;
                OleDbCommand cmd2;

                // Ordered by ano, so positions line up with the lesson rows that are read in sno
                // order.
                cmd2 = new OleDbCommand("Select aweekt, adate, aday, ailsu From year_table where ano < " + st2 + " and asubj in ('바', '슬', '즐', '통') and ailsu in ( '1', '4', '5') order by ano", conn);
                dr = cmd2.ExecuteReader();
                while(dr.Read())
                {
                    weeks.Add(dr[0].ToString());
                    dates.Add(dr[1].ToString());
                    days.Add(dr[2].ToString());
                    if(dr[3].ToString() == "4") event_stop.Add(mok);
                    mok += 1;
                }
                dr.Close();

                // A semester with no dated rows writes nothing: no header and no page break, and
                // is_first is left unchanged.
                if(dates.Count != 0)
                {
                    // An empty ssub becomes a placeholder topic. chasis joins scs and sct, so 3
                    // and 10 give "3/10". bigos puts ayoung in brackets before stjun.
                    cmd2 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, ayoung, stjun From " + cschar0 + " order by sno", connsj1);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        if(dr[1].ToString() != "") topics.Add(dr[1].ToString());
                        else topics.Add("-담임 재량-");
                        chasis.Add(dr[2].ToString() + "/" + dr[3].ToString());
                        units.Add(dr[0].ToString());
                        pages.Add(dr[4].ToString());
                        bigos.Add("【" + dr[5].ToString() + "】 " + dr[6].ToString());
                    }
                    dr.Close();

                    // An empty nae falls back to the sub value wrapped in dashes.
                    cmd2 = new OleDbCommand("Select sub, nae, subj From 행 where subj in ('바', '슬', '즐', '통') order by sno", connsj1);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        event_node.Add(dr[0].ToString());
                        if(dr[1].ToString() != "") event_name.Add(dr[1].ToString());
                        else event_name.Add("-" + dr[0].ToString() + "-");
                        event_subj.Add(dr[2].ToString());
                    }
                    dr.Close();

                    mok = 0;

                    // Events are inserted in ascending position order, and each insert pushes
                    // later lessons down by one, so every event lands on its dated row. For
                    // example, stops at 2 and 5 place the first event at 2 and the second at 5,
                    // with lessons filling the other rows.
                    foreach(int x_eno in event_stop)
                    {
                        // The three event lists share one length, and the five target lists grow
                        // together. A bad event index, or a position past the list end, therefore
                        // fails before any insert happens. The failure shows a message and the
                        // loop moves on to the next stop.
                        try
                        {
                            units.Insert(x_eno, event_node[mok]);
                            topics.Insert(x_eno, event_name[mok]);
                            chasis.Insert(x_eno, "1/1");
                            pages.Insert(x_eno, "【" + event_subj[mok] + "】");
                            bigos.Insert(x_eno, "◈" + event_node[mok]);
                        }
                        catch
                        {
                            MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        mok += 1;
                    }

                    // Only units is trimmed when lessons plus events outnumber dates. The other
                    // lists keep their extra tail, which is never read because rows stop at
                    // dates.Count.
                    int hd = units.Count - dates.Count;
                    if(hd > 0) units.RemoveRange(dates.Count, hd);

                    // Rowspans for runs of equal consecutive weeks are built walking backwards:
                    // the first row of a run gets the run length and the rest get "0". Weeks 1,1,2
                    // add 1 and 0 in the loop and 2 after it, giving 2,0,1 once reversed. The レ
                    // sentinel means no week has been seen yet.
                    mok = 1;
                    string gozi = "レ";
                    for(int gi = weeks.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = weeks[gi];
                            continue;
                        }
                        if(weeks[gi] == gozi)
                        {
                            week_spans.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            week_spans.Add(mok.ToString());
                            mok = 1;
                            gozi = weeks[gi];
                        }
                    }
                    // Adds the span of the earliest run, which the loop never closes; nothing is
                    // added when the list is empty.
                    if(gozi != "レ") week_spans.Add(mok.ToString());
                    week_spans.Reverse();

                    // The same rowspan pass over unit names. It runs before the padding below, so
                    // padded rows are never merged into the last unit.
                    mok = 1;
                    gozi = "レ";
                    for(int gi = units.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = units[gi];
                            continue;
                        }
                        if(units[gi] == gozi)
                        {
                            unit_spans.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            unit_spans.Add(mok.ToString());
                            mok = 1;
                            gozi = units[gi];
                        }
                    }
                    if(gozi != "レ") unit_spans.Add(mok.ToString());
                    unit_spans.Reverse();


                    // When lessons run short of dates, each missing row gets a fixed review entry
                    // with span 1. This brings units, topics, chasis, pages, bigos and unit_spans
                    // up to exactly dates.Count.
                    if(hd < 0)
                    {
                        hd = -1 * hd;
                        for (int hdh = 0; hdh < hd; hdh++)
                        {
                            unit_spans.Add("1");
                            units.Add("학기말 총정리");
                            topics.Add("한 학기 동안 배운 내용 총정리하기");
                            chasis.Add("1/1");
                            pages.Add("");
                            bigos.Add("【즐】");
                        }
                    }

                    // toppages is the smallest value from 1 to 49 whose product with 38 exceeds
                    // the date count. For 80 dates it is 3, since 76 does not exceed 80 but 114
                    // does; from 1862 dates on it stays 1.
                    int toppages = 1;
                    for (int tpg = 1; tpg < 50; tpg++)
                    {
                        if (tpg * 38 > dates.Count)
                        {
                            toppages = tpg;
                            break;
                        }
                    }

                    int tong_height = 68742;

                    // ppteu adds one to the divisor below when (dates.Count + 1) does not divide
                    // evenly across more than one toppages.
                    int ppages = (dates.Count + 1) / toppages;
                    int ppteu = 0;
                    if (toppages > 1)
                    {
                        if ((dates.Count + 1) % toppages > 0) ppteu = 1;
                    }			

                    // For 80 dates: toppages 3, ppages 81 / 3 = 27 with no remainder, so the
                    // height is 68742 / 28 = 2455. For 20 dates it is 68742 / 22 = 3124. For 10
                    // dates it is 5728, which the cap lowers to 4000.
                    int row_height = tong_height / (ppages + 1 + ppteu);
                    if (row_height > 4000) row_height = 4000;

                    string row_heights = row_height.ToString();


                    // With hakgi 2 this section is not printed, though its rows were loaded above
                    // for the annual total.
                    if (hakgi != 2)
                    {
                        // With a single label cs is 0 here, so no page break precedes the
                        // first-semester section.
                        if (cs != 0)
                        {
                            if (is_first) sb_data.Append(texpage);
                        }

                        is_first = true;

                        sb_temp.Append(str_out1); 

                        // The same height string is also put into every row fragment and the
                        // footer, so all rows of the section share one height.
                        sb_temp.Replace("レ높", row_heights);
                        sb_temp.Replace("レ교과지도계획", "통합교과(바생, 슬생, 즐생) 교육과정 연간지도계획");
                        sb_temp.Replace("レ학년", ayear + "학년도 1학기");

                        sb_temp.Replace("レ학교", wi[0] + " " + wi[1]);
                        if(cschar == "창체")
                        {
                            sb_temp.Replace("단 원 명", "학습 주제");
                            sb_temp.Replace("학 습 주 제", "활동 내용");
                        }

                        // sb_temp is a scratch buffer: each fragment is built, appended to sb_data
                        // and cleared, so its replacements never touch earlier text.
                        sb_data.Append(sb_temp); 

                        sb_temp.Remove(0, sb_temp.Length);

                        // Starts at 2 and rises once per data row; the value fills each row's レ로에
                        // marker and later the row-count markers.
                        int paper_row = 2;
                        for (int jins=0; jins<dates.Count; jins++)
                        {
                            paper_row += 1;

                            // The first data row has its own template; every later row uses the
                            // second one.
                            if (jins != 0) sb_temp.Append(str_out2_2);
                            else sb_temp.Append(str_out2_1); 

                            // A "0" span cuts out the whole week cell; any other value fills the
                            // rowspan marker.
                            if (week_spans[jins] == "0") sb_temp.Replace(str_out_weekstop, "");
                            else sb_temp.Replace("レ로스팬주", week_spans[jins]);

                            if (unit_spans[jins] == "0") sb_temp.Replace(str_out_danstop, "");
                            else sb_temp.Replace("レ로스팬단", unit_spans[jins]);

                            // Any span marker still left in the fragment falls back to 1.
                            sb_temp.Replace("レ로스팬단", "1"); 
                            sb_temp.Replace("レ로스팬주", "1");

                            // With labels enabled, week n prints re_bangsisu[0][n - 1], so week 3
                            // uses index 2. int.Parse throws on a non-numeric week.
                            if (!is_bangsisu_saddo) sb_temp.Replace("주1", weeks[jins]);
                            else 
                            {
                                int bangws = int.Parse(weeks[jins]) - 1;
                                sb_temp.Replace("주1", re_bangsisu[0][bangws]);
                            }

                            sb_temp.Replace("날", dates[jins]);
                            sb_temp.Replace("요", days[jins]);
                            // Units, topics, pages and bigos pass through get_text before
                            // insertion; week, date, day and chasis values go in as they are.
                            sb_temp.Replace("レ단", g_siilsu_get_Form1.get_text(units[jins]));
                            sb_temp.Replace("レ학", g_siilsu_get_Form1.get_text(topics[jins]));
                            sb_temp.Replace("レ과", chasis[jins]);
                            sb_temp.Replace("レ쪽", g_siilsu_get_Form1.get_text(pages[jins]));
                            sb_temp.Replace("レ템", g_siilsu_get_Form1.get_text(bigos[jins]));
                            sb_temp.Replace("レ높", row_heights);
                            sb_temp.Replace("レ로에", paper_row.ToString());

                            sb_data.Append(sb_temp); 

                            sb_temp.Remove(0, sb_temp.Length);
                        }

                        // The footer takes the next row index after the last data row.
                        paper_row += 1;
                        sb_temp.Append(str_out3);

                        // Kept so the second-semester footer can add it to the annual total.
                        tot_csno = dates.Count;

                        // The total is the date count, which includes 통 rows, while the bracketed
                        // figures are the three per-subject counts.
                        sb_temp.Replace("レ템", "▶ 1학기 통합교과 총 시수: " + tot_csno.ToString() + "시간 [바생:" + one_jusu[0].ToString() + ", 슬생:" + one_jusu[1].ToString() + ", 즐생:" + one_jusu[2].ToString() + "]");
                        sb_temp.Replace("レ높", row_heights);
                        sb_temp.Replace("レ로에", paper_row.ToString());

                        sb_data.Append(sb_temp); 

                        sb_temp.Remove(0, sb_temp.Length);

                        // Replacing on sb_data, not sb_temp, reaches the header's count markers.
                        // Earlier sections' markers are already filled, so only this section's
                        // markers change. With 20 dates, rows are 3 to 22, the footer and end row
                        // are 23, and the count is 24.
                        int paper_totrow = paper_row + 1;
                        sb_data.Replace("レ로카운트", paper_totrow.ToString());
                        sb_data.Replace("レ엔드로", paper_row.ToString());
                    }
                }

                // hakgi 2 records the first-semester date count here because the printing branch
                // was skipped; hakgi 1 stops before the second semester.
                if (hakgi == 2) tot_csno = dates.Count;
                else if (hakgi == 1) continue;

                weeks.Clear(); dates.Clear(); topics.Clear(); units.Clear();
                week_spans.Clear(); chasis.Clear(); pages.Clear(); bigos.Clear();
                unit_spans.Clear(); chasis.Clear(); pages.Clear(); bigos.Clear();
                unit_spans.Clear(); days.Clear(); event_stop.Clear();
                event_node.Clear(); event_name.Clear(); event_subj.Clear();

                mok = 0;

                // Second semester: ano at or above st2, with its lessons and events read through
                // connsj2 below.
                cmd2 = new OleDbCommand("Select aweekt, adate, aday, ailsu From year_table where ano >= " + st2 + " and asubj in ('바', '슬', '즐', '통') and ailsu in ( '1', '4', '5') order by ano", conn);
                dr = cmd2.ExecuteReader();
                while(dr.Read())
                {
                    weeks.Add(dr[0].ToString());
                    dates.Add(dr[1].ToString());
                    days.Add(dr[2].ToString());
                    if(dr[3].ToString() == "4") event_stop.Add(mok);
                    mok += 1;
                }
                dr.Close();

                if(dates.Count != 0)
                {
                    cmd2 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, ayoung, stjun From " + cschar0 + " order by sno", connsj2);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        if (dr[1].ToString() != "") topics.Add(dr[1].ToString());
                        else topics.Add("-담임 재량-");
                        chasis.Add(dr[2].ToString() + "/" + dr[3].ToString());
                        units.Add(dr[0].ToString());
                        pages.Add(dr[4].ToString());
                        bigos.Add("【" + dr[5].ToString() + "】 " + dr[6].ToString());
                    }
                    dr.Close();

                    cmd2 = new OleDbCommand("Select sub, nae, subj From 행 where subj in ('바', '슬', '즐', '통') order by sno", connsj2);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        event_node.Add(dr[0].ToString());
                        if(dr[1].ToString() != "") event_name.Add(dr[1].ToString());
                        else event_name.Add("-" + dr[0].ToString() + "-");
                        event_subj.Add(dr[2].ToString());
                    }
                    dr.Close();

                    mok = 0;

                    // Same ascending splice as in the first semester, using the sj2.mdb events.
                    foreach(int x_eno in event_stop)
                    {
                        try
                        {
                            units.Insert(x_eno, event_node[mok]);
                            topics.Insert(x_eno, event_name[mok]);
                            chasis.Insert(x_eno, "1/1");
                            pages.Insert(x_eno, "【" + event_subj[mok] + "】");
                            bigos.Insert(x_eno, "◈" + event_node[mok]);
                        }
                        catch
                        {
                            MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        mok += 1;
                    }

                    // The trim, span and padding steps below mirror the first semester exactly.
                    int hd = units.Count - dates.Count;
                    if(hd > 0) units.RemoveRange(dates.Count, hd);

                    mok = 1;
                    string gozi = "レ";
                    for(int gi = weeks.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = weeks[gi];
                            continue;
                        }
                        if(weeks[gi] == gozi)
                        {
                            week_spans.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            week_spans.Add(mok.ToString());
                            mok = 1;
                            gozi = weeks[gi];
                        }
                    }
                    if(gozi != "レ") week_spans.Add(mok.ToString());
                    week_spans.Reverse();

                    mok = 1;
                    gozi = "レ";
                    for(int gi = units.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = units[gi];
                            continue;
                        }
                        if(units[gi] == gozi)
                        {
                            unit_spans.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            unit_spans.Add(mok.ToString());
                            mok = 1;
                            gozi = units[gi];
                        }
                    }
                    if(gozi != "レ") unit_spans.Add(mok.ToString());
                    unit_spans.Reverse();

                    if(hd < 0)
                    {
                        hd = -1 * hd;
                        for (int hdh = 0; hdh < hd; hdh++)
                        {
                            unit_spans.Add("1");
                            units.Add("학기말 총정리");
                            topics.Add("한 학기 동안 배운 내용 총정리하기");
                            chasis.Add("1/1");
                            pages.Add("");
                            bigos.Add("【즐】");
                        }
                    }

                    int toppages = 1;
                    for (int tpg = 1; tpg < 50; tpg++)
                    {
                        if (tpg * 38 > dates.Count)
                        {
                            toppages = tpg;
                            break;
                        }
                    }

                    int tong_height = 68742;

                    int ppages = (dates.Count + 1) / toppages;
                    int ppteu = 0;
                    if (toppages > 1)
                    {
                        if ((dates.Count + 1) % toppages > 0) ppteu = 1;
                    }			

                    int row_height = tong_height / (ppages + 1 + ppteu);
                    if (row_height > 4000) row_height = 4000;

                    string row_heights = row_height.ToString();


                    // A page break is added only after an earlier written section. For hakgi 0
                    // that means after a non-empty first semester; for hakgi 2 with this single
                    // label the condition is false.
                    if (cs != 0 || hakgi == 0 || hakgi == 1)
                    {
                        if (is_first) sb_data.Append(texpage);
                    }

                    is_first = true;

                    sb_temp.Append(str_out1); 

                    sb_temp.Replace("レ교과지도계획", "통합교과(바생, 슬생, 즐생) 교육과정 연간지도계획");
                    sb_temp.Replace("レ학년", ayear + "학년도 2학기");

                    sb_temp.Replace("レ학교", wi[0] + " " + wi[1]);
                    sb_temp.Replace("レ높", row_heights);
                    if(cschar == "창체")
                    {
                        sb_temp.Replace("단 원 명", "학습 주제");
                        sb_temp.Replace("학 습 주 제", "활동 내용");
                    }

                    sb_data.Append(sb_temp); 

                    sb_temp.Remove(0, sb_temp.Length);

                    int paper_row = 2;
                    for (int jins = 0; jins < dates.Count; jins++)
                    {
                        paper_row += 1;

                        if (jins != 0) sb_temp.Append(str_out2_2);
                        else sb_temp.Append(str_out2_1); 

                        if (week_spans[jins] == "0") sb_temp.Replace(str_out_weekstop, "");
                        else sb_temp.Replace("レ로스팬주", week_spans[jins]);

                        if (unit_spans[jins] == "0") sb_temp.Replace(str_out_danstop, "");
                        else sb_temp.Replace("レ로스팬단", unit_spans[jins]);

                        sb_temp.Replace("レ로스팬단", "1"); 
                        sb_temp.Replace("レ로스팬주", "1");

                        // With st2week on, week w prints as w - stw, or as re_bangsisu[1][w - stw
                        // - 1] with labels enabled. With the decremented stw of 19, week 20 gives
                        // 1, or index 0. With st2week off, the raw week prints and re_bangsisu is
                        // not read.
                        if (is_stw)
                        {
                            if (!is_bangsisu_saddo)
                            {
                                int replace_wis = int.Parse(weeks[jins]) - stw;
                                sb_temp.Replace("주1", replace_wis.ToString());
                            }
                            else
                            {
                                int replace_wis = int.Parse(weeks[jins]) - stw - 1;
                                sb_temp.Replace("주1", re_bangsisu[1][replace_wis]);
                            }
                        }
                        else sb_temp.Replace("주1", weeks[jins]);

                        sb_temp.Replace("날", dates[jins]);
                        sb_temp.Replace("요", days[jins]);
                        sb_temp.Replace("レ단", g_siilsu_get_Form1.get_text(units[jins]));
                        sb_temp.Replace("レ학", g_siilsu_get_Form1.get_text(topics[jins]));
                        sb_temp.Replace("レ과", chasis[jins]);
                        sb_temp.Replace("レ쪽", g_siilsu_get_Form1.get_text(pages[jins]));
                        sb_temp.Replace("レ템", g_siilsu_get_Form1.get_text(bigos[jins]));
                        sb_temp.Replace("レ높", row_heights);
                        sb_temp.Replace("レ로에", paper_row.ToString());

                        sb_data.Append(sb_temp); 

                        sb_temp.Remove(0, sb_temp.Length);
                    }

                    paper_row += 1;
                    sb_temp.Append(str_out3);

                    // Annual total is the first-semester date count plus this semester's date
                    // count.
                    int totxxx = tot_csno + dates.Count;

                    sb_temp.Replace("レ템", "▶ 2학기 총 시수: " + dates.Count.ToString() + "시간 [바생:" + two_jusu[0].ToString() + ", 슬생:" + two_jusu[1].ToString() + ", 즐생:" + two_jusu[2].ToString() + "]    ▶ 연간 총 시수: " + totxxx.ToString() + "시간 [바생:" + tot_jusu[0].ToString() + ", 슬생:" + tot_jusu[1].ToString() + ", 즐생:" + tot_jusu[2].ToString() + "]");
                    sb_temp.Replace("レ높", row_heights);
                    sb_temp.Replace("レ로에", paper_row.ToString());

                    sb_data.Append(sb_temp); 

                    sb_temp.Remove(0, sb_temp.Length);

                    int paper_totrow = paper_row + 1;
                    sb_data.Replace("レ로카운트", paper_totrow.ToString());
                    sb_data.Replace("レ엔드로", paper_row.ToString());
                }
            }		

            // The connections are closed here, and the using declarations dispose them again when
            // the method exits.
            conn.Close();
            connsj1.Close();
            connsj2.Close();

            // The tail template is appended once, after every section.
            sb_data.Append(g_siilsu_get_Form1.get_fromfile(prt_path + "5tail"));
            string file_head = "";
            // Joins the labels with '_' and trims the trailing one, so the single label here
            // yields 통합.hwp.
            foreach (string xtte in vs) file_head += xtte + "_";
			
            // Overwrites any existing file of that name, writing the accumulated text with
            // StreamWriter's default UTF-8 encoding.
            StreamWriter sw1 = new StreamWriter(".\\hwp\\" + file_head.Trim(new char[] { '_' }) + ".hwp");
            sw1.Write(sb_data);
            sw1.Close();
			
            // The written file's path is passed to Process.Start.
            Process.Start(".\\hwp\\" + file_head.Trim(new char[] { '_' }) + ".hwp");
        }
    }
}
