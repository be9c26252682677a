/*
 * Builds a yearly teaching-plan table for integrated theme classes as HWP markup text, then saves
 * it to an .hwp file and opens it. Template fragments are read from files, and the placeholders
 * marked with ㄲ in each fragment are filled with rows read from two sources: teaching-hour dates
 * from year_table.mdb, and unit plan rows from sj1.mdb for the first semester or sj2.mdb for the
 * second. sb4work holds one fragment while its placeholders are replaced; it is then appended to
 * sb3save and cleared, so every fragment starts from a clean buffer. hakgi 1 emits only the first
 * semester, 2 only the second, and any other value emits both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.OleDb;
using System.IO;

using System.Diagnostics;

using System.Text;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan {
  public partial class Form1 : Form {

	//////////////////////진도 통합 ///////////////////////////////////////////

	public void save_jujae_tonghap_jindo7(int hakgi, bigo_joung bigoj, bool w_chasii) {
      // Each entry's first character is used as the subject code in year_table.asubj and as the
      // table name in sj1.mdb and sj2.mdb. With only "주" listed, the outer loop runs once.
      List<string> list_joung = new List<string>(1);
	  list_joung.Add("주");
      string[] wlist = null; //창체는 1 2 3학년 활동목록과 했을때 합이 같게 세팅해 주어야 함
      bool w_chasi2 = w_chasii;
      // The g_siilsu_get form is used only as a helper here, for reading template files
      // (get_fromfile), converting cell text (get_text) and normalising subject names
      // (fix_subjsave).
      dravalio.schoolmaster.g_siilsu_get.Form1 frm1 = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
      bool isbangno = false;
      if (IniControl.getIni(@".\sett.ini", "set", "bangno") == "1") {
        isbangno = true;
        //g.Sisu_mdb에서 sisu를 bangsisu로 바꿈
        frm1.conv_bangsisu();
      }



      // These lists are parallel per semester: index i of the year_table lists and of the plan
      // lists describe the same teaching hour. They are cleared before each semester is filled.
      List<string> _asweekt = new List<string>(150);
      List<string> _adate = new List<string>(150);
      List<string> _aday = new List<string>(150);

      List<string> _sdan = new List<string>(150);
      List<string> _ssub = new List<string>(150);
      List<string> scs = new List<string>(150);
      List<string> gs = new List<string>(150);
      List<string> stjun = new List<string>(150);
      List<string> subj = new List<string>(150);
      List<string> so_title = new List<string>(150);
      List<string> mmdd = new List<string>(150);
      List<string> big_title = new List<string>(150);
      List<string> sigi = new List<string>(150);
      List<string> w_ssub = new List<string>(150);
      List<string> w_chasi = new List<string>(150);
      List<string> gg = new List<string>(150);

      List<int> yes_no = new List<int>(20); //과목이 불인정 되어 있는지 아닌지.. 불인정은 0, 인정은 1

      List<string> sggg = new List<string>(150);
      List<string> sgdd = new List<string>(150);
      List<string> sgblank = new List<string>(40);


      string _q = "'창', '자', '동', '봉', '진', '안'";//6개
      List<string> list_q = new List<string>(); //기본 창체 쿼리
      // With wlist null, list_q gets the default six-area list once per subject. list_q[j] is read
      // only by the second-semester query for the '창' subject.
      if (wlist==null) {
        for (int i = 0; i < list_joung.Count; i++) {
            list_q.Add(_q);
        }
      } else {
        foreach (string s2q in wlist) {
            list_q.Add("'" + s2q + "'");
        }
        // Returns before any database is opened when the area list and the subject list differ in
        // length, so nothing is written.
        if (list_q.Count != list_joung.Count) {
            MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
            return;
        }
      }



      string iniyear = IniControl.getIni(@".\usd.ini", "login", "ayear");
      // The three connections stay open for the whole loop: conn1 for the calendar, conn1_1 for
      // first-semester plans, conn1_2 for second-semester plans.
      string q1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\year_table.mdb";
      string q1_1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sj1.mdb";
      string q1_2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sj2.mdb";
      using OleDbConnection conn1 = new OleDbConnection(q1);
      conn1.Open();
      using OleDbConnection conn1_1 = new OleDbConnection(q1_1);
      conn1_1.Open();
      using OleDbConnection conn1_2 = new OleDbConnection(q1_2);
      conn1_2.Open();
      // Only the first row with u1 = '2' is read. st2 (arow) is the ano that splits the calendar:
      // ano < arow is the first semester and ano >= arow is the second. An empty result makes the
      // reads below throw.
      string q = "Select st2, stw From time_table where u1 = '2'";
      OleDbCommand cmd1 = new OleDbCommand(q, conn1);
      OleDbDataReader rd = cmd1.ExecuteReader();
      rd.Read();
      int arow = int.Parse(rd[0].ToString());
      int brow = int.Parse(rd[1].ToString());
      rd.Close();

      //time_table테이블 st2 학기시작주차가 두 번째 학기 시작할때임
      bool basew = true;
      if (IniControl.getIni(@".\sett.ini", "set", "st2week") != "1") { //진도표 자바 st2 week 기초 정보되지 않았을때 계산된 결과를 기초로 사용함 
        basew = false;
      } else {
        // brow (stw) is adjusted only when the st2week setting is "1"; basew records which case
        // applies.
        brow -= 1;
      }

      // All template fragments share this path prefix, and each suffix selects one part: the
      // document head (1pre), the table head, the first and later body rows, the merged week cell,
      // the total row and the tail (5tail).
      string s2path = @".\prt_db\sisucheck\junae_tonghap7\sisucheck_pfdb_";
      string s2tablehead = frm1.get_fromfile(s2path + "2tablehead");
      string s3row1 = frm1.get_fromfile(s2path + "3row1");
      string s3row2 = frm1.get_fromfile(s2path + "3row2");
      string s3w2cell = frm1.get_fromfile(s2path + "cellweek2");
      string s3row3 = frm1.get_fromfile(s2path + "3row3"); //학기 합계행

      StringBuilder sb3save = new StringBuilder(1000000);
      StringBuilder sb4work = new StringBuilder(10000);
      // Closes the current table and opens a new paragraph with PageBreak="true", so each later
      // semester table starts on a new page.
      string s3total = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";
      // The login user value is split on '_', and its first two parts fill the school field of
      // each table head. It needs at least two parts.
      string[] wugim = IniControl.getIni(@".\usd.ini", "login", "user").Split('_');
      //학교명
      string schoolname = IniControl.getIni(@".\usd.ini", "login", "aname");
      //학년도
      string hakn = IniControl.getIni(@".\inis.ini", "ayear", "ayear");


      int tot3 = 0;

      sb3save.Append(frm1.get_fromfile(s2path + "1pre"));

      // The font setting holds at least six values separated by 'ロ'. Indexes 4, 0, 3, 2 and 1 fill
      // font placeholders 1 to 5 and index 5 fills the background colour, in the document head
      // only.
      string[] arr_ = IniControl.getIni(@".\printhml.ini", "gyangsic", "gfont").Split('ロ');
      if (1 == 1) {
        sb3save.Replace("ㄲ폰트1", arr_[4]);
        sb3save.Replace("ㄲ폰트2", arr_[0]);
        sb3save.Replace("ㄲ폰트3", arr_[3]);
        sb3save.Replace("ㄲ폰트4", arr_[2]);
        sb3save.Replace("ㄲ폰트5", arr_[1]);
        sb3save.Replace("ㄲ배경색1", arr_[5]);
      }


      // Set once any table has been emitted; a page break is added before a table only if an
      // earlier table exists.
      bool earlybr = false;





      for (int j = 0; j < list_joung.Count; j++) {
        string sjoung = list_joung[j][0].ToString();





        _asweekt.Clear();
        _adate.Clear();
        _aday.Clear();

        _sdan.Clear();
        _ssub.Clear();
        scs.Clear();
        gs.Clear();
        stjun.Clear();
        subj.Clear();
        so_title.Clear();
        mmdd.Clear();
        big_title.Clear();
        sigi.Clear();
        w_ssub.Clear();
        w_chasi.Clear();
        gg.Clear();

        yes_no.Clear(); //과목이 불인정 되어 있는지 아닌지.. 불인정은 0, 인정은 1

        sggg.Clear();
        sgdd.Clear();
        sgblank.Clear();

        int total = 0;





        //자바 자료
        q = "Select aweekt, adate, aday, ailsu From year_table where ano < " + arow.ToString() + " and asubj = '" + sjoung + "' and ailsu in ( '1', '4', '5') order by ano";
        // Each calendar row with ailsu 1, 4 or 5 counts as one teaching hour, ordered by ano. The
        // number of rows (_adate.Count) is the semester's hour total and the number of table rows.
        OleDbCommand cmd2 = new OleDbCommand(q, conn1);
        rd = cmd2.ExecuteReader();
        while (rd.Read()) {
          _asweekt.Add(rd[0].ToString());
          _adate.Add(rd[1].ToString());
          _aday.Add(rd[2].ToString());
          total++;
        }
        rd.Close();



        // A semester with no teaching hours emits no table, and earlybr stays unchanged for it.
        if (_adate.Count != 0) {
          // Column positions matter below: gs takes the stjun column (index 5), stjun takes sp_t
          // (15), sigi takes sgs (4), w_ssub takes the sigi column (12), w_chasi takes w_ssub (13)
          // and big_title takes big_title (11).
          q = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, sp_t From " + sjoung + " order by sgno";
          OleDbCommand cmd3 = new OleDbCommand(q, conn1_1);
          rd = cmd3.ExecuteReader();
          while (rd.Read()) {
            if (rd[1].ToString() != "") {
              _ssub.Add(rd[1].ToString());
            } else {
              _ssub.Add("-담임 재량-");
            }
            // Stored as "scs/sct", for example "3/5".
            scs.Add(rd[2].ToString() + "/" + rd[3].ToString());
            gs.Add(rd[5].ToString());
            // When w_chasii is set, the sdan text gets the w_chasi column (index 14) appended
            // directly, with no separator.
            if (w_chasi2) {
              _sdan.Add(rd[0].ToString() + rd[14].ToString());
            } else {
              _sdan.Add(rd[0].ToString());
            }
            if (ischangche(rd[6].ToString())) {
              sigi.Add(""); //창체만 시기비고 숫자가 얼마나 차이가 생겼는지 표시안나게 하기 위함
            } else {
              sigi.Add(rd[4].ToString());
            }
            // Converts the short subject code in the subj column to its long name for display and
            // for the summary.
            string s34 = dravalio.schoolmaster.smhamsu.Class1.convert_tolongname(rd[6].ToString());
            subj.Add(s34);
            big_title.Add(rd[11].ToString());
            w_ssub.Add(rd[12].ToString());
            w_chasi.Add(rd[13].ToString());
            so_title.Add(rd[7].ToString());
            mmdd.Add(rd[8].ToString() + "(" + rd[9].ToString() + ")");
            stjun.Add(rd[15].ToString());
          }
          rd.Close();
          // Plan rows are matched to teaching hours by position. When there are more plan rows
          // than hours, only _sdan, subj and big_title are trimmed; the other lists keep their
          // extra entries, which the row loop never reaches. When there are fewer, the gap is
          // padded with review rows below.
          int extra_units = _sdan.Count - _adate.Count;

          if (extra_units > 0) {
            _sdan.RemoveRange(_adate.Count, extra_units);
            subj.RemoveRange(_adate.Count, extra_units);
            big_title.RemoveRange(_adate.Count, extra_units);
          }
          tot3 = 1;
          string texttemp = "ㄲ";
          // Builds row spans for the week cell by walking big_title from the end. Within a run of
          // equal titles every row except the first gets "0", and the first gets the run length
          // once the run ends. Example: [A, A, B] appends 1 (for B), 0, then 2 after the loop;
          // reversing gives [2, 0, 1].
          for (int i = big_title.Count - 1; i >= 0; i--) {
            if (texttemp!="ㄲ") {
              if (big_title[i] == texttemp) {
                gg.Add("0");
                tot3++;
              } else {
                gg.Add(tot3.ToString());
                tot3 = 1;
                texttemp = big_title[i];
              }
            } else {
              texttemp = big_title[i];
            }

          }
          if (texttemp!="ㄲ") {
            gg.Add(tot3.ToString());
          }
          gg.Reverse();
          // Padding rows are added after gg has been built, so each gets its own "1" span and the
          // lists reach _adate.Count entries.
          if (extra_units < 0) {
            extra_units = -1 * extra_units;
            for (int i = 0; i < extra_units; i++) {
              _asweekt.Add("1");
              _sdan.Add("학기말 총정리");
              _ssub.Add("한 학기 동안 배운 내용 총정리하기");
              scs.Add("1/1");
              gs.Add("");
              stjun.Add("");
              subj.Add("");
              sigi.Add("");
              big_title.Add("");
              mmdd.Add("");
              so_title.Add("");
              w_ssub.Add("");
              w_chasi.Add("");
              gg.Add("1");
            }
          }

          // wswhow is the smallest i from 1 to 49 with i*38 > hours. For example, 70 hours gives 2
          // and 10 hours gives 1.
          int wswhow = 1;
          for (int i = 1; i < 50; i++) {
            if (((i) * 38) > _adate.Count) {
              wswhow = i;
              break;
            }
          }
          int tablehigh = 68742;
          int rowhigh = _adate.Count + 1;
          int bigm = rowhigh / wswhow;
          int highplus = 0;
          if (wswhow > 1 && ((_adate.Count + 1) % wswhow) > 0) {
            highplus = 1;
          }
          // Row height is 68742 divided by rows per part plus one, plus one more when the split is
          // uneven. For 70 hours: 71/2 = 35, 71%2 = 1, so 68742/37 = 1857. For 10 hours: 68742/12
          // = 5728, which is capped at 4000.
          int tablehigh2 = tablehigh / (bigm + 1 + highplus);
          if (tablehigh2>4000) {
            tablehigh2 = 4000;
          }
          string tablehigh3 = tablehigh2.ToString();

          // Runs for every hakgi except 2.
          if (hakgi != 2) { //원본 쪽


          // The first subject's first-semester table follows the document head directly; later
          // subjects get a page break before it.
          if (j == 0) {

          } else {
            if (earlybr) {
              sb3save.Append(s3total);
            }

          }
          earlybr = true;

          // The table head gets the title, the semester label, the school and the row height.
          sb4work.Append(s2tablehead);
          sb4work.Replace("ㄲ높", tablehigh3);
          sb4work.Replace("ㄲ교과지도계획", "주제 통합 교육과정 연간지도계획");
          sb4work.Replace("ㄲ학년", hakn + "학년도 1학기");
          sb4work.Replace("ㄲ학교", wugim[0] + " " + wugim[1]);
          // The last column header "비 고" is renamed to match the content chosen by bigoj for the
          // ㄲ템 cells.
          if (bigoj == bigo_joung.b_sigi) {
            sb4work.Replace("비 고", "시기");
          } else if (bigoj == bigo_joung.b_jujaea) {
            sb4work.Replace("비 고", "주제어");
          }
            sb3save.Append(sb4work);
          sb4work.Remove(0, sb4work.Length);

          
          // Body rows are numbered from 3, so row i gets i+3 in ㄲ로에.
          int ehwcount = 2;

          for (int i = 0; i < _adate.Count; i++) {
            ehwcount++;
            if (i != 0) {
                sb4work.Append(s3row2);
            } else {
                sb4work.Append(s3row1);
            }
            // A "0" span removes the merged week cell markup from the row; s3w2cell must appear
            // verbatim in the row template for this to match. Otherwise the first ㄲ로스팬주 gets the
            // run length.
            if (gg[i] == "0") {
              sb4work.Replace(s3w2cell, "");
            } else {
              sb4work.Replace("ㄲ로스팬주", gg[i]);
            }
            
            // Any ㄲ로스팬주 left in the row, including other cells or the removed-cell case, becomes a
            // span of 1.
            sb4work.Replace("ㄲ로스팬주", "1");
              
            sb4work.Replace("ㄲ주", frm1.get_text(big_title[i]));
            sb4work.Replace("ㄲ날", mmdd[i]);
            sb4work.Replace("ㄲ요", subj[i]);
            sb4work.Replace("ㄲ학", frm1.get_text(_ssub[i]));
            sb4work.Replace("ㄲ전", frm1.get_text(_sdan[i]));
            sb4work.Replace("ㄲ차", scs[i]);
            sb4work.Replace("ㄲ쪽", frm1.get_text(sigi[i]));
            // b_sigi fills the last column from the sigi column, b_jujaea from sp_t, and any other
            // choice from stjun.
            if (bigoj == bigo_joung.b_sigi) {
              sb4work.Replace("ㄲ템", frm1.get_text(w_ssub[i]));
            } else if (bigoj == bigo_joung.b_jujaea) {
              sb4work.Replace("ㄲ템", frm1.get_text(stjun[i]));
            } else {
              sb4work.Replace("ㄲ템", frm1.get_text(gs[i]));
            }

            sb4work.Replace("ㄲ높", tablehigh3);
            sb4work.Replace("ㄲ로에", ehwcount.ToString());

            sb3save.Append(sb4work);
            sb4work.Remove(0, sb4work.Length);
          }

          // subj has exactly one entry per teaching hour here, so the counts sum to the semester
          // total.
          List<string> subj_Unique = new List<string>(12);
          List<int> subj_Cnt = new List<int>(12);
          string subj_summary = "▶";
          foreach (string ess in subj) {

            string subj_save = frm1.fix_subjsave(ess);
            if (subj_Unique.Contains(subj_save)) {
              subj_Cnt[subj_Unique.IndexOf(subj_save)]++;
            } else {
              subj_Unique.Add(subj_save);
              subj_Cnt.Add(1);
            }
          }
          for (int i = 0; i < subj_Unique.Count; i++) {
            subj_summary += subj_Unique[i] + "(" + subj_Cnt[i].ToString() + ")" + ", ";
          }
          // Trim drops the trailing space and TrimEnd drops the final comma, leaving "▶A(3),
          // B(2)".
          subj_summary = subj_summary.Trim().TrimEnd(',');




          // The total row takes the next row number after the last body row.
          ehwcount++;
          sb4work.Append(s3row3);
          sb4work.Replace("ㄲ템", "▶ 1학기 총 시수: " + _adate.Count.ToString() + "시간" + "   " + subj_summary);
          sb4work.Replace("ㄲ높", tablehigh3);
          sb4work.Replace("ㄲ로에", ehwcount.ToString());
          sb3save.Append(sb4work);
                sb4work.Remove(0, sb4work.Length);
          // Fills the row count and end-row placeholders throughout all text built so far. For 70
          // hours: body rows 3 to 72, total row 73, ㄲ엔드로 73 and ㄲ로카운트 74. Placeholders already
          // filled for an earlier table are not changed again.
          int ehwcount2 = ehwcount + 1;
          sb3save.Replace("ㄲ로카운트", ehwcount2.ToString());
          sb3save.Replace("ㄲ엔드로", ehwcount.ToString());

          }
        }
        // Runs for every hakgi except 1. It repeats the first-semester steps against sj2.mdb, with
        // the calendar rows from ano >= arow.
        if (hakgi != 1) {


        _asweekt.Clear();
        _adate.Clear();
        _aday.Clear();

        _sdan.Clear();
        _ssub.Clear();
        scs.Clear();
        gs.Clear();
        stjun.Clear();
        subj.Clear();
        so_title.Clear();
        mmdd.Clear();
        big_title.Clear();
        sigi.Clear();
        w_ssub.Clear();
        w_chasi.Clear();
        gg.Clear();

        yes_no.Clear(); //과목이 불인정 되어 있는지 아닌지.. 불인정은 0, 인정은 1

        sggg.Clear();
        sgdd.Clear();
        sgblank.Clear();


        total = 0;
        // '국' also counts calendar rows coded '듣', '읽' and '쓰'. '창' uses the area list from
        // list_q; every other subject matches its own code.
        q = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + arow.ToString() + " and asubj = '" + sjoung + "' and ailsu in ( '1', '4', '5') order by ano";
        if (sjoung == "국") {
          q = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + arow.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
        } else if (sjoung == "창") {
          q = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + arow.ToString() + " and asubj in (" + list_q[j] + ") and ailsu in ( '1', '4', '5') order by ano";
        }
        OleDbCommand cmd12 = new OleDbCommand(q, conn1);
        rd = cmd12.ExecuteReader();
        while (rd.Read()) {
          _asweekt.Add(rd[0].ToString());
          _adate.Add(rd[1].ToString());
          _aday.Add(rd[2].ToString());

          total++;
        }
        rd.Close();



        if (_adate.Count != 0) {
          q = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, sp_t From " + sjoung + " order by sgno";
          OleDbCommand cmd34 = new OleDbCommand(q, conn1_2);
          rd = cmd34.ExecuteReader();
          while (rd.Read()) {
            if (rd[1].ToString() != "") {
              _ssub.Add(rd[1].ToString());
            } else {
              _ssub.Add("-담임 재량-");
            }
            scs.Add(rd[2].ToString() + "/" + rd[3].ToString());
            gs.Add(rd[5].ToString());
            if (w_chasi2) {
              _sdan.Add(rd[0].ToString() + rd[14].ToString());
            } else {
              _sdan.Add(rd[0].ToString());
            }
            if (ischangche(rd[6].ToString())) {
              sigi.Add(""); //창체만 시기비고 숫자가 얼마나 차이가 생겼는지 표시안나게 하기 위함
            } else {
              sigi.Add(rd[4].ToString());
            }
            string s34 = dravalio.schoolmaster.smhamsu.Class1.convert_tolongname(rd[6].ToString());
            subj.Add(s34);
            big_title.Add(rd[11].ToString());
            w_ssub.Add(rd[12].ToString());
            w_chasi.Add(rd[13].ToString());
            so_title.Add(rd[7].ToString());
            mmdd.Add(rd[8].ToString() + "(" + rd[9].ToString() + ")");
            stjun.Add(rd[15].ToString());
          }
          rd.Close();
          // Same matching rule as the first semester: trim the excess or pad the shortfall.
          int extra_units = _sdan.Count - _adate.Count;

          if (extra_units > 0) {
            _sdan.RemoveRange(_adate.Count, extra_units);
            subj.RemoveRange(_adate.Count, extra_units);
            big_title.RemoveRange(_adate.Count, extra_units);
          }


          // Same backward span build as the first semester, over the trimmed big_title.
          tot3 = 1;
          string texttemp = "ㄲ";
          for (int i = big_title.Count - 1; i >= 0; i--) {
            if (texttemp!="ㄲ") {
              if (big_title[i] == texttemp) {
                gg.Add("0");
                tot3++;
              } else {
                gg.Add(tot3.ToString());
                tot3 = 1;
                texttemp = big_title[i];
              }
            } else {
              texttemp = big_title[i];
            }

          }
          if (texttemp!="ㄲ") {
            gg.Add(tot3.ToString());
          }
          gg.Reverse();


          if (extra_units < 0) {
            extra_units = -1 * extra_units;
            for (int i = 0; i < extra_units; i++) {
              _asweekt.Add("1");
              _sdan.Add("학기말 총정리");
              _ssub.Add("한 학기 동안 배운 내용 총정리하기");
              scs.Add("1/1");
              gs.Add("");
              stjun.Add("");
              subj.Add("");
              sigi.Add("");
              big_title.Add("");
              mmdd.Add("");
              so_title.Add("");
              w_ssub.Add("");
              w_chasi.Add("");
              gg.Add("1");
            }
          }






          // Same part count and row height calculation as the first semester.
          int wswhow = 1;
          for (int i = 1; i < 50; i++) {
            if (((i) * 38) > _adate.Count) {
              wswhow = i;
              break;
            }
          }
          int tablehigh = 68742;
          int rowhigh = _adate.Count + 1;
          int bigm = rowhigh / wswhow;
          int highplus = 0;
          if (wswhow > 1 && ((_adate.Count + 1) % wswhow) > 0) {
            highplus = 1;
          }
          int tablehigh2 = tablehigh / (bigm + 1 + highplus);
          if (tablehigh2>4000) {
            tablehigh2 = 4000;
          }
          string tablehigh3 = tablehigh2.ToString();






          // A page break is skipped only for the first subject when hakgi is neither 0 nor 1,
          // which here means only the second semester is emitted. When both semesters are emitted,
          // the second table starts on a new page.
          if (j == 0 && hakgi != 0 && hakgi != 1) {

          } else {
            if (earlybr) {
              sb3save.Append(s3total);
            }
          }
          earlybr = true;




          // The table head is filled the same way as the first semester, with the label "2학기".
          sb4work.Append(s2tablehead);
          sb4work.Replace("ㄲ교과지도계획", "주제 통합 교육과정 연간지도계획");
          sb4work.Replace("ㄲ학년", hakn + "학년도 2학기");
          sb4work.Replace("ㄲ학교", wugim[0] + " " + wugim[1]);
          sb4work.Replace("ㄲ높", tablehigh3);
          if (bigoj == bigo_joung.b_sigi) {
            sb4work.Replace("비 고", "시기");
          } else if (bigoj == bigo_joung.b_jujaea) {
            sb4work.Replace("비 고", "주제어");
          }
          sb3save.Append(sb4work);
          sb4work.Remove(0, sb4work.Length);

          // Row numbering restarts at 3 for this table.
          int ehwcount = 2;

          for (int i = 0; i < _adate.Count; i++) {
            ehwcount++;
            if (i != 0) {
              sb4work.Append(s3row2);
            } else {
              sb4work.Append(s3row1);
            }
            if (gg[i] == "0") {
              sb4work.Replace(s3w2cell, "");
            } else {
              sb4work.Replace("ㄲ로스팬주", gg[i]);
            }

            sb4work.Replace("ㄲ로스팬주", "1");
            // The week value is parsed only when st2week is "1", and the parse throws if the value
            // is not an integer. The same happens whether or not bangno is set.
            if (basew) {
              if (!isbangno) {
                 int.Parse(_asweekt[i]);

              } else {
                 int.Parse(_asweekt[i]);
              }
            }

            sb4work.Replace("ㄲ주", frm1.get_text(big_title[i]));
            sb4work.Replace("ㄲ날", mmdd[i]);
            sb4work.Replace("ㄲ요", subj[i]);
            sb4work.Replace("ㄲ학", frm1.get_text(_ssub[i]));
            sb4work.Replace("ㄲ전", frm1.get_text(_sdan[i]));
            sb4work.Replace("ㄲ차", scs[i]);
            sb4work.Replace("ㄲ쪽", frm1.get_text(sigi[i]));
            // The last column source follows the same bigoj mapping as the first semester.
            if (bigoj == bigo_joung.b_sigi) {
              sb4work.Replace("ㄲ템", frm1.get_text(w_ssub[i]));
            } else if (bigoj == bigo_joung.b_jujaea) {
              sb4work.Replace("ㄲ템", frm1.get_text(stjun[i]));
            } else {
              sb4work.Replace("ㄲ템", frm1.get_text(gs[i]));
            }

            sb4work.Replace("ㄲ높", tablehigh3);
            sb4work.Replace("ㄲ로에", ehwcount.ToString());
            sb3save.Append(sb4work);
            sb4work.Remove(0, sb4work.Length);
          }

          // The subject summary is built the same way as the first semester, with one count per
          // teaching hour.
          List<string> subj_Unique = new List<string>(12);
          List<int> subj_Cnt = new List<int>(12);
          string subj_summary = "▶";
          foreach (string ess in subj) {
            string subj_save = frm1.fix_subjsave(ess);
            if (subj_Unique.Contains(subj_save)) {
              subj_Cnt[subj_Unique.IndexOf(subj_save)]++;
            } else {
              subj_Unique.Add(subj_save);
              subj_Cnt.Add(1);
            }
          }
          for (int i = 0; i < subj_Unique.Count; i++) {
            subj_summary += subj_Unique[i] + "(" + subj_Cnt[i].ToString() + ")" + ", ";
          }
          subj_summary = subj_summary.Trim().TrimEnd(',');


          ehwcount++;
          sb4work.Append(s3row3);
          // The total row shows the hour count and the per-subject counts for the second semester.
          sb4work.Replace("ㄲ템", "▶ 2학기 총 시수: " + _adate.Count.ToString() + "시간" + "   " + subj_summary);
          sb4work.Replace("ㄲ높", tablehigh3);
          sb4work.Replace("ㄲ로에", ehwcount.ToString());
          sb3save.Append(sb4work);
          sb4work.Remove(0, sb4work.Length);
          // Only placeholders left from the second semester's head and rows remain to be filled
          // here.
          int ehwcount2 = ehwcount + 1;
          sb3save.Replace("ㄲ로카운트", ehwcount2.ToString());
          sb3save.Replace("ㄲ엔드로", ehwcount.ToString());
        }
        }
        
      }

        // The document tail is appended after all subjects and semesters, closing the markup
        // opened by the document head.
        conn1.Close();
        conn1_1.Close();
        conn1_2.Close();

        sb3save.Append(frm1.get_fromfile(s2path + "5tail"));

        string savename = "주제통합_연간지도계획";
        StreamWriter strw;
        // The file goes into the hwp folder under the working directory and replaces any earlier
        // file with the same name.
        strw = new StreamWriter(@".\hwp\" + savename + ".hwp");
        strw.Write(sb3save);
        strw.Close();
        // Opens the saved file with the program the system has registered for .hwp files.
        Process.Start(@".\hwp\" + savename + ".hwp");




      

    }	//진도표 통합 끝



  }
}
