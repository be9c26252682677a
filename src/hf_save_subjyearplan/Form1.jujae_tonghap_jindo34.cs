/*
 * Builds a yearly plan document for the subject list (here only "주") and writes it as one file. It
 * reads scheduled periods from year_table.mdb and lesson rows from sj1.mdb for the first semester
 * and sj2.mdb for the second. It fills template fragments loaded through gs.get_fromfile by
 * replacing "レ"-prefixed markers. For each semester it builds parallel lists, aligns the lesson
 * rows to the number of scheduled periods and computes row spans for repeated cells. It then
 * appends a header, one row per period and a summary row. hakgi 2 prints only the second semester,
 * 1 only the first, and any other value prints both; the file is written under .\hwp and opened.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using sm_han = dravalio.schoolmaster.smhamsu.Class1;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {


        /// <summary>
        /// hakgi picks the semesters. bigoj picks which lesson field fills the last column and
        /// which label replaces its "비 고" header. danwon switches to the junae_tonghap4 templates
        /// and turns the "재구성 전" column into a unit column with merged cells. w_chasii appends the
        /// w_chasi field to the unit text.
        /// </summary>
        public void save_jujae_tonghap_jindo34(int hakgi, bigo_joung bigoj, bool danwon, bool w_chasii)
        {
            // The outer loop runs once per entry, so with this single entry m is always 0. Only
            // the first character of each entry is used as the subject code.
            List<string> lst_subj = new List<string>(1);
            lst_subj.Add("주");

            // With cch null, each subject gets the default code list. A non-null array needs one
            // entry per subject; otherwise a message is shown and the method returns before
            // anything is opened or written.
            string[] cch = null;

            // gs supplies the template loader, text conversion and subject-name normalizing used
            // throughout.
            g_siilsu_get.Form1 gs = new g_siilsu_get.Form1(1);
            bool bangsid = false;
            // When bangno is "1", conv_bangsisu runs once before any data is read, and bangsid
            // records that for the second-semester row loop.
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                bangsid = true;
                gs.conv_bangsisu();
            }

            // Kept already quoted and comma-separated so it can be dropped straight into an SQL IN
            // (...) clause. It is used only when the subject code is "창".
            string chang_code = "'창', '자', '동', '봉', '진', '안'";
            List<string> lst_changcode = new List<string>();

            if (cch == null) {
                for (int yyy = 0; yyy < lst_subj.Count; yyy++) {
                    lst_changcode.Add(chang_code);
                }
            }
            else {
                foreach (string ss1 in cch) {
                    lst_changcode.Add("'" + ss1 + "'");
                }
                if (lst_changcode.Count != lst_subj.Count) {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }



            string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");

            // year_table.mdb holds the calendar tables; sj1.mdb and sj2.mdb hold one lesson table
            // per subject code for the first and second semester. The using declarations dispose
            // all three connections when the method exits, even if a query throws.
            string matp_db_str = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb";
            string sj1_conns = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
            string sj2_conns = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";
            using OleDbConnection matp_db = new OleDbConnection(matp_db_str);
            matp_db.Open();
            using OleDbConnection rsrc1_db = new OleDbConnection(sj1_conns);
            rsrc1_db.Open();
            using OleDbConnection rsrc2_db = new OleDbConnection(sj2_conns);
            rsrc2_db.Open();

            // Only the first row is read, and the result of Read is not checked. If no time_table
            // row has u1 = '2', reading rs1[0] throws. st2 becomes the boundary period number: ano
            // below it is first semester, ano at or above it is second.
            string sqls = "Select st2, stw From time_table where u1 = '2'";
            OleDbCommand cmds = new OleDbCommand(sqls, matp_db);
            OleDbDataReader rs1 = cmds.ExecuteReader();
            rs1.Read();

            int begin_j_weeks = int.Parse(rs1[0].ToString());
            int week_j_count = int.Parse(rs1[1].ToString());
            rs1.Close();

            // w_exist is true only when st2week is "1". It is read only in the second-semester row
            // loop.
            bool w_exist = true;
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1") w_exist = false;
            else week_j_count--;

            // Both template sets share the same fragment names under a different folder, so danwon
            // changes only where the fragments are loaded from.
            string filepp = ".\\prt_db\\sisucheck\\junae_tonghap3\\sisucheck_pfdb_";
            if (danwon) filepp = ".\\prt_db\\sisucheck\\junae_tonghap4\\sisucheck_pfdb_";

            // ii1 is the table header, ii2 the first period row, ii3 every later row, and i_tail
            // the summary row. i_week and i_dan are the merged-cell fragments; they are used as
            // search strings and deleted from a row whose cell is covered by a span above it.
            string ii1 = gs.get_fromfile(filepp + "2tablehead");
            string ii2 = gs.get_fromfile(filepp + "3row1");
            string ii3 = gs.get_fromfile(filepp + "3row2");
            string i_week = gs.get_fromfile(filepp + "cellweek2");
            string i_dan = "";
            if (danwon) i_dan = gs.get_fromfile(filepp + "celldan2");
            string i_tail = gs.get_fromfile(filepp + "3row3");


            // sb gathers the whole document. sb2 holds one fragment at a time: it is filled,
            // appended to sb, then emptied with Remove so the next fragment starts clean.
            StringBuilder sb = new StringBuilder(1000000);
            StringBuilder sb2 = new StringBuilder(10000);
            // Closes the current table and opens a new paragraph with a page break. It is appended
            // between tables, never before the first.
            string footer_text = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

            // The login user must split into at least two '_' parts, because ust[0] and ust[1] are
            // printed in every header.
            string[] ust = IniControl.getIni(".\\usd.ini", "login", "user").Split('_');

            string uname = IniControl.getIni(".\\usd.ini", "login", "aname");

            string ayear2 = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            int week_countq;


            // The preamble goes in first. The font and colour replacements below run on sb, so at
            // this point they reach only the preamble text.
            sb.Append(gs.get_fromfile(filepp + "1pre"));

            week_countq = 1;

            // gfont must split on 'ロ' into at least six parts, or indexing backc throws. The
            // marker-to-index order is fixed as written.
            string[] backc = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            sb.Replace("レ폰트1", backc[4]);
            sb.Replace("レ폰트2", backc[0]);
            sb.Replace("レ폰트3", backc[3]);
            sb.Replace("レ폰트4", backc[2]);
            sb.Replace("レ폰트5", backc[1]);
            sb.Replace("レ배경색1", backc[5]);


            // Stays false until a table header has been appended, so the page-break footer is
            // added only between tables.
            bool isbreak = false;

            for (int m = 0; m < lst_subj.Count; m++)
            {
                // The code is used both as the asubj filter in year_table and as the lesson table
                // name in sj1/sj2.
                string asubj = lst_subj[m][0].ToString();

                // The lists are indexed in step, one entry per row. lst1, lst4 and lst5 come from
                // the calendar, and lst4.Count is the number of periods printed. lst2, lst3, lst6,
                // lst7, lst8, lst10, lst12, lst13, lst15, lst16, lst17 and lst20 come from lesson
                // columns. lst9 and lst11 hold the row spans for the unit and big_title columns.
                List<string> lst1 = new List<string>(150);
                List<string> lst2 = new List<string>(150);
                List<string> lst3 = new List<string>(150);
                List<string> lst4 = new List<string>(150);
                List<string> lst5 = new List<string>(150);
                List<string> lst6 = new List<string>(150);
                List<string> lst7 = new List<string>(150);
                List<string> lst8 = new List<string>(150);
                List<string> lst9 = new List<string>(150);
                List<string> lst10 = new List<string>(150);
                List<string> lst11 = new List<string>(150);
                List<string> lst12 = new List<string>(150);
                List<string> lst13 = new List<string>(150);
                List<string> lst14 = new List<string>(150);
                List<string> lst15 = new List<string>(150);
                List<string> lst16 = new List<string>(150);
                List<string> lst17 = new List<string>(150);
                List<int> lst18 = new List<int>(20);
                List<string> lst19 = new List<string>(150);
                List<string> lst20 = new List<string>(150);
                List<string> lst21 = new List<string>(40);



                int tori = 0;
                // Selects the first-semester periods of this subject that have ailsu 1, 4 or 5, in
                // ano order. Each returned row is one printed row of the plan.
                sqls = "Select aweekt, adate, aday, ailsu From year_table where ano < " + begin_j_weeks + " and asubj = '" + asubj + "' and ailsu in ( '1', '4', '5') order by ano";
                cmds = new OleDbCommand(sqls, matp_db);
                rs1 = cmds.ExecuteReader();
                while (rs1.Read())
                {
                    lst1.Add(rs1[0].ToString());
                    lst4.Add(rs1[1].ToString());
                    lst5.Add(rs1[2].ToString());

                    tori++;
                }
                rs1.Close();

                // Without any scheduled period, no lesson data is read and no first-semester table
                // is produced.
                if (lst4.Count != 0)
                {

                    //학기초
                    sqls = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, sp_t From " + asubj + " order by sgno";
                    OleDbCommand cmd2 = new OleDbCommand(sqls, rsrc1_db);
                    rs1 = cmd2.ExecuteReader();

                    while (rs1.Read())
                    {

                        // An empty ssub prints as "-담임 재량-" so the content cell is never blank.
                        if (rs1[1].ToString() != "")
                        {
                            lst6.Add(rs1[1].ToString());
                        }
                        else 
                            lst6.Add("-담임 재량-");

                        lst7.Add(rs1[2].ToString() + "/" + rs1[3].ToString());
                        lst2.Add(rs1[5].ToString());

                        // Appending w_chasi also changes the unit span calculation below, which
                        // compares whole lst3 strings.
                        if (w_chasii) lst3.Add(rs1[0].ToString() + rs1[14].ToString());
                        else lst3.Add(rs1[0].ToString());

                        string tgz = rs1[6].ToString();

                        // When ischangche is true for the subj code, the page column stays empty.
                        if (ischangche(tgz))
                        {
                            lst8.Add("");
                        }
                        else
                            lst8.Add(rs1[4].ToString());


                        // The long name is printed in the "レ요" cell and is also what the summary
                        // row counts.
                        string ss1 = sm_han.convert_tolongname(tgz);
                        lst12.Add(ss1);

                        lst15.Add(rs1[13].ToString());
                        lst10.Add(rs1[11].ToString());
                        lst13.Add(rs1[7].ToString());
                        // Builds the date-mode note as mmdd(yuil)-gyosi from three separate
                        // columns.
                        string kkr = rs1[8].ToString() + "(" + rs1[9].ToString() + ")-" + rs1[10].ToString();
                        lst16.Add(kkr);

                        lst17.Add(rs1[12].ToString());
                        lst20.Add(rs1[15].ToString());



                    }
                    rs1.Close();


                    tori = 0;

                    // Each position in lst18 inserts an event row into the unit, content, period,
                    // page and note lists, with the note marked "◈". A position that fails shows a
                    // warning, and the loop goes on with the next one.
                    foreach (int so in lst18)
                    {
                        try
                        {
                            lst3.Insert(so, lst19[tori]);
                            lst6.Insert(so, lst20[tori]);
                            lst7.Insert(so, "1/1");
                            lst8.Insert(so, "");
                            lst2.Insert(so, "◈" + lst19[tori]);
                        }
                        catch
                        {
                            MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        tori++;
                    }



                    // gsc11 is lessons minus periods. For example, 40 lessons for 38 periods gives
                    // 2, and RemoveRange(38, 2) trims lst3, lst12 and lst10, the lists that span
                    // counting and the summary walk in full. The other lists keep their surplus
                    // entries, but only indexes below lst4.Count are printed.
                    int gsc11 = lst3.Count - lst4.Count;

                    if (gsc11 > 0)
                    {
                        lst3.RemoveRange(lst4.Count, gsc11);
                        lst12.RemoveRange(lst4.Count, gsc11);
                        lst10.RemoveRange(lst4.Count, gsc11);
                    }


                    // "レ" is a sentinel meaning no previous value yet. Walking backwards, each row
                    // equal to the one after it gets "0" and extends the run. When the value
                    // changes, the finished run's length is pushed. Trace for [A,A,B]: n=2 sets
                    // last1=B; n=1 pushes "1"; n=0 pushes "0"; the tail pushes "2". Reversed, this
                    // gives ["2","0","1"]: the first row of each run carries its span and the rest
                    // carry "0".
                    tori = 1;
                    string last1 = "レ"; //레 이런글자는 없음.
                    for (int n = lst10.Count - 1; n >= 0; n--)   //거꾸로.
                    {
                        if (last1 != "レ")
                        {
                            if (lst10[n] == last1)
                            {
                                lst11.Add("0");

                                tori++;
                            }
                            else
                            {
                                lst11.Add(tori.ToString());
                                tori = 1;
                                last1 = lst10[n];
                            }
                        }
                        else
                        {
                            last1 = lst10[n];
                        }
                    }
                    // Pushes the length of the run that reaches index 0. With an empty list
                    // nothing is pushed, so the result stays empty.
                    if (last1 != "レ")
                    {
                        lst11.Add(tori.ToString());
                    }
                    lst11.Reverse();

                    // The same run counting over the unit text fills lst9. Consecutive equal units
                    // merge into one cell only in danwon mode.
                    if (danwon)
                    {
                        tori = 1;
                        last1 = "レ";
                        for (int n = lst3.Count - 1; n >= 0; n--)   //거꾸로.
                        {
                            if (last1 != "レ")
                            {
                                if (lst3[n] == last1)
                                {
                                    lst9.Add("0");

                                    tori++;
                                }
                                else
                                {
                                    lst9.Add(tori.ToString());
                                    tori = 1;
                                    last1 = lst3[n];
                                }
                            }
                            else
                            {
                                last1 = lst3[n];
                            }
                        }
                        if (last1 != "レ")
                        {
                            lst9.Add(tori.ToString());
                        }
                        lst9.Reverse();
                    }

                    // When periods outnumber lessons, each missing row gets a "학기말 총정리" filler.
                    // Spans were computed before these appends, so each filler gets its own span
                    // "1". For example, 35 lessons for 38 periods adds 3 filler rows.
                    if (gsc11 < 0)
                    {
                        gsc11 = -1 * gsc11;
                        for (int n = 0; n < gsc11; n++)
                        {
                            lst9.Add("1");
                            lst11.Add("1");
                            lst3.Add("학기말 총정리");
                            lst6.Add("한 학기 동안 배운 내용 총정리하기");
                            lst7.Add("1/1");
                            lst8.Add("");
                            lst2.Add("");
                            lst10.Add("");
                            lst13.Add("");
                            lst15.Add("");
                            lst12.Add("");
                            lst16.Add("");
                            lst17.Add("");
                            lst20.Add("");
                        }
                    }

                    // changcheck is the smallest i with i*38 > periods. 20 periods gives 1, and 38
                    // or 50 periods give 2. At 1862 periods or more, the loop ends without a match
                    // and the value stays 1.
                    int changcheck = 1;

                    for (int i = 1; i < 50; i++)
                    {
                        if (i * 38 > lst4.Count)
                        {
                            changcheck = i;
                            break;
                        }

                    }


                    int totalcou = 68742;

                    // The row height comes from dividing 68742 by the row count, with one extra
                    // row added when the periods do not split evenly into more than one part, and
                    // is capped at 4000. For 20 periods: dancou 21, doki1 0, 68742/22 = 3124. For
                    // 50 periods: dancou 25, doki1 1, 68742/27 = 2546.
                    int dancou = (lst4.Count + 1) / changcheck;
                    int doki1 = 0;
                    if (changcheck > 1 && ((lst4.Count + 1) % changcheck) > 0)
                        doki1 = 1;

                    int trow = totalcou / (dancou + 1 + doki1);
                    if (trow > 4000) trow = 4000;

                    string row = trow.ToString();


                    // With hakgi 2, the first-semester data has been read but no table is written
                    // for it.
                    if (hakgi != 2)
                    {

                        if (m != 0)
                        {
                            if (isbreak)
                                sb.Append(footer_text);
                        }
                        isbreak = true;

                        sb2.Append(ii1);
                        sb2.Replace("レ높", row);

                        sb2.Replace("レ교과지도계획", "주제 통합 교육과정 연간지도계획");

                        sb2.Replace("レ학년", ayear2 + "학년도 1학기");
                        sb2.Replace("レ학교", (ust[0] + " " + ust[1]));

                        // The header label depends on bigoj. Any other value keeps "비 고", and the
                        // rows then show stjun (lst2).
                        if (bigoj == bigo_joung.b_chasi)
                        {
                            sb2.Replace("비 고", "차시");
                        }
                        else if (bigoj == bigo_joung.b_mmdd)
                        {
                            sb2.Replace("비 고", "날짜");
                        }
                        else if (bigoj == bigo_joung.b_sigi)
                        {
                            sb2.Replace("비 고", "시기");
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            sb2.Replace("비 고", "쪽수");
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            sb2.Replace("비 고", "주제어");
                        }


                        if (danwon)
                        {
                            sb2.Replace("재구성 전", "단 원");
                        }

                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);

                        // week_countq starts at 2 and counts one per row; each row prints it in
                        // "レ로에". For 38 periods, the rows get 3 to 40 and the summary gets 41.
                        week_countq = 2;

                        for (int n = 0; n < lst4.Count; n++)
                        {
                            week_countq++;
                            // Only the first period row uses ii2; every later row uses ii3.
                            if (n != 0)
                                sb2.Append(ii3);
                            else
                                sb2.Append(ii2);


                            // The merged cell is removed while the row is still unfilled, so the
                            // row text still matches the fragment as loaded. The span markers are
                            // therefore handled before any other marker.
                            if (lst11[n] == "0")
                                sb2.Replace(i_week, "");
                            else
                                sb2.Replace("レ로스팬주", lst11[n]);

                            if (danwon)
                            {
                                if (lst9[n] == "0")
                                    sb2.Replace(i_dan, "");
                                else
                                    sb2.Replace("レ로스팬단", lst9[n]);
                            }
                            // Fills any span marker still left, such as the unit span when danwon
                            // is off, so no raw marker reaches the output.
                            sb2.Replace("レ로스팬단", "1");
                            sb2.Replace("レ로스팬주", "1");

                            // Most values pass through gs.get_text before insertion; the long
                            // subject name is inserted as it is.
                            sb2.Replace("レ주1", gs.get_text(lst10[n]));
                            sb2.Replace("レ날", gs.get_text(lst13[n]));
                            sb2.Replace("レ요", lst12[n]);

                            sb2.Replace("レ학", gs.get_text(lst6[n]));

                            // The fourth column shows the unit text in danwon mode and w_ssub
                            // otherwise.
                            if (danwon)
                            {
                                sb2.Replace("レ전", gs.get_text(lst3[n]));
                            }
                            else
                                sb2.Replace("レ전", gs.get_text(lst15[n]));


                            // The last column follows bigoj: sigi, period fraction, date string,
                            // page, sp_t, or stjun by default.
                            if (bigoj == bigo_joung.b_sigi)
                            {
                                sb2.Replace("レ템", gs.get_text(lst17[n]));
                            }
                            else if (bigoj == bigo_joung.b_chasi)
                            {
                                sb2.Replace("レ템", gs.get_text(lst7[n]));
                            }
                            else if (bigoj == bigo_joung.b_mmdd)
                            {
                                sb2.Replace("レ템", gs.get_text(lst16[n]));
                            }
                            else if (bigoj == bigo_joung.b_page)
                            {
                                sb2.Replace("レ템", gs.get_text(lst8[n]));
                            }
                            else if (bigoj == bigo_joung.b_jujaea)
                            {
                                sb2.Replace("レ템", gs.get_text(lst20[n]));
                            }
                            else
                            {
                                sb2.Replace("レ템", gs.get_text(lst2[n]));
                            }


                            sb2.Replace("レ높", row);
                            sb2.Replace("レ로에", week_countq.ToString());

                            sb.Append(sb2);
                            sb2.Remove(0, sb2.Length);
                        }

                        //결과 부문부터.


                        List<string> stringl = new List<string>(12);
                        List<int> intl = new List<int>(12);
                        string loop2 = "▶";

                        // Counts rows per normalized subject name, in first-seen order, in
                        // parallel lists stringl and intl. IndexOf finds the slot to increment.
                        foreach (string ss2 in lst12)
                        {
                            string ssj = gs.fix_subjsave(ss2);

                            if (stringl.Contains(ssj))
                            {
                                intl[stringl.IndexOf(ssj)]++; 
                            }
                            else
                            {
                                stringl.Add(ssj);
                                intl.Add(1);

                            }
                        }

                        for (int tzz = 0; tzz < stringl.Count; tzz++)
                        {
                            loop2 = loop2 + stringl[tzz] + "(" + intl[tzz] + "), ";
                        }

                        // Removes the trailing ", ". For example, "▶A(3), B(2), " becomes "▶A(3),
                        // B(2)," after Trim and then "▶A(3), B(2)" after TrimEnd.
                        loop2 = loop2.Trim().TrimEnd(',');

                        week_countq++;
                        sb2.Append(i_tail);
                        // The semester total is the number of printed periods, not the number of
                        // lessons.
                        tori = lst4.Count;

                        sb2.Replace("レ템", "▶ 1학기 총 시수: " + tori.ToString() + "시간   " + loop2);

                        sb2.Replace("レ높", row);
                        sb2.Replace("レ로에", week_countq.ToString());

                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);
                        int dorisam = week_countq + 1;
                        // These replacements run over all of sb, so they fill every "レ로카운트" and
                        // "レ엔드로" still present, with count+1 and the count. For 38 periods those
                        // are 42 and 41.
                        sb.Replace("レ로카운트", dorisam.ToString());
                        sb.Replace("レ엔드로", week_countq.ToString());



                    }

                } //진도 있을때.



                // hakgi 1 skips the second semester for this subject; hakgi 2 and any other value
                // go on to it.
                if (hakgi == 2)
                    tori = lst4.Count;
                else if (hakgi == 1)
                    continue;


                // Every list is emptied so the second semester is built from scratch with the same
                // indexing.
                lst1.Clear();
                lst2.Clear();
                lst3.Clear();
                lst4.Clear();
                lst5.Clear();
                lst6.Clear();
                lst7.Clear();
                lst8.Clear();
                lst9.Clear();

                lst10.Clear();

                lst11.Clear();

                lst12.Clear();

                lst13.Clear();

                lst14.Clear();
                lst15.Clear();
                lst16.Clear();
                lst17.Clear();
                lst18.Clear();
                lst19.Clear();
                lst20.Clear();
                lst21.Clear();

                tori = 0;
                // Selects the second-semester periods, those with ano at or above the boundary.
                // The "국" and "창" codes widen the subject filter to a set of codes; "창" uses this
                // subject's entry from lst_changcode.
                sqls = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + begin_j_weeks + " and asubj = '" + asubj + "' and ailsu in ( '1', '4', '5') order by ano";

                if (asubj == "국")
                {
                    sqls = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + begin_j_weeks + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                }
                else if (asubj == "창")
                {
                    sqls = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + begin_j_weeks + " and asubj in (" + lst_changcode[m] + ") and ailsu in ( '1', '4', '5') order by ano";
                }

                cmds = new OleDbCommand(sqls, matp_db);
                rs1 = cmds.ExecuteReader();
                while (rs1.Read())
                {
                    lst1.Add(rs1[0].ToString());
                    lst4.Add(rs1[1].ToString());
                    lst5.Add(rs1[2].ToString());

                    tori++;
                }
                rs1.Close();

                if (lst4.Count != 0)
                {

                    // Second-semester lessons come from sj2.mdb, matched to periods by position in
                    // the same way as the first semester.
                    sqls = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, sp_t From " + asubj + " order by sgno";
                    OleDbCommand cmd2 = new OleDbCommand(sqls, rsrc2_db);
                    rs1 = cmd2.ExecuteReader();

                    while (rs1.Read())
                    {
                        if (rs1[1].ToString() != "")
                        {
                            lst6.Add(rs1[1].ToString());
                        }
                        else
                            lst6.Add("-담임 재량-");

                        lst7.Add(rs1[2].ToString() + "/" + rs1[3].ToString());
                        lst2.Add(rs1[5].ToString());

                        if(w_chasii) lst3.Add(rs1[0].ToString() + rs1[14].ToString());
                        else lst3.Add(rs1[0].ToString());

                        if (ischangche(rs1[6].ToString()))
                        {
                            lst8.Add("");
                        }
                        else
                            lst8.Add(rs1[4].ToString());

                        string ss1 = sm_han.convert_tolongname(rs1[6].ToString());
                        lst12.Add(ss1);

                        lst15.Add(rs1[13].ToString());
                        lst10.Add(rs1[11].ToString());
                        lst13.Add(rs1[7].ToString());

                        string kkr = rs1[8].ToString() + "(" + rs1[9].ToString() + ")-" + rs1[10].ToString();
                        lst16.Add(kkr);

                        lst17.Add(rs1[12].ToString());
                        lst20.Add(rs1[15].ToString());


                    }
                    rs1.Close();

                    tori = 0;
                    foreach (int so in lst18)
                    {
                        try
                        {
                            lst3.Insert(so, lst19[tori]);
                            lst6.Insert(so, lst20[tori]);
                            lst7.Insert(so, "1/1");
                            lst8.Insert(so, "");
                            lst2.Insert(so, "◈" + lst19[tori]);
                        }
                        catch 
                        {
                            MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        tori++;
                    }

                    // Applies the same trimming of surplus lessons, or adding of fillers for
                    // missing ones, as the first semester.
                    int gsc11 = lst3.Count - lst4.Count;

                    if (gsc11 > 0)
                    {
                        lst3.RemoveRange(lst4.Count, gsc11);
                        lst12.RemoveRange(lst4.Count, gsc11);
                        lst10.RemoveRange(lst4.Count, gsc11);
                    }

                    tori = 1;
                    string last1 = "レ"; //레 이런글자는 없음.
                    for (int n = lst10.Count - 1; n >= 0; n--)   //거꾸로.
                    {
                        if (last1 != "レ")
                        {
                            if (lst10[n] == last1)
                            {
                                lst11.Add("0");

                                tori++;
                            }
                            else
                            {
                                lst11.Add(tori.ToString());
                                tori = 1;
                                last1 = lst10[n];
                            }
                        }
                        else
                        {
                            last1 = lst10[n];
                        }
                    }
                    if (last1 != "レ")
                    {
                        lst11.Add(tori.ToString());
                    }
                    lst11.Reverse();

                    if (danwon)
                    {
                        tori = 1;
                        last1 = "レ";
                        for (int n = lst3.Count - 1; n >= 0; n--)   //거꾸로.
                        {
                            if (last1 != "レ")
                            {
                                if (lst3[n] == last1)
                                {
                                    lst9.Add("0");

                                    tori++;
                                }
                                else
                                {
                                    lst9.Add(tori.ToString());
                                    tori = 1;
                                    last1 = lst3[n];
                                }
                            }
                            else
                            {
                                last1 = lst3[n];
                            }
                        }
                        if (last1 != "レ")
                        {
                            lst9.Add(tori.ToString());
                        }
                        lst9.Reverse();
                    }

                    if (gsc11 < 0)
                    {
                        gsc11 = -1 * gsc11;
                        for (int n = 0; n < gsc11; n++)
                        {
                            lst9.Add("1");
                            lst11.Add("1");
                            lst3.Add("학기말 총정리");
                            lst6.Add("한 학기 동안 배운 내용 총정리하기");
                            lst7.Add("1/1");
                            lst8.Add("");
                            lst2.Add("");
                            lst10.Add("");
                            lst13.Add("");
                            lst15.Add("");
                            lst12.Add("");
                            lst16.Add("");
                            lst17.Add("");
                            lst20.Add("");
                        }
                    }

                    // Applies the same part count and row-height calculation as the first
                    // semester, from this semester's period count.
                    int changcheck = 1;

                    for (int i = 1; i < 50; i++)
                    {
                        if (i * 38 > lst4.Count)
                        {
                            changcheck = i;
                            break;
                        }
                    }


                    int totalcou = 68742;

                    int dancou = (lst4.Count + 1) / changcheck;
                    int doki1 = 0;
                    if (changcheck > 1 && ((lst4.Count + 1) % changcheck) > 0)
                        doki1 = 1;

                    int trow = totalcou / (dancou + 1 + doki1);
                    if (trow > 4000) trow = 4000;

                    string row = trow.ToString();

                    // The footer is added only when a table was already written, so with hakgi 2
                    // the second-semester table starts without a page break.
                    if (m != 0 || hakgi == 0 || hakgi == 1)
                    {
                        if (isbreak)
                            sb.Append(footer_text);
                    }
                    isbreak = true;


                    // Fills "レ높" after the labels, unlike the first-semester header; the markers
                    // are independent, so the order does not change the result.
                    sb2.Append(ii1);
                    sb2.Replace("レ교과지도계획", "주제 통합 교육과정 연간지도계획");
                    sb2.Replace("レ학년", ayear2 + "학년도 2학기");
                    sb2.Replace("レ학교", (ust[0] + " " + ust[1]));
                    sb2.Replace("レ높", row);
                    if (bigoj == bigo_joung.b_chasi)
                    {
                        sb2.Replace("비 고", "차시");
                    }
                    else if (bigoj == bigo_joung.b_mmdd)
                    {
                        sb2.Replace("비 고", "날짜");
                    }
                    else if (bigoj == bigo_joung.b_sigi)
                    {
                        sb2.Replace("비 고", "시기");
                    }
                    else if (bigoj == bigo_joung.b_page)
                    {
                        sb2.Replace("비 고", "쪽수");
                    }
                    else if (bigoj == bigo_joung.b_jujaea)
                    {
                        sb2.Replace("비 고", "주제어");
                    }
                    if (danwon)
                    {
                        sb2.Replace("재구성 전", "단 원");
                    }
                    sb.Append(sb2);
                    sb2.Remove(0, sb2.Length);


                    week_countq = 2;


                    for (int n = 0; n < lst4.Count; n++)
                    {
                        week_countq++;
                        if (n != 0)
                            sb2.Append(ii3);
                        else
                            sb2.Append(ii2);

                        if (lst11[n] == "0")
                            sb2.Replace(i_week, "");
                        else
                            sb2.Replace("レ로스팬주", lst11[n]);

                        if (danwon)
                        {
                            if (lst9[n] == "0")
                                sb2.Replace(i_dan, "");
                            else
                                sb2.Replace("レ로스팬단", lst9[n]);
                        }

                        sb2.Replace("レ로스팬단", "1");
                        sb2.Replace("レ로스팬주", "1");


                        // Both branches parse aweekt and discard the value, so a non-numeric
                        // aweekt throws FormatException here.
                        if (w_exist == true)
                        {
                            if (bangsid == false)
                            {
                                int.Parse(lst1[n]);
                            }
                            else
                            {
                                int.Parse(lst1[n]);
                            }

                        }

                        sb2.Replace("レ주1", gs.get_text(lst10[n]));
                        sb2.Replace("レ날", gs.get_text(lst13[n]));
                        sb2.Replace("レ요", lst12[n]);

                        sb2.Replace("レ학", gs.get_text(lst6[n]));

                        if (danwon)
                        {
                            sb2.Replace("レ전", gs.get_text(lst3[n]));
                        }
                        else
                        {
                            sb2.Replace("レ전", gs.get_text(lst15[n]));
                        }

                        if (bigoj == bigo_joung.b_sigi)
                        {
                            sb2.Replace("レ템", gs.get_text(lst17[n]));
                        }
                        else if (bigoj == bigo_joung.b_chasi)
                        {
                            sb2.Replace("レ템", gs.get_text(lst7[n]));
                        }
                        else if (bigoj == bigo_joung.b_mmdd)
                        {
                            sb2.Replace("レ템", gs.get_text(lst16[n]));
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            sb2.Replace("レ템", gs.get_text(lst8[n]));
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            sb2.Replace("レ템", gs.get_text(lst20[n]));
                        }
                        else
                        {
                            sb2.Replace("レ템", gs.get_text(lst2[n]));
                        }

                        sb2.Replace("レ높", row);
                        sb2.Replace("レ로에", week_countq.ToString());

                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);
                    }

                    // Builds the same per-subject tally as the first semester, over the second
                    // semester's long names.
                    List<string> stringl = new List<string>(12);
                    List<int> intl = new List<int>(12);
                    string loop2 = "▶";

                    foreach (string s2 in lst12)
                    {
                        string s2j = gs.fix_subjsave(s2);

                        if (stringl.Contains(s2j))
                        {
                            intl[stringl.IndexOf(s2j)]++;
                        }
                        else
                        {
                            stringl.Add(s2j);
                            intl.Add(1);

                        }
                    }

                    for (int tzz = 0; tzz < stringl.Count; tzz++)
                    {
                        loop2 = loop2 + stringl[tzz] + "(" + intl[tzz] + "), ";
                    }

                    loop2 = loop2.Trim().TrimEnd(',');


                    //결과 부문부터.
                    week_countq++;
                    sb2.Append(i_tail);
                    gsc11 = lst4.Count;

                    sb2.Replace("レ템", "▶ 2학기 총 시수: " + lst4.Count.ToString() + "시간   " + loop2);
                    sb2.Replace("レ높", row);
                    sb2.Replace("レ로에", week_countq.ToString());

                    sb.Append(sb2);
                    sb2.Remove(0, sb2.Length);
                    // Fills the count markers that remain in this semester's header, because the
                    // first-semester call already replaced those that came earlier.
                    int dorisam = week_countq + 1;
                    sb.Replace("レ로카운트", dorisam.ToString());
                    sb.Replace("レ엔드로", week_countq.ToString());



                } //진도 있을때.




            }




            // The connections are closed explicitly here, and the using declarations dispose them
            // again at method exit.
            matp_db.Close();
            rsrc1_db.Close();
            rsrc2_db.Close();



            // The closing fragment is appended once, after every table.
            sb.Append(gs.get_fromfile(filepp + "5tail"));


            string title_hml = "주제통합_연간지도계획";

            // Overwrites any earlier file of this name. The document text is the filled template
            // markup, written through the default StreamWriter encoding.
            StreamWriter sw1 = new StreamWriter(".\\hwp\\" + title_hml + ".hwp");
            sw1.Write(sb);
            sw1.Close();

            // Opens the written file through Process.Start right after writing.
            Process.Start(".\\hwp\\" + title_hml + ".hwp");
        }
    }
}
