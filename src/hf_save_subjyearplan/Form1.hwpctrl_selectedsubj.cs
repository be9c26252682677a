/*
 * Builds one schedule document per listed subject by merging three OleDb sources. School-day rows
 * come from year_table through conn1, and lesson rows and event rows come from each subject's
 * table and table 행. Those last two are read through conn2 for the part before the mahakgi
 * boundary and through conn3 for the part from it onward. For each part the method fills parallel
 * lists, splices event rows in at the days flagged with ailsu '4', joins each day into a
 * 'も'-separated row and passes the rows to hm1 with "sj.hwp" and an output name. The hakgi
 * argument picks the parts: 1 runs only the first, 2 only the second, and 0 runs both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Diagnostics;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// subjlist entries are matched by position with changche_youngyuk when that array is
        /// given, and only the first character of each entry is used as the subject code and lesson
        /// table name.
        /// </summary>
        public void
        save_sisucheck_lorraria_nal_hml_selectedsubj_f_hwpctrl(List<string> subjlist, int hakgi,string[] changche_youngyuk)
        {
            progressBar1.Maximum = 10 * subjlist.Count;
            progressBar1.Value = 0;

            g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);
            using hwpctrl_hamsu.Form1 hm1 = new hwpctrl_hamsu.Form1();

            // These parallel lists hold one part of one subject at a time and are cleared at the
            // start of each part. weeks, dates and days get one entry per year_table row, while
            // units, topics, chasis, pages and bigos get one per lesson row plus one per spliced
            // event.
            List<string> weeks = new List<string>(150);//주
            List<string> dates = new List<string>(150);//날짜
            List<string> days = new List<string>(150);//요일
            List<string> topics = new List<string>(150);//학습주제
            List<string> units = new List<string>(150);//단원
            List<string> chasis = new List<string>(150);//차시
            List<string> pages = new List<string>(150);//쪽수
            List<string> bigos = new List<string>(150);//비고
            // Zero-based positions, within the year_table rows of the current part, whose ailsu is
            // '4'; events are inserted at these positions in ascending order.
            List<int> event_stop = new List<int>(20);//행사

            // Filled from table 행 in sno order; the n-th entry supplies the event for the n-th
            // position in event_stop.
            List<string> event_node = new List<string>(150);
            List<string> event_name = new List<string>(150);
            List<string> event_subj = new List<string>(40);

            // Default quoted code list, placed inside SQL IN (...) clauses for the 창 subject when
            // no specific areas are passed.
            string changche_engsubj =
                 "'창', '자', '동', '봉', '진', '안'";
           
            List<string> changche_areas = new List<string>();
            // Without areas every subject index gets the full default list, so changche_areas[i]
            // exists for each i on this branch.
            if (changche_youngyuk == null)
            {
                for (int j = 0; j < subjlist.Count; j++)
                {
                    changche_areas.Add(changche_engsubj);
                }
            }
            else {
               
                // Each area is escaped and wrapped in single quotes so it fits the same IN (...)
                // slot as the default list; for example, area 자 becomes '자'.
                foreach (string youngyuk in changche_youngyuk)
                {
                    changche_areas.Add("'" + EscapeSqlText(youngyuk) + "'");
                }
                // A count mismatch stops the method here, before any connection is opened, because
                // changche_areas[i] and changche_youngyuk[i] are read for each subject index.
                if (changche_areas.Count != subjlist.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }
            
           string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");

            using OleDbConnection conn1 = new OleDbConnection(ConStr);
            using OleDbConnection conn2 = new OleDbConnection(ConStrsj1);
            using OleDbConnection conn3 = new OleDbConnection(ConStrsj2);


            // conn1 serves time_table and year_table, conn2 serves the lesson and event tables for
            // the first part, and conn3 serves the same tables for the second part.
            conn1.Open();
            conn2.Open();
            conn3.Open();

            // Only the first returned row is used, and Read is called without checking its result,
            // so the table needs a row with u1 = '2'.
            string sql1 = "Select st2, stw From time_table where u1 = '2'";
            OleDbCommand cmd1 = new OleDbCommand(sql1, conn1);
            OleDbDataReader rd1 = cmd1.ExecuteReader();
                       
            rd1.Read();

            // mahakgi is the ano value that splits year_table: rows below it form the first part
            // and rows at or above it form the second. int.Parse throws if the column text is not
            // an integer.
            int mahakgi=int.Parse(rd1[0].ToString());
            int stw = int.Parse(rd1[1].ToString());
            
            
            rd1.Close();

            string user_id = IniControl.getIni(".\\usd.ini", "login", "user");
            string[] user_id0 = user_id.Split('_');
            string user_nm = IniControl.getIni(".\\usd.ini", "login", "aname"); 
            string ayearini = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            
            
            for(int i=0;i<subjlist.Count;i++){
                // Takes only the first character, so an entry such as "국어" is handled as 국.
                string subj = subjlist[i][0].ToString();
                // hakgi 0 and 1 run this first part, and the second part below runs for 0 and 2,
                // so 0 produces both parts for each subject.
                if(hakgi==0 || hakgi==1){
                weeks.Clear();
                dates.Clear();
                days.Clear();
                units.Clear();
                topics.Clear();
                chasis.Clear();
                pages.Clear();
                bigos.Clear();
                event_stop.Clear();
                event_node.Clear();
                event_name.Clear();
                event_subj.Clear();

                // cnt counts every returned day row, not only event days, so the stored positions
                // index the full day sequence of this part.
                int cnt = 0;

                // Only days whose ailsu is '1', '4' or '5' are listed, in ano order. 국 also
                // collects days coded 듣, 읽 and 쓰, and 창 uses this subject's entry from
                // changche_areas.
                sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + mahakgi.ToString() + " and asubj = '" + EscapeSqlText(subj) + "' and ailsu in ( '1', '4', '5') order by ano";

                if (subj == "국")
                {
                    sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + mahakgi.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                }
                else if (subj == "창")
                {
                    sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + mahakgi.ToString() + " and asubj in (" + changche_areas[i] + ") and ailsu in ( '1', '4', '5') order by ano";
                }

                    cmd1 = new OleDbCommand(sql1, conn1);
                    rd1 = cmd1.ExecuteReader();
                while(rd1.Read()){ 
                    weeks.Add(rd1[0].ToString());
                    dates.Add(rd1[1].ToString());
                    days.Add(rd1[2].ToString());
                    if (rd1[3].ToString() == "4")
                    {
                        event_stop.Add(cnt);
                    }

                    cnt++;
                }
                rd1.Close();
                // day_count fixes how many data rows the document gets; the units list is later
                // cut back to this length.
                int day_count = dates.Count;
                
                // The subject character itself names the lesson table; 국 additionally selects
                // ayoung.
                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + subj + " order by sno";
                 if (subj == "국")
                {
                    sql1 = "Select sdan, ssub, scs, sct, sgs, stjun, ayoung From " + subj + " order by sno";
                }
                else if (subj == "창" && changche_youngyuk == null)
                {
                    // With no areas given, 창 lessons are limited to the five activity types listed
                    // for sgs.
                    sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + subj + "  where sgs in ('자율활동', '동아리활동', '봉사활동', '진로활동', '안전한생활') order by sno";

                }
                else if (subj == "창" && changche_youngyuk != null)
                {
                    // With areas given, lesson rows are limited to the single sgs value that f1
                    // returns for this subject's area.
                    sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + subj + "  where sgs = '" + EscapeSqlText(f1.conv_changche_yungyuk_fullname(changche_youngyuk[i])) + "' order by sno";

                }
    
                    cmd1 = new OleDbCommand(sql1, conn2);
                    rd1=cmd1.ExecuteReader();
                    // Columns are read by position: sdan goes to units, ssub to topics, scs and
                    // sct to chasis, sgs to pages and stjun to bigos.
                    while(rd1.Read()){
                        // An empty ssub is replaced by the placeholder -담임 재량- so that every
                        // lesson still has a topic cell.
                        if(rd1[1].ToString()!=""){
                            topics.Add(rd1[1].ToString());
                        }else{
                        topics.Add("-담임 재량-");
                        }
                        // For example, scs 3 and sct 12 give "3/12".
                        chasis.Add(rd1[2].ToString()+"/"+rd1[3].ToString());
                        bigos.Add(rd1[5].ToString());
                        // For 창 without areas, pages shows the activity type with 활동 removed, so
                        // 봉사활동 becomes 봉사 and 안전한생활 stays as is. With areas, pages is left blank,
                        // and other subjects show sgs unchanged.
                        if (subj == "창" && changche_youngyuk == null) {
                            units.Add(rd1[0].ToString());
                            pages.Add(rd1[4].ToString().Replace("활동", ""));
                        }
                        else if (subj == "창" && changche_youngyuk != null)
                        {
                            units.Add(rd1[0].ToString());
                            pages.Add("");
                        }
                        else
                        {
                            units.Add(rd1[0].ToString());
                            pages.Add(rd1[4].ToString());
                        }
                    }
                    rd1.Close();

                   // Event rows come from table 행 in sno order, with 국 and 창 widened to the same
                   // codes as the day query.
                   sql1 = "Select sub, nae, subj From 행 where subj = '" + EscapeSqlText(subj) + "' order by sno";
                   if (subj == "국")
                   {
                       sql1 = "Select sub, nae, subj From 행 where subj in ('국', '듣', '읽', '쓰') order by sno";
                   }
                   else if (subj == "창")
                   {
                       sql1 = "Select sub, nae, subj From 행 where subj in (" + changche_areas[i] + ") order by sno";
                   }
                    cmd1 = new OleDbCommand(sql1, conn2);                    

                    rd1 = cmd1.ExecuteReader();
                    
                    while(rd1.Read()){
                        event_node.Add(rd1[0].ToString());
                        // An empty nae falls back to the sub value wrapped in dashes; for example,
                        // sub 운동회 gives -운동회-.
                        if(rd1[1].ToString()!=""){
                            event_name.Add(rd1[1].ToString());}
                        else{
                            event_name.Add("-"+rd1[0].ToString()+"-");}


                        // Only 창 without areas keeps each event's subj code; every other case
                        // stores an empty string before conv_chang_young is applied to it.
                        if (subj == "창" && changche_youngyuk == null)
                        {
                            event_subj.Add(rd1[2].ToString());
                        }
                        else
                        {
                            event_subj.Add("");
                        }

                    }
                    rd1.Close();

                    // cnt2 pairs the n-th flagged day position with the n-th event row.
                    int cnt2 = 0;
                    // Positions ascend and each one is a final row position, so each insert shifts
                    // later lessons into place. For example, ailsu values 1,4,1,5,4 give positions
                    // [1,4], and lessons L0..L3 become L0,E0,L1,L2,L3 and then L0,E0,L1,L2,E1,L3:
                    // six entries for five days.
                    foreach (int kk in event_stop)
                    {
                        // If there are fewer event rows than flagged days, or a position lies past
                        // the list end, Insert throws; the message is shown and the loop moves on
                        // to the next position.
                        try
                        {

                            units.Insert(kk, event_node[cnt2]);
                            topics.Insert(kk, event_name[cnt2]);
                            chasis.Insert(kk, "1/1");
                            pages.Insert(kk, conv_chang_young(event_subj[cnt2]));
                            bigos.Insert(kk, "◈" + event_node[cnt2]);

                        }
                        catch
                        {
                            MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        cnt2++;
                    }

                    // Only units is cut to day_count, and the other lists may stay longer. In the
                    // example above, units drops from six entries to five.
                    int extra_units = units.Count - day_count;
                    if (extra_units > 0)
                    {
                        units.RemoveRange(day_count, extra_units);
                    }
                    progressBar1.Value = 3;

                    // The row loop indexes every list with j up to weeks.Count - 1, so each list
                    // must hold at least as many entries as there are days.
                    List<string> rows = new List<string>(150);
                    // Header row with the eight column labels in the same order as the data
                    // fields, separated by 'も'.
                    rows.Add("주も날짜も요일も단원も학습주제も차시も쪽수も비고");
                    for (int j = 0; j < weeks.Count; j++)
                    {
                        rows.Add(weeks[j] + "も" + dates[j] + "も" + days[j] + "も" + units[j] + "も" + topics[j] + "も" + chasis[j] + "も" + pages[j] + "も" + bigos[j]);

                    }
                    // The first part is passed with output name "sjj1.hwp"; the second part makes
                    // the same call with "sjj2.hwp".
                    hm1.make_line_set_field_load_db3(rows, "sj.hwp", true, 20, "주^날짜^요일^단원", "주", "7", "sjj1.hwp", "", "");

                    progressBar1.Value = 5;

                }

                        // Second part: the same steps as the first over ano >= mahakgi, with
                        // lesson and event tables read through conn3 and the progress bar set to 8
                        // and 10.
                        if (hakgi == 0 || hakgi == 2)
                        {
                            weeks.Clear();
                            dates.Clear();
                            days.Clear();
                            units.Clear();
                            topics.Clear();
                            chasis.Clear();
                            pages.Clear();
                            bigos.Clear();
                            event_stop.Clear();
                            event_node.Clear();
                            event_name.Clear();
                            event_subj.Clear();

                            int cnt = 0;

                            // The >= bound makes the two parts disjoint, and together they cover
                            // every listed day.
                            sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + mahakgi.ToString() + " and asubj = '" + EscapeSqlText(subj) + "' and ailsu in ( '1', '4', '5') order by ano";

                            if (subj == "국")
                            {
                                sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + mahakgi.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                            }
                            else if (subj == "창")
                            {
                                sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + mahakgi.ToString() + " and asubj in (" + changche_areas[i] + ") and ailsu in ( '1', '4', '5') order by ano";
                            }

                            cmd1 = new OleDbCommand(sql1, conn1);
                            rd1 = cmd1.ExecuteReader();
                            while (rd1.Read())
                            {
                                weeks.Add(rd1[0].ToString());
                                dates.Add(rd1[1].ToString());
                                days.Add(rd1[2].ToString());
                                if (rd1[3].ToString() == "4")
                                {
                                    event_stop.Add(cnt);
                                }

                                cnt++;
                            }
                            rd1.Close();
                            int day_count = dates.Count;

                            sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + subj + " order by sno";

                            if (subj == "국")
                            {
                                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun, ayoung From " + subj + " order by sno";
                            }
                            else if (subj == "창" && changche_youngyuk == null)
                            {
                                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + subj + "  where sgs in ( '자율활동', '동아리활동', '봉사활동', '진로활동', '안전한생활') order by sno";

                            }
                            else if (subj == "창" && changche_youngyuk != null)
                            { 
                                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + subj + "  where sgs = '" + EscapeSqlText(f1.conv_changche_yungyuk_fullname(changche_youngyuk[i])) + "' order by sno";

                            }

                            cmd1 = new OleDbCommand(sql1, conn3);
                            rd1 = cmd1.ExecuteReader();
                            while (rd1.Read())
                            {
                                if (rd1[1].ToString() != "")
                                {
                                    topics.Add(rd1[1].ToString());
                                }
                                else
                                {
                                    topics.Add("-담임 재량-");
                                }
                                chasis.Add(rd1[2].ToString() + "/" + rd1[3].ToString());
                                bigos.Add(rd1[5].ToString());
                                if (subj == "창" && changche_youngyuk == null)
                                {
                                    units.Add(rd1[0].ToString());
                                    pages.Add(rd1[4].ToString().Replace("활동",""));

                                }
                                else if (subj == "창" && changche_youngyuk != null)
                                {
                                    units.Add(rd1[0].ToString());
                                    pages.Add("");

                                }
                                else
                                {
                                    units.Add(rd1[0].ToString());
                                    pages.Add(rd1[4].ToString());
                                }
                            }
                            rd1.Close();

                            sql1 = "Select sub, nae, subj From 행 where subj = '" + EscapeSqlText(subj) + "' order by sno";
                            if (subj == "국")
                            {
                                sql1 = "Select sub, nae, subj From 행 where subj in ('국', '듣', '읽', '쓰') order by sno";
                            }
                            else if (subj == "창")
                            {
                                sql1 = "Select sub, nae, subj From 행 where subj in (" + changche_areas[i] + ") order by sno";
                            }
                            cmd1 = new OleDbCommand(sql1, conn3);

                            rd1 = cmd1.ExecuteReader();

                            while (rd1.Read())
                            {                            
                                event_node.Add(rd1[0].ToString());
                                if (rd1[1].ToString() != "")
                                {
                                    event_name.Add(rd1[1].ToString());
                                }
                                else
                                {
                                    event_name.Add("-" + rd1[0].ToString() + "-");
                                }

                                
                                if (subj == "창" && changche_youngyuk == null)
                                {
                                    event_subj.Add(rd1[2].ToString());

                                }
                                else
                                {
                                    event_subj.Add("");
                                }


                             }


                            rd1.Close();
                            
                            // cnt is reused here as the event-row counter once the day loop no
                            // longer needs it.
                            cnt = 0;
                            foreach (int kk in event_stop)
                            {
                                try
                                {

                                    units.Insert(kk, event_node[cnt]);
                                    topics.Insert(kk, event_name[cnt]);
                                    chasis.Insert(kk, "1/1");
                                    pages.Insert(kk, conv_chang_young(event_subj[cnt]));
                                    bigos.Insert(kk, "◈" + event_node[cnt]);

                                }
                                catch
                                {
                                    MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                                }
                                cnt++;
                            }

                            // Same trim as in the first part: units is cut to the number of days
                            // in this part.
                            int extra_units = units.Count - day_count;
                            if (extra_units > 0)
                            {
                                units.RemoveRange(day_count, extra_units);
                            }
                            progressBar1.Value = 8;
                            List<string> rows = new List<string>(150);
                            rows.Add("주も날짜も요일も단원も학습주제も차시も쪽수も비고");
                            for (int j = 0; j < weeks.Count; j++)
                            {
                                rows.Add(weeks[j] + "も" + dates[j] + "も" + days[j] + "も" + units[j] + "も" + topics[j] + "も" + chasis[j] + "も" + pages[j] + "も" + bigos[j]);

                            }
                            hm1.make_line_set_field_load_db3(rows, "sj.hwp", true, 20, "주^날짜^요일^단원", "주", "7", "sjj2.hwp", "", "");
                            progressBar1.Value = 10;
                        }


            }
            // Connections are closed after all subjects are done; the using declarations dispose
            // them again when the method returns.
            conn1.Close();
            conn2.Close();
            conn3.Close();
            hm1.Dispose();
            // Opens sjj1.hwp when hakgi is 1 and sjj2.hwp for 0 or 2, so with 0 only the
            // second-part file is opened.
            Process.Start(hakgi == 1 ? "sjj1.hwp" : "sjj2.hwp");
            
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// a'b becomes a''b, and null gives an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
