/*
 * Builds one word-processor document of plan tables, one table per entry of daejujae_ano, and then
 * opens it. For each entry it picks one of two .mdb databases by the matching hakgi value. It
 * reads that entry's rows into parallel lists, which are cleared at the start of each pass. It
 * fills template fragments read from files under local_path by replacing placeholder tokens,
 * staging each fragment in sb_clip and moving it into full_string. The "1pre" fragment goes first,
 * each table follows, and "5tail" closes the text, which is written under .\hwp and handed to
 * Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Diagnostics;
using System.Text;
using System.Drawing;

using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
        public void save_jujae_tonghap_jindo55(List<String>daejujae_ano, List<String>hakgi, bigo_joung bigoj)
        {
            bool isgubunpy = false;

            List<String> gubunji_today = new List<string>(1);
            gubunji_today.Add("주");

            bool isgubunella = false;
            String[] gubun_name = null;

            if (isgubunella == false)
                isgubunpy = false;

            // The helper supplies template reading, text conversion, line measuring and tag
            // wrapping for the rest of the method; conv_bangsisu is called on it before any
            // template is read when the bangno setting is "1".
            g_siilsu_get.Form1 g_siilsu_get0 = new g_siilsu_get.Form1(1);

            bool isbangsisu = false;
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                isbangsisu = true;
                g_siilsu_get0.conv_bangsisu();
            }


            List<String>term_t = new List<string>(150), names = new List<string>(150), goal = new List<string>(150);
            List<String> juji = new List<string>(150), sosok = new List<string>(150), juje = new List<string>(150);
            List<String> things = new List<string>(150), jfrom = new List<string>(150), subj = new List<string>(150);
            List<String> bigo = new List<string>(150), bstart = new List<string>(150), group10 = new List<string>(150);
            List<String> cjs_m = new List<string>(150), cjs_m2 = new List<string>(150), gubun_t = new List<string>(150);
            List<String> group21 = new List<string>(150), gubun_btitle = new List<string>(150), jujaemo = new List<string>(150);
            List<int> aweekt = new List<int>(20);
            List<String> jchasi = new List<string>(150), jsave = new List<string>(150),
                saveplan_title = new List<string>(40);

            String saveplan_assistcircle = "'창', '자', '동', '봉', '진', '안'";
            List<String> relation_gubun = new List<string>();

            // With no gubun_name array, relation_gubun gets one copy of the fixed quoted list per
            // entry of gubunji_today; with an array, the counts must match or the method stops
            // before any database is opened.
            if (gubun_name == null)
            {
                for (int t0 = 0; t0 < gubunji_today.Count;t0++ )
                {
                    relation_gubun.Add(saveplan_assistcircle);
                }
            }
            else
            {
                foreach (String d0 in gubun_name)
                {
                    relation_gubun.Add("'"+d0+"'");
                }
                if (relation_gubun.Count != gubunji_today.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }

            }

            String gubuntitle_seperator = IniControl.getIni(".\\usd.ini", "login", "ayear");

            String conn1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
            String conn2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";
            using OleDbConnection connj1 = new OleDbConnection(conn1);
            connj1.Open();
            using OleDbConnection connj2 = new OleDbConnection(conn2);
            connj2.Open();

            String local_path = ".\\prt_db\\sisucheck\\junae_tonghap55\\sisucheck_pfdb_";
            String print_file_2tablehead = g_siilsu_get0.get_fromfile(local_path+"2tablehead");
            String print_file_3row1 = g_siilsu_get0.get_fromfile(local_path + "3row1");
            String print_file_3row2 = g_siilsu_get0.get_fromfile(local_path + "3row2");
            String print_file_cellweek2 = g_siilsu_get0.get_fromfile(local_path + "cellweek2");
            String print_file_3row3 = g_siilsu_get0.get_fromfile(local_path + "3row3");
            StringBuilder full_string = new StringBuilder(1000000);
            StringBuilder sb_clip = new StringBuilder(10000);
            String inserttable = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

            String[] user = IniControl.getIni(".\\usd.ini", "login", "user").Split(new Char[] { '_' });
            String aname = IniControl.getIni(".\\usd.ini", "login", "aname");
            String ayear = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            int pno = 0;

            full_string.Append(g_siilsu_get0.get_fromfile(local_path + "1pre"));

            // The font setting must split on 'ロ' into at least six parts, or the indexing below
            // throws; index 4 also becomes the measuring font.
            String[] editf = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split(new Char[] { 'ロ' });
            full_string.Replace("レ폰트1", editf[4]);
            full_string.Replace("レ폰트2", editf[0]);
            full_string.Replace("レ폰트3", editf[3]);
            full_string.Replace("レ폰트4", editf[2]);
            full_string.Replace("レ폰트5", editf[1]);
            full_string.Replace("レ배경색1", editf[5]);
            bool first = false;
            // Used only to count how many lines the remark text takes at width 622, which feeds
            // the row-height calculation; it is disposed after the loop.
            Font draw2_font = new Font(editf[4], 10);

            String save_jujae_title_name = "";

            // daejujae_ano and hakgi are read by the same index, so hakgi needs at least as many
            // items as daejujae_ano.
            for (int hhh = 0; hhh < daejujae_ano.Count; hhh++)
            {
                String ano_str = daejujae_ano[hhh];

                // The table name in the query below is the first character of the fixed entry in
                // gubunji_today, so it never comes from user input.
                char one1 = gubunji_today[0][0];
                String gubunji = Convert.ToString(one1);

                String nyunbu = hakgi[hhh];

                OleDbConnection conn_use2;
                // A hakgi value of "1" reads from sj1; any other value, including an empty one,
                // reads from sj2.
                if (nyunbu == "1")
                    conn_use2 = connj1;
                else
                    conn_use2 = connj2;

                String jujaetong_sigi = get_jujaetong_sigi(daejujae_ano[hhh], conn_use2);

                // These lists are shared across passes, so they are cleared here; otherwise rows
                // of the previous entry would leak into this table.
                term_t.Clear(); names.Clear(); goal.Clear();
                juji.Clear(); sosok.Clear(); juje.Clear(); things.Clear(); jfrom.Clear();
                subj.Clear(); bigo.Clear(); bstart.Clear(); group10.Clear(); cjs_m.Clear(); cjs_m2.Clear();
                gubun_t.Clear(); group21.Clear(); gubun_btitle.Clear(); jujaemo.Clear();
                aweekt.Clear(); jchasi.Clear(); jsave.Clear(); saveplan_title.Clear();


                // Column positions in the reader below follow this select list: 0 sdan, 1 ssub, 2
                // scs, 3 sct, 4 sgs, 5 stjun, 6 subj, 7 so_title, 8 mmdd, 9 yuil, 11 big_title, 12
                // sigi, 13 w_ssub, 14 aweekt, 16 wwsub, 17 w_nae, 18 sp_t. Rows come in sgno
                // order, which the grouping of equal neighbours relies on.
                OleDbCommand pcmd0 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi," +
                    " big_title, sigi, w_ssub, aweekt, w_chasi, wwsub, w_nae, sp_t From " + gubunji + " where ano = ? order by sgno", conn_use2);
                pcmd0.Parameters.AddWithValue("@ano", ano_str);
                OleDbDataReader pdr0 = pcmd0.ExecuteReader();

                while (pdr0.Read())
                {
                    // Every read row adds exactly one item to each per-row list, so index t02 in
                    // the output loop refers to the same row in all of them.
                    if (pdr0[1].ToString() != "")
                    {
                        names.Add(pdr0[0].ToString() + " ☞ " + pdr0[1].ToString());
                    }
                    else
                    {
                        names.Add("-담임 재량-");
                    }
                    cjs_m.Add(pdr0[2].ToString() + "/" + pdr0[3].ToString());
                    gubun_t.Add(pdr0[5].ToString());

                    if (isgubunpy)
                    {
                        term_t.Add(pdr0[0].ToString() + pdr0[15].ToString());
                    }
                    else
                    {
                        term_t.Add(pdr0[0].ToString());
                    }


                    // For subjects that ischangche accepts, the sgs text is replaced by an empty
                    // string.
                    if (ischangche(pdr0[6].ToString()))
                    {
                        goal.Add("");
                    }
                    else
                    {
                        goal.Add(pdr0[4].ToString());
                    }
                    String longg = smhamsu.Class1.convert_tolongname(pdr0[6].ToString());
                    subj.Add(longg);
                    gubun_btitle.Add(pdr0[12].ToString());
                    juji.Add(pdr0[11].ToString());
                    jujaemo.Add(pdr0[7].ToString());
                    String theday = pdr0[8].ToString() + "(" + pdr0[9].ToString() + ")";
                    jfrom.Add(theday);
                    saveplan_title.Add(pdr0[18].ToString());

                    // wwsub holds boxes separated by 'コ', each with parts separated by 'レ'. For
                    // example "aレbレcコdレe" yields "(a) b ☞ c", because the second box has fewer
                    // than three parts and is skipped. The trailing line break is trimmed
                    // afterwards.
                    String temp_juje = pdr0[16].ToString();
                    if (temp_juje != "")
                    {
                        String put_bundle = "";
                        String[] bundle = temp_juje.Split(new Char[] { 'コ' });
                        foreach (String one_box in bundle)
                        {
                            String[] cuts = one_box.Split(new Char[] { 'レ' });
                            if (cuts.Length >= 3)
                            {
                                put_bundle = put_bundle + "(" + cuts[0] + ") " + cuts[1] + " ☞ " + cuts[2] + "\r\n";
                            }
                        }
                        juje.Add(put_bundle.TrimEnd(new Char[] { '\n' }).TrimEnd(new Char[] { '\r' }));
                    }
                    else
                    {
                        // Without wwsub, the cell is the first 'レ' part of w_nae joined to w_ssub.
                        juje.Add(pdr0[17].ToString().Split(new Char[] { 'レ' })[0] + " ☞ " + pdr0[13].ToString());
                    }


                    things.Add(pdr0[14].ToString());
                    jsave.Add(pdr0[8].ToString());
                    jchasi.Add(pdr0[9].ToString());
                }


                pdr0.Close();

                // Entries that returned no rows produce no table at all, not even a page break.
                if (jsave.Count != 0)
                {
                    String bigo_s = "";
                    String ohyoung_plan_title = "";
                    OleDbCommand pcmd1 = new OleDbCommand("Select bigo, big_title From tong where ano = ?", conn_use2);
                    pcmd1.Parameters.AddWithValue("@ano", ano_str);
                    pdr0 = pcmd1.ExecuteReader();

                    // If tong has several rows for the entry, the last one wins for bigo_s and the
                    // title; the file name takes its title from the first entry that has tong
                    // rows.
                    while (pdr0.Read())
                    {
                        bigo_s = pdr0[0].ToString();
                        ohyoung_plan_title = pdr0[1].ToString();
                        if (save_jujae_title_name == "")
                            save_jujae_title_name = "주제통합프로젝트_" + ohyoung_plan_title;

                    }
                    pdr0.Close();

                    // A positive difference trims term_t back to the row count, and a negative one
                    // is handled further down by padding every list with closing rows.
                    int aweek_title_num = term_t.Count - jsave.Count;
                    if (aweek_title_num > 0)
                    {
                        term_t.RemoveRange(jsave.Count, aweek_title_num);
                    }

                    int mingi1 = 1;
                    String temp_for = "レ";
                    // Run-length marks for equal neighbouring so_title values, walked from the
                    // end. For jujaemo [A, A, B] the loop adds "1" for B, then "0" and finally "2"
                    // for the A run, and the reverse gives [2, 0, 1]: the first row of a run gets
                    // its length, and later rows get 0.
                    for (int t01 = jujaemo.Count - 1; t01 >= 0; t01--)
                    {
                        if (temp_for != "レ")
                        {
                            if (jujaemo[t01] == temp_for)
                            {
                                group10.Add("0");
                                mingi1++;
                            }
                            else
                            {
                                group10.Add(Convert.ToString(mingi1));
                                mingi1 = 1;
                                temp_for = jujaemo[t01];
                            }
                        }
                        else
                        {
                            temp_for = jujaemo[t01];
                        }
                    }
                    // Adds the length of the last run reached, which is the first run in row
                    // order; the guard skips this when jujaemo is empty.
                    if (temp_for != "レ")
                    {
                        group10.Add(Convert.ToString(mingi1));
                    }
                    group10.Reverse();

                    if (isgubunella)
                    {
                        mingi1 = 1;
                        String temp_for2 = "レ";
                        for (int t01 = term_t.Count - 1; t01 >= 0; t01--)
                        {
                            if (temp_for2 != "レ")
                            {
                                if (term_t[t01] == temp_for2)
                                {
                                    cjs_m2.Add("0");
                                    mingi1++;
                                }
                                else
                                {
                                    cjs_m2.Add(Convert.ToString(mingi1));
                                    mingi1 = 1;
                                    temp_for2 = term_t[t01];
                                }
                            }
                            else
                            {
                                temp_for2 = term_t[t01];
                            }
                        }
                        if (temp_for2 != "レ")
                        {
                            cjs_m2.Add(Convert.ToString(mingi1));
                        }
                        cjs_m2.Reverse();
                    }

                    if (aweek_title_num < 0)
                    {
                        aweek_title_num = (-1) * aweek_title_num;
                        for (int t03 = 0; t03 < aweek_title_num; t03++)
                        {
                            cjs_m2.Add("1"); term_t.Add("학기말 총정리");
                            names.Add("한 학기 동안 배운 내용 총정리하기");
                            cjs_m.Add("1/1"); goal.Add(""); gubun_t.Add("");
                            jujaemo.Add(""); juji.Add(""); gubun_btitle.Add("");
                            subj.Add(""); jfrom.Add("");
                            juje.Add(""); saveplan_title.Add("");
                        }
                    }

                    // Page height, base row height and base remark height are in the template's
                    // length units; spare page height is shared among the rows so the table fills
                    // the page.
                    int newpage_line_len = 68142;
                    int row_line_len = 1700;
                    int pluscol_line_len = 1566;

                    int plus2_line_len = g_siilsu_get0.get_boxlines(bigo_s, 622f, draw2_font);

                    // Counts the data rows plus two extra rows at the base height, and the remark
                    // block grows by 1200 per measured line.
                    int normal_table_len = row_line_len * (jsave.Count + 1 + 1);

                    int plucol_line_len2 = pluscol_line_len + plus2_line_len * (1200);
                    int make_table_len = normal_table_len + plucol_line_len2;

                    int this_page_remain_line = newpage_line_len - make_table_len;

                    int increase_one_line = 0;
                    // Example with 10 rows and 2 remark lines: 68142 - (1700*12 + 1566 + 2400) =
                    // 43776 spare, divided by 13 gives 3367. The row height 5067 is capped to
                    // 4000, and the remark gets 3966 + 1000 after its own cap.
                    int plus_mul = 3 + jsave.Count;
                    if (this_page_remain_line > 100)
                    {
                        increase_one_line = this_page_remain_line / plus_mul;
                    }

                    int increase_row_len = row_line_len + increase_one_line;
                    if (increase_row_len > 4000) { increase_row_len = 4000; }
                    String row_len_str = increase_row_len.ToString();

                    if (increase_one_line > 1000) { increase_one_line = 1000; }
                    int increase_bigo = plucol_line_len2 + increase_one_line;

                    // The page-break closing string goes before every table except the first one
                    // written, even when earlier entries produced nothing.
                    if (hhh != 0)
                    {
                        if (first == true)
                        {
                            full_string.Append(inserttable);
                        }
                    }
                    first = true;

                    sb_clip.Append(print_file_2tablehead);

                    // The header template carries the literal base remark height, which is swapped
                    // for the enlarged one.
                    sb_clip.Replace("1566", increase_bigo.ToString());
                    sb_clip.Replace("レ높", row_len_str);
                    sb_clip.Replace("レ교과지도계획", g_siilsu_get0.get_text(ohyoung_plan_title));

                    String yearhakgi = "◆" + user[0] + " " + nyunbu + "학기";

                    sb_clip.Replace("レ학년", yearhakgi);
                    sb_clip.Replace("レ학교", g_siilsu_get0.get_text("<학습시기: " + jujaetong_sigi + ">"));

                    // Each bigoj value sets both the header text of the last column here and which
                    // list fills that column in the row loop below. A value matching none of the
                    // four leaves the header unchanged and uses gubun_t.
                    if (bigoj == bigo_joung.b_chasi)
                    {
                        sb_clip.Replace("비 고", "차시");
                    }
                    else if (bigoj == bigo_joung.b_sigi)
                    {
                        sb_clip.Replace("비 고", "시기");
                    }
                    else if (bigoj == bigo_joung.b_page)
                    {
                        sb_clip.Replace("비 고", "쪽수");
                    }
                    else if (bigoj == bigo_joung.b_jujaea)
                    {
                        sb_clip.Replace("비 고", "주제어");
                    }
                    sb_clip.Replace("レ설", g_siilsu_get0.get_tag2("6", "6", bigo_s));

                    full_string.Append(sb_clip);
                    sb_clip.Remove(0, sb_clip.Length);

                    // Row numbers written into the template start at 5 for the first data row and
                    // increase by one per row.
                    int row_now_num = 4;
                    for (int t02 = 0; t02 < jsave.Count; t02++)
                    {
                        row_now_num++;


                        if (t02 != 0)
                        {
                            sb_clip.Append(print_file_3row2);
                        }
                        else
                        {
                            sb_clip.Append(print_file_3row1);
                        }
                        // For rows inside a run, the shared cell fragment is removed so the row
                        // above spans them; the first row of a run gets the run length as its
                        // span.
                        if (group10[t02] == "0")
                        {
                            sb_clip.Replace(print_file_cellweek2, "");
                        }
                        else
                        {
                            sb_clip.Replace("レ로스팬주", group10[t02]);
                        }

                        // Sets any remaining span placeholders in the row, those not given a run
                        // length, to a span of 1.
                        sb_clip.Replace("レ로스팬주", "1");

                        sb_clip.Replace("レ날", jfrom[t02]);
                        sb_clip.Replace("レ주", g_siilsu_get0.get_text(jujaemo[t02]));
                        sb_clip.Replace("レ요", subj[t02]);
                        sb_clip.Replace("レ학", g_siilsu_get0.get_text(names[t02]));

                        sb_clip.Replace("レ전", g_siilsu_get0.get_tag2("3", "7", g_siilsu_get0.get_text(juje[t02])));

                        if (bigoj == bigo_joung.b_sigi)
                        {
                            sb_clip.Replace("レ템", g_siilsu_get0.get_text(gubun_btitle[t02]));
                        }
                        else if (bigoj == bigo_joung.b_chasi)
                        {
                            sb_clip.Replace("レ템", g_siilsu_get0.get_text(cjs_m[t02]));
                        }
                        else if (bigoj == bigo_joung.b_page)
                        {
                            sb_clip.Replace("レ템", g_siilsu_get0.get_text(goal[t02]));
                        }
                        else if (bigoj == bigo_joung.b_jujaea)
                        {
                            sb_clip.Replace("レ템", g_siilsu_get0.get_text(saveplan_title[t02]));
                        }
                        else
                        {
                            sb_clip.Replace("レ템", g_siilsu_get0.get_text(gubun_t[t02]));
                        }

                        sb_clip.Replace("レ높", row_len_str);
                        sb_clip.Replace("レ로에", row_now_num.ToString());

                        full_string.Append(sb_clip);
                        sb_clip.Remove(0, sb_clip.Length);
                    }
                    List<String> letter_replace = new List<String>(12);
                    List<int> letter_number = new List<int>(12);

                    String letter_gubun = "▶";
                    // Counts rows per subject name after fix_subjsave, in first-seen order. For
                    // [X, X, Y] the summary becomes "▶X(2), Y(1)" once the trailing space and
                    // comma are trimmed.
                    foreach (String ss0 in subj)
                    {
                        String ss2 = g_siilsu_get0.fix_subjsave(ss0);
                        if (letter_replace.Contains(ss2))
                        {
                            letter_number[letter_replace.IndexOf(ss2)]++;
                        }
                        else
                        {
                            letter_replace.Add(ss2);
                            letter_number.Add(1);
                        }

                    }
                    for (int o01 = 0; o01 < letter_replace.Count; o01++)
                    {
                        letter_gubun = letter_gubun + letter_replace[o01] + "(" + letter_number[o01] + "), ";
                    }

                    letter_gubun = letter_gubun.Trim().TrimEnd(new Char[] { ',' });

                    row_now_num++;

                    sb_clip.Append(print_file_3row3);
                    // Total hours equal the number of rows read for this entry.
                    pno = jsave.Count;
                    sb_clip.Replace("レ템", "▶총 시수: " + pno.ToString() + "시간   " + letter_gubun);

                    sb_clip.Replace("レ높", row_len_str);
                    sb_clip.Replace("レ로에", row_now_num.ToString());

                    full_string.Append(sb_clip);
                    sb_clip.Remove(0, sb_clip.Length);

                    int row_now_noer = row_now_num + 1;
                    // These replacements run over the whole accumulated text, and they have to
                    // happen here, once per table. Earlier tables already had their tokens
                    // replaced, so only this table's tokens remain to take its row count and last
                    // row number.
                    full_string.Replace("レ로카운트", row_now_noer.ToString());
                    full_string.Replace("レ엔드로", row_now_num.ToString());


                }
            }

            draw2_font.Dispose();

            connj1.Close();
            connj2.Close();
            // 한글파일 생성
            full_string.Append(g_siilsu_get0.get_fromfile(local_path + "5tail"));

            String createfilename = save_jujae_title_name;

            if (createfilename == "")
                createfilename = "주제통합프로젝트";

            // Characters not allowed in Windows file names are replaced with "-" so the title can
            // be used as a file name.
            String[] jrqq = new String[] { @"\", @"/", @"*", @"?", @"<", @">", @"|", @":", "\"" };
            foreach (String one1 in jrqq)
                createfilename = createfilename.Replace(one1, "-");

            // The StreamWriter uses its default UTF-8 encoding and overwrites any existing file of
            // the same name.
            StreamWriter openfile1 = new StreamWriter(".\\hwp\\" + createfilename + ".hwp");
            openfile1.Write(full_string);
            openfile1.Close();

            Process.Start(".\\hwp\\" + createfilename + ".hwp");
        }
    }
}
