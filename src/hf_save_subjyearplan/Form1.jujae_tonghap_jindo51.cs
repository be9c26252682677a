/*
 * Builds one HWP markup document with a lesson table for each requested id, writes it to the hwp
 * folder and opens it. Template fragments are read from files under prt_db, their font markers are
 * filled from printhml.ini, and the document grows in one StringBuilder. For each id, the semester
 * picks one of two Access connections opened up front. The id's rows are read, in sgno order, into
 * parallel lists. Row spans, column heights, header, lesson rows and a subject-count summary row
 * are then appended. The get_jujaetong_sigi overloads and get_mmddsigi supply the learning-period
 * text shown in each header.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// daejujae_ano and hakgi are read at the same index, so hakgi needs at least as many
        /// entries. A hakgi value of "1" uses sj1.mdb and any other value uses sj2.mdb. bigoj
        /// chooses the header label and the content of the last column. When w_chasi is true, the
        /// aweekt column is appended to the first column of each row.
        /// </summary>
        public void save_jujae_tonghap_jindo51( List<string> daejujae_ano, List<string> hakgi, bigo_joung bigoj, bool w_chasi)
        {
            // The first character of this single entry is the table name used in the lesson query
            // (wmok).
            List<string> fileheadselect = new List<string>(1);
            fileheadselect.Add("주");
            int cp = 1;
            string[] wmtitle = null;
            if (cp == 0) { w_chasi = false; }

            // dami supplies template file reading, text conversion for cells, line counting for
            // the box text and subject-name normalising for the summary.
            g_siilsu_get.Form1 dami = new g_siilsu_get.Form1(1);
            bool w_bangno = false;
            // The setting only decides whether conv_bangsisu is called on dami before any template
            // is read.
            if (IniControl.getIni(@".\sett.ini", "set", "bangno") == "1")
            {
                w_bangno = true;
                dami.conv_bangsisu();
            }

            // Each list gets one entry per query row, so the same index refers to the same lesson
            // in every list. The lists are cleared at the start of each id.
            List<string> s_ju = new List<string>(150);
            List<string> s_phall = new List<string>(150);
            List<string> s_n = new List<string>(150);
            List<string> s_cs = new List<string>(150);
            List<string> s_sub = new List<string>(150);
            List<string> s_sdan = new List<string>(150);
            List<string> s_bigo = new List<string>(150);
            List<string> s_bbm = new List<string>(150);
            List<string> s_mmdd = new List<string>(150); // MM월DD일(수)
            List<string> s_kyosi = new List<string>(150);
            List<string> s_mui_doum = new List<string>(150);
            List<string> s_wchaju = new List<string>(150);
            List<string> s_wnagi = new List<string>(150);
            List<string> s_gong = new List<string>(150);
            List<string> s_keyjae = new List<string>(150);
            List<string> s_owitle = new List<string>(150);
            List<string> s_haseyun = new List<string>(150);
            List<int> s_mok_cnt = new List<int>(20);
            List<string> s_wsub = new List<string>(150);
            List<string> s_wwsub = new List<string>(150);
            List<string> s_keyjaetong = new List<string>(40);

            string wcomp_sub = "'창', '자', '동', '봉', '진', '안'";
            List<string> w_subj_list = new List<string>();
            if (wmtitle == null)
            {
                for (int n = 0; n < fileheadselect.Count; n++) w_subj_list.Add(wcomp_sub);
            }
            else
            {
                foreach (string s in wmtitle) w_subj_list.Add("'" + s + "'");
                // The check needs one quoted title per fileheadselect entry. On a mismatch, a
                // message is shown and the method returns before any connection is opened or file
                // written.
                if (w_subj_list.Count != fileheadselect.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }

            string wanos = IniControl.getIni(@".\usd.ini", "login", "ayear");


            // wf2 points to sj1.mdb and wf1 to sj2.mdb under bin. Both connections stay open for
            // the whole loop, and the using declarations dispose them when the method ends.
            string wf2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sj1.mdb";
            string wf1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sj2.mdb";
            using OleDbConnection Connsj1 = new OleDbConnection(wf2);
            Connsj1.Open();
            using OleDbConnection Connsj2 = new OleDbConnection(wf1);
            Connsj2.Open();

            // Each fragment file is this prefix plus a suffix: 1pre and 5tail wrap the document,
            // 2tablehead is the table header, 3row1/3row2 are the first and later lesson rows,
            // 3row3 is the summary row, and cellweek2 is the week cell markup.
            string wpre = @".\prt_db\sisucheck\junae_tonghap51\sisucheck_pfdb_";
            string weheadstr = dami.get_fromfile(wpre + "2tablehead");
            string wecolrow1 = dami.get_fromfile(wpre + "3row1");
            string wecolrow2 = dami.get_fromfile(wpre + "3row2");
            string wecell2week = dami.get_fromfile(wpre + "cellweek2");
            string wecolrow3 = dami.get_fromfile(wpre + "3row3");

            // wprtstr holds the whole document. wstbstr holds one fragment at a time and is
            // emptied after each append, so its Replace calls touch only that fragment.
            System.Text.StringBuilder wprtstr = new System.Text.StringBuilder(1000000);
            System.Text.StringBuilder wstbstr = new System.Text.StringBuilder(10000);
            // Inserted between tables, this closes the current table and starts a paragraph with
            // PageBreak set, so each later table begins on a new page.
            string wspace = @"</TABLE><CHAR /></TEXT></P><P ColumnBreak=""false"" PageBreak=""true"" ParaShape=""1"" Style=""0""><TEXT CharShape=""1"">";
            string[] wteachname = IniControl.getIni(@".\usd.ini", "login", "user").Split('_');
            string wtanum = IniControl.getIni(@".\usd.ini", "login", "aname");


            string wgyear = IniControl.getIni(@".\inis.ini", "ayear", "ayear");

            wprtstr.Append(dami.get_fromfile(wpre + "1pre"));
            string[] grade_offc_adv = IniControl.getIni(@".\printhml.ini", "gyangsic", "gfont").Split('ロ');
            wprtstr.Replace("レ폰트1", grade_offc_adv[4]);
            wprtstr.Replace("レ폰트2", grade_offc_adv[0]);
            wprtstr.Replace("レ폰트3", grade_offc_adv[3]);
            wprtstr.Replace("レ폰트4", grade_offc_adv[2]);
            wprtstr.Replace("レ폰트5", grade_offc_adv[1]);
            wprtstr.Replace("レ배경색1", grade_offc_adv[5]);

            bool w_one_file = false;
            // This size-10 font is passed to get_boxlines to count how many lines the tong bigo
            // text needs at width 622. It is disposed after the loop.
            System.Drawing.Font wbox_roof = new System.Drawing.Font(grade_offc_adv[4], 10);
            // Set only once, from the title of the first id whose tong query returns a row; it
            // becomes the output file name.
            string wsave_namejin = "";
            for (int w_daeg = 0; w_daeg < daejujae_ano.Count; w_daeg++)
            {
                string wano = daejujae_ano[w_daeg];
                string wmok = fileheadselect[0][0].ToString();
                string whaks = hakgi[w_daeg];
                //학습 시기
                string wsigi;
                OleDbConnection wConnsj;
                // Semester "1" reads from sj1.mdb; any other semester value reads from sj2.mdb.
                if (whaks == "1") { wConnsj = Connsj1; }
                else { wConnsj = Connsj2; }
                wsigi = get_jujaetong_sigi(daejujae_ano[w_daeg], wConnsj);

                s_ju.Clear();
                s_phall.Clear();
                s_n.Clear();
                s_cs.Clear();
                s_sub.Clear();
                s_sdan.Clear();
                s_bigo.Clear();
                s_bbm.Clear();
                s_mmdd.Clear();
                s_kyosi.Clear();
                s_mui_doum.Clear();
                s_wchaju.Clear();
                s_wnagi.Clear();
                s_gong.Clear();
                s_keyjae.Clear();
                s_owitle.Clear();
                s_haseyun.Clear();
                s_mok_cnt.Clear();
                s_wsub.Clear();
                s_wwsub.Clear();
                s_keyjaetong.Clear();

                string gquerys;
                // The reader indexes below follow this column order: 0 sdan, 1 ssub, 2 scs, 3 sct,
                // 4 sgs, 5 stjun, 6 subj, 7 so_title, 8 mmdd, 9 yuil, 10 gyosi, 11 big_title, 12
                // sigi, 13 w_ssub, 14 aweekt, 15 w_chasi, 16 wwsub, 17 sp_t. Ordering by sgno
                // fixes the row order of the table.
                gquerys = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, aweekt, w_chasi, wwsub, sp_t " +
                    "From " + wmok + " where ano = " + wano + " order by sgno";
                OleDbCommand w_command = new OleDbCommand(gquerys, wConnsj);
                OleDbDataReader w_reader = w_command.ExecuteReader();

                int wr;

                while (w_reader.Read())
                {

                    // An empty ssub is replaced with a fixed placeholder text so the cell is never
                    // blank.
                    if (w_reader[1].ToString() != "")
                    {
                        s_gong.Add(w_reader[1].ToString());
                    }
                    else
                    {
                        s_gong.Add("-담임 재량-");
                    }
                    // Stored as "scs/sct", the text shown in the last column in chasi mode.
                    s_kyosi.Add(w_reader[2].ToString() + "/" + w_reader[3].ToString());

                    s_mui_doum.Add(w_reader[5].ToString());
                    if (w_chasi)
                    {
                        s_ju.Add(w_reader[0].ToString() + w_reader[15].ToString());
                    }
                    else
                    {
                        s_ju.Add(w_reader[0].ToString());
                    }

                    // Subjects that ischangche accepts get an empty page value, so their last
                    // column stays empty in page mode.
                    if (ischangche(w_reader[6].ToString()))
                        s_sub.Add("");
                    else
                        s_sub.Add(w_reader[4].ToString());


                    string w_tosub = smhamsu.Class1.convert_tolongname(w_reader[6].ToString());
                    s_phall.Add(w_tosub);
                    s_owitle.Add(w_reader[12].ToString());

                    s_keyjaetong.Add(w_reader[11].ToString());

                    s_n.Add(w_reader[7].ToString());
                    // Combines mmdd with yuil in parentheses. This is the date text placed at the
                    // レ날 marker.
                    string w_gongsi = w_reader[8].ToString() + "(" + w_reader[9].ToString() + ")";
                    s_mmdd.Add(w_gongsi);
                    s_haseyun.Add(w_reader[17].ToString());
                    // When wwsub has at least two 'レ' separators, the entry becomes two lines: the
                    // first two parts, then subj and w_ssub. Otherwise it is w_ssub alone.
                    string[] w_ho = w_reader[16].ToString().Split('レ');
                    if (w_ho.Length > 2)
                    {
                        string w_hol = "(" + w_ho[0] + ") " + w_ho[1] + "\r\n" +
                            "(" + w_reader[6].ToString() + ") " + w_reader[13].ToString();
                        s_bbm.Add(w_hol);
                    }
                    else
                    {
                        s_bbm.Add(w_reader[13].ToString());
                    }

                    s_cs.Add(w_reader[14].ToString());
                    // s_sdan holds the mmdd column. Its Count is used below as the number of
                    // lesson rows and as the total hours.
                    s_sdan.Add(w_reader[8].ToString());
                    s_bigo.Add(w_reader[9].ToString());
                }
                w_reader.Close();

                // An id with no lesson rows adds nothing to the document, not even a page break.
                if (s_sdan.Count != 0)
                {
                    string w_larnj = "";
                    string w_taitle = "";
                    // If tong has several rows for the id, the last row's bigo and big_title are
                    // kept.
                    string query = "Select bigo, big_title From tong where ano = " + wano;
                    OleDbCommand command = new OleDbCommand(query, wConnsj);
                    w_reader = command.ExecuteReader();
                    while (w_reader.Read())
                    {
                        w_larnj = w_reader[0].ToString();
                        w_taitle = w_reader[1].ToString();

                        if (wsave_namejin == "")
                        {
                            wsave_namejin = "주제통합프로젝트" + "_" + w_taitle;
                        }
                    }
                    w_reader.Close();
                    // Both lists gain one entry per row above. s_ju is trimmed to the row count
                    // when longer, and padded with closing entries when shorter.
                    int w_fcount = s_ju.Count - s_sdan.Count;

                    if (w_fcount > 0)
                    {
                        s_ju.RemoveRange(s_sdan.Count, w_fcount);
                    }
                    // Walks so_title values backwards and counts each run of equal neighbours. The
                    // top row of each run gets the run length and the rows under it get "0".
                    // Example: [A,A,B] produces [1,0,2] while walking back, which reverses to
                    // [2,0,1]. The "レ" start value means no previous value has been seen yet.
                    int w_wbuji = 1;
                    string wchubang = "レ";
                    for (int wr1 = s_n.Count - 1; wr1 >= 0; wr1--)
                    {
                        if (wchubang != "レ")
                        {
                            if (s_n[wr1] == wchubang)
                            {
                                s_wsub.Add("0");
                                w_wbuji++;
                            }
                            else
                            {
                                s_wsub.Add(w_wbuji.ToString());
                                w_wbuji = 1;
                                wchubang = s_n[wr1];
                            }
                        }
                        else
                        {
                            wchubang = s_n[wr1];
                        }
                    }
                    if (wchubang != "レ")
                    {
                        s_wsub.Add(w_wbuji.ToString());
                    }
                    s_wsub.Reverse();
                    if (w_fcount < 0)
                    {
                        w_fcount = -1 * w_fcount;
                        for (wr = 0; wr < w_fcount; wr++)
                        {
                            s_wnagi.Add("1");
                            s_ju.Add("학기말 총정리");
                            s_gong.Add("한 학기 동안 배운 내용 총정리하기");
                            s_kyosi.Add("1/1");
                            s_sub.Add("");
                            s_mui_doum.Add("");
                            s_n.Add("");
                            s_keyjaetong.Add("");
                            s_owitle.Add("");
                            s_phall.Add("");
                            s_mmdd.Add("");
                            s_bbm.Add("");
                            s_haseyun.Add("");
                        }
                    }

                    // Layout sizing, in the template's units. Example: 10 rows and 2 box lines
                    // give 1700*12=20400 plus 1566+2*1200=3966, so 24366. The remaining
                    // 68142-24366=43776 is split over 13 parts, giving 3367. Row height 1700+3367
                    // is capped at 4000, and the title height becomes 3966 plus the adjustment
                    // capped at 1000, so 4966.
                    int wbox_worg = 622;

                    int waine_fix_chasi_wide = 68142;
                    int wcol_weight = 1700;
                    int wsubj_title_row = 1566;
                    int wbox_row = dami.get_boxlines(w_larnj, wbox_worg, wbox_roof);
                    int wfull_cha = wcol_weight * (s_sdan.Count + 1 + 1);
                    int wchasi_only_arr = wsubj_title_row + wbox_row * 1200;
                    int wave_arr = wfull_cha + wchasi_only_arr;
                    int wcol_adj = waine_fix_chasi_wide - wave_arr;

                    int w_col_adj = 0;
                    // When 100 or less is left over, rows keep the base height of 1700 and the
                    // title row gets no extra height.
                    if (wcol_adj > 100)
                    {
                        int wght = 3 + s_sdan.Count;
                        w_col_adj = wcol_adj / wght;
                    }

                    int wups_wtota = wcol_weight + w_col_adj;

                    if (wups_wtota > 4000) { wups_wtota = 4000; }
                    string wups = (wups_wtota).ToString();

                    if (w_col_adj > 1000) { w_col_adj = 1000; } //공간좁은 경우 부족할 수 있으니 예외처리
                    int wrow_adj = wchasi_only_arr + w_col_adj;

                    // The page break goes only before a table that follows one already written. If
                    // the first id produced no rows, the next table starts without a break.
                    if (w_daeg != 0)
                    {
                        if (w_one_file)
                        {
                            wprtstr.Append(wspace);
                        }
                    }
                    w_one_file = true;
                    wstbstr.Append(weheadstr);

                    // Replaces the literal 1566 in the header fragment, the default title row
                    // height, with the computed height.
                    wstbstr.Replace("1566", (wrow_adj).ToString());
                    wstbstr.Replace("レ높", wups);



                    wstbstr.Replace("レ교과지도계획", dami.get_text(w_taitle));
                    string wtime = "◆" + wteachname[0] + " " + whaks + "학기";
                    wstbstr.Replace("レ학년", wtime);
                    wstbstr.Replace("レ학교", dami.get_text("<학습시기: "+wsigi+">"));
                    if (bigoj == bigo_joung.b_chasi)
                    {
                        wstbstr.Replace("비 고", "차시");
                    }
                    else if (bigoj == bigo_joung.b_sigi)
                    {
                        wstbstr.Replace("비 고", "시기");
                    }
                    else if (bigoj == bigo_joung.b_page)
                    {
                        wstbstr.Replace("비 고", "쪽수");
                    }
                    else if (bigoj == bigo_joung.b_jujaea)
                    {
                        wstbstr.Replace("비 고", "주제어");
                    }

                    wstbstr.Replace("レ설", dami.get_tag2("6", "7", w_larnj));
                    wprtstr.Append(wstbstr);
                    wstbstr.Remove(0, wstbstr.Length);


                    // Lesson rows are numbered from 5. With 10 lessons, rows 5 to 14 are lessons,
                    // the summary row is 15, and the table row count becomes 16.
                    int wrow = 4;
                    for (wr = 0; wr < s_sdan.Count; wr++)
                    {
                        wrow++;
                        if (wr != 0)
                        {
                            wstbstr.Append(wecolrow2);
                        }
                        else
                        {
                            wstbstr.Append(wecolrow1);
                        }
                        // A "0" row sits under a spanned week cell, so its week cell markup is
                        // removed. Other rows get their run length as the span.
                        if (s_wsub[wr] == "0")
                        {
                            wstbstr.Replace(wecell2week, "");
                        }
                        else
                        {
                            wstbstr.Replace("レ로스팬주", s_wsub[wr]);
                        }

                        // Any span marker still left in the fragment is set to 1.
                        wstbstr.Replace("レ로스팬주", "1");
                        wstbstr.Replace("レ날", s_mmdd[wr]);
                        wstbstr.Replace("レ주", dami.get_text(s_n[wr]));
                        wstbstr.Replace("レ요", s_phall[wr]);
                        wstbstr.Replace("レ학", dami.get_text(s_gong[wr]));
                        wstbstr.Replace("レ전", dami.get_text(s_ju[wr]));


                        // The last column shows sigi in sigi mode, "scs/sct" in chasi mode, sgs
                        // (empty for ischangche subjects) in page mode, sp_t in jujaea mode, and
                        // stjun otherwise.
                        if (bigoj == bigo_joung.b_sigi)
                        {
                            wstbstr.Replace("レ템", dami.get_text(s_owitle[wr]));
                        }
                        else if (bigoj == bigo_joung.b_chasi)
                        {
                            wstbstr.Replace("レ템", dami.get_text(s_kyosi[wr]));
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            wstbstr.Replace("レ템", dami.get_text(s_sub[wr]));
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            wstbstr.Replace("レ템", dami.get_text(s_haseyun[wr]));
                        }
                        else
                        {
                            wstbstr.Replace("レ템", dami.get_text(s_mui_doum[wr]));
                        }
                        

                        wstbstr.Replace("レ높", wups);
                        wstbstr.Replace("レ로에", (wrow).ToString());
                        wprtstr.Append(wstbstr);
                        wstbstr.Remove(0, wstbstr.Length);
                    }
                    // Counts lessons per normalised subject name in first-seen order. Names X, Y,
                    // X build "▶X(2), Y(1), ", and Trim plus TrimEnd(',') turn it into "▶X(2),
                    // Y(1)".
                    List<string> w_ksask = new List<string>(12);
                    List<int> w_kcount = new List<int>(12);
                    string w_xogan = "▶";
                    foreach (string w_nn in s_phall)
                    {
                        string w_yan = dami.fix_subjsave(w_nn);
                        if (w_ksask.Contains(w_yan))
                        {
                            int w_jbseq = w_ksask.IndexOf(w_yan);
                            w_kcount[w_jbseq] = w_kcount[w_jbseq] + 1;
                        }
                        else
                        {
                            w_ksask.Add(w_yan);
                            w_kcount.Add(1);
                        }

                    }

                    for (int w_ba = 0; w_ba <w_ksask.Count; w_ba++)
                    {
                        w_xogan = w_xogan + w_ksask[w_ba] + "(" + w_kcount[w_ba] + "), ";
                    }
                    w_xogan = w_xogan.Trim().TrimEnd(',');

                    wrow++;
                    wstbstr.Append(wecolrow3);
                    int w_worksign = s_sdan.Count;
                    // The total hours shown is the number of lesson rows read for this id.
                    wstbstr.Replace("レ템", "▶총 시수: " + w_worksign + "시간   " + w_xogan);
                    wstbstr.Replace("レ높", wups);
                    wstbstr.Replace("レ로에", (wrow).ToString());
                    wprtstr.Append(wstbstr);
                    wstbstr.Remove(0, wstbstr.Length);

                    int wtableend = wrow + 1;
                    // Runs on the whole document. Earlier tables already had these markers
                    // replaced, so only the current table's markers are still there to change.
                    wprtstr.Replace("レ로카운트", (wtableend).ToString());
                    wprtstr.Replace("レ엔드로", (wrow).ToString());
                }
            }
            wbox_roof.Dispose();

            Connsj1.Close();
            Connsj2.Close();

            // The tail fragment is added once, after all tables.
            wprtstr.Append(dami.get_fromfile(wpre + "5tail"));
            string hwpname = wsave_namejin;
            // When no id supplied a title, a fixed default name is used. Characters not allowed in
            // Windows file names are then replaced with "-".
            if (hwpname == "") hwpname = "주제통합프로젝트";
            string[] no_fil_same = { @"\", @"/", "*", "?", "<", ">", "|", ":", "\"" };
            foreach (string wb in no_fil_same)
            {
                hwpname = hwpname.Replace(wb, "-");
            }
            // The path is relative to the current directory, so the hwp folder must exist. An
            // existing file with the same name is overwritten.
            StreamWriter wNtree = new StreamWriter(@".\hwp\" + hwpname + ".hwp");
            wNtree.Write(wprtstr);
            wNtree.Close();

            // The written file's path is passed to Process.Start to open it.
            System.Diagnostics.Process.Start(@".\hwp\" + hwpname + ".hwp");

        }

        /// <summary>
        /// Opens its own connection to "sj" + hakgi + ".mdb" in the current directory, so hakgi "2"
        /// uses sj2.mdb, and returns the same text as the connection overload.
        /// </summary>
        private string get_jujaetong_sigi(string hakgi, string ano)
        {
            using OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Connsj.Open();
            string wsigi = get_jujaetong_sigi(ano, Connsj);
            Connsj.Close();
            return wsigi;
        }


        /// <summary>
        /// Collects "sgno レ mmdd" strings for the id from both tongnae and tong_h, then sorts them
        /// as whole strings, so the sgno text decides the order. Returns "" when there are none,
        /// one converted date for a single entry, and "first ~ last" otherwise.
        /// </summary>
        private string get_jujaetong_sigi(string ano, OleDbConnection Connsj) 
        {
            List<string> aa = new List<string>(100);

            string asql;
            asql = "Select sgno, mmdd From tongnae Where ano = " + ano;
            OleDbCommand command = new OleDbCommand(asql, Connsj);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                aa.Add(reader[0].ToString() + "レ" + reader[1].ToString());
            }
            reader.Close();

            asql = "Select sgno, mmdd From tong_h Where ano = " + ano;
            command = new OleDbCommand(asql, Connsj);
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                aa.Add(reader[0].ToString() + "レ" + reader[1].ToString());
            }
            reader.Close();

            aa.Sort();
            if (aa.Count == 0)
            {
                return "";
            }
            else if (aa.Count == 1)
            {
                return get_mmddsigi(aa[0].Split('レ')[1]);
            }
            else
            {
                return get_mmddsigi(aa[0].Split('レ')[1]) + " ~ " + get_mmddsigi(aa[aa.Count - 1].Split('レ')[1]);
            }
        }


        /// <summary>
        /// Splits on '.', so "3.15" becomes "3월 15일". A value without a dot is returned unchanged.
        /// </summary>
        private string get_mmddsigi (string mmdd)
        {
            string[] asl = mmdd.Split ('.');
            if (asl.Length >= 2)
            {
                return asl[0] + "월 " + asl[1] + "일";
            }
            else
            {
                return mmdd;
            }
        }
    }
}
