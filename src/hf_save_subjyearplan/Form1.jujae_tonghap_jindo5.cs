/*
 * Builds one HML word-processor document of per-topic plan tables, saves it under .\hwp and opens
 * it. Plan rows for each id in daejujae_ano come from one of two Access databases: semester "1"
 * uses sj1.mdb and any other value uses sj2.mdb. Markup comes from template fragments read through
 * f_gsilsu.get_fromfile. Each fragment is copied into the scratch builder sb, its "レ…"
 * placeholders are replaced, sb is appended to hml and then cleared. For each topic, the shared
 * row lists are cleared, filled from the query and turned into row-span runs, then emitted as a
 * header, one row per period and a total row.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{

public partial class Form1 : Form
{
    /// <summary>
    /// daejujae_ano and hakgi are read by the same index, so hakgi needs at least as many entries.
    /// bigoj picks the header label and content of the last column. danwon chooses units or w_ssub
    /// for the unit column and turns on unit row spans. w_chasii only takes effect when danwon is
    /// true.
    /// </summary>
    public   void save_jujae_tonghap_jindo5(List<string> daejujae_ano
                        , List<string> hakgi, bigo_joung bigoj
                        , bool danwon, bool w_chasii)
    {

        // There is only one entry, and its first character is used as the table name queried for
        // every topic.
        List<string> chasets = new List<string>(1);
        chasets.Add("주");

        string[] w_chasics   = null;
        bool w_chasi = w_chasii;

        // Units get the w_chasi suffix only when danwon is set, so the flag is cleared otherwise.
        if (danwon == false)
        {
            w_chasi = false;
        }

        // This helper supplies the template reads, the get_text conversion, line measurement and
        // subject-name fixing used below.
        g_siilsu_get.Form1 f_gsilsu = new g_siilsu_get.Form1(1);

        bool bangno = false;
        // When sett.ini holds "1" under set/bangno, conv_bangsisu is called on the helper before
        // any template is read.
        if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
        {
            bangno = true; f_gsilsu.conv_bangsisu();
        }

        // Each list gets one entry per query row, and all lists stay index-aligned. They are
        // reused for every topic and cleared at the top of each pass.
        List<string> weeks = new List<string>(150);
        List<string> dates   = new List<string>(150);
        List<string> days   = new List<string>(150);
        List<string> units = new List<string>(150);
        List<string> topics   = new List<string>(150);
        List<string> chasis   = new List<string>(150);
        List<string> pages = new List<string>(150);
        List<string> bigos   = new List<string>(150);
        List<string> big_titles    = new List<string>(150);
        List<string> so_titles= new List<string>(150);
        List<string> subj_names = new List<string>(150);
        List<string> sigis = new List<string>(150);
        List<string> mmdds = new List<string>(150);
        List<string> w_ssubs = new List<string>(150);
        List<string> sp_ts = new List<string>(150);
        List<string> so_title_spans      = new List<string>(150);
        List<string> unit_spans           = new List<string>(150);


        string sqm1 = @"'창', '자', '동', '봉', '진', '안'";

        List<string> changche_areas = new List<string>();

        if (w_chasics == null)
        {
            for (int i = 0; i < chasets.Count; i++)
            {
                changche_areas.Add(sqm1);
            }
        }
        else
        {
            foreach (string sh1 in w_chasics)
            {
                changche_areas.Add ("'" + sh1 + "'");
            }
            if (changche_areas.Count != chasets.Count)
            { MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요."); return; }
        }


        string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");

        string dbpath1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
        string dbpath2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";


        using OleDbConnection conn1 = new OleDbConnection(dbpath1);
        conn1.Open();

        using OleDbConnection con_n = new OleDbConnection(dbpath2);
        con_n.Open();

        // 대체로 쓰는 파일 넣기
        string dirpath = ".\\prt_db\\sisucheck\\junae_tonghap5\\sisucheck_pfdb_";
        string tbhead          = f_gsilsu.get_fromfile(dirpath + "2tablehead");
        string row             = f_gsilsu.get_fromfile(dirpath + "3row1");
        string row_nojuae      = f_gsilsu.get_fromfile(dirpath + "3row2");
        string cl_subj         = f_gsilsu.get_fromfile(dirpath + "cellweek2");
        string cl_nonjae       = f_gsilsu.get_fromfile(dirpath + "celldan2");
        string colwez          = f_gsilsu.get_fromfile(dirpath + "3row3");

        // hml accumulates the whole document, while sb holds one fragment at a time and is emptied
        // after each append.
        StringBuilder hml     = new StringBuilder(1000000);
        StringBuilder sb = new StringBuilder(10000);

        // This closes the open table and paragraph, then opens a new paragraph with
        // PageBreak="true", so every table after the first starts on a new page.
        string conv_b            = "</TABLE><CHAR /></TEXT></P>" +
                                    "<P ColumnBreak=\"false\" PageBreak=\"true\" " +
                                    "ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

        // 상단 시작 부분 넣어주기
        string[] ico = IniControl.getIni(".\\usd.ini", "login", "user").Split('_');
        string aname = IniControl.getIni(".\\usd.ini", "login", "aname");
        string o_ayear = IniControl.getIni(".\\inis.ini", "ayear", "ayear");

        int ccnt = 0;//총 시수

        hml.Append(f_gsilsu.get_fromfile(dirpath + "1pre"));

        // 폰트 교체하기
        string[] fonts = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
        // The ini value is split on 'ロ' and must yield at least six parts, indices 0 to 5, or
        // indexing throws.
        hml.Replace("レ폰트1", fonts[4]);
        hml.Replace("レ폰트2", fonts[0]);
        hml.Replace("レ폰트3", fonts[3]);
        hml.Replace("レ폰트4", fonts[2]);
        hml.Replace("レ폰트5", fonts[1]);
        hml.Replace("レ배경색1", fonts[5]);

        bool first = false;

        // This font is used only for get_boxlines measurement and is disposed after the loop.
        Font measfont = new Font(fonts[4], 10);

        string firstdaejujae = "";  // 첫번째 대주제 제목 

        for (int d = 0; d < daejujae_ano.Count; d++)
        {

            string e = daejujae_ano[d];
            string chaset = chasets[0][0].ToString(); // 첫 글자를 테이블명으로 사용
            string hkg      = hakgi[d];   //마지막에 reverse 하지 않고 처리함.

            OleDbConnection con;
            // hakgi "1" reads from sj1.mdb; any other value reads from sj2.mdb.
            if (hkg == "1") {con = conn1;} else {con = con_n;}


            // 시수요, 주제외 구분요, 실제 영역 불러오기
            subj_names.Clear(); chasis.Clear(); dates.Clear(); days.Clear(); pages.Clear();
            bigos.Clear(); unit_spans.Clear(); big_titles.Clear(); so_title_spans.Clear(); so_titles.Clear();
            topics.Clear(); units.Clear(); weeks.Clear(); w_ssubs.Clear();
            sp_ts.Clear();sigis.Clear();mmdds.Clear();

            // The reader is read by position, so the column order is fixed: 0 sdan, 1 ssub, 2 scs,
            // 3 sct, 4 sgs, 5 stjun, 6 subj, 7 so_title, 8 mmdd, 9 yuil, 10 gyosi, 11 big_title,
            // 12 sigi, 13 w_ssub, 14 aweekt, 15 w_chasi, 16 sp_t. Ordering by sgno fixes the row
            // order of the table.
            OleDbCommand cmd1 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs"
                                                                                    + ", stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, aweekt, w_chasi, sp_t"
                                                                                    + " From " + chaset + " where ano = ? order by sgno", con);
            cmd1.Parameters.AddWithValue("?", e);

            OleDbDataReader r1 = cmd1.ExecuteReader();

            while (r1.Read())
            {
                // 비고 샐정

                if (r1[1].ToString() != "") { topics.Add(r1[1].ToString()); } else { topics.Add("-담임 재량-"); }

                // The period is shown as scs/sct; for example, 3 and 10 give "3/10".
                chasis.Add(r1[2].ToString() + "/" + r1[3].ToString());
                bigos.Add(r1[5].ToString());

                if (w_chasi) { units.Add(r1[0].ToString() + r1[15].ToString()); }
                else { units.Add(r1[0].ToString()); }



                // The page cell stays blank for any subject that ischangche accepts.
                if (ischangche(r1[6].ToString())) { pages.Add(""); } else { pages.Add(r1[4].ToString()); }

                subj_names.Add(smhamsu.Class1.convert_tolongname(r1[6].ToString()));

                // 비고에 주제 넣거나, 시기 넣기
                sigis.Add(r1[12].ToString());
                big_titles.Add(r1[11].ToString());
                so_titles.Add(r1[7].ToString());
                w_ssubs.Add(r1[13].ToString());

                // mmdd, yuil and gyosi are joined; for example, "3.2", "Mon" and "1" give
                // "3.2(Mon)-1".
                string bigo_mmdd = r1[8].ToString() + "(" + r1[9].ToString() + ")-" + r1[10].ToString();
                sp_ts.Add(r1[16].ToString());

                mmdds.Add(bigo_mmdd);

                weeks.Add(r1[14].ToString());

                dates.Add(r1[8].ToString());
                days.Add(r1[9].ToString());
            }
            r1.Close();

            // A topic with no rows emits no table and no page break, and it leaves firstdaejujae
            // unchanged.
            if (dates.Count != 0)
            {
                // 대단원
                string big_title = "";
                string text_b = "";


                // 대단원의 주제 가져오기
                OleDbCommand cmd2
                                    = new OleDbCommand("Select bigo, big_title From tong" 
                                                            + " where ano = ?", con);
                cmd2.Parameters.AddWithValue("?", e);
                r1 = cmd2.ExecuteReader();
                // If tong has several rows for the id, the last row's bigo and big_title are kept.
                // firstdaejujae is set from the first row read across all topics.
                while (r1.Read())
                {
                    text_b = r1[0].ToString();
                    big_title = r1[1].ToString();
                    if (firstdaejujae == "")
                    {
                        firstdaejujae = "주제통합프로젝트_" + big_title;
                    }
                  }
                r1.Close();

                // Both lists grow by one per row above, so cndif is zero for queried rows. This
                // step trims units when it is longer, and the branch at 280 pads it when it is
                // shorter.
                int cndif = units.Count - dates.Count;

                if (cndif > 0)
                {
                    units.RemoveRange(dates.Count, cndif);

                }

                // This walks so_titles from the end and records row spans, using "レ" to mean no
                // previous value. For [A, A, B] it adds "1", "0" and then the closing "2", which
                // reverses to ["2", "0", "1"]. The first row of each run gets the run length, and
                // the rows it covers get "0".
                int rcount = 1; string strbase = "レ";

                for (int i = so_titles.Count - 1; i >= 0; i--)
                {

                    if (strbase != "レ")
                    {
                        if (so_titles[i] == strbase)
                        {
                            so_title_spans.Add("0"); rcount = rcount + 1;
                        }
                        else
                        {
                            so_title_spans.Add(rcount.ToString()); rcount = 1;
                            strbase = so_titles[i];
                        }
                    }
                    else { strbase = so_titles[i]; }
                }

                if (strbase != "レ") { so_title_spans.Add(rcount.ToString()); }

                // Spans were collected back to front, so reversing them realigns them with the
                // rows.
                so_title_spans.Reverse();

                // Unit spans are built only here. Without danwon the list stays empty, and the row
                // loop never reads it.
                if (danwon)
                {
                    rcount = 1; strbase = "レ";

                    for (int i = units.Count - 1; i >= 0; i--)
                    {
                        if (strbase != "レ")
                        {
                            if (units[i] == strbase)
                            {
                                unit_spans.Add("0"); rcount = rcount + 1;
                            }
                            else
                            {
                                unit_spans.Add(rcount.ToString()); rcount = 1;
                                strbase = units[i];
                            }
                        }
                        else { strbase = units[i]; }
                    }

                    if (strbase != "レ") { unit_spans.Add(rcount.ToString()); }

                    unit_spans.Reverse();
                }



                

                // Filler rows are appended to units and the other per-row lists, but not to dates,
                // so they are not counted in the row loop or the total.
                if (cndif < 0)
                {
                    cndif = -1 * cndif;
                    for (int i = 0; i < cndif; i++)
                    {
                        unit_spans.Add("1");
                        units.Add("학기말 총정리"); topics.Add("한 학기 동안 배운 내용 총정리하기");
                        chasis.Add("1/1"); pages.Add("");
                        bigos.Add(""); big_titles.Add(""); sp_ts.Add("");
                        subj_names.Add(""); sigis.Add(""); so_titles.Add("");
                        mmdds.Add(""); w_ssubs.Add("");
                    }

                }


                // 표 줄 맞추기

                int WIDTHS =  68142;  // 표 전체 크기 정하기, 적정값

                int weekl   = 1700;           // 고정된 주제외 컬럼의 크기 정하기

                int h_nojse = 1566;           // 주제외 셀에 대한 높이
                
                // get_boxlines measures text_b at width 622 with measfont. Each line it returns
                // adds 1200 to the header cell height, h_bigo.
                int h_big1 =  f_gsilsu.get_boxlines(text_b, 622, measfont);

                int wzubun = weekl * (dates.Count + 1 + 1);

                int h_bigo = h_nojse + h_big1 * 1200;
                int wzubun2 = wzubun + h_bigo;

                // Width left over after the fixed columns is shared among 3 + dates.Count parts.
                // For example, with 10 rows and 2 lines: wzubun = 1700*12 = 20400 and h_bigo =
                // 1566+2400 = 3966, so tnuiW = 68142-24366 = 43776 and wextra = 43776/13 = 3367.
                int tnuiW = WIDTHS - wzubun2;
                int wextra = 0;

                if (tnuiW > 100)
                {
                    int hd = 3 + dates.Count;
                    wextra = tnuiW / hd;
                }

                int weekWe = weekl + wextra;

                // Continuing the example, 1700+3367 = 5067 is capped to 4000.
                if (weekWe > 4000)  { weekWe = 4000; }
                string weekWr = weekWe.ToString();
                
                // 표를 다시 채워넣기
                if (wextra > 1000){ wextra = 1000; }
                int h_bij = h_bigo + wextra;

                // The table that is emitted first gets no break, even when earlier topics had no
                // rows.
                if (d != 0)
                {
                    if (first == true) { hml.Append(conv_b); }
                }
                first = true;

                sb.Append(tbhead);
                // Every literal "1566" in the header template becomes the computed height.
                sb.Replace("1566", h_bij.ToString());
                sb.Replace("レ높", weekWr);
                sb.Replace("レ교과지도계획", f_gsilsu.get_text(big_title));
                // The label combines the first '_' part of the login user with the semester, for
                // example "◆" + ico[0] + " 1학기".
                string temphakgi = "◆" + ico[0] + " " + hkg + "학기";
                
                sb.Replace("レ학년", temphakgi);
                // sigis[0] exists because this block runs only when dates.Count is not zero.
                sb.Replace("レ학교", f_gsilsu.get_text("<학습시기: " + sigis[0] + ">"));

                // With no matching bigoj, the header keeps "비 고" and the rows show bigos, which
                // holds the stjun values.
                if (bigoj == bigo_joung.b_chasi) { sb.Replace("비 고", "차시"); }
                else if (bigoj == bigo_joung.b_mmdd) { sb.Replace("비 고", "날짜"); }
                else if (bigoj == bigo_joung.b_sigi) { sb.Replace("비 고", "시기"); }
                else if (bigoj == bigo_joung.b_page) { sb.Replace("비 고", "쪽수"); }
                else if (bigoj == bigo_joung.b_jujaea) { sb.Replace("비 고", "주제어"); }

                if (danwon == false) { sb.Replace("단 원 ( 차시 )", "재구성 전"); }

                // Without w_chasi the unit cells carry no period suffix, so the header drops "( 차시
                // )".
                if (w_chasi == false & danwon == true) 
                { sb.Replace("단 원 ( 차시 )", "단 원"); }

                sb.Replace("レ설", f_gsilsu.get_tag2("6", "7", text_b));

                hml.Append(sb);

                sb.Remove(0, sb.Length);


                // Row addresses start after the header rows, so the first data row is 5.
                int line = 4;
                for (int c = 0; c < dates.Count; c++)
                {
                    line = line + 1;

                    // The first row uses template 3row1 and later rows use 3row2.
                    if (c != 0) { sb.Append(row_nojuae); } else { sb.Append(row); }


                    // A "0" span removes the whole cell text so the merged cell above covers it.
                    // This runs before the generic span fill-ins, while the row still holds the
                    // template text exactly as it was loaded.
                    if (so_title_spans[c] == "0") { sb.Replace(cl_subj, ""); }
                    else { sb.Replace("レ로스팬주", so_title_spans[c]); }

                    if (danwon)
                    {
                        if (unit_spans[c] == "0")
                        { sb.Replace(cl_nonjae, ""); }
                        else { sb.Replace("レ로스팬단", unit_spans[c]); }
                    }

                    // Placeholders still left, such as the unit span when danwon is false, default
                    // to a span of 1.
                    sb.Replace("レ로스팬단", "1");
                    sb.Replace("レ로스팬주", "1");

                    sb.Replace("レ주1", f_gsilsu.get_text(big_titles[c]));
                    sb.Replace("レ날", f_gsilsu.get_text(so_titles[c]));
                    sb.Replace("レ요", subj_names[c]);
                    sb.Replace("レ학", f_gsilsu.get_text(topics[c]));
                    // danwon shows the unit text; otherwise the w_ssub value fills the same
                    // column.
                    if (danwon) { sb.Replace("レ전", f_gsilsu.get_text(units[c])); }
                    else { sb.Replace("レ전", f_gsilsu.get_text(w_ssubs[c])); }

                    // The last column follows the same bigoj choice as the header label, with
                    // bigos as the default.
                    if (bigoj == bigo_joung.b_sigi) { sb.Replace("レ템", f_gsilsu.get_text(sigis[c])); }
                    else if (bigoj == bigo_joung.b_chasi) { sb.Replace("レ템", f_gsilsu. get_text(chasis[c])); }
                    else if (bigoj == bigo_joung.b_mmdd) { sb.Replace("レ템", f_gsilsu.get_text(mmdds[c])); }
                    else if (bigoj == bigo_joung.b_page) { sb.Replace("レ템", f_gsilsu.get_text(pages[c])); }
                    else if (bigoj == bigo_joung.b_jujaea) { sb.Replace("レ템", f_gsilsu.get_text(sp_ts[c])); }
                    else  { sb.Replace("レ템", f_gsilsu.get_text(bigos[c])); }

                    sb.Replace("レ높", weekWr);
                    sb.Replace("レ로에", line.ToString());

                    hml.Append(sb);
                    sb.Remove(0, sb.Length);
                }


                // Subjects are tallied in first-seen order after fix_subjsave normalizes them. Two
                // parallel lists hold each name and its count.
                List<string> hanj = new List<string>(12);
                List<int> hanz = new List<int>(12);

                string hanj_hap = "▶";

                foreach (string tson in subj_names)
                {
                    string tson2 = f_gsilsu.fix_subjsave(tson);

                    if (hanj.Contains(tson2))
                    {
                        int kla = hanj.IndexOf(tson2);
                        hanz[kla] = hanz[kla] + 1;
                    }
                    else
                    {
                        hanj.Add(tson2);
                        hanz.Add(1);
                    }
                }


                for (int i = 0; i < hanj.Count; i++)
                {
                    hanj_hap = hanj_hap + hanj[i] + "(" + hanz[i] + "), ";
                }

                // For example, "▶A(2), B(1), " trims to "▶A(2), B(1)," and then to "▶A(2), B(1)".
                hanj_hap = hanj_hap.Trim().TrimEnd(',');

                line = line + 1;
                sb.Append(colwez);

                // The total row counts only the queried rows, so a topic with 10 rows shows 10
                // hours.
                ccnt = dates.Count;
                sb.Replace("レ템", "▶총 시수: " + ccnt + "시간   " + hanj_hap);
                sb.Replace("レ높", weekWr);
                sb.Replace("レ로에", line.ToString());

                hml.Append(sb);
                sb.Remove(0, sb.Length);

                int rowcount = line + 1;

                // These replacements run over the whole document. Earlier tables' placeholders are
                // already used up, so only the current table's placeholders take these counts;
                // with 10 rows, line ends at 15 and rowcount at 16.
                hml.Replace("レ로카운트", rowcount.ToString());
                hml.Replace("レ엔드로", line.ToString());

            }
        }

        measfont.Dispose();
        // The connections are closed here; the using declarations dispose them again when the
        // method exits.
        conn1.Close(); con_n.Close();

        // The tail fragment is appended once, after the last table.
        hml.Append(f_gsilsu.get_fromfile(dirpath + "5tail"));

        string filename;

        if (firstdaejujae == "") { firstdaejujae = "주제통합프로젝트"; }
        filename = firstdaejujae;
        // Characters that Windows does not allow in file names are replaced with "-" so the topic
        // title can serve as the file name.
        foreach (string no_fil in new string[] { @"\", "/", "*", "?", "<", ">", "|", ":", "\"" }) { filename = filename.Replace(no_fil, "-"); }

        // Any existing file with the same name is overwritten, and the HML text is written with
        // StreamWriter's default UTF-8 encoding.
        StreamWriter sw1 = new StreamWriter(".\\hwp\\" + filename + ".hwp");
        sw1.Write(hml);
        sw1.Close();

        // The saved file is opened through the program associated with the .hwp extension.
        Process.Start(".\\hwp\\" + filename + ".hwp");
    }

}

}
