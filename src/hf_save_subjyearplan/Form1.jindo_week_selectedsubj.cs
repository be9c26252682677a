/*
 * Builds one document of yearly teaching-plan tables, one table per selected subject and semester,
 * then writes it out and opens it. For each subject it reads lesson rows from year_table, split
 * into two semesters at the ano boundary st2, and maps each week to period text. It then reads
 * units and events from a per-semester database and splices event rows in where ailsu is "4". It
 * computes row spans for repeated weeks and units and fills placeholder tokens in template
 * fragments read from prt_db files. hakgi 1 emits only first-semester tables, 2 only
 * second-semester ones, and other values both; the lists are cleared and reused for every subject
 * and semester.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Text;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
        //과목 sub별 처리
        public void save_sisucheck_jindo_week_hml_selectedsubj_f(List<String> subjlist, int hakgi, String[] changche_youngyuk)
        {
            // pp supplies the template file reads, the text conversion, the subject and area name
            // lookups and the optional week labels used below; one instance serves every subject.
            g_siilsu_get.Form1 pp = new g_siilsu_get.Form1(1);

            // When sett.ini set/bangno is "1", week cells take their labels from bang_sisu_data
            // instead of the raw week number: index 0 holds the first-semester labels and index 1
            // the second-semester ones.
            List<String>[] bang_sisu_data = null; Boolean isbang = false; if (inicls.IniControl.getIni(".\\sett.ini", "set", "bangno") == "1") { isbang = true; bang_sisu_data = pp.conv_bangsisu(); }

            // These lists hold one semester of one subject at a time. The per-row lists must end
            // up as long as datelist1, because rows are rendered by the shared index j.
            List<String> weeklist1 = new List<String>(150); //주
            List<String> ilsulist1 = new List<String>(150); //기간
            List<String> datelist1 = new List<String>(150); //날짜
            List<String> daylist1 = new List<String>(150); //요일
            List<String> stlist1 = new List<String>(150); //단원명
            List<String> dantunglist1 = new List<String>(150); //학습 주제
            List<String> subj1 = new List<String>(150);  //차시
            List<String> pagelist1 = new List<String>(150); //쪽수
            List<String> changch1_yungryuk1 = new List<String>(150); //창의재량활동 특기유형
            List<String> sisu1 = new List<String>(150); //주 병합 수
            List<String> sisu2 = new List<String>(150); //단원 병합 수
            // ilsu_hang1 stores the zero-based row positions whose ailsu is "4"; event entries are
            // later spliced into the unit lists at exactly these rows.
            List<Int32> ilsu_hang1 = new List<Int32>(20); //행사 위치
            List<String> hangsubj1 = new List<String>(150); //행사 과목
            List<String> hangg1 = new List<String>(150); //행사
            List<String> hang_youngyuk1 = new List<String>(40); //행사 영역

            // khan is already a quoted, comma-separated SQL list, so it can be pasted straight
            // inside an IN (...) clause when every creative activity area is wanted.
            String khan = "'창', '자', '동', '봉', '진', '안'";

            List<String> youngyuks = new List<String>(); //과목별 창체 영역
            // With no area codes, every subject gets the full khan list. With codes, each code is
            // quoted and its single quotes doubled to form a one-item IN list, and youngyuks[i]
            // then pairs with subjlist[i].
            if (changche_youngyuk == null)
            {
                for (int i = 0; i < subjlist.Count; i++)
                {
                    youngyuks.Add(khan); //창체의 경우 창의적체험활동으로 선택할 수 있고 이때는 khan 항목을 각각 불러옴
                }
            }
            else
            {
                foreach (String cyu in changche_youngyuk)
                {
                    youngyuks.Add("'" + cyu.Replace("'", "''") + "'");
                }
                // A count mismatch stops the method before any connection is opened, because
                // youngyuks and changche_youngyuk are later indexed by the subject index i.
                if (youngyuks.Count != subjlist.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }

            // The Jet data source is a relative path, so sm_md.mdb resolves against the working
            // directory; this database holds the ypone and yptwo week-to-period tables.
            String connectionStrsj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";

            using OleDbConnection dc = new OleDbConnection(ConStr);
            // dc serves time_table and year_table, dc1 the unit and event tables of the first
            // semester, and dc2 those of the second. The using declarations dispose all four at
            // method exit, even though they are also closed explicitly near the end.
            dc.Open();

            using OleDbConnection dc1 = new OleDbConnection(ConStrsj1);
            dc1.Open();

            using OleDbConnection dc2 = new OleDbConnection(ConStrsj2);
            dc2.Open();

            // DATA Source와 Provide를 이용해 Mdb DB와 연결될 커넥션 준비
            using OleDbConnection dbcon = new OleDbConnection(connectionStrsj);
            dbcon.Open();

            // Only the first matching row is read. st2 splits year_table, with ano below it for
            // the first semester and at or above it for the second, and stw is the week offset
            // used for second-semester numbering. A missing row or a non-numeric value makes the
            // reads or int.Parse throw.
            String query = "Select st2, stw From time_table where u1 = '2'"; //개학일 이후부터
            OleDbCommand cmd = new OleDbCommand(query, dc);
            OleDbDataReader drt = cmd.ExecuteReader();
            drt.Read();
            int st2 = int.Parse(drt[0].ToString());
            int stw = int.Parse(drt[1].ToString());
            drt.Close();

            // When st2week is "1", stw is reduced by one here, once. Second-semester weeks then
            // print as aweekt minus stw: stw 20 becomes 19, and week 21 prints as 2.
            Boolean isexceptedweek = true; if (inicls.IniControl.getIni(".\\sett.ini", "set", "st2week") != "1") { isexceptedweek = false; } else { stw--; }

            // Each template fragment is a file named savepath plus a suffix. The document is
            // assembled as 1pre, then the head, data rows and total row of each table, and finally
            // 5tail.
            string savepath = @".\prt_db\sisucheck\jindo_week" + @"\sisucheck_pfdb_";

            String tablehead = pp.get_fromfile(savepath + "2tablehead"); //표의 요소
            String tablerow1 = pp.get_fromfile(savepath + "3row1"); //표의 요소 두번째행의 첫 행
            String tablerow1n = pp.get_fromfile(savepath + "3row2"); //표의 요소
            // weeko, ilo and dano are the exact cell fragments cut out of a row when a span
            // started in a row above already covers it.
            String weeko = pp.get_fromfile(savepath + "cellweek2"); //셀 주
            String ilo = pp.get_fromfile(savepath + "cellgigan2"); //셀 일
            String dano = pp.get_fromfile(savepath + "celldan2"); //셀 단    
            String tablerow3 = pp.get_fromfile(savepath + "3row3"); //합계

            // all accumulates the whole document. sb holds one fragment at a time, so its tokens
            // can be replaced without touching tables already emitted, and it is emptied after
            // each append.
            StringBuilder all = new StringBuilder(1000000); //결과 합친 파일
            StringBuilder sb = new StringBuilder(10000); //결과 합친 파일

            //페이지 nomalize
            String pagendge = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

            // The login user value is split on '_' and its first two parts form the school label,
            // so it must contain at least two parts.
            String []school = inicls.IniControl.getIni(".\\usd.ini", "login", "user").Split('_');

            var ayear_t = inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear");

            int issus2 = 0;

            all.Append(pp.get_fromfile(savepath + "1pre"));

            // The font setting is split on 'ロ' and indexes 0 to 5 are used, so it needs at least
            // six parts; the token-to-index mapping below is deliberately not sequential.
            String[] fonts = inicls.IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            all.Replace("レ폰트1", fonts[4]);
            all.Replace("レ폰트2", fonts[0]);
            all.Replace("レ폰트3", fonts[3]);
            all.Replace("レ폰트4", fonts[2]);
            all.Replace("レ폰트5", fonts[1]);
            all.Replace("レ배경색1", fonts[5]);

            // issicreated records whether any table has been written yet, so a page break is
            // placed only between tables, never before the first one.
            Boolean issicreated = false;

            for (int i = 0; i < subjlist.Count; i++) //표 기본
            {
                String subj = subjlist[i]; //과목 이름
                // The first character alone serves as the subject code in year_table and 행 and as
                // the unit table name, so every subject name must be non-empty.
                String subjn = subj.Substring(0, 1); //과목 앞에 한글자 이름
                String subjq = subjn.Replace("'", "''"); //쿼리용 과목 이름

                int count_ilsu;
                int countlp, paper_totrow, kk, hangck;
                string onebyone;
                int nd, sky, hwang, hwang_ck, row_height;
                String row_heights;

                // Clearing at the start of each subject keeps the previous subject's
                // second-semester data out of this one.
                weeklist1.Clear();
                ilsulist1.Clear();
                datelist1.Clear();
                daylist1.Clear();
                stlist1.Clear();
                dantunglist1.Clear();
                subj1.Clear();
                pagelist1.Clear();
                changch1_yungryuk1.Clear();
                sisu1.Clear();
                sisu2.Clear();
                ilsu_hang1.Clear();
                hangsubj1.Clear();
                hangg1.Clear();
                hang_youngyuk1.Clear();

                count_ilsu = 0;
                // ano below st2 selects the first-semester rows; ailsu values 1, 4 and 5 are kept,
                // and ordering by ano keeps index j aligned across all lists.
                query = "Select aweekt, adate, aday, ailsu From year_table where ano < " + st2 + " and asubj = '" + subjq + "' and ailsu in ( '1', '4', '5') order by ano";

                //국어의 경우 과목이 1과 2학기 구분 데이타베이스에서 같은 과목이라도 과목이름이 다름 국어의 경우 이를 통일하여 가져옴
                if (subjn == "국")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano < " + st2 + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano"; //개학일 이전까지
                else if (subjn == "창")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano < " + st2 + " and asubj in (" + youngyuks[i] + ") and ailsu in ( '1', '4', '5') order by ano"; //개학일 이전까지
                cmd = new OleDbCommand(query, dc);
                drt = cmd.ExecuteReader();
                while (drt.Read())
                {
                    weeklist1.Add(drt[0].ToString());
                    datelist1.Add(drt[1].ToString());
                    daylist1.Add(drt[2].ToString());
                    // The current index is recorded before count_ilsu advances, so the positions
                    // are zero-based and ascending.
                    if (drt[3].ToString() == "4")
                    { ilsu_hang1.Add(count_ilsu); } //행사 시수 위치 나중에 넣기
                    count_ilsu++;
                }
                drt.Close();

                // With no first-semester rows, no first-semester table is built, and the
                // second-semester pass still runs unless hakgi is 1. With hakgi 2 these lists are
                // still filled, but nothing from them is rendered.
                if (datelist1.Count != 0) //시수가 있을 때만 1학기 표
                {
                    for (int j = 0; j < weeklist1.Count; j++) //날짜 구하기
                    {
                        // One query runs per lesson row, not per distinct week, so ilsulist1 stays
                        // aligned with the rows only when each week number matches exactly one
                        // ypone row.
                        query = "Select pd From ypone Where pw = " + weeklist1[j]; //개학일 기준으로 주차만 변경
                        OleDbCommand cmdd = new OleDbCommand(query, dbcon);
                        drt = cmdd.ExecuteReader();
                        while (drt.Read())
                        {
                            ilsulist1.Add(drt[0].ToString());
                        }
                        drt.Close();
                    }

                    //단원 구하기
                    query = "Select sdan, ssub, scs, sct, sgs, stjun From " + subjn + " order by sno";

                    // The query is narrowed by subject. For 창 without codes it keeps the five
                    // listed areas; with codes it keeps rows whose sgs equals the full area name
                    // that pp.conv_changche_yungyuk_fullname returns for this subject's code.
                    if (subjn == "국")
                        query = "Select sdan, ssub, scs, sct, sgs, stjun, ayoung From " + subjn + " order by sno";
                    else if ((subjn == "창") && (changche_youngyuk == null)) //실재 데이타베이스에 창체재량 창체 데이타 별도로 있어서 
                        query = "Select sdan, ssub, scs, sct, sgs, stjun From " + subjn + "  where sgs in ('자율활동', '동아리활동', '봉사활동', '진로활동', '안전한생활') order by sno";
                    else if ((subjn == "창") && (changche_youngyuk != null))
                        query = "Select sdan, ssub, scs, sct, sgs, stjun From " + subjn + "  where sgs = '" + pp.conv_changche_yungyuk_fullname(changche_youngyuk[i]).Replace("'", "''") + "' order by sno";

                    // Units are read from dc1 in sno order, one entry per lesson, and each row
                    // feeds five parallel lists that must stay the same length.
                    OleDbCommand dbComm1 = new OleDbCommand(query, dc1);
                    drt = dbComm1.ExecuteReader();
                    while (drt.Read())
                    {
                        // An empty ssub becomes a placeholder label, so the topic cell is never
                        // blank.
                        if (drt[1].ToString() != "")
                            dantunglist1.Add(drt[1].ToString());
                        else
                            dantunglist1.Add("-담임 재량-");
                        // subj1 holds the lesson counter as scs/sct, for example "3/5"; event rows
                        // and filler rows use "1/1".
                        subj1.Add(drt[2].ToString() + "/" + drt[3].ToString());
                        changch1_yungryuk1.Add(drt[5].ToString());
                        if (subjn == "국@")
                        {
                            stlist1.Add(drt[0].ToString() + "【" + drt[6].ToString() + "】"); //단원 차시
                            String ds = drt[4].ToString().Replace("(", "").Replace(")", "").Replace("듣말쓰", "").Replace("읽기", "").Replace("듣말", "").Replace("쓰기", "");
                            pagelist1.Add(ds); //대단원
                        }
                        else if ((subjn == "창") && (changche_youngyuk == null))
                        {
                            // In the combined creative activity table, the area name without the
                            // word 활동 fills the page column, so 봉사활동 becomes 봉사; a single chosen
                            // area leaves that column empty.
                            stlist1.Add(drt[0].ToString()); pagelist1.Add(drt[4].ToString().Replace("활동", "")); //차시 단원대단원
                        }
                        else if ((subjn == "창") && (changche_youngyuk != null))
                        {
                            stlist1.Add(drt[0].ToString()); pagelist1.Add(""); //차시 단원대단원
                        }
                        else
                        {
                            stlist1.Add(drt[0].ToString()); pagelist1.Add(drt[4].ToString()); //차시 단원대단원
                        }
                    }
                    drt.Close();

                    //행사은 db의 행에서 가져옴 시수가 4인 행사 별도로 넣어줌 
                    query = "Select sub, nae, subj From 행 where subj = '" + subjq + "' order by sno";
                    // Events come from table 행 for the same subject codes, in sno order; the nth
                    // event row is matched to the nth position stored in ilsu_hang1.
                    if (subjn == "국")
                    {
                        query = "Select sub, nae, subj From 행 where subj in ('국', '듣', '읽', '쓰') order by sno";
                    }
                    else if (subjn == "창")
                    {
                        query = "Select sub, nae, subj From 행 where subj in (" + youngyuks[i] + ") order by sno";
                    }
                    OleDbCommand dbCom2 = new OleDbCommand(query, dc1);
                    drt = dbCom2.ExecuteReader();
                    while (drt.Read())
                    {
                        hangsubj1.Add(drt[0].ToString()); //과목

                        if (drt[1].ToString() != "")
                            hangg1.Add(drt[1].ToString()); //행사
                        else
                            hangg1.Add("-" + drt[0].ToString() + "-"); //행사

                        // The event's own subject code is kept only in the combined creative
                        // activity case, where conv_chang_young turns it into the area column
                        // text; otherwise an empty value is passed.
                        if ((subjn == "창") && (changche_youngyuk == null))
                            hang_youngyuk1.Add(drt[2].ToString());
                        else
                            hang_youngyuk1.Add("");
                    }
                    drt.Close();

                    countlp = 0;
                    // Positions ascend, so each insertion lands at its final index and pushes the
                    // later units down by one. Positions 2 and 5, for example, put events at rows
                    // 2 and 5 of the finished list.
                    foreach (int ihll in ilsu_hang1) //행사일 경우
                    {
                        // If there are more ailsu "4" rows than event rows, hangsubj1[countlp]
                        // throws; a message is shown and the loop moves on to the next position.
                        try
                        {
                            stlist1.Insert(ihll, hangsubj1[countlp]); //행사
                            dantunglist1.Insert(ihll, hangg1[countlp]);
                            subj1.Insert(ihll, "1/1");
                            pagelist1.Insert(ihll, conv_chang_young(hang_youngyuk1[countlp]));
                            // The ◈ prefix marks event rows in the last column.
                            changch1_yungryuk1.Insert(ihll, "◈" + hangsubj1[countlp]);
                        }
                        catch
                        {
                            MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        countlp++;
                    }

                    // hangck compares unit entries with lesson rows: a positive value trims the
                    // extra unit names, and a negative value is filled below with semester-review
                    // rows.
                    hangck = stlist1.Count - datelist1.Count;
                    if (hangck > 0)
                    { stlist1.RemoveRange(datelist1.Count, hangck); } //합쳐서 갯수 넘으면 삭제

                    //같은 주 빈칸으로 합치기
                    kk = 1;
                    // Weeks are scanned from the last row upward, with "レ" as a not-yet-set
                    // marker. The first row of each run gets the run length and the rows under it
                    // get "0". Weeks 3,3,4 produce 1, 0, then the final 2, which reverse to 2,0,1,
                    // so row 0 spans two rows.
                    onebyone = "レ";
                    for (int vn = (weeklist1.Count - 1); vn >= 0; vn--)
                    {
                        if (onebyone != "レ")
                        {
                            if (weeklist1[vn] == onebyone) //아래와 같으면
                            {
                                sisu1.Add("0");
                                kk++;
                            }
                            else
                            {
                                sisu1.Add(kk.ToString());
                                kk = 1;
                                onebyone = weeklist1[vn];
                            }
                        }
                        else
                        {
                            onebyone = weeklist1[vn];
                        }
                    }
                    // The topmost run is closed only here; without this line sisu1 would be one
                    // entry short.
                    if (onebyone != "レ")
                    { sisu1.Add(kk.ToString()); }
                    sisu1.Reverse();

                    kk = 1;
                    onebyone = "レ";
                    // The same run-length scan over unit names produces sisu2, so consecutive
                    // lessons of one unit share a single merged unit cell.
                    for (int vn = (stlist1.Count - 1); vn >= 0; vn--)
                    {
                        if (onebyone != "レ")
                        {
                            if (stlist1[vn] == onebyone) //아래와 같으면
                            {
                                sisu2.Add("0");
                                kk++;
                            }
                            else
                            {
                                sisu2.Add(kk.ToString());
                                kk = 1;
                                onebyone = stlist1[vn];
                            }
                        }
                        else
                        {
                            onebyone = stlist1[vn];
                        }
                    }
                    if (onebyone != "レ")
                    { sisu2.Add(kk.ToString()); }
                    sisu2.Reverse();
                    // Each missing row gets a review entry with its own span of 1. These are
                    // appended after the scan, so the identical filler names are never merged.
                    if (hangck < 0)
                    {
                        hangck = -1 * hangck;
                        for (int vn = 0; vn < hangck; vn++) //파일결과 맞추기
                        {
                            sisu2.Add("1");
                            stlist1.Add("학기말 총정리");
                            dantunglist1.Add("한 학기 동안 배운 내용 총정리하기");
                            subj1.Add("1/1");
                            pagelist1.Add("");
                            changch1_yungryuk1.Add("");
                        }
                    }

                    //페이지 구하기
                    nd = 1;//페이지 수 개산
                    // nd is the smallest page count from 1 to 49 for which 38 rows per page
                    // exceeds the row count: 40 rows give nd 2, and 10 rows give nd 1.
                    for (int ii = 1; ii < 50; ii++)
                    {
                        if ((ii * 38) > (datelist1.Count)) { nd = ii; break; }
                    }
                    // sky is the total height shared by the rows of a page. For 40 rows, hwang is
                    // 41/2 = 20, the remainder 1 sets hwang_ck, and 68742/22 gives 3124. For 10
                    // rows, 68742/12 gives 5728, which is capped to 4000.
                    sky = 68742;

                    hwang = (datelist1.Count + 1) / nd; // 줄 넘을지 한줄 더할지 역시 높이++ 해줌
                    hwang_ck = 0;
                    if ((nd > 1) && ((datelist1.Count + 1) % nd) > 0) //1페이지 이상 넘을 때 필요
                    { hwang_ck = 1; }
                    row_height = sky / (hwang + 1 + hwang_ck);
                    if (row_height > 4000) { row_height = 4000; }
                    row_heights = row_height.ToString(); //셀 높이

                    // The first-semester table is emitted only when hakgi is not 2.
                    if (hakgi != 2)
                    {
                        // A page break goes in front of every first-semester table except one that
                        // would open the document.
                        if (((i != 0) && (issicreated == true))) all.Append(pagendge);
                        issicreated = true;

                        // The head tokens filled here are the row height, the plan title from
                        // pp.conv_subjfullname, the school year with its semester, and the school
                        // label.
                        sb.Append(tablehead); //위에부분
                        sb.Replace("レ높", row_heights);
                        sb.Replace("レ교과지도계획", pp.conv_subjfullname(subjn, youngyuks[i]) + " 교육과정 연간지도계획");
                        sb.Replace("レ학년", ayear_t + "학년도 1학기");
                        sb.Replace("レ학교", school[0] + " " + school[1]);

                        // For 창체 the header labels are swapped, and without area codes the page
                        // column is headed as the area column, matching what pagelist1 holds.
                        if (subj == "창체")
                        {
                            sb.Replace("단 원 명", "학습 주제");
                            sb.Replace("학 습 주 제", "활동 내용");
                        }
                        if ((changche_youngyuk == null) && (subj == "창체"))
                            sb.Replace("쪽수", "영역");

                        all.Append(sb); sb.Remove(0, sb.Length); //먼저 기존 거 추가하고 뒤에 비우기
                        // countlp starts at 2, so the first data row is numbered 3, the total row
                        // n + 3 and the table row count n + 4; for example, 5 lessons give rows 3
                        // to 7, total 8 and count 9.
                        countlp = 2;
                        for (int j = 0; j < datelist1.Count; j++) //총 수업수
                        {
                            countlp++; //주 갯수

                            if (j != 0) //첫 행만 다른 행 서식
                                sb.Append(tablerow1n);
                            else
                                sb.Append(tablerow1);

                            // A row covered by a span from above loses its week and period cells
                            // entirely, while the first row of a run gets the run length as its
                            // span.
                            if (sisu1[j] == "0")
                            {
                                sb.Replace(weeko, "");
                                sb.Replace(ilo, "");
                            }
                            else
                            {
                                sb.Replace("レ로스팬주", sisu1[j]);
                                sb.Replace("レ로스팬기", sisu1[j]);
                            }
                            if (sisu2[j] == "0")
                            {
                                sb.Replace(dano, "");
                            }
                            else
                            {
                                sb.Replace("レ로스팬단", sisu2[j]);
                            }
                            // Any span token still left after the steps above is set to 1.
                            sb.Replace("レ로스팬단", "1");
                            sb.Replace("レ로스팬기", "1");
                            sb.Replace("レ로스팬주", "1");

                            // With bang labels, the week cell shows bang_sisu_data[0] at the week
                            // number minus one, so week 3 uses index 2.
                            if (!isbang)
                                sb.Replace("レ주", weeklist1[j]);
                            else
                                sb.Replace("レ주", bang_sisu_data[0][int.Parse(weeklist1[j]) - 1]);

                            sb.Replace("レ날", ilsulist1[j]);
                            // Text values go through pp.get_text before insertion, while the
                            // lesson counter and the period text go in unchanged.
                            sb.Replace("レ단", pp.get_text(stlist1[j]));
                            sb.Replace("レ학", pp.get_text(dantunglist1[j]));
                            sb.Replace("レ과", subj1[j]);
                            sb.Replace("レ쪽", pp.get_text(pagelist1[j]));
                            sb.Replace("レ템", pp.get_text(changch1_yungryuk1[j]));
                            sb.Replace("レ높", row_heights);
                            // レ로에 receives this row's running number.
                            sb.Replace("レ로에", countlp.ToString()); //모든 레 치환
                            all.Append(sb); sb.Remove(0, sb.Length);
                        }
                        countlp++;

                        sb.Append(tablerow3);
                        // issus2 keeps the first-semester lesson count for the annual total
                        // printed after the second semester.
                        issus2 = datelist1.Count;
                        sb.Replace("レ템", "▶ 1학기 총 시수: " + issus2 + "시간");
                        sb.Replace("レ높", row_heights);
                        sb.Replace("レ로에", countlp.ToString()); //모든 레 치환
                        all.Append(sb); sb.Remove(0, sb.Length);

                        paper_totrow = countlp + 1;
                        // Replace runs over all of all, so it fills only the tokens still
                        // unreplaced, which are those of the table just written.
                        all.Replace("レ로카운트", paper_totrow.ToString());
                        all.Replace("レ엔드로", countlp.ToString());
                    }
                }

                // hakgi 1 ends the subject here. Otherwise issus2 takes the first-semester count,
                // even when hakgi is 2 and that table was never printed.
                if (hakgi != 1) { issus2 = datelist1.Count; } else { continue; }

                // The lists are emptied again so the second semester starts from scratch.
                weeklist1.Clear();
                ilsulist1.Clear();
                datelist1.Clear();
                daylist1.Clear();
                stlist1.Clear();
                dantunglist1.Clear();
                subj1.Clear();
                pagelist1.Clear();
                changch1_yungryuk1.Clear();
                sisu1.Clear();
                sisu2.Clear();
                ilsu_hang1.Clear();
                hangsubj1.Clear();
                hangg1.Clear();
                hang_youngyuk1.Clear();
                count_ilsu = 0;

                // ano at or above st2 selects the second-semester rows, with the same ailsu filter
                // and subject merging as the first semester.
                query = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + st2 + " and asubj = '" + subjq + "' and ailsu in ( '1', '4', '5') order by ano";
                if (subjn == "국")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + st2 + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                else if (subjn == "창")
                    query = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + st2 + " and asubj in (" + youngyuks[i] + ") and ailsu in ( '1', '4', '5') order by ano";

                OleDbCommand cmd9 = new OleDbCommand(query, dc);
                drt = cmd9.ExecuteReader();
                while (drt.Read())
                {
                    weeklist1.Add(drt[0].ToString());
                    datelist1.Add(drt[1].ToString());
                    daylist1.Add(drt[2].ToString());
                    if (drt[3].ToString() == "4")
                    { ilsu_hang1.Add(count_ilsu); } //행사 시수 위치 나중에 넣기
                    count_ilsu++;
                }
                drt.Close();

                // With no second-semester rows, nothing is emitted for this subject, not even a
                // page break.
                if (datelist1.Count == 0) continue;

                for (int j = 0; j < weeklist1.Count; j++) //날짜 구하기
                {
                    // Second-semester periods come from yptwo, with the same expectation of one
                    // row per week.
                    query = "Select pd From yptwo Where pw = " + weeklist1[j]; //개학일 기준으로 주차만 변경
                    OleDbCommand cmdd = new OleDbCommand(query, dbcon);
                    drt = cmdd.ExecuteReader();
                    while (drt.Read())
                    {
                        ilsulist1.Add(drt[0].ToString());
                    }
                    drt.Close();
                }
                //단원 구하기
                query = "Select sdan, ssub, scs, sct, sgs, stjun From " + subjn + " order by sno";

                if (subjn == "국")
                    query = "Select sdan, ssub, scs, sct, sgs, stjun, ayoung From " + subjn + " order by sno";
                else if ((subjn == "창") && (changche_youngyuk == null))
                    query = "Select sdan, ssub, scs, sct, sgs, stjun From " + subjn + "  where sgs in ( '자율활동', '동아리활동', '봉사활동', '진로활동', '안전한생활') order by sno";
                else if ((subjn == "창") && (changche_youngyuk != null))
                    query = "Select sdan, ssub, scs, sct, sgs, stjun From " + subjn + "  where sgs = '" + pp.conv_changche_yungyuk_fullname(changche_youngyuk[i]).Replace("'", "''") + "' order by sno";

                // Second-semester units and events are read through dc2 instead of dc1; the
                // parsing mirrors the first semester.
                OleDbCommand dbComm2 = new OleDbCommand(query, dc2);
                drt = dbComm2.ExecuteReader();
                while (drt.Read())
                {
                    if (drt[1].ToString() != "")
                        dantunglist1.Add(drt[1].ToString());
                    else
                        dantunglist1.Add("-담임 재량-");
                    subj1.Add(drt[2].ToString() + "/" + drt[3].ToString());
                    changch1_yungryuk1.Add(drt[5].ToString());
                    if (subjn == "국@")
                    {
                        stlist1.Add(drt[0].ToString() + "【" + drt[6].ToString() + "】"); //단원 차시
                        String ds = drt[4].ToString().Replace("(", "").Replace(")", "").Replace("듣말쓰", "").Replace("읽기", "").Replace("듣말", "").Replace("쓰기", "");
                        pagelist1.Add(ds); //대단원
                    }
                    else if ((subjn == "창") && (changche_youngyuk == null))
                    {
                        stlist1.Add(drt[0].ToString()); pagelist1.Add(drt[4].ToString().Replace("활동", "")); //차시 단원대단원
                    }
                    else if ((subjn == "창") && (changche_youngyuk != null))
                    {
                        stlist1.Add(drt[0].ToString()); pagelist1.Add(""); //차시 단원대단원
                    }
                    else
                    {
                        stlist1.Add(drt[0].ToString()); pagelist1.Add(drt[4].ToString()); //차시 단원대단원
                    }
                }
                drt.Close();

                //행사
                query = "Select sub, nae, subj From 행 where subj = '" + subjq + "' order by sno";
                if (subjn == "국")
                {
                    query = "Select sub, nae, subj From 행 where subj in ('국', '듣', '읽', '쓰') order by sno";
                }
                else if (subjn == "창")
                {
                    query = "Select sub, nae, subj From 행 where subj in (" + youngyuks[i] + ") order by sno";
                }
                OleDbCommand dbCom1 = new OleDbCommand(query, dc2);
                drt = dbCom1.ExecuteReader();
                while (drt.Read())
                {
                    hangsubj1.Add(drt[0].ToString()); //과목

                    if (drt[1].ToString() != "")
                        hangg1.Add(drt[1].ToString()); //행사
                    else
                        hangg1.Add("-" + drt[0].ToString() + "-"); //행사

                    if ((subjn == "창") && (changche_youngyuk == null))
                        hang_youngyuk1.Add(drt[2].ToString());
                    else
                        hang_youngyuk1.Add("");
                }
                drt.Close();

                countlp = 0;
                // This is the same ascending splice as the first semester, with its own message
                // when the counts do not match.
                foreach (int ihll in ilsu_hang1) //행사 입력
                {
                    try
                    {
                        stlist1.Insert(ihll, hangsubj1[countlp]); //행사
                        dantunglist1.Insert(ihll, hangg1[countlp]);
                        subj1.Insert(ihll, "1/1");
                        pagelist1.Insert(ihll, conv_chang_young(hang_youngyuk1[countlp]));
                        changch1_yungryuk1.Insert(ihll, "◈" + hangsubj1[countlp]);
                    }
                    catch
                    {
                        MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                    }
                    countlp++;
                }

                // Trimming, span scans and review filler follow the first-semester rules on these
                // lists; only the rendering below differs.
                hangck = stlist1.Count - datelist1.Count;
                if (hangck > 0)
                { stlist1.RemoveRange(datelist1.Count, hangck); } //합쳐서 갯수 넘으면 삭제

                //같은 주 빈칸으로 합치기
                kk = 1;
                onebyone = "レ";
                for (int vn = (weeklist1.Count - 1); vn >= 0; vn--)
                {
                    if (onebyone != "レ")
                    {
                        if (weeklist1[vn] == onebyone) //아래와 같으면
                        {
                            sisu1.Add("0");
                            kk++;
                        }
                        else
                        {
                            sisu1.Add(kk.ToString());
                            kk = 1;
                            onebyone = weeklist1[vn];
                        }
                    }
                    else
                    {
                        onebyone = weeklist1[vn];
                    }
                }
                if (onebyone != "レ")
                { sisu1.Add(kk.ToString()); }
                sisu1.Reverse();

                kk = 1;
                onebyone = "レ";
                for (int vn = (stlist1.Count - 1); vn >= 0; vn--)
                {
                    if (onebyone != "レ")
                    {
                        if (stlist1[vn] == onebyone) //아래와 같으면
                        {
                            sisu2.Add("0");
                            kk++;
                        }
                        else
                        {
                            sisu2.Add(kk.ToString());
                            kk = 1;
                            onebyone = stlist1[vn];
                        }
                    }
                    else
                    {
                        onebyone = stlist1[vn];
                    }
                }
                if (onebyone != "レ")
                { sisu2.Add(kk.ToString()); }
                sisu2.Reverse();
                if (hangck < 0)
                {
                    hangck = -1 * hangck;
                    for (int vn = 0; vn < hangck; vn++) //파일결과 맞추기
                    {
                        sisu2.Add("1");
                        stlist1.Add("학기말 총정리");
                        dantunglist1.Add("한 학기 동안 배운 내용 총정리하기");
                        subj1.Add("1/1");
                        pagelist1.Add("");
                        changch1_yungryuk1.Add("");
                    }
                }

                //페이지 구하기
                nd = 1;//페이지 수 개산
                // Page count and row height repeat the first-semester rule on the second-semester
                // row count.
                for (int ii = 1; ii < 50; ii++)
                {
                    if ((ii * 38) > (datelist1.Count)) { nd = ii; break; }
                }
                sky = 68742;

                hwang = (datelist1.Count + 1) / nd; // 줄 넘을지 한줄 더할지 역시 높이++ 해줌
                hwang_ck = 0;
                if ((nd > 1) && ((datelist1.Count + 1) % nd) > 0) //1페이지 이상 넘을 때 필요
                { hwang_ck = 1; }
                row_height = sky / (hwang + 1 + hwang_ck);
                if (row_height > 4000) { row_height = 4000; }
                row_heights = row_height.ToString(); //셀 높이

                // With hakgi 2, the first subject's second-semester table opens the document, so
                // no break is added; for later subjects, or with hakgi 0, a break follows any
                // earlier table.
                if ((i != 0) || (hakgi == 0) || (hakgi == 1))
                {
                    if (issicreated) all.Append(pagendge);
                }
                issicreated = true;

                sb.Append(tablehead); //위에부분
                sb.Replace("レ교과지도계획", pp.conv_subjfullname(subjn, youngyuks[i]) + " 교육과정 연간지도계획");
                sb.Replace("レ학년", ayear_t + "학년도 2학기");
                sb.Replace("レ학교", school[0] + " " + school[1]);
                sb.Replace("レ높", row_heights);

                if (subj == "창체")
                {
                    sb.Replace("단 원 명", "학습 주제");
                    sb.Replace("학 습 주 제", "활동 내용");
                }
                if ((changche_youngyuk == null) && (subj == "창체"))
                    sb.Replace("쪽수", "영역");

                all.Append(sb); sb.Remove(0, sb.Length); //먼저 기존 거 추가하고 뒤에 비우기
                countlp = 2;
                for (int j = 0; j < datelist1.Count; j++) //총 수업수
                {
                    countlp++; //주 갯수
                    if (j != 0) //첫 행만 다른 행 서식
                        sb.Append(tablerow1n);
                    else
                        sb.Append(tablerow1);

                    if (sisu1[j] == "0")
                    {
                        sb.Replace(weeko, "");
                        sb.Replace(ilo, "");
                    }
                    else
                    {
                        sb.Replace("レ로스팬주", sisu1[j]);
                        sb.Replace("レ로스팬기", sisu1[j]);
                    }
                    if (sisu2[j] == "0")
                    {
                        sb.Replace(dano, "");
                    }
                    else
                    {
                        sb.Replace("レ로스팬단", sisu2[j]);
                    }
                    sb.Replace("レ로스팬단", "1");
                    sb.Replace("レ로스팬기", "1");
                    sb.Replace("レ로스팬주", "1");
                    // With st2week set, the displayed week is aweekt minus the reduced stw, so
                    // week 21 with stw 19 prints 2. The bang variant subtracts one more to get a
                    // zero-based index into bang_sisu_data[1].
                    if (isexceptedweek)
                    {
                        if (!isbang)
                        {
                            int hso = int.Parse(weeklist1[j]) - stw;
                            sb.Replace("レ주", hso.ToString()); //연간계획에 맞춰서 
                        }
                        else
                        {
                            int hso = int.Parse(weeklist1[j]) - stw - 1;
                            sb.Replace("レ주", bang_sisu_data[1][hso]);
                        }
                    }
                    else
                    {
                        sb.Replace("レ주", weeklist1[j]);
                    }
                    sb.Replace("レ날", ilsulist1[j]);
                    sb.Replace("レ단", pp.get_text(stlist1[j]));
                    sb.Replace("レ학", pp.get_text(dantunglist1[j]));
                    sb.Replace("レ과", subj1[j]);
                    sb.Replace("レ쪽", pp.get_text(pagelist1[j]));
                    sb.Replace("レ템", pp.get_text(changch1_yungryuk1[j]));
                    sb.Replace("レ높", row_heights);
                    sb.Replace("レ로에", countlp.ToString()); //모든 레 치환
                    all.Append(sb); sb.Remove(0, sb.Length);
                }
                countlp++;

                sb.Append(tablerow3);
                // The annual total adds the first-semester count saved in issus2; for example, 68
                // and 70 give 138.
                int totalissu = issus2 + datelist1.Count;

                sb.Replace("レ템", "▶ 2학기 총 시수: " + datelist1.Count + "시간    ▶ 연간 총 시수: " + totalissu + "시간");

                sb.Replace("レ높", row_heights);
                sb.Replace("レ로에", countlp.ToString()); //모든 레 치환
                all.Append(sb); sb.Remove(0, sb.Length);

                paper_totrow = countlp + 1;
                all.Replace("レ로카운트", paper_totrow.ToString());
                all.Replace("レ엔드로", countlp.ToString());
            }

            // The connections are closed here, before the tail is appended and the file written.
            dc.Close();
            dc1.Close();
            dc2.Close();
            dbcon.Close();

            // The tail fragment closes the document after all the tables.
            all.Append(pp.get_fromfile(savepath + "5tail"));

            String subjs = "";

            // The output name joins the subject names, or the area codes when they are given, with
            // '_', and the trailing separator is trimmed; for example, 국 and 수 give 국_수.
            if (changche_youngyuk == null)
            {
                foreach (String sub in subjlist)
                {
                    subjs += sub + "_";
                }
            }
            else
            {
                foreach (String sub in changche_youngyuk)
                {
                    subjs += sub + "_";
                }
            }

            // The file is written relative to the working directory, replacing any existing file
            // of that name, and its path is then passed to Process.Start.
            StreamWriter xml = new StreamWriter(@".\hwp\" + subjs.Trim('_') + ".hwp");
            xml.Write(all);
            xml.Close();
            System.Diagnostics.Process.Start(@".\hwp\" + subjs.Trim('_') + ".hwp");
        }
    }
}
