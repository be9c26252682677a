/*
 * Builds the yearly teaching plan for the theme-integrated curriculum as HWP-style markup, writes
 * it to a file and starts that file. For each subject it reads that semester's lesson slots from
 * year_table and the matching plan rows from a table named by the subject in sj1.mdb (first
 * semester) or sj2.mdb (second semester). It lines the two lists up and fills template snippets
 * that g_siilsu_get loads from files under prt_db. body_all is a scratch buffer: each snippet is
 * appended, its placeholder tokens are replaced, and then it is moved into head_all and cleared.
 * Replacements therefore touch only the current snippet, and head_all collects the whole document.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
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
		/// hakgi picks the semesters: 1 builds only the first-semester table, 2 only the second,
		/// and any other value both. bigoj picks the data for the last column and renames its
		/// header. w_chasii appends the w_chasi column to each y_what entry.
		/// </summary>
		public void save_jujae_tonghap_jindo8(int hakgi, bigo_joung bigoj, bool w_chasii)
		{
			// The first character of each entry is used both as the asubj code in year_table and
			// as the plan table name in sj1/sj2.
			List<string> subjlist = new List<string>(1);
			subjlist.Add("주");
			string[] kk = null;

			bool w_chasi = w_chasii;

			dravalio.schoolmaster.g_siilsu_get.Form1 g_siilsu_get = new dravalio.schoolmaster.g_siilsu_get.Form1(1);

			bool isbangno = false;
			if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
			{
				isbangno = true;
				g_siilsu_get.conv_bangsisu();
			}

			List<string> year_week = new List<string>(150);
			List<string> year_day = new List<string>(150);
			List<string> year_yil = new List<string>(150);

			List<string> y_where = new List<string>(150);
			List<string> y_what = new List<string>(150);
			List<string> y_why = new List<string>(150);
			List<string> y_highlvl = new List<string>(150);
			List<string> y_bigo = new List<string>(150);
			List<string> y_yes = new List<string>(150);

			List<string> y_mmdd = new List<string>(150);
			List<string> y_rowspan = new List<string>(150);
			List<string> y_sshh = new List<string>(150);
			List<string> y_sname = new List<string>(150);
			List<string> y_semo = new List<string>(150);
			List<string> y_sigi = new List<string>(150);

			List<string> y_spt = new List<string>(150);
			List<string> y_extra = new List<string>(150);

			List<int> event_stop = new List<int>(20);
			List<string> y_w_ssub = new List<string>(150);
			List<string> y_w_chasi = new List<string>(150);
			List<string> y_w_nae = new List<string>(40);

			// A quoted, comma-separated list that fits straight into an SQL IN clause; the
			// second-semester query uses it when the subject is '창'.
			string changche_ssub = "'창', '자', '동', '봉', '진', '안'";
			List<string> ssub = new List<string>();
			// When kk is null, every subject gets the same list. Otherwise each kk entry is
			// quoted, and the count must match subjlist because ssub is indexed by the subject's
			// position.
			if (kk == null)
			{
				for (int inc = 0; inc < subjlist.Count; inc++)
				{
					ssub.Add(changche_ssub);
				}
			}
			else
			{
				foreach (string jjj in kk)
				{
					ssub.Add("'" + jjj + "'");
				}
				if (ssub.Count != subjlist.Count)
				{
					MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
					return;
				}
			}

			string nownow = IniControl.getIni(".\\usd.ini", "login", "ayear");

			// year_table.mdb holds the lesson slots and time_table, sj1.mdb the first-semester
			// plan tables and sj2.mdb the second-semester ones. All three stay open for the whole
			// subject loop.
			string c_n_year = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb";
			string c_n_edit = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
			string c_n_hopa = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";

			using OleDbConnection cn_nyear = new OleDbConnection(c_n_year);
			cn_nyear.Open();
			using OleDbConnection cn_edit = new OleDbConnection(c_n_edit);
			cn_edit.Open();
			using OleDbConnection cn_hopa = new OleDbConnection(c_n_hopa);
			cn_hopa.Open();

			// Only the first row with u1 = '2' is read. st2 is the week number that splits
			// year_table rows into semesters by ano. Int32.Parse throws if either column is not an
			// integer.
			string sql1 = "Select st2, stw From time_table where u1 = '2'";
			OleDbCommand cmd1 = new OleDbCommand(sql1, cn_nyear);
			OleDbDataReader reader;
			reader = cmd1.ExecuteReader();
			reader.Read();
			int std_start_week = Int32.Parse(reader[0].ToString());
			int wknum = Int32.Parse(reader[1].ToString());
			reader.Close();

			// When the st2week setting is "1", wknum is reduced by one.
			bool st2week = true;
			if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
			{
				st2week = false;
			}
			else
			{
				wknum = wknum - 1;
			}

			// Common prefix of the template files; each get_fromfile call adds a suffix, such as
			// "2tablehead" for the table header.
			string prt_db_path = ".\\prt_db\\sisucheck\\junae_tonghap8\\sisucheck_pfdb_";

			string tablehead = g_siilsu_get.get_fromfile(prt_db_path + "2tablehead");
			string row1 = g_siilsu_get.get_fromfile(prt_db_path + "3row1");
			string row2 = g_siilsu_get.get_fromfile(prt_db_path + "3row2");

			string cellweek2 = g_siilsu_get.get_fromfile(prt_db_path + "cellweek2");
			string row3 = g_siilsu_get.get_fromfile(prt_db_path + "3row3");

			StringBuilder head_all = new StringBuilder(1000000);
			StringBuilder body_all = new StringBuilder(10000);

			// Closes the current table and opens a paragraph with PageBreak="true", so the next
			// table starts on a new page.
			string newpp = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";
			
			// ges needs at least two '_'-separated parts, because ges[0] and ges[1] fill the
			// school placeholder.
			string[] ges = IniControl.getIni(".\\usd.ini", "login", "user").Split('_');
			string[] gesname = IniControl.getIni(".\\usd.ini", "login", "aname").Split('_');
			string nyear = IniControl.getIni(".\\inis.ini", "ayear", "ayear");

			int jujainum = 0;

			head_all.Append(g_siilsu_get.get_fromfile(prt_db_path + "1pre"));
			// The setting must split on 'ロ' into at least six parts. Indexes 0 to 5 fill the five
			// font placeholders and the background colour placeholder of the preamble.
			string[] gfont = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
			head_all.Replace("□폰트1", gfont[4]);
			head_all.Replace("□폰트2", gfont[0]);
			head_all.Replace("□폰트3", gfont[3]);
			head_all.Replace("□폰트4", gfont[2]);
			head_all.Replace("□폰트5", gfont[1]);
			head_all.Replace("□배경색1", gfont[5]);

			// Stays false until a table has been written, so no page break comes before the first
			// table.
			bool is_first = false;

			#region ssub_convert jijak / all ========================================================
			// For each subject the first and second semesters are built in turn. Every row list is
			// cleared first, so nothing carries over from the previous subject.
			for (int allzz = 0; allzz < subjlist.Count; allzz++)
			{
				char chat = subjlist[allzz][0];
				string ssubj = chat.ToString();
				year_week.Clear();
				year_day.Clear();
				year_yil.Clear();
				y_where.Clear();
				y_what.Clear();
				y_why.Clear();
				y_highlvl.Clear();
				y_bigo.Clear();
				y_yes.Clear();
				y_mmdd.Clear();
				y_rowspan.Clear();
				y_sshh.Clear();
				y_sname.Clear();
				y_semo.Clear();
				y_sigi.Clear();
				y_spt.Clear();
				y_extra.Clear();
				event_stop.Clear();
				y_w_ssub.Clear();
				y_w_chasi.Clear();
				y_w_nae.Clear();
				jujainum = 0;

				// First-semester slots are the rows with ano below the second-semester start week
				// and ailsu 1, 4 or 5, in ano order. Their number is the number of rows the table
				// must hold.
				sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + std_start_week.ToString() + " and asubj = '" + ssubj + "' and ailsu in ( '1', '4', '5') order by ano";
				cmd1 = new OleDbCommand(sql1, cn_nyear);
				reader = cmd1.ExecuteReader();
				while (reader.Read())
				{
					year_week.Add(reader[0].ToString());
					year_day.Add(reader[1].ToString());
					year_yil.Add(reader[2].ToString());
					jujainum = jujainum + 1;
				}
				reader.Close();

				// With no slots, no first-semester table is written for this subject.
				if (year_day.Count != 0)
				{
					// Columns are read by index, so the select-list order matters: in this query
					// w_nae is column 16 and sp_t is column 17.
					sql1 = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, wwsub, w_nae, sp_t From " + ssubj + " order by sgno";
					OleDbCommand cmd3 = new OleDbCommand(sql1, cn_edit);
					reader = cmd3.ExecuteReader();
					while (reader.Read())
					{
						// An empty ssub gets a fixed placeholder text instead of the "sdan ☞ ssub"
						// form.
						if (reader[1].ToString() != "")
						{
							y_where.Add(reader[0].ToString() + " ☞ " + reader[1].ToString());
						}
						else
						{
							y_where.Add("-담임 재량-");
						}
						y_yes.Add(reader[2].ToString() + "/" + reader[3].ToString());
						y_bigo.Add(reader[5].ToString());
						if (w_chasi)
						{
							y_what.Add(reader[0].ToString() + reader[14].ToString());
						}
						else
						{
							y_what.Add(reader[0].ToString());
						}
						// y_why stays empty for subjects ischangche accepts, so the page column is
						// blank for them.
						if (ischangche(reader[6].ToString()))
						{
							y_why.Add("");
						}
						else
						{
							y_why.Add(reader[4].ToString());
						}
						string t_convert = Class1.convert_tolongname(reader[6].ToString());
						y_highlvl.Add(t_convert);
						y_sigi.Add(reader[12].ToString());

						y_semo.Add(reader[11].ToString());
						y_sname.Add(reader[7].ToString());

						string post_mmdd = reader[8].ToString() + "(" + reader[9].ToString() + ")";
						y_mmdd.Add(post_mmdd);
						y_spt.Add(reader[17].ToString());

						// 표준성취기준 2개 이상 이면 arry + (스타일 목록)(코드) (스타일 목록)(코드)
						string sir_w_chasi = reader[15].ToString();
						// wwsub holds entries separated by 'コ', each with parts separated by 'レ'.
						// Entries with three or more parts become "(part0) part1 ☞ part2" lines
						// joined by CRLF, and shorter entries are dropped. With no wwsub, the
						// first 'レ' part of w_nae and then w_ssub are used.
						if (sir_w_chasi != "")
						{
							string sir_wchasi = "";
							string[] kar1 = sir_w_chasi.Split('コ');
							foreach (string ii1 in kar1)
							{
								string[] kar2 = ii1.Split('レ');
								if (kar2.Length >= 3)
								{
									sir_wchasi = sir_wchasi + "(" + kar2[0] + ") " + kar2[1] + " ☞ " + kar2[2] + "\r\n";
								}
							}
							y_sshh.Add(sir_wchasi.TrimEnd('\n').TrimEnd('\r'));
						}
						else
						{
							y_sshh.Add(reader[16].ToString().Split('レ')[0] + " ☞ " + reader[13].ToString());
						}
					}
					reader.Close();

					// A positive difference means more plan rows than slots, so y_what, y_highlvl
					// and y_semo are cut to the slot count. The other lists keep their extra rows,
					// but the row loop stops at year_day.Count.
					int n_year_count = y_what.Count - year_day.Count;
					if (n_year_count > 0)
					{
						y_what.RemoveRange(year_day.Count, n_year_count);
						y_highlvl.RemoveRange(year_day.Count, n_year_count);
						y_semo.RemoveRange(year_day.Count, n_year_count);
					}
					jujainum = 1;
					// Walks y_semo backwards to merge consecutive equal big_title values into one
					// cell, with "ㄹ" marking that no title has been seen yet. The first row of
					// each run gets the run length and the following rows get "0". Example: [A, A,
					// B] adds 1 for B, then "0", then 2 after the loop, which reverses to [2, 0,
					// 1]. An empty y_semo adds nothing.
					string reye = "ㄹ";
					for (int starting = y_semo.Count - 1; starting >= 0; starting--)
					{
						if (reye != "ㄹ")
						{
							if (y_semo[starting] == reye)
							{
								y_rowspan.Add("0");
								jujainum = jujainum + 1;
							}
							else
							{
								y_rowspan.Add(jujainum.ToString());
								jujainum = 1;
								reye = y_semo[starting];
							}
						}
						else
						{
							reye = y_semo[starting];
						}
					}
					// Adds the length of the topmost run, which the loop itself never emits.
					if (reye != "ㄹ")
					{
						y_rowspan.Add(jujainum.ToString());
					}
					y_rowspan.Reverse();


					// 차이가 나는 수만큼 빈 셀 추가
					if (n_year_count < 0)
					{
						n_year_count = -1 * n_year_count;
						for (int empty = 0; empty < n_year_count; empty++)
						{
							y_rowspan.Add("1");
							y_what.Add("학기말 총정리");
							y_where.Add("한 학기 동안 배운 내용 총정리하기");
							y_yes.Add("1/1");
							y_why.Add("");
							y_sigi.Add("");
							y_semo.Add("");
							y_sname.Add("");
							y_highlvl.Add("");
							y_bigo.Add("");
							y_sshh.Add("");
							y_spt.Add("");
							y_mmdd.Add("");
						}
					}

					// 페이지 나누기
					jujainum = 1;
					// Picks the smallest page count i with i * 35 > slots, which is about 35 rows
					// per page; 40 slots gives 2.
					for (int i = 1; i < 50; i++)
					{
						if ((i * 35) > year_day.Count)
						{
							jujainum = i;
							break;
						}
					}

					// The row height spreads the page height over the rows per page. For 40 slots:
					// col_cnt = 41 / 2 = 20, 41 % 2 = 1 so extr = 1, and 68742 / 22 = 3124. For 10
					// slots: one page, col_cnt = 11, and 68742 / 12 = 5728, which is capped to
					// 4000.
					int toheight = 68742;
					int col_cnt = (year_day.Count + 1) / jujainum;
					int extr = 0;
					if (jujainum > 1)
						if (((year_day.Count + 1) % jujainum) > 0)
						{
							extr = 1; // 남는게 있으면 1줄 추가
						}
					int basic_height = toheight / (col_cnt + 1 + extr);
					if (basic_height > 4000) basic_height = 4000;

					string input_basic_height = basic_height.ToString();

					// 1학기 시작
					if (hakgi != 2)
					{
						if (allzz != 0)
						{
							if (is_first) head_all.Append(newpp);
						}
						is_first = true;
						body_all.Append(tablehead);
						body_all.Replace("□높", input_basic_height);
						body_all.Replace("□교과지도계획", "주제 통합 교육과정 연간지도계획");
						body_all.Replace("□학년", nyear + "학년도 1학기");
						body_all.Replace("□학교", ges[0] + " " + ges[1]);
						// Renames the header of the last column to match what bigoj puts in it;
						// for other values the header is left as it is.
						if (bigoj == bigo_joung.b_sigi)
						{
							body_all.Replace("비 고", "시기");
						}
						else if (bigoj == bigo_joung.b_chasi)
						{
							body_all.Replace("비 고", "차시");
						}
						else if (bigoj == bigo_joung.b_page)
						{
							body_all.Replace("비 고", "쪽수");
						}
						else if (bigoj == bigo_joung.b_jujaea)
						{
							body_all.Replace("비 고", "주제어");
						}

						head_all.Append(body_all);
						// Clearing body_all keeps later Replace calls from touching snippets
						// already moved into head_all.
						body_all.Remove(0, body_all.Length);

						// Data rows get row indexes from 3 on, because row_endi is incremented
						// before each use.
						int row_endi = 2;
						for (int zz = 0; zz < year_day.Count; zz++)
						{
							row_endi = row_endi + 1;
							if (zz != 0)
							{
								body_all.Append(row2);
							}
							else
							{
								// row1 is the template for the first data row and row2 for every
								// later row.
								body_all.Append(row1);
							}

							// Rows covered by a merged cell above lose the cellweek2 snippet.
							// Other rows get their run length in the span placeholder, and any
							// span placeholder still left becomes 1.
							if (y_rowspan[zz] == "0")
							{
								body_all.Replace(cellweek2, "");
							}
							else
							{
								body_all.Replace("□로스팬주", y_rowspan[zz]);
							}
							body_all.Replace("□로스팬주", "1");

							body_all.Replace("□주1", g_siilsu_get.get_text(y_semo[zz]));
							body_all.Replace("□날", y_mmdd[zz]);
							body_all.Replace("□요", y_highlvl[zz]);
							body_all.Replace("□학", g_siilsu_get.get_text(y_where[zz]));
							body_all.Replace("□전", g_siilsu_get.get_tag2("3", "5", g_siilsu_get.get_text(y_sshh[zz])));
							// Last column by bigoj: sigi, "scs/sct" from y_yes, sgs from y_why,
							// sp_t, or stjun when no case matches.
							if (bigoj == bigo_joung.b_sigi)
							{
								body_all.Replace("□템", g_siilsu_get.get_text(y_sigi[zz]));
							}
							else if (bigoj == bigo_joung.b_chasi)
							{
								body_all.Replace("□템", y_yes[zz]);
							}
							else if (bigoj == bigo_joung.b_page)
							{
								body_all.Replace("□템", g_siilsu_get.get_text(y_why[zz]));
							}
							else if (bigoj == bigo_joung.b_jujaea)
							{
								body_all.Replace("□템", g_siilsu_get.get_text(y_spt[zz]));
							}
							else
							{
								body_all.Replace("□템", g_siilsu_get.get_text(y_bigo[zz]));
							}
							body_all.Replace("□높", input_basic_height);
							body_all.Replace("□로에", row_endi.ToString());

							head_all.Append(body_all);
							body_all.Remove(0, body_all.Length);
						}

						// Tallies y_highlvl after fix_subjsave in first-seen order; X, X, Y gives
						// "▶X(2), Y(1)". Trim followed by TrimEnd(',') removes the trailing ", ".
						// Filler rows are counted too.
						List<string> sungchae_list = new List<string>(12);
						List<int> sungchae_cnt = new List<int>(12);
						string total_sum = "▶";
						foreach (string sungchae in y_highlvl)
						{
							string sungchae_save = g_siilsu_get.fix_subjsave(sungchae);
							if (sungchae_list.Contains(sungchae_save))
							{
								int indexo = sungchae_list.IndexOf(sungchae_save);
								sungchae_cnt[indexo] += 1;
							}
							else
							{
								sungchae_list.Add(sungchae_save);
								sungchae_cnt.Add(1);
							}
						}
						for (int tjaw0 = 0; tjaw0 < sungchae_list.Count; tjaw0++)
						{
							total_sum = total_sum + sungchae_list[tjaw0] + "(" + sungchae_cnt[tjaw0] + "), ";
						}

						total_sum = total_sum.Trim().TrimEnd(',');
						row_endi = row_endi + 1;
						body_all.Append(row3);
						// The total is year_day.Count, the number of slots, and not the number of
						// plan rows.
						body_all.Replace("□템", "▶ 1학기 총 시수: " + year_day.Count + "시간   " + total_sum);

						body_all.Replace("□높", input_basic_height);
						body_all.Replace("□로에", row_endi.ToString());
						head_all.Append(body_all);
						body_all.Remove(0, body_all.Length);
						// These tokens are replaced across all of head_all. Earlier tables already
						// had theirs replaced, so only the current table's header takes this row
						// count and last row index.
						int row_count_end = row_endi + 1;
						head_all.Replace("□로카운트", row_count_end.ToString());
						head_all.Replace("□엔드로", row_endi.ToString());
					}
					
				}

				// hakgi 1 skips the second semester for every subject.
				if (hakgi == 1)
				{
					continue;
				}

				year_week.Clear();
				year_day.Clear();
				year_yil.Clear();
				y_where.Clear();
				y_what.Clear();
				y_why.Clear();
				y_highlvl.Clear();
				y_bigo.Clear();
				y_yes.Clear();
				y_mmdd.Clear();
				y_rowspan.Clear();
				y_sshh.Clear();
				y_sname.Clear();
				y_semo.Clear();
				y_sigi.Clear();
				y_spt.Clear();
				y_extra.Clear();
				event_stop.Clear();
				y_w_ssub.Clear();
				y_w_chasi.Clear();
				y_w_nae.Clear();
				jujainum = 0;

				// Second-semester slots have ano at or above the start week. For '국' several
				// subject codes are combined, and for '창' the ssub list at this subject's position
				// is used.
				sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + std_start_week.ToString() + " and asubj = '" + ssubj + "' and ailsu in ( '1', '4', '5') order by ano";
				if (ssubj == "국")
				{
					sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + std_start_week.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
				}
				else if (ssubj == "창")
				{
					sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + std_start_week.ToString() + " and asubj in (" + ssub[allzz] + ") and ailsu in ( '1', '4', '5') order by ano";
				}
				
				cmd1 = new OleDbCommand(sql1, cn_nyear);
				reader = cmd1.ExecuteReader();
				while (reader.Read())
				{
					year_week.Add(reader[0].ToString());
					year_day.Add(reader[1].ToString());
					year_yil.Add(reader[2].ToString());
					jujainum = jujainum + 1;
				}
				reader.Close();

				if (year_day.Count != 0)
				{
					// This select list has no w_nae, so here sp_t is column 16, not 17.
					sql1 = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, w_ssub, w_chasi, wwsub, sp_t From " + ssubj + " order by sgno";
					OleDbCommand cmd3 = new OleDbCommand(sql1, cn_hopa);
					reader = cmd3.ExecuteReader();
					while (reader.Read())
					{
						// Here y_where uses ssub alone, without the sdan prefix.
						if (reader[1].ToString() != "")
						{
							y_where.Add(reader[1].ToString());
						}
						else
						{
							y_where.Add("-담임 재량-");
						}
						y_yes.Add(reader[2].ToString() + "/" + reader[3].ToString());
						y_bigo.Add(reader[5].ToString());
						if (w_chasi)
						{
							y_what.Add(reader[0].ToString() + reader[14].ToString());
						}
						else
						{
							y_what.Add(reader[0].ToString());
						}
						if (ischangche(reader[6].ToString()))
						{
							y_why.Add("");
						}
						else
						{
							y_why.Add(reader[4].ToString());
						}
						string t_convert = Class1.convert_tolongname(reader[6].ToString());
						y_highlvl.Add(t_convert);
						y_sigi.Add(reader[12].ToString());

						y_semo.Add(reader[11].ToString());
						y_sname.Add(reader[7].ToString());

						string post_mmdd = reader[8].ToString() + "(" + reader[9].ToString() + ")";
						y_mmdd.Add(post_mmdd);
						y_spt.Add(reader[16].ToString());

						// If wwsub splits on 'レ' into three or more parts, y_sshh gets two lines,
						// "(part0) part1" and "(subj) w_ssub". Otherwise it gets w_ssub alone.
						string[] sir_w_chasi = reader[15].ToString().Split('レ');
						if (sir_w_chasi.Length > 2)
						{
							string gre = "(" + sir_w_chasi[0] + ") " + sir_w_chasi[1] + "\r\n" + "(" + reader[6].ToString() + ") " + reader[13].ToString();
							y_sshh.Add(gre);
						}
						else
						{
							y_sshh.Add(reader[13].ToString());
						}
					}
					reader.Close();

					int n_year_count = y_what.Count - year_day.Count;
					if (n_year_count > 0)
					{
						y_what.RemoveRange(year_day.Count, n_year_count);
						y_highlvl.RemoveRange(year_day.Count, n_year_count);
						y_semo.RemoveRange(year_day.Count, n_year_count);
					}
					jujainum = 1;
					string reye = "ㄹ";
					for (int starting = y_semo.Count - 1; starting >= 0; starting--)
					{
						if (reye != "ㄹ")
						{
							if (y_semo[starting] == reye)
							{
								y_rowspan.Add("0");
								jujainum = jujainum + 1;
							}
							else
							{
								y_rowspan.Add(jujainum.ToString());
								jujainum = 1;
								reye = y_semo[starting];
							}
						}
						else
						{
							reye = y_semo[starting];
						}
					}
					if (reye != "ㄹ")
					{
						y_rowspan.Add(jujainum.ToString());
					}
					y_rowspan.Reverse();


					// 차이가 나는 수만큼 빈 셀 추가
					if (n_year_count < 0)
					{
						n_year_count = -1 * n_year_count;
						for (int empty = 0; empty < n_year_count; empty++)
						{
							y_rowspan.Add("1");
							y_what.Add("학기말 총정리");
							y_where.Add("한 학기 동안 배운 내용 총정리하기");
							y_yes.Add("1/1");
							y_why.Add("");
							y_sigi.Add("");
							y_semo.Add("");
							y_sname.Add("");
							y_highlvl.Add("");
							y_bigo.Add("");
							y_sshh.Add("");
							y_spt.Add("");
							y_mmdd.Add("");
						}
					}

					// 페이지 나누기
					jujainum = 1;
					for (int i = 1; i < 50; i++)
					{
						if ((i * 35) > year_day.Count)
						{
							jujainum = i;
							break;
						}
					}

					int toheight = 68742;
					int col_cnt = (year_day.Count + 1) / jujainum;
					int extr = 0;
					if (jujainum > 1)
						if (((year_day.Count + 1) % jujainum) > 0)
						{
							extr = 1; // 남는게 있으면 1줄 추가
						}
					int basic_height = toheight / (col_cnt + 1 + extr);
					if (basic_height > 4000) basic_height = 4000;

					string input_basic_height = basic_height.ToString();

					// For the first subject, a break comes before this table only when hakgi is 0
					// or 1. is_first still blocks a break before the very first table of the
					// document.
					if (allzz != 0 || hakgi == 0 || hakgi == 1)
					{
						if (is_first) head_all.Append(newpp);
					}
					is_first = true;

					body_all.Append(tablehead);
					body_all.Replace("□교과지도계획", "주제 통합 교육과정 연간지도계획");
					body_all.Replace("□학년", nyear + "학년도 2학기");
					body_all.Replace("□학교", ges[0] + " " + ges[1]);
					body_all.Replace("□높", input_basic_height);
					if (bigoj == bigo_joung.b_sigi)
					{
						body_all.Replace("비 고", "시기");
					}
					else if (bigoj == bigo_joung.b_chasi)
					{
						body_all.Replace("비 고", "차시");
					}
					else if (bigoj == bigo_joung.b_page)
					{
						body_all.Replace("비 고", "쪽수");
					}
					else if (bigoj == bigo_joung.b_jujaea)
					{
						body_all.Replace("비 고", "주제어");
					}
					head_all.Append(body_all);
					body_all.Remove(0, body_all.Length);

					int row_endi = 2;
					// The second-semester rows are filled the same way as the first-semester rows,
					// including the merged cells and the last column chosen by bigoj.
					for (int zz = 0; zz < year_day.Count; zz++)
					{
						row_endi = row_endi + 1;
						if (zz != 0)
						{
							body_all.Append(row2);
						}
						else
						{
							body_all.Append(row1);
						}

						if (y_rowspan[zz] == "0")
						{
							body_all.Replace(cellweek2, "");
						}
						else
						{
							body_all.Replace("□로스팬주", y_rowspan[zz]);
						}
						body_all.Replace("□로스팬주", "1");

						if (st2week)
						{
							int nao1 = Int32.Parse(year_week[zz]);
						}
						body_all.Replace("□주1", g_siilsu_get.get_text(y_semo[zz]));
						body_all.Replace("□날", y_mmdd[zz]);
						body_all.Replace("□요", y_highlvl[zz]);
						body_all.Replace("□학", g_siilsu_get.get_text(y_where[zz]));
						body_all.Replace("□전", g_siilsu_get.get_tag2("3", "5", g_siilsu_get.get_text(y_sshh[zz])));
						if (bigoj == bigo_joung.b_sigi)
						{
							body_all.Replace("□템", g_siilsu_get.get_text(y_sigi[zz]));
						}
						else if (bigoj == bigo_joung.b_chasi)
						{
							body_all.Replace("□템", y_yes[zz]);
						}
						else if (bigoj == bigo_joung.b_page)
						{
							body_all.Replace("□템", g_siilsu_get.get_text(y_why[zz]));
						}
						else if (bigoj == bigo_joung.b_jujaea)
						{
							body_all.Replace("□템", g_siilsu_get.get_text(y_spt[zz]));
						}
						else
						{
							body_all.Replace("□템", g_siilsu_get.get_text(y_bigo[zz]));
						}
						body_all.Replace("□높", input_basic_height);
						body_all.Replace("□로에", row_endi.ToString());

						head_all.Append(body_all);
						body_all.Remove(0, body_all.Length);
					}

					// Same subject tally as the first semester, built from this semester's
					// y_highlvl.
					List<string> sungchae_list = new List<string>(12);
					List<int> sungchae_cnt = new List<int>(12);
					string total_sum = "▶";
					foreach (string sungchae in y_highlvl)
					{
						string sungchae_save = g_siilsu_get.fix_subjsave(sungchae);
						if (sungchae_list.Contains(sungchae_save))
						{
							int indexo = sungchae_list.IndexOf(sungchae_save);
							sungchae_cnt[indexo] += 1;
						}
						else
						{
							sungchae_list.Add(sungchae_save);
							sungchae_cnt.Add(1);
						}
					}
					for (int tjaw0 = 0; tjaw0 < sungchae_list.Count; tjaw0++)
					{
						total_sum = total_sum + sungchae_list[tjaw0] + "(" + sungchae_cnt[tjaw0] + "), ";
					}

					total_sum = total_sum.Trim().TrimEnd(',');
					row_endi = row_endi + 1;
					body_all.Append(row3);
					body_all.Replace("□템", "▶ 2학기 총 시수: " + year_day.Count + "시간   " + total_sum);
					body_all.Replace("□높", input_basic_height);
					body_all.Replace("□로에", row_endi.ToString());
					head_all.Append(body_all);
					body_all.Remove(0, body_all.Length);
					// As in the first semester, only the current table still holds these tokens
					// when they are replaced.
					int row_count_end = row_endi + 1;
					head_all.Replace("□로카운트", row_count_end.ToString());
					head_all.Replace("□엔드로", row_endi.ToString());
				}
				// 2학기 끝
			}
			#endregion

			// The connections are closed once every subject is done. The tail template then closes
			// the markup opened by the preamble.
			cn_edit.Close();
			cn_hopa.Close();
			cn_nyear.Close();
			head_all.Append(g_siilsu_get.get_fromfile(prt_db_path + "5tail"));

			string newfile = "주제통합_연간지도계획";
			// StreamWriter with a path writes UTF-8 and overwrites an existing file of the same
			// name. The file is then handed to Process.Start to open it.
			StreamWriter tmak = new StreamWriter(".\\hwp\\" + newfile + ".hwp");
			tmak.Write(head_all);
			tmak.Close();
			System.Diagnostics.Process.Start(".\\hwp\\" + newfile + ".hwp");
		}
	}
}
