/*
 * Builds an annual plan document for the activity subject, writes it as markup to a .hwp file
 * under .\hwp and hands the path to Process.Start. For each semester it reads plan rows from table
 * 창 (connsj1 for semester 1, connsj2 for semester 2) and pairs them with matching periods from
 * year_table on conn. Row spans merge consecutive rows that share a week or a topic. Template
 * fragments from gsg are filled by string replacement in sb2 one row at a time and appended to
 * sb1, which holds the whole document. hakgi 1 renders semester 1 only, 2 renders semester 2 only,
 * and other values render both.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
        //어떤 교과의 연간 지도계획을 만들어준다.
        public void save_changeche_jujae_f(int hakgi, bool isbigo, string sortmall, bool likesort)
        {
            //_재ㆍ창체는 주제를 입력한다.
            String[] 활동_교육과정_교애도야_input = null;

            // Only one subject is listed, so the outer loop below runs once; its first character 창
            // selects the activity branches and the area list query.
            List<String> subject = new List<String>(1);
            subject.Add("창체");

            // Column that the filter below compares with sortmall: sdan normally, stjun when
            // isbigo is true. The column name is built into the SQL text, while the compared value
            // goes in as a parameter.
            String subject1 = "sdan";
            if (isbigo == true)
            {
                subject1 = "stjun";
            }

            String subject2 = "";
            subject2 = sortmall;

            // With likesort the value is wrapped in % wildcards for the LIKE query, e.g. sortmall
            // 3 becomes %3%; otherwise it is matched exactly.
            String sortparam = sortmall;
            if (likesort == true)
            {
                sortparam = "%" + sortmall + "%";
            }

            // gsg supplies the template text, the conversion applied to text cells and, when
            // enabled, the week label table.
            g_siilsu_get.Form1 gsg = new g_siilsu_get.Form1(1);
            List<string>[] bangsisu = null;
            bool bangnobool = false;

            // When the bangno setting is 1, week labels come from bangsisu instead of the raw week
            // numbers: row 0 for semester 1, row 1 for semester 2.
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                bangnobool = true;
                bangsisu = gsg.conv_bangsisu();
            }

            // Per-semester working lists, cleared before each semester is filled. Entries with the
            // same index in onidan, onipg, onigak, onipyoji and onibigo describe one plan row;
            // weekday, weekday2 and weekday3 describe one period (week, date, weekday).
            List<string> auchesiwon = new List<String>(150);
            List<string> weekday = new List<String>(150);
            List<string> weekday2 = new List<String>(150);
            List<string> wonil = new List<String>(150);
            List<string> onidan = new List<String>(150);
            List<string> onigak = new List<String>(150);
            List<string> onipg = new List<String>(150);
            List<string> onibigo = new List<String>(150);
            List<int> auchesiwon_size = new List<int>(150);
            List<string> onipyoji = new List<String>(150);
            List<string> weekday3 = new List<String>(150);
            List<int> auchesiwon_size2 = new List<int>(20);
            List<string> onipyoji2 = new List<String>(150);
            List<string> weekday4 = new List<String>(150);
            List<string> event_subj = new List<string>(40);
            // Quoted area codes inserted into the SQL IN clause that selects activity periods from
            // year_table.
            string changche_engsubj = "'창', '자', '동', '봉', '진', '안'";

            // One area list per entry of subject, indexed by subj_locate in the queries below.
            List<string> changche_areas = new List<string>();
            for (int i = 0; i < subject.Count; i++)
            {
                changche_areas.Add(changche_engsubj);
            }
            
            string 년도정보 = IniControl.getIni(".\\usd.ini", "login", "ayear");

            using OleDbConnection conn = new OleDbConnection(this.ConStr);
            conn.Open();
            using OleDbConnection connsj1 = new OleDbConnection(this.ConStrsj1);
            connsj1.Open();

            using OleDbConnection connsj2 = new OleDbConnection(this.ConStrsj2);
            connsj2.Open();

            String sql;

            //2학기에 속해 있는 주
            sql = "Select st2, stw From time_table where u1 = '2'";
            // Expects at least one row with u1 = '2', and only the first row is read. st2 is the
            // ano where semester 2 begins and splits the year_table queries (lower ano is semester
            // 1); stw is the week value used to renumber semester 2 weeks.
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            OleDbDataReader myReader13;
            
            myReader13 = cmd.ExecuteReader();
            myReader13.Read();
            int stwchesi = Int32.Parse(myReader13[0].ToString()); //2학기 1주차
            int stwweek = Int32.Parse(myReader13[1].ToString());

            myReader13.Close();

            // isbangbool turns on semester 2 week renumbering. stwweek is lowered by one so that
            // week stw displays as 1: with stw 20, stwweek becomes 19 and week 20 shows as 20 - 19
            // = 1.
            bool isbangbool = true;
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
            {
                isbangbool = false;
            }
            else
            {
                stwweek = stwweek - 1;
            }

            // Common path prefix; the suffixes below pick the table header, first row, later rows,
            // footer, and the week and unit cell fragments that are cut out of merged rows.
            String pfdbadr = ".\\prt_db\\sisucheck\\jindo_nal\\sisucheck_pfdb_";

            String pf1pre = gsg.get_fromfile(pfdbadr + "2tablehead");
            String pf1row1 = gsg.get_fromfile(pfdbadr + "3row1");
            String pf1row2 = gsg.get_fromfile(pfdbadr + "3row2");
            String pf1cellweek = gsg.get_fromfile(pfdbadr + "cellweek2");
            String pf1celldan = gsg.get_fromfile(pfdbadr + "celldan2");
            String pf1row3 = gsg.get_fromfile(pfdbadr + "3row3");

            // sb1 accumulates the whole document; sb2 holds one fragment at a time and is emptied
            // after each append, so replacements in sb2 touch only the current header or row.
            StringBuilder sb1 = new StringBuilder(1000000);
            StringBuilder sb2 = new StringBuilder(10000);
            // Closes the current table and opens a paragraph with PageBreak true, so each later
            // table starts on a new page.
            String pf1pre1 = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";
            
            // The login user value must split on '_' into at least two parts; the first two are
            // joined with a space as the school label.
            string[] aschool = IniControl.getIni(".\\usd.ini", "login", "user").Split('_');
            string aname = IniControl.getIni(".\\usd.ini", "login", "aname");
            String nyunomal = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            
            // Semester 1 period count, kept for the annual total in the semester 2 footer; it
            // stays 0 if semester 1 is rendered with no periods.
            int hapg_siljeweek = 0;

            sb1.Append(gsg.get_fromfile(pfdbadr + "1pre"));

            // The font setting must split on 'ロ' into at least six parts; indexes 0 to 5 fill the
            // font and background markers in the document head.
            string[] gfont = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            sb1.Replace("レ폰트1", gfont[4]);
            sb1.Replace("レ폰트2", gfont[0]);
            sb1.Replace("レ폰트3", gfont[3]);
            sb1.Replace("レ폰트4", gfont[2]);
            sb1.Replace("レ폰트5", gfont[1]);
            sb1.Replace("レ배경색1", gfont[5]);

            // Becomes true once a table header has been written, so the page break fragment goes
            // only between tables, never before the first.
            bool takt = false;
            for (int subj_locate = 0; subj_locate < subject.Count; subj_locate++)
            {
                String subjectfirst = subject[subj_locate][0].ToString();

                // Every working list is cleared per subject so entries from a previous pass cannot
                // mix into this one.
                auchesiwon.Clear();
                weekday.Clear();
                weekday2.Clear();
                wonil.Clear();
                onidan.Clear();
                onigak.Clear();
                onipg.Clear();
                onibigo.Clear();
                auchesiwon_size.Clear();
                onipyoji.Clear();
                weekday3.Clear();
                auchesiwon_size2.Clear();
                onipyoji2.Clear();
                weekday4.Clear();
                event_subj.Clear();

                // Both queries read the same columns ordered by sno; only the comparison differs.
                // Column indexes used below: 0 sdan, 1 ssub, 2 scs, 3 sct, 4 sgs, 5 sno, 6 stjun.
                if (likesort == true)
                {
                    sql = "Select sdan, ssub, scs, sct, sgs, sno, stjun From 창  where " + subject1 + " like ? order by sno";
                }
                else
                {
                    sql = "Select sdan, ssub, scs, sct, sgs, sno, stjun From 창  where " + subject1 + " = ? order by sno";
                }

                OleDbCommand comm = new OleDbCommand(sql, connsj1);
                // OleDb binds parameters by position to the ? placeholder, so the parameter name
                // plays no part in matching.
                comm.Parameters.AddWithValue("@sortmall", sortparam);
                OleDbDataReader myReader;

                myReader = comm.ExecuteReader();
                while (myReader.Read())
                {
                    // An empty ssub is shown as the placeholder text rather than a blank cell.
                    if (myReader[1].ToString() != "")
                    {
                        onipg.Add(myReader[1].ToString());
                    }
                    else
                    {
                        onipg.Add("-담임 재량-");
                    }
                    // Shown as scs/sct, e.g. 2 and 3 give 2/3.
                    onigak.Add(myReader[2].ToString() + "/" + myReader[3].ToString());
                    // sno is read with GetInt32, so the column must hold integers; these numbers
                    // decide which periods are kept below.
                    auchesiwon_size.Add(myReader.GetInt32(5));
                    
                    // With isbigo the last column stays empty, since stjun is then the filter
                    // column.
                    if (isbigo == true)
                    {
                        onibigo.Add("");
                    }
                    else
                    {
                        onibigo.Add(myReader[6].ToString());
                    }

                    if (subjectfirst == "국@")
                    {
                        onidan.Add(myReader[0].ToString() + "【" + myReader[6].ToString() + "】");
                        String aa = myReader[4].ToString();
                        aa = aa.Replace("(", "");
                        aa = aa.Replace(")", "");
                        aa = aa.Replace("듣말쓰", "");
                        aa = aa.Replace("읽기", "");
                        aa = aa.Replace("듣말", "");
                        aa = aa.Replace("쓰기", "");

                        onipyoji.Add(aa);
                    }
                    else if (subjectfirst == "창" && 활동_교육과정_교애도야_input == null)
                    {
                        // For activity rows with a null 활동_교육과정_교애도야_input, sgs goes into the
                        // fourth column with the word 활동 removed, e.g. X활동 becomes X.
                        onidan.Add(myReader[0].ToString());
                        String aa = myReader[4].ToString();
                        aa = aa.Replace("활동", "");
                        onipyoji.Add(aa);
                    }
                    else if (subjectfirst == "창" && 활동_교육과정_교애도야_input != null)
                    {
                        onidan.Add(myReader[0].ToString());
                        String aa = "";
                        onipyoji.Add(aa);
                    }
                    else
                    {
                        onidan.Add(myReader[0].ToString());
                        onipyoji.Add(myReader[4].ToString());
                    }
                }
                myReader.Close();

                String weekday_t = "";
                int j_count = 0;

                if (subjectfirst == "창")
                {
                    // Semester 1 periods: ano below the semester 2 start, subject in the area
                    // list, ailsu 1 or 5, in ano order. Columns read: 0 week, 1 date, 2 weekday.
                    sql = "Select aweekt, adate, aday, ailsu From year_table where ano < " + stwchesi + " and asubj in (" + changche_areas[subj_locate] + ") and ailsu in ( '1', '5') order by ano";
                }
                else if (subjectfirst == "국")
                {
                    sql = "Select aweekt, adate, aday, ailsu From year_table where ano < " + stwchesi + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '5') order by ano";
                }
                else
                {
                    sql = "Select aweekt, adate, aday, ailsu From year_table where ano < " + stwchesi + " and asubj = '" + subjectfirst + "' and ailsu in ( '1', '5') order by ano";
                }

                OleDbCommand comm2 = new OleDbCommand(sql, conn);
                OleDbDataReader myReader2;

                myReader2 = comm2.ExecuteReader();

                // i is the 1-based position of each period. A period is kept only when some plan
                // row has sno equal to its position, e.g. sno values 1, 2, 4 keep the first,
                // second and fourth periods and skip the third.
                int i = 1;
                while (myReader2.Read())
                {
                    if (auchesiwon_size.Contains(i))
                    {
                        weekday.Add(myReader2[0].ToString());
                        weekday2.Add(myReader2[1].ToString());
                        weekday3.Add(myReader2[2].ToString());
                    }
                    j_count = j_count + 1;
                    i++;
                }
                myReader2.Close();

                // With no matching periods, nothing is rendered for semester 1.
                if (weekday2.Count != 0)
                {
                    // dkcount compares plan rows with kept periods. Extra topics are cut from
                    // onidan so it lines up with the periods; the other lists keep their extras,
                    // but rows are rendered only up to weekday2.Count. A shortfall is padded after
                    // the spans are computed.
                    int dkcount = onidan.Count - weekday2.Count;
                    if (dkcount > 0)
                    {
                        onidan.RemoveRange(weekday2.Count, dkcount);
                    }

                    // Run-length spans of equal week values, built from the end and then reversed:
                    // the first row of each run gets the run length and the rest get 0. Example:
                    // weeks 1, 1, 2 give 2, 0, 1.
                    j_count = 1;
                    weekday_t = "レ";
                    for (int i2 = weekday.Count - 1; i2 >= 0; i2--)
                    {
                        if (weekday_t == "レ")
                        {
                            weekday_t = weekday[i2];
                        }
                        else
                        {
                            if (weekday[i2] == weekday_t)
                            {
                                weekday4.Add("0");
                                j_count++;
                            }
                            else
                            {
                                weekday4.Add(j_count.ToString());
                                j_count = 1;
                                weekday_t = weekday[i2];
                            }
                        }
                    }
                    if (weekday_t != "レ")
                    {
                        weekday4.Add(j_count.ToString());
                    }
                    weekday4.Reverse();

                    // Same span rule on topic names, giving the unit cell span of each row; an
                    // entry of 0 marks a row merged into the one above.
                    j_count = 1;
                    weekday_t = "レ";
                    for (int i2 = onidan.Count - 1; i2 >= 0; i2--)
                    {
                        if (weekday_t == "レ")
                        {
                            weekday_t = onidan[i2];
                        }
                        else
                        {
                            if (onidan[i2] == weekday_t)
                            {
                                auchesiwon_size2.Add(0);
                                j_count++;
                            }
                            else
                            {
                                auchesiwon_size2.Add(j_count);
                                j_count = 1;
                                weekday_t = onidan[i2];
                            }
                        }
                    }
                    if (weekday_t != "レ")
                    {
                        auchesiwon_size2.Add(j_count);
                    }
                    auchesiwon_size2.Reverse();

                    // When there are fewer plan rows than periods, each missing row becomes an
                    // end-of-semester review row with span 1, so every list used for rendering
                    // reaches weekday2.Count.
                    if (dkcount < 0)
                    {
                        dkcount = -1 * dkcount;
                        for (int i2 = 0; i2 < dkcount; i2++)
                        {
                            auchesiwon_size2.Add(1);
                            onidan.Add("학기말 총정리");
                            onipg.Add("한 학기 동안 배운 내용 총정리하기");
                            onigak.Add("1/1");
                            onipyoji.Add("");
                            onibigo.Add("");
                        }
                    }

                    // row_count is the smallest value from 1 to 49 whose multiple of 38 exceeds
                    // the period count: 10 periods give 1, 40 give 2 (38 is not above 40, 76 is).
                    int row_count = 1;
                    for (int i2 = 1; i2 < 50; i2++)
                    {
                        if (i2*38 > weekday2.Count)
                        {
                            row_count = i2;
                            break;
                        }
                    }
                       
                    int heightx = 68742;

                    // Row height divides the constant by lines per block plus one, plus one more
                    // when the rows do not split evenly, capped at 4000. For 40 periods: 41 / 2 =
                    // 20 with remainder 1, so 68742 / 22 = 3124. For 10 periods: 68742 / 12 =
                    // 5728, capped to 4000.
                    int hapg_week = (weekday2.Count + 1) / row_count;
                    int siljeweek_yongyu = 0;
                    if (row_count > 1 && (weekday2.Count + 1) % row_count > 0)
                    {
                        siljeweek_yongyu = 1;
                    }

                    int height = heightx / (hapg_week + 1 + siljeweek_yongyu);
                    if (height > 4000)
                    {
                        height = 4000;
                    }
                    string heightstring = height.ToString();

                    // Semester 1 is rendered unless only semester 2 was requested.
                    if (hakgi != 2)
                    {
                        // A page break goes before this table only for a later subject after a
                        // table was already written.
                        if (subj_locate != 0)
                        {
                            if (takt == true)
                            {
                                sb1.Append(pf1pre1);
                            }
                        }
                        takt = true;

                        sb2.Append(pf1pre);
                        sb2.Replace("レ교과지도계획", gsg.get_text(subject2) + " 연간지도계획");
                    
                        sb2.Replace("レ학년", nyunomal + "학년도 1학기");
                        sb2.Replace("レ학교", aschool[0] + " " + aschool[1]);

                        // For the activity subject the header column titles are renamed to fit
                        // topics and activity contents.
                        if (subject[subj_locate] == "창체")
                        {
                            sb2.Replace("단 원 명", "학습 주제");
                            sb2.Replace("학 습 주 제", "활동 내용");
                        }

                        // When 활동_교육과정_교애도야_input is null the fourth column holds the trimmed sgs
                        // text, so it is titled 영역.
                        if (활동_교육과정_교애도야_input == null && subject[subj_locate] == "창체")
                        {
                            sb2.Replace("쪽수", "영역");
                        }

                        sb2.Replace("レ높", heightstring);

                        sb1.Append(sb2);
                        sb2.Remove(0, sb2.Length);

                        // rowsiu numbers the table rows written into the markup; it starts at 2,
                        // so the first data row gets 3.
                        int rowsiu = 2;
                        for (int i2 = 0; i2 < weekday2.Count; i2++)
                        {
                            rowsiu = rowsiu + 1;

                            if (i2 == 0)
                            {
                                sb2.Append(pf1row1);
                            }
                            else
                            {
                                sb2.Append(pf1row2);
                            }

                            // A row merged into the one above loses its week cell by cutting out
                            // the pf1cellweek fragment; otherwise the cell gets its span from
                            // weekday4.
                            if (weekday4[i2] == "0")
                            {
                                sb2.Replace(pf1cellweek, "");
                            }
                            else
                            {
                                sb2.Replace("レ로스팬주", weekday4[i2]);
                            }

                            // The unit cell follows the same rule using auchesiwon_size2.
                            if (auchesiwon_size2[i2] == 0)
                            {
                                sb2.Replace(pf1celldan, "");
                            }
                            else
                            {
                                sb2.Replace("レ로스팬단", auchesiwon_size2[i2].ToString());
                            }

                            // Any span marker still left in the row falls back to 1.
                            sb2.Replace("レ로스팬단", "1");
                            sb2.Replace("レ로스팬주", "1");
                            // The markers 주1, 날 and 요 carry no レ prefix and StringBuilder.Replace
                            // changes every occurrence, so the row templates must not contain
                            // those texts anywhere else.
                            if (bangnobool == false)
                            {
                                sb2.Replace("주1", weekday[i2]);
                            }
                            else
                            {
                                // With bangno set, week n shows bangsisu[0][n - 1], e.g. week 3
                                // shows bangsisu[0][2].
                                sb2.Replace("주1", bangsisu[0][Int32.Parse(weekday[i2]) - 1]);
                            }
                            sb2.Replace("날", weekday2[i2]);
                            sb2.Replace("요", weekday3[i2]);

                            // Text cells pass through gsg.get_text; the scs/sct cell is inserted
                            // as it is.
                            sb2.Replace("レ단", gsg.get_text(onidan[i2]));
                            sb2.Replace("レ학", gsg.get_text(onipg[i2]));
                            sb2.Replace("レ과", onigak[i2]);
                            sb2.Replace("レ쪽", gsg.get_text(onipyoji[i2]));
                            sb2.Replace("レ템", gsg.get_text(onibigo[i2]));

                            sb2.Replace("レ높", heightstring);
                            sb2.Replace("レ로에", rowsiu.ToString());

                            sb1.Append(sb2);
                            sb2.Remove(0, sb2.Length);
                        }

                        // The footer row takes the next row number and reports the semester 1
                        // period count.
                        rowsiu = rowsiu + 1;
                        sb2.Append(pf1row3);

                        hapg_siljeweek = weekday2.Count;

                        sb2.Replace("レ템", "▶ 1학기 총 시수: " + hapg_siljeweek.ToString() + "시간");
                        sb2.Replace("レ높", heightstring);
                        sb2.Replace("レ로에", rowsiu.ToString());

                        sb1.Append(sb2);
                        sb2.Remove(0, sb2.Length);

                        // These markers are replaced across all of sb1 right after each table, so
                        // they must be filled before the next table is appended, or both tables
                        // would receive the same values. The row count is the footer row number
                        // plus one.
                        int rowcount = rowsiu + 1;
                        sb1.Replace("レ로카운트", rowcount.ToString());
                        sb1.Replace("レ엔드로", rowsiu.ToString());
                    }
                }

                // When only semester 2 is rendered, the semester 1 count is still needed for the
                // annual total in its footer.
                if (hakgi == 2)
                {
                    hapg_siljeweek = weekday2.Count;
                }

                // Semester 2 repeats the semester 1 steps, with connsj2 for the plan rows and ano
                // at or above the semester 2 start for the periods.
                if (hakgi != 1)
                {
                    auchesiwon.Clear();
                    weekday.Clear();
                    weekday2.Clear();
                    wonil.Clear();
                    onidan.Clear();
                    onigak.Clear();
                    onipg.Clear();
                    onibigo.Clear();
                    auchesiwon_size.Clear();
                    onipyoji.Clear();
                    weekday3.Clear();
                    auchesiwon_size2.Clear();
                    onipyoji2.Clear();
                    weekday4.Clear();
                    event_subj.Clear();

                    if (likesort == true)
                    {
                        sql = "Select sdan, ssub, scs, sct, sgs, sno, stjun From 창  where " + subject1 + " like ? order by sno";
                    }
                    else
                    {
                        sql = "Select sdan, ssub, scs, sct, sgs, sno, stjun From 창  where " + subject1 + " = ? order by sno";
                    }

                    OleDbCommand comm4 = new OleDbCommand(sql, connsj2);
                    comm4.Parameters.AddWithValue("@sortmall", sortparam);
                    OleDbDataReader myReader4;

                    myReader4 = comm4.ExecuteReader();
                    while (myReader4.Read())
                    {
                        if (myReader4[1].ToString() != "")
                        {
                            onipg.Add(myReader4[1].ToString());
                        }
                        else
                        {
                            onipg.Add("-담임 재량-");
                        }
                        onigak.Add(myReader4[2].ToString() + "/" + myReader4[3].ToString());
                        auchesiwon_size.Add(myReader4.GetInt32(5));
                        if (isbigo == true)
                        {
                            onibigo.Add("");
                        }
                        else
                        {
                            onibigo.Add(myReader4[6].ToString());
                        }

                        if (subjectfirst == "국@")
                        {
                            onidan.Add(myReader4[0].ToString() + "【" + myReader4[6].ToString() + "】");

                            String aa = myReader4[4].ToString();
                            aa = aa.Replace("(", "");
                            aa = aa.Replace(")", "");
                            aa = aa.Replace("듣말쓰", "");
                            aa = aa.Replace("읽기", "");
                            aa = aa.Replace("듣말", "");
                            aa = aa.Replace("쓰기", "");

                            onipyoji.Add(aa);
                        }
                        else if (subjectfirst == "창" && 활동_교육과정_교애도야_input == null)
                        {
                            onidan.Add(myReader4[0].ToString());
                            String aa = myReader4[4].ToString();
                            aa = aa.Replace("활동", "");
                            onipyoji.Add(aa);
                        }
                        else if (subjectfirst == "창" && 활동_교육과정_교애도야_input != null)
                        {
                            onidan.Add(myReader4[0].ToString());
                            String aa = "";
                            onipyoji.Add(aa);
                        }
                        else
                        {
                            onidan.Add(myReader4[0].ToString());
                            onipyoji.Add(myReader4[4].ToString());
                        }
                    }
                    myReader4.Close();

                    weekday_t = "";
                    j_count = 0;                  

                    if (subjectfirst == "창")
                    {
                        sql = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + stwchesi + " and asubj in (" + changche_areas[subj_locate] + ") and ailsu in ( '1', '5') order by ano";
                    }
                    else if (subjectfirst == "국")
                    {
                        sql = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + stwchesi + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '5') order by ano";
                    }
                    else
                    {
                        sql = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + stwchesi + " and asubj = '" + subjectfirst + "' and ailsu in ( '1', '5') order by ano";
                    }

                    OleDbCommand comm6 = new OleDbCommand(sql, conn);
                    OleDbDataReader myReader6;

                    myReader6 = comm6.ExecuteReader();

                    // Positions restart at 1, so sno values in the semester 2 table count from the
                    // first semester 2 period.
                    i = 1;
                    while (myReader6.Read())
                    {
                        if (auchesiwon_size.Contains(i))
                        {
                            weekday.Add(myReader6[0].ToString());
                            weekday2.Add(myReader6[1].ToString());
                            weekday3.Add(myReader6[2].ToString());
                        }

                        j_count = j_count + 1;
                        i++;
                    }
                    myReader6.Close();

                    // With no semester 2 periods, the loop moves to the next subject and no
                    // semester 2 table is written.
                    if (weekday2.Count == 0)
                    {
                        continue;
                    }

                    int dkcount = onidan.Count - weekday2.Count;
                    if (dkcount > 0)
                    {
                        onidan.RemoveRange(weekday2.Count, dkcount);
                    }

                    j_count = 1;
                    weekday_t = "レ";
                    for (int j = weekday.Count - 1; j >= 0; j--)
                    {
                        if (weekday_t == "レ")
                        {
                            weekday_t = weekday[j];
                        }
                        else
                        {
                            if (weekday[j] == weekday_t)
                            {
                                weekday4.Add("0");
                                j_count++;
                            }
                            else
                            {
                                weekday4.Add(j_count.ToString());
                                j_count = 1;
                                weekday_t = weekday[j];
                            }
                        }
                    }
                    if (weekday_t != "レ")
                    {
                        weekday4.Add(j_count.ToString());
                    }
                    weekday4.Reverse();

                    j_count = 1;
                    weekday_t = "レ";
                    for (int j = onidan.Count - 1; j >= 0; j--)
                    {
                        if (weekday_t == "レ")
                        {
                            weekday_t = onidan[j];
                        }
                        else
                        {
                            if (onidan[j] == weekday_t)
                            {
                                auchesiwon_size2.Add(0);
                                j_count++;
                            }
                            else
                            {
                                auchesiwon_size2.Add(j_count);
                                j_count = 1;
                                weekday_t = onidan[j];
                            }
                        }
                    }
                    if (weekday_t != "レ")
                    {
                        auchesiwon_size2.Add(j_count);
                    }
                    auchesiwon_size2.Reverse();

                    if (dkcount < 0)
                    {
                        dkcount = -1 * dkcount;
                        for (int i2 = 0; i2 < dkcount; i2++)
                        {
                            auchesiwon_size2.Add(1);
                            onidan.Add("학기말 총정리");
                            onipg.Add("한 학기 동안 배운 내용 총정리하기");
                            onigak.Add("1/1");
                            onipyoji.Add("");
                            onibigo.Add("");
                        }
                    }

                    int row_count = 1;
                    for (int i2 = 1; i2 < 50; i2++)
                    {
                        if (i2 * 38 > weekday2.Count)
                        {
                            row_count = i2;
                            break;
                        }
                    }

                    int heightx = 68742;

                    int hapg_week = (weekday2.Count + 1) / row_count;
                    int siljeweek_yongyu = 0;
                    if (row_count > 1 && (weekday2.Count + 1) % row_count > 0)
                    {
                        siljeweek_yongyu = 1;
                    }

                    int height = heightx / (hapg_week + 1 + siljeweek_yongyu);
                    if (height > 4000)
                    {
                        height = 4000;
                    }
                    string heightstring = height.ToString();

                    // hakgi is never 1 here. When both semesters are rendered, the break separates
                    // this table from a semester 1 table already written; with hakgi 2 and the
                    // first subject, takt is still false and no break is added.
                    if (subj_locate != 0 || hakgi == 0 || hakgi == 1)
                    {
                        if (takt == true)
                        {
                            sb1.Append(pf1pre1);
                        }
                    }
                    takt = true;

                    sb2.Append(pf1pre);

                    sb2.Replace("レ교과지도계획", gsg.get_text(subject2) + " 연간지도계획");
                    sb2.Replace("レ학년", nyunomal + "학년도 2학기");
                    sb2.Replace("レ학교", aschool[0] + " " + aschool[1]);

                    sb2.Replace("レ높", heightstring);

                    if (subject[subj_locate] == "창체")
                    {
                        sb2.Replace("단 원 명", "학습 주제");
                        sb2.Replace("학 습 주 제", "활동 내용");
                    }

                    if (활동_교육과정_교애도야_input == null && subject[subj_locate] == "창체")
                    {
                        sb2.Replace("쪽수", "영역");
                    }

                    sb1.Append(sb2);
                    sb2.Remove(0, sb2.Length);

                    int rowsiu = 2;
                    for (int i2 = 0; i2 < weekday2.Count; i2++)
                    {
                        rowsiu = rowsiu + 1;

                        if (i2 == 0)
                        {
                            sb2.Append(pf1row1);
                        }
                        else
                        {
                            sb2.Append(pf1row2);
                        }

                        if (weekday4[i2] == "0")
                        {
                            sb2.Replace(pf1cellweek, "");
                        }
                        else
                        {
                            sb2.Replace("レ로스팬주", weekday4[i2]);
                        }

                        if (auchesiwon_size2[i2] == 0)
                        {
                            sb2.Replace(pf1celldan, "");
                        }
                        else
                        {
                            sb2.Replace("レ로스팬단", auchesiwon_size2[i2].ToString());
                        }

                        sb2.Replace("レ로스팬단", "1");
                        sb2.Replace("レ로스팬주", "1");
                        // With renumbering on, week n shows as n - stwweek; with bangno as well,
                        // the label is bangsisu[1][n - stwweek - 1]. Example: stw 20 gives stwweek
                        // 19, so week 21 shows 2, or bangsisu[1][1].
                        if (isbangbool == true)
                        {
                            if (bangnobool == false)
                            {
                                sb2.Replace("주1", (Int32.Parse(weekday[i2]) - stwweek).ToString());
                            }
                            else
                            {
                                int bangws = Int32.Parse(weekday[i2]) - stwweek - 1;
                                sb2.Replace("주1", bangsisu[1][bangws]);
                            }
                        }
                        else
                        {
                            // Without renumbering the raw week number is shown.
                            sb2.Replace("주1", weekday[i2]);
                        }
                        sb2.Replace("날", weekday2[i2]);
                        sb2.Replace("요", weekday3[i2]);

                        sb2.Replace("レ단", gsg.get_text(onidan[i2]));
                        sb2.Replace("レ학", gsg.get_text(onipg[i2]));
                        sb2.Replace("レ과", onigak[i2]);
                        sb2.Replace("レ쪽", gsg.get_text(onipyoji[i2]));
                        sb2.Replace("レ템", gsg.get_text(onibigo[i2]));

                        sb2.Replace("レ높", heightstring);
                        sb2.Replace("レ로에", rowsiu.ToString());

                        sb1.Append(sb2);
                        sb2.Remove(0, sb2.Length);
                    }

                    rowsiu = rowsiu + 1;

                    sb2.Append(pf1row3);

                    // The annual total adds the semester 1 count to this one, e.g. 34 and 32
                    // periods give 66.
                    int allsiju = hapg_siljeweek + weekday2.Count;

                    sb2.Replace("レ템", "▶ 2학기 총 시수: " + weekday2.Count.ToString() + "시간    ▶ 연간 총 시수: " + allsiju.ToString() + "시간");
                    sb2.Replace("レ높", heightstring);
                    sb2.Replace("レ로에", rowsiu.ToString());

                    sb1.Append(sb2);
                    sb2.Remove(0, sb2.Length);

                    int rowcount = rowsiu + 1;
                    sb1.Replace("レ로카운트", rowcount.ToString());
                    sb1.Replace("レ엔드로", rowsiu.ToString());
                }
            }
            // The using declarations dispose these connections when the method ends; the explicit
            // calls close them before the file is written.
            conn.Close();
            connsj1.Close();

            connsj2.Close();

            // The tail fragment closes the document markup.
            sb1.Append(gsg.get_fromfile(pfdbadr + "5tail"));

            // The file name joins the names with '_' and trims the outer separators, giving 창체 for
            // this subject list; when 활동_교육과정_교애도야_input is set, its entries are joined instead.
            string filename = "";
            if (활동_교육과정_교애도야_input == null)
            {
                foreach (string name in subject)
                {
                    filename = filename + name + "_";
                }
            }
            else
            {
                foreach (string name in 활동_교육과정_교애도야_input)
                {
                    filename = filename + name + "_";
                }
            }


            // StreamWriter with only a path overwrites any existing file of the same name.
            StreamWriter sw = new StreamWriter(@".\hwp\" + filename.Trim('_') + ".hwp");
            sw.Write(sb1);
            sw.Close();

            // The path of the written file is passed to Process.Start.
            Process.Start(@".\hwp\" + filename.Trim('_') + ".hwp");
        }
    }
}
