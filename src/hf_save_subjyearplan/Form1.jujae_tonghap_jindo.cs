/*
 * Builds a yearly plan for the "주" subject group as HWP-style markup text and saves it as a .hwp
 * file. School days for each semester come from year_table.mdb, and the lesson rows for the same
 * subject come from sj1.mdb for semester 1 or sj2.mdb for semester 2; the two lists are then
 * paired by position. The g_siilsu_get helper supplies template fragments read from files under
 * prt_db, text conversion for cell contents and optional week labels, while ini files give the
 * fonts, school name, year and switches. For each semester the code computes rowspans for runs of
 * equal weeks and units and a row height, fills the header, row and summary templates, and appends
 * everything to one StringBuilder, which is written to disk and then launched.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using inicls;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes the plan and opens it. hakgi 1 emits only semester 1, hakgi 2 emits only semester
        /// 2, and any other value emits both; with hakgi 2 the semester-1 data is still queried and
        /// prepared, only not written. w_chasi appends the lesson row's w_chasi column to the unit
        /// text. bigoj chooses both the remark column heading and which prepared list fills that
        /// column. The method needs a time_table row with u1 = '2' holding numeric st2 and stw, and
        /// a lesson table named after the subject's first character in each lesson database.
        /// </summary>
        public void
            save_jujae_tonghap_jindo(int hakgi, bool w_chasi,
                                     bigo_joung bigoj)
        {
            // The subject list that drives the main loop; it holds the single entry "주", so the
            // loop body runs once and subj_locate is 0 on that pass.
            List<string> with_ja = new List<string>(1);
            with_ja.Add("주");

            // Stays null in this method, so chang_t_minus_ja gets the default quoted list below,
            // one copy per subject in with_ja.
            string[] sangse_str = null;
            // Shared helper for the whole run: it loads template files, converts cell text,
            // normalises titles for the summary count and, when enabled, maps week numbers to
            // labels.
            g_siilsu_get.Form1 gf = new g_siilsu_get.Form1(1);
            List<string>[] banjeong_str = null;
            bool is_banjeong_use = false;
            // When bangno is "1", week numbers are shown through banjeong_str instead of as raw
            // numbers: index [0] is used for semester 1 and index [1] for semester 2, both
            // addressed by a zero-based week position.
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                is_banjeong_use = true;
                banjeong_str = gf.conv_bangsisu();
            }

            // Parallel per-row lists, refilled for each semester: d, m and p hold week, date and
            // weekday from the calendar, while t, c, tstar, subj, big_title, so_title, pagestring,
            // weak_sigi and sp_t hold lesson-row columns. Row i of the output reads position i of
            // every list, so the lists must end up at least as long as gyoyong_t.
            List<string> gyoyong_d = new List<string>(150);
            List<string> gyoyong_m = new List<string>(150);
            List<string> gyoyong_p = new List<string>(150);

            List<string> gyoyong_t = new List<string>(150);
            List<string> gyoyong_c = new List<string>(150);
            List<string> gyoyong_tstar = new List<string>(150);

            List<string> gyoyong_subj = new List<string>(150);

            List<string> gyoyong_big_title = new List<string>(150);
            List<string> gyoyong_so_title = new List<string>(150);
            List<string> gyoyong_pagestring = new List<string>(150);

            List<string> gyoyong_weak_sigi = new List<string>(150);
            List<string> gyoyong_sp_t = new List<string>(150);

            List<int> jejegoseong_line = new List<int>(20);

            // Rowspan markers, parallel to the rows: the first row of a run of equal weeks (d_ud)
            // or units (t_ud) holds the run length as text, and each later row of that run holds
            // "0".
            List<string> d_ud = new List<string>(150);
            List<string> t_ud = new List<string>(150);

            List<string> jejegesong_with_ja = new List<string>(40);

            //창체의 세부 영역 
            string chang_t_with_ja = "'창', '자', '동', '봉', '진', '안'";
            List<string> chang_t_minus_ja = new List<string>();
            // The quoted, comma-separated list is spliced directly into the IN clause of the "창"
            // calendar query, so each entry must already be a valid SQL value list.
            if (sangse_str == null)
            {
                for (int ja = 0; ja < with_ja.Count; ja++)
                {
                    chang_t_minus_ja.Add(chang_t_with_ja);
                }
            }
            else
            {
                foreach (string word in sangse_str)
                {
                    chang_t_minus_ja.Add("'" + word + "'");
                }
                if (chang_t_minus_ja.Count != with_ja.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }

            string myear = IniControl.getIni(".\\usd.ini", "login", "ayear");

            // Three Jet databases opened for the whole method: ad is the school calendar and
            // period table, bd holds semester-1 lesson rows and cd holds semester-2 lesson rows.
            // The using declarations dispose them if an exception leaves the method.
            string aconn =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb";

            string bconn =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
            string cconn =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";

            using OleDbConnection ad = new OleDbConnection(aconn);
            ad.Open();

            using OleDbConnection bd = new OleDbConnection(bconn);
            bd.Open();

            using OleDbConnection cd = new OleDbConnection(cconn);
            cd.Open();

            // 교과 진도표 기간 //

            string query = "Select st2, stw From time_table where u1 = '2'";

            // st2 is the ano value where semester 2 begins: semester-1 queries use ano < st2 and
            // semester-2 queries use ano >= st2. stw is the week offset used to renumber
            // semester-2 weeks.
            OleDbCommand command = new OleDbCommand(query, ad);
            OleDbDataReader reader = command.ExecuteReader();

            // The result of Read is not checked, so if time_table has no u1 = '2' row the indexers
            // below throw, and a non-numeric value makes int.Parse throw.
            reader.Read();

            int st2 = int.Parse(reader[0].ToString());
            int stw = int.Parse(reader[1].ToString());

            reader.Close();

            // With st2week on, semester-2 weeks are printed relative to the semester start. stw is
            // reduced by one here so that subtracting it later makes the first semester-2 week 1:
            // for example stw 20 becomes 19, and calendar week 20 prints as 1.
            bool st2week = true;
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
            {
                st2week = false;
            }
            else
            {
                stw--;
            }

            //출력 준비

            string ngalf_dir = @".\prt_db\sisucheck\jindo_nal\sisucheck_pfdb_";
            // Template fragments share this path prefix: the table header, the first body row, the
            // following body rows, the summary row, and the week and unit cell markup that is cut
            // out of rows covered by a rowspan. The cellweek2 and celldan2 strings must match the
            // text inside the row templates exactly, or the Replace that removes them does
            // nothing.
            string jindo_nal_1pre = gf.get_fromfile(ngalf_dir + "2tablehead");
            string jindo_nal_2row1 = gf.get_fromfile(ngalf_dir + "3row1");
            string jindo_nal_2row2 = gf.get_fromfile(ngalf_dir + "3row2");
            string jindo_nal_cellweek2 = gf.get_fromfile(ngalf_dir + "cellweek2");
            string jindo_nal_celldan2 = gf.get_fromfile(ngalf_dir + "celldan2");
            string jindo_nal_2row3 = gf.get_fromfile(ngalf_dir + "3row3");

            // jindo_nal_2table accumulates the whole document, while jindo2_k_n is a scratch
            // buffer that is filled from one template, has its placeholders replaced, is appended
            // and is then emptied, so replacements on it never touch earlier output.
            StringBuilder jindo_nal_2table = new StringBuilder(1000000);
            StringBuilder jindo2_k_n = new StringBuilder(10000);
            // Markup appended between two tables: it closes the current table and paragraph and
            // opens a new paragraph with PageBreak="true", so the next semester or subject starts
            // on a new page.
            string gyo1column2hangmok = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

            //쓰기 헤드 만들기

            string[] hyoungu = IniControl.getIni(".\\usd.ini", "login", "user").Split('_');
            string aname = IniControl.getIni(".\\usd.ini", "login", "aname");
            // The school year printed in the header comes from inis.ini, while myear above is read
            // from usd.ini.
            string tyear = IniControl.getIni(".\\inis.ini", "ayear", "ayear");

            //쓰기 출력 준비

            int gyoyong_line_count = 0;

            //출력 시작

            jindo_nal_2table.Append(gf.get_fromfile(ngalf_dir + "1pre"));
            // The font setting is split on 'ロ' and needs at least six parts: parts 0 to 4 fill the
            // five font placeholders in a permuted order, and part 5 fills the background colour.
            // Fewer parts throw IndexOutOfRangeException.
            string[] setfont =
                IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").
                    Split('ロ');
            jindo_nal_2table.Replace("レ폰트1", setfont[4]);
            jindo_nal_2table.Replace("レ폰트2", setfont[0]);
            jindo_nal_2table.Replace("レ폰트3", setfont[3]);
            jindo_nal_2table.Replace("レ폰트4", setfont[2]);
            jindo_nal_2table.Replace("レ폰트5", setfont[1]);
            jindo_nal_2table.Replace("レ배경색1", setfont[5]);

            // Becomes true once any table has been written, so the page-break markup is placed
            // only between tables and never before the first one.
            bool is_check_first_page = false;
            for (int subj_locate = 0; subj_locate < with_ja.Count; subj_locate++)
            {
                string subj = with_ja[subj_locate];
                // Only the first character of the subject selects the calendar subject codes and
                // names the lesson table that is queried.
                var swe_2 = subj[0].ToString();

                #region 전부 초기화

                // All per-row lists are emptied so that rows from the previous subject cannot leak
                // into this one.
                gyoyong_d.Clear();
                gyoyong_m.Clear();
                gyoyong_p.Clear();

                gyoyong_t.Clear();
                gyoyong_c.Clear();
                gyoyong_tstar.Clear();

                gyoyong_subj.Clear();
                gyoyong_big_title.Clear();
                gyoyong_so_title.Clear();

                gyoyong_weak_sigi.Clear();
                gyoyong_sp_t.Clear();

                gyoyong_pagestring.Clear();

                jejegoseong_line.Clear();

                d_ud.Clear();
                t_ud.Clear();

                jejegesong_with_ja.Clear();

                #endregion

                int checkall_line = 0;

                //1학기 수업일 조회
                query = "Select aweekt, adate, aday, ailsu From year_table where ano < ? and asubj = ? and ailsu in ( '1', '4', '5') order by ano";
                // "국" matches four subject codes and "창" matches the spliced list. Both of these
                // queries contain a single ? placeholder, which is why the subject parameter is
                // added only for the other subjects. Only days whose ailsu is '1', '4' or '5'
                // count as lesson days.
                if (swe_2 == "국")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano < ? and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                else if (swe_2 == "창")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano < ? and asubj in (" +
                            chang_t_minus_ja[subj_locate] +
                            ") and ailsu in ( '1', '4', '5') order by ano";

                command = new OleDbCommand(query, ad);
                // OleDb binds ? placeholders by position, so st2 must be added before the subject
                // value to match the order in the SQL.
                command.Parameters.AddWithValue("?", st2);
                if (swe_2 != "국" && swe_2 != "창")
                    command.Parameters.AddWithValue("?", swe_2);
                reader = command.ExecuteReader();

                // Each calendar row adds one entry to the week, date and weekday lists, so
                // gyoyong_m.Count is the number of lesson days in the semester.
                while (reader.Read())
                {
                    gyoyong_d.Add(reader[0].ToString());
                    gyoyong_m.Add(reader[1].ToString());
                    gyoyong_p.Add(reader[2].ToString());
                }
                reader.Close();

                #region 한 학기를 시작

                // A semester with no lesson days for the subject produces no table at all,
                // including no header and no summary row.
                if (gyoyong_m.Count != 0)
                {
                    //과목,교과단원,학습주제,쪽수,차시,요일 가져오기

                    query = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, "
                                 +
                                 "w_ssub, w_chasi, sp_t From " +
                                 swe_2 + " order by sgno";

                    // Lesson rows are read in sgno order. The nth lesson is placed on the nth
                    // calendar day, so this ordering must line up with the calendar's ano order.
                    command = new OleDbCommand(query, bd);
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        // A blank ssub prints as the placeholder text "-담임 재량-" instead of an
                        // empty topic cell.
                        if (reader[1].ToString() != "")
                        {
                            gyoyong_subj.Add(reader[1].ToString());
                        }
                        else
                        {
                            gyoyong_subj.Add("-담임 재량-");
                        }
                        //차시
                        gyoyong_c.Add(reader[2] + "/" + reader[3]);
                        // stjun fills the default remark column, and it is also used when bigoj is
                        // b_chasi.
                        gyoyong_tstar.Add(reader[5].ToString());

                        // With w_chasi set, the unit text is sdan followed directly by the w_chasi
                        // column with no separator. This value is also the run key for the unit
                        // rowspans, so rows differing only in that column start separate runs.
                        if (w_chasi)
                            gyoyong_t.Add(reader[0] + reader[14].ToString());
                        else
                            gyoyong_t.Add(reader[0].ToString());

                        // The long subject name is shown in the column whose heading is renamed
                        // from "쪽수" to "과목", and it is the key of the per-subject count on the
                        // summary line.
                        string their_title =
                            Class1.convert_tolongname(
                                reader[6].ToString());

                        gyoyong_big_title.Add(their_title); //큰제목

                        // Rows whose subject ischangche accepts get an empty page cell; the others
                        // show sgs.
                        if (ischangche(reader[6].ToString()))
                        {
                            gyoyong_pagestring.Add("");
                        }
                        else
                        {
                            gyoyong_pagestring.Add(reader[4].ToString());
                        }
                        gyoyong_weak_sigi.Add(reader[12].ToString());
                        // Builds the b_mmdd remark as mmdd(yuil)-gyosi, for example "0302(월)-3"
                        // when the columns hold those values.
                        gyoyong_so_title.Add(reader[8] + "(" + reader[9] + ")-" +
                                             reader[10]);
                        gyoyong_sp_t.Add(reader[15].ToString());
                    }
                    reader.Close();

                    // Positive means more lesson rows than lesson days. Only gyoyong_t and
                    // gyoyong_big_title are cut back to the day count; the other lesson lists keep
                    // their extra entries, which the row loop never reaches because it runs to
                    // gyoyong_t.Count.
                    int rollback_gyoyong_line_count = gyoyong_t.Count -
                                                      gyoyong_m.Count;

                    if (rollback_gyoyong_line_count > 0)
                    {
                        gyoyong_t.RemoveRange(gyoyong_m.Count,
                                              rollback_gyoyong_line_count);
                        gyoyong_big_title.RemoveRange(gyoyong_m.Count,
                                                      rollback_gyoyong_line_count);
                    }

                    //실제 검사 (주)

                    gyoyong_line_count = 1;
                    string check_string_sama = "レ";
                    // Scans the week list backwards and counts runs of equal values. Each value
                    // pushed describes the element one step later in the list, and the final push
                    // after the loop describes element 0. Trace for weeks [5,5,6]: i=2 sets the
                    // key to "6"; i=1 differs, so it pushes "1" and the key becomes "5"; i=0
                    // matches, so it pushes "0" and the count becomes 2; after the loop it pushes
                    // "2". Reversed, this gives ["2","0","1"].
                    for (int sama = gyoyong_d.Count - 1;
                         sama >= 0;
                         sama--)
                    {
                        if (check_string_sama != "レ")
                        {
                            if (gyoyong_d[sama] == check_string_sama)
                            {
                                d_ud.Add("0");
                                gyoyong_line_count = gyoyong_line_count + 1;
                            }
                            else
                            {
                                d_ud.Add(gyoyong_line_count.ToString());
                                gyoyong_line_count = 1;
                                check_string_sama = gyoyong_d[sama];
                            }
                        }
                        else
                        {
                            check_string_sama = gyoyong_d[sama];
                        }
                    }
                    // "レ" is the start sentinel. An empty list leaves it unchanged, so nothing is
                    // pushed and d_ud stays empty. A real week value equal to "レ" would be treated
                    // as the sentinel.
                    if (check_string_sama != "レ")
                    {
                        d_ud.Add(gyoyong_line_count.ToString());
                    }
                    // Reversing puts the markers back into forward order, so position 0 holds the
                    // rowspan of the first run.
                    d_ud.Reverse();

                    //실제 검사 (단원)

                    gyoyong_line_count = 1;
                    check_string_sama = "レ";
                    // Same run-length scan over the unit text. It runs after the truncation above,
                    // so t_ud matches the trimmed gyoyong_t; padding rows added below append their
                    // own "1" markers.
                    for (int sama = gyoyong_t.Count - 1;
                         sama >= 0;
                         sama--)
                    {
                        if (check_string_sama != "レ")
                        {
                            if (gyoyong_t[sama] == check_string_sama)
                            {
                                t_ud.Add("0");
                                gyoyong_line_count = gyoyong_line_count + 1;
                            }
                            else
                            {
                                t_ud.Add(gyoyong_line_count.ToString());
                                gyoyong_line_count = 1;
                                check_string_sama = gyoyong_t[sama];
                            }
                        }
                        else
                        {
                            check_string_sama = gyoyong_t[sama];
                        }
                    }
                    if (check_string_sama != "レ")
                    {
                        t_ud.Add(gyoyong_line_count.ToString());
                    }
                    t_ud.Reverse();

                    //기타 올리기
                    if (rollback_gyoyong_line_count < 0)
                    {
                        // Negative means fewer lesson rows than lesson days. Each missing day gets
                        // a one-row "학기말 총정리" unit with empty page, remark and subject cells, so
                        // every list used by the row loop reaches gyoyong_m.Count. The empty
                        // subject titles are also counted on the summary line.
                        rollback_gyoyong_line_count =
                            (-1)*rollback_gyoyong_line_count;
                        for (int revrs = 0;
                             revrs < rollback_gyoyong_line_count;
                             revrs++)
                        {
                            t_ud.Add("1");
                            gyoyong_t.Add("학기말 총정리");
                            gyoyong_subj.Add("한 학기 동안 배운 내용 총정리하기");
                            gyoyong_c.Add("1/1");
                            gyoyong_pagestring.Add("");
                            gyoyong_tstar.Add("");
                            gyoyong_big_title.Add("");
                            gyoyong_so_title.Add("");
                            gyoyong_weak_sigi.Add("");
                            gyoyong_sp_t.Add("");
                        }
                    }

                    //계산된 세로 높이
                    int gyo1_2hangmok_caclheight = 1;
                    // Finds the smallest limit from 1 to 49 with limit × 38 > row count, which is
                    // the number of 38-row groups the rows need. For example 60 rows give 2
                    // because 76 > 60. With 1862 rows or more, no limit fits and the value stays
                    // 1.
                    for (int limit = 1; limit < 50; limit++)
                    {
                        if (limit*38 > gyoyong_t.Count)
                        {
                            gyo1_2hangmok_caclheight = limit;
                            break;
                        }
                    }

                    // 68742 is the total height shared among the rows. It is divided by (rows + 1)
                    // / groups, plus one, plus one more when that division leaves a remainder and
                    // there is more than one group.
                    int gyo1_2hangmok_outheight = 68742;
                    int gyo1_2hangmok_outheightgdt =
                        ((gyoyong_t.Count + 1)/
                         gyo1_2hangmok_caclheight);

                    //계산된 행높이
                    int gyo1_2hangmok_eachheight = 0;
                    if (gyo1_2hangmok_caclheight > 1)
                    {
                        if (((gyoyong_t.Count + 1)%
                             gyo1_2hangmok_caclheight) > 0)
                            gyo1_2hangmok_eachheight = 1;
                    }

                    // Trace for 60 rows: groups 2, (61 / 2) = 30, remainder 1, so 68742 / (30 + 1
                    // + 1) = 2148. For 10 rows: one group, so 68742 / (11 + 1) = 5728, which the
                    // cap below lowers to 4000.
                    int gyo1_2hangmok_eachvolume = gyo1_2hangmok_outheight/
                                                   (gyo1_2hangmok_outheightgdt +
                                                    1 + gyo1_2hangmok_eachheight);

                    // Short semesters would get very tall rows, so the height is capped at 4000.
                    if (gyo1_2hangmok_eachvolume > 4000)
                        gyo1_2hangmok_eachvolume = 4000;

                    string gh2volume =
                        gyo1_2hangmok_eachvolume.ToString();

                    //쓰기------------------------------------------//

                    if (hakgi != 2)
                    {
                        // The semester-1 table is preceded by a page break only when it is not for
                        // the first subject and something has already been written.
                        if (subj_locate != 0)
                        {
                            if (is_check_first_page)
                                jindo_nal_2table.Append(
                                    gyo1column2hangmok);
                        }
                        is_check_first_page = true;

                        // The header template fills the row height, the plan title, the year with
                        // "1학기", and the school name from the first two '_'-separated parts of the
                        // login user. A user value without an underscore makes hyoungu[1] throw.
                        jindo2_k_n.Append(jindo_nal_1pre);

                        jindo2_k_n.Replace("レ높",
                                           gh2volume);
                        jindo2_k_n.Replace("レ교과지도계획",
                                           "주제 통합 교육과정 연간지도계획");
                        jindo2_k_n.Replace("レ학년", tyear + "학년도 1학기");
                        jindo2_k_n.Replace("レ학교",
                                           hyoungu[0] + " " + hyoungu[1]);
                        if (subj == "창체")
                        {
                            jindo2_k_n.Replace("단 원 명", "학습 주제");
                            jindo2_k_n.Replace("학 습 주 제", "활동 내용");
                        }
                        // The column that shows the long subject title has its heading changed
                        // from "쪽수" to "과목". Page numbers can still appear under the remark
                        // heading, which is renamed to "쪽수" when bigoj is b_page.
                        jindo2_k_n.Replace("쪽수", "과목");
                        // The remark heading follows bigoj. The b_chasi case writes " 비 고" with a
                        // leading space, which also stops that text from matching this replacement
                        // again.
                        if (bigoj == bigo_joung.b_chasi)
                        {
                            jindo2_k_n.Replace("비 고", " 비 고");
                        }
                        else if (bigoj == bigo_joung.b_mmdd)
                        {
                            jindo2_k_n.Replace("비 고", "날짜");
                        }
                        else if (bigoj == bigo_joung.b_sigi)
                        {
                            jindo2_k_n.Replace("비 고", "시기");
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            jindo2_k_n.Replace("비 고", "쪽수");
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            jindo2_k_n.Replace("비 고", "주제어");
                        }
                        // The header is appended to the document, and the scratch buffer is then
                        // emptied for the body rows.
                        jindo_nal_2table.Append(jindo2_k_n);
                        jindo2_k_n.Remove(0, jindo2_k_n.Length);

                        //1 row
                        int jindo_nal_2table_eachrow = 2;
                        // One table row per entry of gyoyong_t. After truncation or padding this
                        // equals the number of lesson days, which d_ud, gyoyong_d, gyoyong_m and
                        // gyoyong_p also have.
                        for (int row1 = 0; row1 < gyoyong_t.Count; row1++)
                        {
                            // Body rows are numbered from 3 upward, since indexes 0 to 2 belong to
                            // the header template. The number fills "レ로에" and later the table's
                            // row count.
                            jindo_nal_2table_eachrow = jindo_nal_2table_eachrow + 1;

                            // The first body row uses the 3row1 template and the later rows use
                            // 3row2.
                            if (row1 != 0)
                            {
                                jindo2_k_n.Append(jindo_nal_2row2);
                            }
                            else
                            {
                                jindo2_k_n.Append(jindo_nal_2row1);
                            }

                            // A "0" marker means the row lies inside a rowspan that started above,
                            // so the week cell markup is removed from this row. Otherwise the run
                            // length becomes the cell's rowspan.
                            if (d_ud[row1] == "0")
                                jindo2_k_n.Replace(jindo_nal_cellweek2, "");
                            else
                                jindo2_k_n.Replace("レ로스팬주", d_ud[row1]);

                            if (t_ud[row1] == "0")
                                jindo2_k_n.Replace(jindo_nal_celldan2, "");
                            else
                                jindo2_k_n.Replace("レ로스팬단", t_ud[row1]);

                            // Any rowspan placeholder that is still present gets the value 1.
                            jindo2_k_n.Replace("レ로스팬단", "1");
                            jindo2_k_n.Replace("レ로스팬주", "1");

                            // Without the label mapping the raw calendar week is printed. With it,
                            // week n prints banjeong_str[0][n - 1], so week 1 reads index 0; a
                            // week beyond that list's length throws.
                            if (is_banjeong_use == false)
                            {
                                jindo2_k_n.Replace("주1", gyoyong_d[row1]);
                            }
                            else
                            {
                                jindo2_k_n.Replace(
                                    "주1",
                                    banjeong_str[0][
                                        int.Parse(gyoyong_d[row1])
                                        - 1]);
                            }
                            // "날" and "요" are bare single-character placeholders, and
                            // StringBuilder.Replace changes every occurrence in the row, so the
                            // row templates must keep these characters only at those spots. They
                            // are replaced before the unit, topic and title text is inserted, so
                            // that text is not rewritten when it contains these characters.
                            jindo2_k_n.Replace("날", gyoyong_m[row1]);
                            jindo2_k_n.Replace("요", gyoyong_p[row1]);

                            jindo2_k_n.Replace(
                                "レ단",
                                gf.get_text(gyoyong_t[row1]));

                            jindo2_k_n.Replace(
                                "レ학",
                                gf.get_text(
                                    gyoyong_subj[row1]));
                            // The lesson count "scs/sct" is inserted as is, while the other text
                            // cells go through gf.get_text.
                            jindo2_k_n.Replace(
                                "レ과",
                                gyoyong_c[row1]);
                            jindo2_k_n.Replace(
                                "レ쪽",
                                gf.get_text(gyoyong_big_title[row1]));

                            // The remark cell takes the list that bigoj selects: sigi, stjun, the
                            // date-weekday-period text, the page or sp_t. Any other value falls
                            // back to stjun.
                            if (bigoj == bigo_joung.b_sigi)
                                jindo2_k_n.Replace(
                                    "レ템",
                                    gf.get_text(
                                        gyoyong_weak_sigi[row1]));
                            else if (bigoj == bigo_joung.b_chasi)
                                jindo2_k_n.Replace(
                                    "レ템",
                                    gf.get_text(
                                        gyoyong_tstar[row1]));
                            else if (bigoj == bigo_joung.b_mmdd)
                                jindo2_k_n.Replace(
                                    "レ템",
                                    gf.get_text(
                                        gyoyong_so_title[
                                            row1]));
                            else if (bigoj == bigo_joung.b_page)
                                jindo2_k_n.Replace(
                                    "レ템",
                                    gf.get_text(
                                        gyoyong_pagestring[
                                            row1]));
                            else if (bigoj == bigo_joung.b_jujaea)
                                jindo2_k_n.Replace(
                                    "レ템",
                                    gf.get_text(
                                        gyoyong_sp_t[row1]));
                            else
                                jindo2_k_n.Replace(
                                    "レ템",
                                    gf.get_text(gyoyong_tstar[row1]));

                            jindo2_k_n.Replace("レ높",
                                               gh2volume);
                            jindo2_k_n.Replace(
                                "レ로에",
                                jindo_nal_2table_eachrow.ToString());

                            // The finished row is appended, and the scratch buffer is emptied so
                            // that the next row starts from a fresh template.
                            jindo_nal_2table.Append(jindo2_k_n);
                            jindo2_k_n.Remove(0, jindo2_k_n.Length);
                        }

                        //비교 배열
                        List<string> ballabcount = new List<string>(12);
                        // Counts rows per subject title, normalised by gf.fix_subjsave, keeping
                        // titles in first-seen order. Titles [A, A, B] give "▶A(2), B(1), " before
                        // trimming.
                        List<int> ballabcount_num = new List<int>(12);

                        string ballac_str = "▶";

                        foreach (
                            string veri in
                                gyoyong_big_title)
                        {
                            string veri2 =
                                gf.fix_subjsave(
                                    veri);
                            // Contains followed by IndexOf scans the list twice for each title.
                            // That is linear per row, which stays small for a dozen or so
                            // subjects.
                            if (ballabcount.Contains(veri2))
                            {
                                ballabcount_num[
                                    ballabcount.IndexOf(
                                        veri2)] =
                                    ballabcount_num[
                                        ballabcount.IndexOf(
                                            veri2)] + 1;
                            }
                            else
                            {
                                ballabcount.Add(veri2);
                                ballabcount_num.Add(1);
                            }
                        }
                        for (int kna = 0; kna < ballabcount.Count; kna++)
                        {
                            ballac_str = ballac_str + ballabcount[kna] +
                                         "(" +
                                         ballabcount_num[kna] + "), ";
                        }

                        // Trim removes the trailing space and TrimEnd removes the final comma.
                        // With no titles, only "▶" remains.
                        ballac_str = ballac_str.Trim().TrimEnd(',');

                        // 세번째 줄 쓰기 (총합 시수)
                        jindo_nal_2table_eachrow = jindo_nal_2table_eachrow + 1;

                        // The summary row follows the last body row: it shows the semester's total
                        // hours, which is the row count including padding rows, followed by the
                        // per-subject counts, and it takes the next row number.
                        jindo2_k_n.Append(jindo_nal_2row3);

                        checkall_line = gyoyong_t.Count;

                        jindo2_k_n.Replace("レ템",
                                           "▶ 1학기 총 시수: " +
                                           checkall_line +
                                           "시간   " + ballac_str);
                        jindo2_k_n.Replace("レ높",
                                           gh2volume);
                        jindo2_k_n.Replace(
                            "レ로에",
                            jindo_nal_2table_eachrow.ToString());

                        jindo_nal_2table.Append(jindo2_k_n);
                        jindo2_k_n.Remove(0, jindo2_k_n.Length);

                        //table
                        int ending_num = jindo_nal_2table_eachrow + 1;
                        // These placeholders are replaced on the whole document right after each
                        // table, so only the table just added still contains them. With n body
                        // rows the row count is n + 4 (three header rows, n rows and one summary
                        // row), and the last row index is n + 3.
                        jindo_nal_2table.Replace("レ로카운트",
                                                 ending_num.ToString());
                        jindo_nal_2table.Replace("レ엔드로",
                                                 jindo_nal_2table_eachrow.
                                                     ToString());
                    }
                }

                #endregion

                // hakgi 1 stops here, so semester 2 is neither queried nor written.
                if (hakgi == 1)
                {
                    continue;
                }

                #region 두번째 학기를 시작

                // The per-row lists are emptied again so that semester 2 starts with no semester-1
                // rows.
                gyoyong_d.Clear();
                gyoyong_m.Clear();
                gyoyong_p.Clear();

                gyoyong_t.Clear();
                gyoyong_c.Clear();
                gyoyong_tstar.Clear();

                gyoyong_subj.Clear();
                gyoyong_big_title.Clear();
                gyoyong_so_title.Clear();

                gyoyong_weak_sigi.Clear();
                gyoyong_sp_t.Clear();

                gyoyong_pagestring.Clear();

                jejegoseong_line.Clear();

                d_ud.Clear();
                t_ud.Clear();

                jejegesong_with_ja.Clear();

                //2학기 수업일 조회
                query = "Select aweekt, adate, aday, ailsu From year_table where ano >= ? and asubj = ? and ailsu in ( '1', '4', '5') order by ano";
                // Same day selection as semester 1, but with ano >= st2, so the two semesters
                // split the calendar at st2 without overlap.
                if (swe_2 == "국")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano >= ? and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                else if (swe_2 == "창")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano >= ? and asubj in (" +
                            chang_t_minus_ja[subj_locate] +
                            ") and ailsu in ( '1', '4', '5') order by ano";

                command = new OleDbCommand(query, ad);
                command.Parameters.AddWithValue("?", st2);
                if (swe_2 != "국" && swe_2 != "창")
                    command.Parameters.AddWithValue("?", swe_2);
                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    gyoyong_d.Add(reader[0].ToString());
                    gyoyong_m.Add(reader[1].ToString());
                    gyoyong_p.Add(reader[2].ToString());
                }
                reader.Close();

                if (gyoyong_m.Count != 0)
                {
                    query = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, "
                                 + "w_ssub, w_chasi, sp_t From " +
                                 swe_2 + " order by sgno";

                    // Semester-2 lesson rows come from the same-named table in sj2.mdb through cd.
                    command = new OleDbCommand(query, cd);
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        if (reader[1].ToString() != "")
                        {
                            gyoyong_subj.Add(reader[1].ToString());
                        }
                        else
                        {
                            gyoyong_subj.Add("-담임 재량-");
                        }
                        //차시
                        gyoyong_c.Add(reader[2] + "/" + reader[3]);
                        gyoyong_tstar.Add(reader[5].ToString());

                        if (w_chasi)
                            gyoyong_t.Add(reader[0] + reader[14].ToString());
                        else
                            gyoyong_t.Add(reader[0].ToString());

                        string their_title =
                            Class1.convert_tolongname(
                                reader[6].ToString());

                        gyoyong_big_title.Add(their_title); //큰제목

                        if (ischangche(reader[6].ToString()))
                        {
                            gyoyong_pagestring.Add("");
                        }
                        else
                        {
                            gyoyong_pagestring.Add(reader[4].ToString());
                        }
                        gyoyong_weak_sigi.Add(reader[12].ToString());
                        gyoyong_so_title.Add(reader[8] + "(" + reader[9] + ")-" +
                                             reader[10]);
                        gyoyong_sp_t.Add(reader[15].ToString());
                    }
                    reader.Close();

                    // Same reconciliation of lesson rows against lesson days as in semester 1:
                    // extra rows are cut from gyoyong_t and gyoyong_big_title, and missing ones
                    // are padded below.
                    int rollback_gyoyong_line_count = gyoyong_t.Count -
                                                      gyoyong_m.Count;

                    if (rollback_gyoyong_line_count > 0)
                    {
                        gyoyong_t.RemoveRange(gyoyong_m.Count,
                                              rollback_gyoyong_line_count);
                        gyoyong_big_title.RemoveRange(gyoyong_m.Count,
                                                      rollback_gyoyong_line_count);
                    }

                    //실제 검사 (주)

                    gyoyong_line_count = 1;
                    string check_string_sama = "レ";
                    // Backward run-length scan over the weeks, as in semester 1, producing the
                    // week rowspans in d_ud.
                    for (int sama = gyoyong_d.Count - 1; sama >= 0; sama--)
                    {
                        if (check_string_sama != "レ")
                        {
                            if (gyoyong_d[sama] == check_string_sama)
                            {
                                d_ud.Add("0");
                                gyoyong_line_count = gyoyong_line_count + 1;
                            }
                            else
                            {
                                d_ud.Add(gyoyong_line_count.ToString());
                                gyoyong_line_count = 1;
                                check_string_sama = gyoyong_d[sama];
                            }
                        }
                        else
                        {
                            check_string_sama = gyoyong_d[sama];
                        }
                    }
                    if (check_string_sama != "レ")
                    {
                        d_ud.Add(gyoyong_line_count.ToString());
                    }
                    d_ud.Reverse();

                    //실제 검사 (단원)

                    gyoyong_line_count = 1;
                    check_string_sama = "レ";
                    // Backward run-length scan over the unit text, producing the unit rowspans in
                    // t_ud.
                    for (int sama = gyoyong_t.Count - 1; sama >= 0; sama--)
                    {
                        if (check_string_sama != "レ")
                        {
                            if (gyoyong_t[sama] == check_string_sama)
                            {
                                t_ud.Add("0");
                                gyoyong_line_count = gyoyong_line_count + 1;
                            }
                            else
                            {
                                t_ud.Add(gyoyong_line_count.ToString());
                                gyoyong_line_count = 1;
                                check_string_sama = gyoyong_t[sama];
                            }
                        }
                        else
                        {
                            check_string_sama = gyoyong_t[sama];
                        }
                    }
                    if (check_string_sama != "レ")
                    {
                        t_ud.Add(gyoyong_line_count.ToString());
                    }
                    t_ud.Reverse();

                    //기타 올리기
                    if (rollback_gyoyong_line_count < 0)
                    {
                        // Pads the missing days with one-row "학기말 총정리" entries, as in semester 1,
                        // so the row loop stays within every list.
                        rollback_gyoyong_line_count =
                            (-1)*rollback_gyoyong_line_count;
                        for (int revrs = 0;
                             revrs < rollback_gyoyong_line_count;
                             revrs++)
                        {
                            t_ud.Add("1");
                            gyoyong_t.Add("학기말 총정리");
                            gyoyong_subj.Add("한 학기 동안 배운 내용 총정리하기");
                            gyoyong_c.Add("1/1");
                            gyoyong_pagestring.Add("");
                            gyoyong_tstar.Add("");
                            gyoyong_big_title.Add("");
                            gyoyong_weak_sigi.Add("");
                            gyoyong_so_title.Add("");
                            gyoyong_sp_t.Add("");
                        }
                    }

                    //계산된 세로 높이
                    int gyo1_2hangmok_caclheight = 1;
                    // Same grouping of rows into 38-row blocks to derive the number of groups used
                    // for the row height.
                    for (int limit = 1; limit < 50; limit++)
                    {
                        if (limit*38 > gyoyong_t.Count)
                        {
                            gyo1_2hangmok_caclheight = limit;
                            break;
                        }
                    }

                    int gyo1_2hangmok_outheight = 68742;
                    int gyo1_2hangmok_outheightgdt = ((gyoyong_t.Count + 1)/
                                                      gyo1_2hangmok_caclheight);

                    //계산된 행높이
                    int gyo1_2hangmok_eachheight = 0;
                    if (gyo1_2hangmok_caclheight > 1)
                    {
                        if (((gyoyong_t.Count + 1)%
                             gyo1_2hangmok_caclheight) > 0)
                            gyo1_2hangmok_eachheight = 1;
                    }

                    // Same height formula and 4000 cap as in semester 1.
                    int gyo1_2hangmok_eachvolume = gyo1_2hangmok_outheight/
                                                   (gyo1_2hangmok_outheightgdt +
                                                    1 +
                                                    gyo1_2hangmok_eachheight);

                    if (gyo1_2hangmok_eachvolume > 4000)
                        gyo1_2hangmok_eachvolume = 4000;

                    string gh2volume = gyo1_2hangmok_eachvolume.ToString();

                    //쓰기------------------------------------------//

                    if (subj_locate != 0 || hakgi == 0 || hakgi == 1)
                    {
                        // hakgi 1 never reaches this point. With hakgi 0 the semester-1 table
                        // already exists, so a page break separates the two semesters. With hakgi
                        // 2 and the first subject the condition is false, and is_check_first_page
                        // would be false anyway.
                        if (is_check_first_page)
                            jindo_nal_2table.Append(
                                gyo1column2hangmok);
                    }
                    is_check_first_page = true;

                    // Semester-2 header: the same template and replacements as before, with "2학기"
                    // in the year line.
                    jindo2_k_n.Append(jindo_nal_1pre);

                    jindo2_k_n.Replace("レ교과지도계획",
                                       "주제 통합 교육과정 연간지도계획");
                    jindo2_k_n.Replace("レ학년", tyear + "학년도 2학기");
                    jindo2_k_n.Replace("レ학교", hyoungu[0] + " " + hyoungu[1]);
                    jindo2_k_n.Replace("レ높",
                                       gh2volume);
                    if (subj == "창체")
                    {
                        jindo2_k_n.Replace("단 원 명", "학습 주제");
                        jindo2_k_n.Replace("학 습 주 제", "활동 내용");
                    }
                    jindo2_k_n.Replace("쪽수", "과목");
                    // Picks the remark heading for semester 2 according to bigoj; here b_chasi
                    // writes "비 고" without the leading space.
                    if (bigoj == bigo_joung.b_chasi)
                    {
                        jindo2_k_n.Replace("비 고", "비 고");
                    }
                    else if (bigoj == bigo_joung.b_mmdd)
                    {
                        jindo2_k_n.Replace("비 고", "날짜");
                    }
                    else if (bigoj == bigo_joung.b_sigi)
                    {
                        jindo2_k_n.Replace("비 고", "시기");
                    }
                    else if (bigoj == bigo_joung.b_page)
                    {
                        jindo2_k_n.Replace("비 고", "쪽수");
                    }
                    else if (bigoj == bigo_joung.b_jujaea)
                    {
                        jindo2_k_n.Replace("비 고", "주제어");
                    }

                    jindo_nal_2table.Append(jindo2_k_n);
                    jindo2_k_n.Remove(0, jindo2_k_n.Length);

                    //1 row
                    int jindo_nal_2table_eachrow = 2;
                    for (int row1 = 0; row1 < gyoyong_t.Count; row1 = row1 + 1)
                    {
                        jindo_nal_2table_eachrow = jindo_nal_2table_eachrow + 1;

                        if (row1 != 0)
                        {
                            jindo2_k_n.Append(jindo_nal_2row2);
                        }
                        else
                        {
                            jindo2_k_n.Append(jindo_nal_2row1);
                        }

                        if (d_ud[row1] == "0")
                            jindo2_k_n.Replace(jindo_nal_cellweek2, "");
                        else
                            jindo2_k_n.Replace("レ로스팬주", d_ud[row1]);

                        if (t_ud[row1] == "0")
                            jindo2_k_n.Replace(jindo_nal_celldan2, "");
                        else
                            jindo2_k_n.Replace("レ로스팬단", t_ud[row1]);

                        jindo2_k_n.Replace("レ로스팬단", "1");
                        jindo2_k_n.Replace("レ로스팬주", "1");

                        // With st2week on, the printed week is the calendar week minus the reduced
                        // stw. With the mapping also on, the index is week - stw - 1 into
                        // banjeong_str[1]. For example, with stw 19 after the decrement, week 20
                        // prints as 1 or reads index 0. With st2week off, the raw week is printed
                        // and the mapping is not used.
                        if (st2week)
                        {
                            if (is_banjeong_use == false)
                            {
                                int mindere_w2 = 
                                    int.Parse(
                                        gyoyong_d[
                                            row1]) - stw;
                                jindo2_k_n.Replace(
                                    "주1",
                                    mindere_w2.ToString());
                            }
                            else
                            {
                                int calc_num = int.Parse(gyoyong_d[row1]) -
                                               stw - 1;
                                jindo2_k_n.Replace("주1", 
                                                   banjeong_str[1][
                                                       calc_num]);
                            }
                        }
                        else
                        {
                            jindo2_k_n.Replace("주1", gyoyong_d[row1]);
                        }

                        jindo2_k_n.Replace("날", gyoyong_m[row1]);
                        jindo2_k_n.Replace("요", gyoyong_p[row1]);

                        jindo2_k_n.Replace(
                            "レ단",
                            gf.get_text(gyoyong_t[row1]));

                        jindo2_k_n.Replace(
                            "レ학",
                            gf.get_text(
                                gyoyong_subj[row1]));
                        jindo2_k_n.Replace(
                            "レ과",
                            gyoyong_c[row1]);
                        jindo2_k_n.Replace(
                            "レ쪽",
                            gf.get_text(gyoyong_big_title[row1]));

                        if (bigoj == bigo_joung.b_sigi)
                            jindo2_k_n.Replace(
                                "レ템",
                                gf.get_text(
                                    gyoyong_weak_sigi[row1]));
                        else if (bigoj == bigo_joung.b_chasi)
                            jindo2_k_n.Replace(
                                "レ템",
                                gf.get_text(
                                    gyoyong_tstar[row1]));
                        else if (bigoj == bigo_joung.b_mmdd)
                            jindo2_k_n.Replace(
                                "レ템",
                                gf.get_text(
                                    gyoyong_so_title[row1]));
                        else if (bigoj == bigo_joung.b_page)
                            jindo2_k_n.Replace(
                                "レ템",
                                gf.get_text(
                                    gyoyong_pagestring[row1]));
                        else if (bigoj == bigo_joung.b_jujaea)
                            jindo2_k_n.Replace(
                                "レ템",
                                gf.get_text(
                                    gyoyong_sp_t[row1]));
                        else
                            jindo2_k_n.Replace(
                                "レ템",
                                gf.get_text(
                                    gyoyong_tstar[row1]));

                        jindo2_k_n.Replace("レ높",
                                           gh2volume);
                        jindo2_k_n.Replace(
                            "レ로에",
                            jindo_nal_2table_eachrow.ToString());

                        jindo_nal_2table.Append(jindo2_k_n);
                        jindo2_k_n.Remove(0, jindo2_k_n.Length);
                    }

                    //비교 배열
                    List<string> ballabcount = new List<string>(12);
                    List<int> ballabcount_num = new List<int>(12);

                    string ballac_str = "▶";

                    foreach (
                        string veri in
                            gyoyong_big_title)
                    {
                        string veri2 =
                            gf.fix_subjsave(
                                veri);
                        if (ballabcount.Contains(veri2))
                        {
                            ballabcount_num[
                                ballabcount.IndexOf(
                                    veri2)] =
                                ballabcount_num[
                                    ballabcount.IndexOf(
                                        veri2)] + 1;
                        }
                        else
                        {
                            ballabcount.Add(veri2);
                            ballabcount_num.Add(1);
                        }
                    }
                    for (int kna = 0; kna < ballabcount.Count; kna++)
                    {
                        ballac_str = ballac_str + ballabcount[kna] + "(" +
                                     ballabcount_num[kna] + "), ";
                    }

                    ballac_str = ballac_str.Trim().TrimEnd(',');

                    //세번째 줄 쓰기 (총합 시수)
                    jindo_nal_2table_eachrow = jindo_nal_2table_eachrow + 1;

                    jindo2_k_n.Append(jindo_nal_2row3);

                    // The semester-2 total is the row count after padding, like the semester-1
                    // total.
                    checkall_line = gyoyong_t.Count;

                    jindo2_k_n.Replace("レ템",
                                       "▶ 2학기 총 시수: " +
                                       checkall_line + "시간   " +
                                       ballac_str);
                    jindo2_k_n.Replace("レ높",
                                       gh2volume);
                    jindo2_k_n.Replace(
                        "レ로에",
                        jindo_nal_2table_eachrow.ToString());

                    jindo_nal_2table.Append(jindo2_k_n);
                    jindo2_k_n.Remove(0, jindo2_k_n.Length);

                    //테이블
                    int ending_num = jindo_nal_2table_eachrow + 1;
                    // Row count and last row index for the semester-2 table, filled before any
                    // later table could add the same placeholders.
                    jindo_nal_2table.Replace("レ로카운트",
                                             ending_num.ToString());
                    jindo_nal_2table.Replace("レ엔드로",
                                             jindo_nal_2table_eachrow.
                                                 ToString());
                }

                #endregion
            }

            //닫기
            ad.Close();
            // The connections are closed once all queries are done, before the file is written.
            bd.Close();
            cd.Close();

            // The tail template closes the markup that the pre template opened.
            jindo_nal_2table.Append(gf.get_fromfile(ngalf_dir + "5tail"));

            string temp_filename = "주제통합_연간지도계획";
            // The output path is fixed, so each run overwrites the previous file. StreamWriter
            // writes the text as UTF-8 by default. A missing hwp folder makes this constructor
            // throw.
            StreamWriter sw =
                new StreamWriter(@".\hwp\" + temp_filename + ".hwp");
            sw.Write(jindo_nal_2table);
            sw.Close();

            // Opens the written file with the program associated with .hwp on the machine.
            Process.Start(@".\hwp\" + temp_filename + ".hwp");
        }
    }
}
