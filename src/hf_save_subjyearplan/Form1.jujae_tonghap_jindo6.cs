/*
 * Builds a yearly lesson-plan document for the subjects in pm_siljem, writes it to a .hwp file and
 * opens it. For each subject it reads dated time slots from year_table.mdb and splits them into a
 * first and second semester at the ano boundary stored in time_table. Each slot is paired by
 * position with a lesson row from sj1.mdb or sj2.mdb. The rows fill markup template fragments
 * loaded through the helper form dm, and placeholder tokens beginning with レ are replaced by cell
 * text, row spans, row numbers and a row height. All fragments accumulate in one StringBuilder,
 * which is wrapped by head and tail fragments before it is saved, and the hakgi argument decides
 * which semesters are rendered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.smhamsu;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// hakgi chooses the semesters: 1 renders only the first, 2 only the second, and any other
        /// value renders both in order. bigoj picks the column shown in the remarks cell. When
        /// w_chasii is true, the w_chasi column is appended to each unit name.
        /// </summary>
        public void save_jujae_tonghap_jindo6(int hakgi, bigo_joung bigoj, bool w_chasii)
        {
            // Subjects to render. The first character of each entry is both the asubj code matched
            // in year_table and the name of the lesson table read from sj1.mdb and sj2.mdb.
            List<string> pm_siljem = new List<string>(1);
            pm_siljem.Add("주");
            // When non-null, each element becomes one quoted code in pubt_ban, and the count must
            // equal pm_siljem's. When null, the fixed ban list is reused for every subject.
            string[] pm_chasji_gatge = null;
            bool pm_siljemnal_apart = w_chasii;

            // Helper that supplies template loading, cell text conversion and subject-name
            // normalising to every rendering step below.
            dravalio.schoolmaster.g_siilsu_get.Form1 dm = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
            
            bool rb_bang = false;
            // With bangno set to "1", the helper's conv_bangsisu runs before any data is read.
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                rb_bang = true;
                dm.conv_bangsisu();
            }
            

            // Parallel lists indexed by row: entry i of each list describes the i-th time slot of
            // the semester being rendered. Every list read while rendering must therefore reach at
            // least d_times.Count entries.
            List<string> d_subj = new List<string>(150);
            List<string> d_month = new List<string>(150);
            List<string> d_jucha = new List<string>(150);
            List<string> d_times = new List<string>(150);
            List<string> d_jeoncha = new List<string>(150);
            List<string> d_chasir = new List<string>(150);
            List<string> d_srspan = new List<string>(150);
            List<string> d_time7 = new List<string>(150);
            List<string> d_time_basic = new List<string>(150);
            List<string> d_jucp = new List<string>(150);
            List<string> d_yihaeng = new List<string>(150);
            List<string> d_bbbalhang = new List<string>(150);
            List<string> d_sounds = new List<string>(150);
            List<string> d_jris = new List<string>(150);
            List<string> d_j_gs = new List<string>(150);
            List<string> d_ss_title = new List<string>(150);
            List<string> d_bohh = new List<string>(150);
            List<int> d_numsub = new List<int>(20);
            List<string> d_sigi = new List<string>(150);
            List<string> d_c_sub = new List<string>(150);

            List<string> d_bigo = new List<string>(40);

            // Quoted, comma-separated codes ready to drop into an SQL IN clause. pubt_ban[si] is
            // used by the second-semester slot query for a subject whose code is 창.
            string ban = "'창', '자', '동', '봉', '진', '안'";
            List<string> pubt_ban = new List<string>();

            if (pm_chasji_gatge == null)
            {
                for (int ci = 0; ci < pm_siljem.Count; ci++)
                {
                    pubt_ban.Add(ban);
                }
            }
            else
            {
                foreach (string ch in pm_chasji_gatge)
                {
                    pubt_ban.Add("'" + ch + "'");
                }
                // This check runs only for a supplied pm_chasji_gatge, and the return happens
                // before any database is opened.
                if (pubt_ban.Count != pm_siljem.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }

            String pubt_year = IniControl.getIni(".\\usd.ini", "login", "ayear");

            string t_database_home = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb";
            string t_database1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
            string t_database2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";

            using OleDbConnection conn = new OleDbConnection(t_database_home);
            // The using declarations dispose the three connections when the method exits,
            // including on an exception; the explicit Close calls near the end release them
            // earlier. The Jet 4.0 provider is available only to 32-bit processes.
            conn.Open();
            using OleDbConnection conn1 = new OleDbConnection(t_database1);
            conn1.Open();
            using OleDbConnection conn2 = new OleDbConnection(t_database2);
            conn2.Open();


            // Reads the row with u1 = '2'. Its st2 value is the ano boundary: slots with a lower
            // ano form the first semester and the rest form the second. Only the first returned
            // row is used, and both columns must parse as integers.
            string wow_query = "Select st2, stw From time_table where u1 = '2'";
            OleDbCommand comm = new OleDbCommand(wow_query, conn);
            OleDbDataReader rsj;
            rsj = comm.ExecuteReader();
            rsj.Read();
            int t_first_w = int.Parse(rsj[0].ToString());
            int t_w_num = int.Parse(rsj[1].ToString());
            rsj.Close();

            // A st2week setting of "1" sets is2_week and lowers t_w_num by one.
            bool is2_week = true;
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
            {
                is2_week = false;
            }
            else
            {
                t_w_num--;
            }


            // Every template fragment shares this path prefix. The suffix selects the header, the
            // first row, the following rows, the week cell that is cut out of merged rows, and the
            // summary row.
            string all_path = ".\\prt_db\\sisucheck\\junae_tonghap6\\sisucheck_pfdb_";
            string header_sisute2 = dm.get_fromfile(all_path + "2tablehead");
            string jind5row1 = dm.get_fromfile(all_path + "3row1");
            string jind5row2 = dm.get_fromfile(all_path + "3row2");
            // monthcel must match the week cell text inside the row templates exactly, because
            // merged rows delete that cell with a literal Replace.
            string monthcel = dm.get_fromfile(all_path + "cellweek2");
            string moja1 = dm.get_fromfile(all_path + "3row3");
            



            // moja collects the whole document, while soja holds one fragment at a time until its
            // tokens are filled.
            StringBuilder moja = new StringBuilder(1000000);
            StringBuilder soja = new StringBuilder(10000);

            // Closes the current table and opens a new paragraph with a page break, so the next
            // table starts on a new page.
            string page_spilit = "</TABLE><CHAR />" +
   @"</TEXT></P><P ColumnBreak=""false"" PageBreak=""true"" ParaShape=""1"" Style=""0""><TEXT CharShape=""1"">";

            // user must split on '_' into at least two parts; the first two are joined with a
            // space to form the school label in each header.
            string[] user = IniControl.getIni(".\\usd.ini", "login", "user").Split('_');
            string twoteacher = IniControl.getIni(".\\usd.ini", "login", "aname");

            // The year shown in headers comes from inis.ini, separately from the ayear value read
            // into pubt_year.
            string year = IniControl.getIni(".\\inis.ini", "ayear", "ayear");

            int xsxs2 = 0;
            int xspansu = 0;

            // The 1pre fragment opens the document. Its font and colour tokens are replaced once,
            // before any table is added.
            moja.Append(dm.get_fromfile(all_path + "1pre"));
            // gfont must split on 'ロ' into at least six parts. Indices 0 to 4 fill the five font
            // tokens in a shuffled order, and index 5 fills the background colour token.
            string[] hmlpcol = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            moja.Replace("レ폰트1", hmlpcol[4]);
            moja.Replace("レ폰트2", hmlpcol[0]);
            moja.Replace("レ폰트3", hmlpcol[3]);
            moja.Replace("レ폰트4", hmlpcol[2]);
            moja.Replace("レ폰트5", hmlpcol[1]);
            moja.Replace("レ배경색1", hmlpcol[5]);

            // Becomes true once any table header has been appended, so no page break is written
            // before the first table.
            bool is_first_soja = false;

            for (int si = 0; si < pm_siljem.Count; si++)
            {
                string onlyone = pm_siljem[si];

                string char_one = onlyone[0].ToString();

                // The lists are emptied at the start of each subject so rows from the previous
                // subject cannot leak into this one.
                d_subj.Clear();
                d_month.Clear();
                d_jucha.Clear();
                d_times.Clear();
                d_jeoncha.Clear();
                d_chasir.Clear();
                d_srspan.Clear();
                d_time7.Clear();
                d_time_basic.Clear();
                d_jucp.Clear();
                d_yihaeng.Clear();
                d_bbbalhang.Clear();
                d_sounds.Clear();
                d_jris.Clear();
                d_j_gs.Clear();
                d_ss_title.Clear();
                d_bohh.Clear();
                d_numsub.Clear();
                d_sigi.Clear();
                d_c_sub.Clear();
                d_bigo.Clear();



                int sisu_count = 0;
                // Selects first-semester slots for this subject: ano below the boundary and ailsu
                // of 1, 4 or 5, in ano order. Each matching row is one teaching hour, so
                // d_times.Count becomes the number of data rows in the table.
                wow_query = "Select aweekt, adate, aday, ailsu From year_table where ano < " + t_first_w.ToString() + " and asubj = '" + char_one + "' and ailsu in ( '1', '4', '5') order by ano";
                OleDbCommand comm2 = new OleDbCommand(wow_query, conn);
                OleDbDataReader rsj2;
                rsj2 = comm2.ExecuteReader();
                while (rsj2.Read())
                {
                    d_month.Add(rsj2[0].ToString());
                    d_times.Add(rsj2[1].ToString());
                    d_jucha.Add(rsj2[2].ToString());

                    sisu_count++;
                }
                rsj2.Close();




                


                // A subject with no first-semester slots gets no first-semester table and no page
                // break.
                if (d_times.Count != 0)
                {
                    // Lesson rows are read in sgno order and matched to time slots purely by
                    // position, so the n-th lesson goes to the n-th slot.
                    wow_query = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, sp_t From " + char_one + " order by sgno";
                    OleDbCommand commn = new OleDbCommand(wow_query, conn1);
                    rsj2 = commn.ExecuteReader();
                    while (rsj2.Read())
                    {
                        if (rsj2[1].ToString() != "")
                        {
                            d_sounds.Add(rsj2[1].ToString());
                        }
                        else
                        {
                            // An empty ssub column is shown as a fixed placeholder text instead of
                            // a blank cell.
                            d_sounds.Add("-담임 재량-");
                        }
                        // scs and sct are shown as one cell, so values 3 and 5 give 3/5.
                        d_jris.Add(rsj2[2].ToString() + "/" + rsj2[3].ToString());

                        d_j_gs.Add(rsj2[5].ToString());
                        if (pm_siljemnal_apart)
                        {
                            d_subj.Add(rsj2[0].ToString() + rsj2[14].ToString());
                        }
                        else
                        {
                            d_subj.Add(rsj2[0].ToString());
                        }
                        // For a subj value that ischangche accepts, the page value is blanked;
                        // otherwise sgs is kept.
                        if (ischangche(rsj2[6].ToString()))
                        {
                            d_time_basic.Add("");
                        }
                        else
                        {
                            d_time_basic.Add(rsj2[4].ToString());
                        }

                        string yoil;
                        // The converted subj value feeds both the レ요 cell and the subject tally
                        // below.
                        yoil = smhamsu.Class1.convert_tolongname(rsj2[6].ToString());

                        d_jucp.Add(yoil);
                        d_sigi.Add(rsj2[12].ToString());
                        d_time7.Add(rsj2[11].ToString());

                        d_ss_title.Add(rsj2[7].ToString());

                        string mdmd;
                        // The date cell text is mmdd followed by yuil in brackets.
                        mdmd = rsj2[8].ToString() + "(" + rsj2[9].ToString() + ")";
                        d_yihaeng.Add(mdmd);

                        d_bohh.Add(rsj2[13].ToString());

                        d_c_sub.Add(rsj2[15].ToString());
                        
                        
                    }
                    rsj2.Close();

                    xsxs2 = 0;

                    // count7 compares lessons with slots. When it is positive, the extra lessons
                    // are cut from d_subj, d_jucp and d_time7, the lists whose length matters
                    // later. The other lists keep their extras, but rendering only reads indexes
                    // below d_times.Count.
                    int count7 = d_subj.Count - d_times.Count;
                    if (count7 > 0)
                    {
                        d_subj.RemoveRange(d_times.Count, count7);
                        d_jucp.RemoveRange(d_times.Count, count7);
                        d_time7.RemoveRange(d_times.Count, count7);
                    }

                    // Builds row spans for runs of equal big_title values by walking d_time7
                    // backwards. An equal neighbour adds "0" and grows the run, and a change
                    // writes the finished run's length. For example, [A, A, B] yields "1", then
                    // "0", then a trailing "2", which reverses to [2, 0, 1]: row 0 spans two rows
                    // and row 1 is merged into it.
                    xsxs2 = 1;
                    string prechose = "レ";
                    for (int fi = d_time7.Count - 1; fi >= 0; fi--)
                    {
                        if (prechose == "レ")
                        {
                            prechose = d_time7[fi];
                        }
                        else
                        {
                            if (d_time7[fi] == prechose)
                            {
                                d_bbbalhang.Add("0");
                                xsxs2++;
                            }
                            else
                            {
                                d_bbbalhang.Add(xsxs2.ToString());
                                xsxs2 = 1;
                                prechose = d_time7[fi];
                            }
                        }
                    }
                    // Flushes the last run walked, which holds the table's first rows. An empty
                    // d_time7 leaves prechose at the sentinel, so nothing is added.
                    if (prechose != "レ")
                    {
                        d_bbbalhang.Add(xsxs2.ToString());
                    }
                    // Reversing puts each run length on the first row of its run, where the merged
                    // cell starts.
                    d_bbbalhang.Reverse();

                    // With fewer lessons than slots, filler summary rows are appended to every
                    // list read during rendering. Each filler gets a span of 1 because it is added
                    // after the spans were computed.
                    if (count7 < 0)
                    {
                        count7 = -1 * count7;
                        for (int ii = 0; ii < count7; ii++)
                        {
                            d_bbbalhang.Add("1");
                            d_subj.Add("학기말 총정리");
                            d_sounds.Add("한 학기 동안 배운 내용 총정리하기");
                            d_jris.Add("1/1");
                            d_time_basic.Add("");
                            d_j_gs.Add("");

                            d_ss_title.Add("");
                            d_time7.Add("");

                            d_sigi.Add("");
                            d_jucp.Add("");
                            d_yihaeng.Add("");
                            d_bohh.Add("");

                            d_c_sub.Add("");
                        }
                    }


                    // max_row is the smallest value from 1 to 49 whose multiple of 38 exceeds the
                    // slot count. For 80 slots, 76 is not greater but 114 is, so max_row is 3.
                    // From 1862 slots upward, it stays 1.
                    int max_row = 1;
                    for (int zi = 1; zi < 50; zi++)
                    {
                        if (zi * 38 > d_times.Count)
                        {
                            max_row = zi;
                            break;
                        }
                    }

                    int paper_size = 68742;
                    // pt12 divides the fixed 68742 by the rows per part plus one, plus one more
                    // when there is a remainder. For 80 slots, table7 = 81 / 3 = 27 with no
                    // remainder, so pt12 = 68742 / 28 = 2455. For 30 slots, max_row is 1 and
                    // table7 is 31, so pt12 = 2148. Results above 4000 are capped at 4000.
                    int table7 = (d_times.Count + 1) / max_row;
                    int table9 = 0;
                    if (max_row > 1 && (d_times.Count + 1) % max_row > 0)
                    {
                        table9 = 1;
                    }


                    int pt12 = paper_size / (table7 + 1 + table9);
                    if (pt12 > 4000) pt12 = 4000;
                    string str_pt12 = pt12.ToString();




                    // A hakgi of 2 skips this block, leaving only the second-semester table.
                    if (hakgi != 2)
                    {
                        // Page breaks go only between tables: none is written here for the first
                        // subject, and is_first_soja blocks one before the first table.
                        if (si != 0)
                            if (is_first_soja) moja.Append(page_spilit);

                        is_first_soja = true;

                        // Each fragment is built and filled in soja, moved into moja, then
                        // cleared, so the replacements never touch earlier output.
                        soja.Append(header_sisute2);
                        soja.Replace("レ높", str_pt12);
                        soja.Replace("レ교과지도계획", "주제 통합 교육과정 연간지도계획");
                        soja.Replace("レ학년", year + "학년도 1학기");
                        soja.Replace("レ학교", user[0] + " " + user[1]);

                        // Only the whole subject name 창체 relabels these two column headings, and
                        // only in the first-semester header.
                        if (onlyone == "창체")
                        {
                            soja.Replace("단 원 명", "학습 주제");
                            soja.Replace("학 습 주 제", "활동 내용");
                        }
                        // The remarks heading follows bigoj. Any other value keeps the template's
                        // own heading, which matches the stjun fallback used for the cells.
                        if (bigoj == bigo_joung.b_sigi)
                        {
                            soja.Replace("비 고", "시기");
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            soja.Replace("비 고", "쪽수");
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            soja.Replace("비 고", "주제어");
                        }

                        moja.Append(soja);
                        soja.Remove(0, soja.Length);

                        // xrow starts at 2 and rises once per data row, filling each row's レ로에
                        // token; with 80 rows, the last data row gets 82.
                        int xrow = 2;

                        for (int zi = 0; zi < d_times.Count; zi++)
                        {
                            xrow++;

                            if (zi != 0)
                            {
                                soja.Append(jind5row2);
                            }
                            else
                            {
                                soja.Append(jind5row1);
                            }

                            // A "0" span marks a row merged into the one above, so its week cell
                            // is removed. Otherwise, the span fills the first レ로스팬주 token.
                            if (d_bbbalhang[zi] == "0")
                            {
                                soja.Replace(monthcel, "");
                            }
                            else
                            {
                                soja.Replace("レ로스팬주", d_bbbalhang[zi]);
                            }

                            // Any レ로스팬주 token still left in the row becomes a span of 1.
                            soja.Replace("レ로스팬주", "1");

                            soja.Replace("レ주", dm.get_text(d_time7[zi]));

                            soja.Replace("レ날", d_yihaeng[zi]);
                            soja.Replace("レ요", d_jucp[zi]);
                            soja.Replace("レ학", dm.get_text(d_sounds[zi]));
                            soja.Replace("レ전", dm.get_text(d_subj[zi]));
                            soja.Replace("レ차", d_jris[zi]);
                            // The remarks cell comes from sigi, the page value in d_time_basic, or
                            // sp_t, depending on bigoj, and from stjun for any other value.
                            if (bigoj == bigo_joung.b_sigi)
                            {
                                soja.Replace("レ템", dm.get_text(d_sigi[zi]));
                            }
                            else if (bigoj == bigo_joung.b_page)
                            {
                                soja.Replace("レ템", dm.get_text(d_time_basic[zi]));
                            }
                            else if (bigoj == bigo_joung.b_jujaea)
                            {
                                soja.Replace("レ템", dm.get_text(d_c_sub[zi]));
                            }
                            else
                            {
                                soja.Replace("レ템", dm.get_text(d_j_gs[zi]));
                            }
                            soja.Replace("レ높", str_pt12);

                            soja.Replace("レ로에", xrow.ToString());

                            moja.Append(soja);
                            soja.Remove(0, soja.Length);
                        }

                        // Tallies rows per normalised subject name in order of first appearance.
                        // For example, X, X, Y gives '▶X(2), Y(1), '; Trim then drops the trailing
                        // space and TrimEnd the comma. Filler rows are tallied too, through their
                        // empty d_jucp entry.
                        List<string> subjcount = new List<string>(12);
                        List<int> subj_count_num = new List<int>(12);
                        string soja_subj = "▶";

                        foreach (string sub in d_jucp)
                        {
                            string subme;
                            subme = dm.fix_subjsave(sub);

                            if (subjcount.Contains(subme))
                            {
                                subj_count_num[subjcount.IndexOf(subme)] += 1;
                            }
                            else
                            {
                                subjcount.Add(subme);
                                subj_count_num.Add(1);
                            }
                        }
                        for (int zi = 0; zi < subjcount.Count; zi++)
                        {
                            soja_subj += subjcount[zi] + "(" + subj_count_num[zi] + "), ";
                        }
                        soja_subj = soja_subj.Trim().TrimEnd(',');

                        // The summary row takes the next row number and reports the slot count as
                        // total hours, followed by the subject tally.
                        xrow++;
                        soja.Append(moja1);
                        xspansu = d_times.Count;
                        soja.Replace("レ템", "▶ 1학기 총 시수: " + xspansu.ToString() + "시간   " + soja_subj);
                        soja.Replace("レ높", str_pt12);
                        soja.Replace("レ로에", xrow.ToString());
                        moja.Append(soja);
                        soja.Remove(0, soja.Length);

                        // These tokens are replaced across all of moja. This only works because
                        // each table's counts are filled in before the next table is appended.
                        // With 80 data rows, レ엔드로 becomes 83 and レ로카운트 becomes 84.
                        int kkkk = xrow + 1;
                        moja.Replace("レ로카운트", kkkk.ToString());
                        moja.Replace("レ엔드로", xrow.ToString());

                    }

                }



                // With hakgi 1, this subject stops here; 2 and any other value go on to the second
                // semester.
                if (hakgi == 2)
                {
                    xspansu = d_times.Count;
                }
                else if (hakgi == 1)
                    continue;



                // Cleared again so the second semester starts from empty lists even when the first
                // was rendered.
                d_subj.Clear();
                d_month.Clear();
                d_jucha.Clear();
                d_times.Clear();
                d_jeoncha.Clear();
                d_chasir.Clear();
                d_srspan.Clear();
                d_time7.Clear();
                d_time_basic.Clear();
                d_jucp.Clear();
                d_yihaeng.Clear();
                d_bbbalhang.Clear();
                d_sounds.Clear();
                d_jris.Clear();
                d_j_gs.Clear();
                d_ss_title.Clear();
                d_bohh.Clear();
                d_numsub.Clear();
                d_sigi.Clear();
                d_c_sub.Clear();
                d_bigo.Clear();



                sisu_count = 0;
                // Second-semester slots are those from the boundary onward. Code 국 also gathers 듣,
                // 읽 and 쓰 slots, and code 창 takes its codes from pubt_ban[si].
                wow_query = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + t_first_w.ToString() + " and asubj = '" + char_one + "' and ailsu in ( '1', '4', '5') order by ano";

                if (char_one == "국")
                {
                    wow_query = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + t_first_w.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                }
                else if (char_one == "창")
                {
                    wow_query = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + t_first_w.ToString() + " and asubj in (" + pubt_ban[si] + ") and ailsu in ( '1', '4', '5') order by ano";
                }


                comm2 = new OleDbCommand(wow_query, conn);
                rsj2 = comm2.ExecuteReader();
                while (rsj2.Read())
                {
                    d_month.Add(rsj2[0].ToString());
                    d_times.Add(rsj2[1].ToString());
                    d_jucha.Add(rsj2[2].ToString());

                    sisu_count++;
                }
                rsj2.Close();




                if (d_times.Count != 0)
                {
                    // Uses the same column layout as the first semester, read from sj2.mdb instead
                    // of sj1.mdb; in both databases the table is named by the subject code.
                    wow_query = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, sp_t From " + char_one + " order by sgno";
                    OleDbCommand commn = new OleDbCommand(wow_query, conn2);
                    rsj2 = commn.ExecuteReader();
                    while (rsj2.Read())
                    {
                        if (rsj2[1].ToString() != "")
                        {
                            d_sounds.Add(rsj2[1].ToString());
                        }
                        else
                        {
                            d_sounds.Add("-담임 재량-");
                        }
                        d_jris.Add(rsj2[2].ToString() + "/" + rsj2[3].ToString());

                        d_j_gs.Add(rsj2[5].ToString());
                        if (pm_siljemnal_apart)
                        {
                            d_subj.Add(rsj2[0].ToString() + rsj2[14].ToString());
                        }
                        else
                        {
                            d_subj.Add(rsj2[0].ToString());
                        }
                        if (ischangche(rsj2[6].ToString()))
                        {
                            d_time_basic.Add("");
                        }
                        else
                        {
                            d_time_basic.Add(rsj2[4].ToString());
                        }

                        string yoil;
                        yoil = smhamsu.Class1.convert_tolongname(rsj2[6].ToString());

                        d_jucp.Add(yoil);
                        d_sigi.Add(rsj2[12].ToString());
                        d_time7.Add(rsj2[11].ToString());

                        d_ss_title.Add(rsj2[7].ToString());

                        string mdmd;
                        mdmd = rsj2[8].ToString() + "(" + rsj2[9].ToString() + ")";
                        d_yihaeng.Add(mdmd);

                        d_bohh.Add(rsj2[13].ToString());

                        d_c_sub.Add(rsj2[15].ToString());
                    }
                    rsj2.Close();

                    xsxs2 = 0;

                    // Applies the same trimming, span-building and filler steps as the first
                    // semester. The backward walk tests its branches in the opposite order with
                    // the same result.
                    int count7 = d_subj.Count - d_times.Count;
                    if (count7 > 0)
                    {
                        d_subj.RemoveRange(d_times.Count, count7);
                        d_jucp.RemoveRange(d_times.Count, count7);
                        d_time7.RemoveRange(d_times.Count, count7);
                    }

                    xsxs2 = 1;
                    string prechose = "レ";
                    for (int fi = d_time7.Count - 1; fi >= 0; fi--)
                    {
                        if (prechose != "レ")
                        {
                            if (d_time7[fi] == prechose)
                            {
                                d_bbbalhang.Add("0");
                                xsxs2++;
                            }
                            else
                            {
                                d_bbbalhang.Add(xsxs2.ToString());
                                xsxs2 = 1;
                                prechose = d_time7[fi];
                            }
                        }
                        else
                        {
                            prechose = d_time7[fi];
                        }
                    }
                    if (prechose != "レ")
                    {
                        d_bbbalhang.Add(xsxs2.ToString());
                    }
                    d_bbbalhang.Reverse();

                    if (count7 < 0)
                    {
                        count7 = -1 * count7;
                        for (int ii = 0; ii < count7; ii++)
                        {
                            d_bbbalhang.Add("1");
                            d_subj.Add("학기말 총정리");
                            d_sounds.Add("한 학기 동안 배운 내용 총정리하기");
                            d_jris.Add("1/1");
                            d_time_basic.Add("");
                            d_j_gs.Add("");

                            d_ss_title.Add("");
                            d_time7.Add("");

                            d_sigi.Add("");
                            d_jucp.Add("");
                            d_yihaeng.Add("");
                            d_bohh.Add("");

                            d_c_sub.Add("");
                        }
                    }


                    // The row height is derived exactly as for the first semester.
                    int max_row = 1;
                    for (int zi = 1; zi < 50; zi++)
                    {
                        if (zi * 38 > d_times.Count)
                        {
                            max_row = zi;
                            break;
                        }
                    }

                    int paper_size = 68742;
                    int table7 = (d_times.Count + 1) / max_row;
                    int table9 = 0;
                    if (max_row > 1 && (d_times.Count + 1) % max_row > 0)
                    {
                        table9 = 1;
                    }


                    int pt12 = paper_size / (table7 + 1 + table9);
                    if (pt12 > 4000) pt12 = 4000;
                    string str_pt12 = pt12.ToString();




                    // Here a page break also precedes the first subject unless hakgi is 2, so a
                    // preceding first-semester table ends on its own page. is_first_soja still
                    // blocks a break before the very first table.
                    if (si != 0 || hakgi == 0 || hakgi == 1)
                        if (is_first_soja) moja.Append(page_spilit);

                    is_first_soja = true;

                    // The second-semester header has no 창체 relabelling; it changes only the
                    // semester label, the row height and the remarks heading.
                    soja.Append(header_sisute2);

                    soja.Replace("レ교과지도계획", "주제 통합 교육과정 연간지도계획");
                    soja.Replace("レ학년", year + "학년도 2학기");
                    soja.Replace("レ학교", user[0] + " " + user[1]);
                    
                    soja.Replace("レ높", str_pt12);

                    if (bigoj == bigo_joung.b_sigi)
                    {
                        soja.Replace("비 고", "시기");
                    }
                    else if (bigoj == bigo_joung.b_page)
                    {
                        soja.Replace("비 고", "쪽수");
                    }
                    else if (bigoj == bigo_joung.b_jujaea)
                    {
                        soja.Replace("비 고", "주제어");
                    }

                    moja.Append(soja);
                    soja.Remove(0, soja.Length);

                    int xrow = 2;

                    // Fills one row per slot with the same tokens and span handling as the first
                    // semester.
                    for (int zi = 0; zi < d_times.Count; zi++)
                    {
                        xrow++;

                        if (zi != 0)
                        {
                            soja.Append(jind5row2);
                        }
                        else
                        {
                            soja.Append(jind5row1);
                        }

                        if (d_bbbalhang[zi] == "0")
                        {
                            soja.Replace(monthcel, "");
                        }
                        else
                        {
                            soja.Replace("レ로스팬주", d_bbbalhang[zi]);
                        }

                        soja.Replace("レ로스팬주", "1");

                        if (is2_week)
                        {
                            if (!rb_bang)
                            {
                                int abc2 = int.Parse(d_month[zi]);
                            }
                            else
                            {
                                int abc2 = int.Parse(d_month[zi]);
                            }
                        }
                        soja.Replace("レ주", dm.get_text(d_time7[zi]));

                        soja.Replace("レ날", d_yihaeng[zi]);
                        soja.Replace("レ요", d_jucp[zi]);
                        soja.Replace("レ학", dm.get_text(d_sounds[zi]));
                        soja.Replace("レ전", dm.get_text(d_subj[zi]));
                        soja.Replace("レ차", d_jris[zi]);
                        if (bigoj == bigo_joung.b_sigi)
                        {
                            soja.Replace("レ템", dm.get_text(d_sigi[zi]));
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            soja.Replace("レ템", dm.get_text(d_time_basic[zi]));
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            soja.Replace("レ템", dm.get_text(d_c_sub[zi]));
                        }
                        else
                        {
                            soja.Replace("レ템", dm.get_text(d_j_gs[zi]));
                        }
                        soja.Replace("レ높", str_pt12);

                        soja.Replace("レ로에", xrow.ToString());

                        moja.Append(soja);
                        soja.Remove(0, soja.Length);
                    }

                    List<string> subjcount = new List<string>(12);
                    List<int> subj_count_num = new List<int>(12);
                    string soja_subj = "▶";

                    foreach (string sub in d_jucp)
                    {
                        string subme;
                        subme = dm.fix_subjsave(sub);

                        if (subjcount.Contains(subme))
                        {
                            subj_count_num[subjcount.IndexOf(subme)] += 1;
                        }
                        else
                        {
                            subjcount.Add(subme);
                            subj_count_num.Add(1);
                        }
                    }
                    for (int zi = 0; zi < subjcount.Count; zi++)
                    {
                        soja_subj += subjcount[zi] + "(" + subj_count_num[zi] + "), ";
                    }
                    soja_subj = soja_subj.Trim().TrimEnd(',');

                    xrow++;
                    soja.Append(moja1);
                    xspansu = d_times.Count;
                    // Total hours again equal the slot count, filler rows included.
                    soja.Replace("レ템", "▶ 2학기 총 시수: " + d_times.Count.ToString() + "시간   " + soja_subj);
                    soja.Replace("レ높", str_pt12);
                    soja.Replace("レ로에", xrow.ToString());
                    moja.Append(soja);
                    soja.Remove(0, soja.Length);

                    int kkkk = xrow + 1;
                    // Fills the second table's tokens; the first table's tokens were already
                    // consumed when that table finished.
                    moja.Replace("レ로카운트", kkkk.ToString());
                    moja.Replace("レ엔드로", xrow.ToString());

                }


            }

            // Connections are closed once all subjects are rendered, and the using declarations
            // dispose them again at method exit.
            conn.Close();
            conn1.Close();
            conn2.Close();


            // The tail fragment closes the document opened by the 1pre fragment.
            moja.Append(dm.get_fromfile(all_path + "5tail"));

            string file_name = "주제통합_연간지도계획";

            // The markup is written as text to the hwp folder under the working directory,
            // replacing any file with that name. StreamWriter uses UTF-8 by default.
            StreamWriter sw = new StreamWriter(".\\hwp\\" + file_name + ".hwp");
            sw.Write(moja);
            sw.Close();

            // Opens the written file through Process.Start, using the same relative path it was
            // saved to.
            Process.Start(".\\hwp\\" + file_name + ".hwp");
        }
    }
}
