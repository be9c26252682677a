/*
 * Builds one word-processor document holding the yearly teaching plan for the integrated-subject
 * course, one table per semester, and opens it when done. Template fragments are read from files
 * and their placeholder tokens are filled in. Schedule rows come from year_table.mdb and lesson
 * rows from sj1.mdb (semester 1) or sj2.mdb (semester 2). The two are paired by position, so row j
 * of the schedule gets lesson j. Title cells spanning repeated values are merged, and a summary
 * row with per-subject counts closes each table. The finished text is written to a .hwp file and
 * passed to Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Data.OleDb;
using inicls;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {
		/// <summary>
		/// hakgi picks the tables: 1 writes only semester 1, 2 writes only semester 2, and 0 writes
		/// both with a page break between them. bigoj picks which per-row value fills the last
		/// column and what its header says.
		/// </summary>
		public void save_jujae_tonghap_jindo2(int hakgi,  bigo_joung bigoj)
		{
			
			// The list holds a single subject, so the loop below runs once. Only its first
			// character is used, both as the year_table subject code and as the lesson table name.
			List<string> two_subj_her = new List<string>(1);
			two_subj_her.Add("주");

			// Left null, so each subject gets the default activity-area list built below.
			string[] cchangsubjs = null;

			g_siilsu_get.Form1 g_siilsu = new g_siilsu_get.Form1(1);
			
			bool bang_mode = false;
			
			// conv_bangsisu is called before any template fragment is read, so every later
			// get_fromfile call runs with the mode already switched.
			if (IniControl.getIni(@".\sett.ini", "set", "bangno") == "1")
			{
				bang_mode = true;
				g_siilsu.conv_bangsisu();
			}

			// These lists are parallel and indexed by table row. They are reused, and cleared at
			// the start of each subject and again before semester 2.
			List<string> weeks = new List<string>(150);
			List<string> dates = new List<string>(150);
			List<string> days = new List<string>(150);
			List<string> units = new List<string>(150);
			List<string> topics = new List<string>(150);
			List<string> chasis = new List<string>(150);
			List<string> pages = new List<string>(150);
			List<string> bigos = new List<string>(150);
			List<string> big_titles = new List<string>(150);
			List<string> so_titles = new List<string>(150);
			List<string> subj_names = new List<string>(150);
			List<string> sigis = new List<string>(150);
			List<string> mmdds = new List<string>(150);
			List<string> sp_ts = new List<string>(150);
			List<string> big_title_spans = new List<string>(150);
			List<string> so_title_spans = new List<string>(150);
			
			List<int> event_stop = new List<int>(20);
			List<string> event_node = new List<string>(150);
			List<string> event_name = new List<string>(150);
			
			List<string> event_subj = new List<string>(40);
			
			string s1;
			string s2;
			string subj;
			
			OleDbDataReader dr1;
			
			int stw1;
			int sti1;
			bool stw_exist;

			{
				// Common path prefix for the template fragments; each fragment's file name is this
				// prefix plus a suffix such as "2tablehead" or "5tail".
				string file1 = @".\prt_db\sisucheck\junae_tonghap2\sisucheck_pfdb_";
				
				string tablehead = g_siilsu.get_fromfile(file1 + "2tablehead");
				
				string cell1 = g_siilsu.get_fromfile(file1 + "3row1");
				string cell2 = g_siilsu.get_fromfile(file1 + "3row2");
				
				string cellweek = g_siilsu.get_fromfile(file1 + "cellweek2");
				
				string celldan = g_siilsu.get_fromfile(file1 + "celldan2");
				
				
				string cell3 = g_siilsu.get_fromfile(file1 + "3row3");
				
				StringBuilder sb = new StringBuilder(1000000);
				StringBuilder sb111 = new StringBuilder(10000);

				// Inserted between two tables: it closes the current table and paragraph and opens
				// a new paragraph that starts on a new page.
				string page_break_str = @"</TABLE><CHAR /></TEXT></P><P ColumnBreak=""false"" PageBreak=""true"" ParaShape=""1"" Style=""0""><TEXT CharShape=""1"">";
				// The login value is split on '_'. The school line later reads parts 0 and 1, so
				// the value needs at least one underscore.
				string[] user_school = IniControl.getIni(@".\usd.ini", "login", "user").Split(new char[1] { '_' });
				
				string as_year = IniControl.getIni(@".\inis.ini", "ayear", "ayear");
				
				int all_week = 0;

				sb.Append(g_siilsu.get_fromfile(file1 + "1pre"));
				// The font setting is split on 'ロ' and indexes up to 5 are read, so it needs at
				// least six parts. At this point only the prefix fragment is in sb, so only tokens
				// inside that fragment are filled.
				string[] gfont = IniControl.getIni(@".\printhml.ini", "gyangsic", "gfont").Split(new char[1] { 'ロ' });
				sb.Replace("レ폰트1", gfont[4]);
				sb.Replace("レ폰트2", gfont[0]);
				sb.Replace("レ폰트3", gfont[3]);
				sb.Replace("レ폰트4", gfont[2]);
				sb.Replace("レ폰트5", gfont[1]);
				sb.Replace("レ배경색1", gfont[5]);

				// Set once any table has been written, so a page break is only ever placed between
				// tables, never before the first one.
				bool ischang = false;
				
				string ayeartable_db = @"bin\year_table.mdb";
				string sisul1 = @"bin\sj1.mdb";
				string sisul2 = @"bin\sj2.mdb";

				using OleDbConnection year_table_db_conn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ayeartable_db);
				year_table_db_conn.Open();
				
				using OleDbConnection recheck1_file_conn1 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sisul1);
				recheck1_file_conn1.Open();
				
				using OleDbConnection recheck1_file_conn2 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sisul2);
				recheck1_file_conn2.Open();
				

				// stw1 is the ano value where semester 2 starts: semester 1 takes ano below it and
				// semester 2 takes ano from it on. A row with u1 = '2' must exist, because the
				// result of Read is used unchecked.
				s1 = "Select st2, stw From time_table where u1 = '2'";
				OleDbCommand year_table_db_cmd1 = new OleDbCommand(s1, year_table_db_conn);
				dr1 = year_table_db_cmd1.ExecuteReader();
				dr1.Read();
				stw1 = int.Parse(dr1[0].ToString());
				sti1 = int.Parse(dr1[1].ToString());
				dr1.Close();

				stw_exist = true;


				if (IniControl.getIni(@".\sett.ini", "set", "st2week") != "1")
				{
					stw_exist = false;
				}
				else
				{
					sti1--;
				}

				List<string> changche_areas = new List<string>();
				

				if (cchangsubjs == null)
				{
					for (int i = 0; i < two_subj_her.Count; i++)
					{
						changche_areas.Add("'창', '자', '동', '봉', '진', '안'");	
					}
				}
				else 
				{
					foreach(string s9 in cchangsubjs)
					{
						changche_areas.Add("'" + s9 + "'");	
					}
					
					if (changche_areas.Count != two_subj_her.Count)
					{
						MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
						return;
					}
				}

				// The same loop body emits semester 1 and then, depending on hakgi, semester 2 for
				// each subject.
				for (int i = 0; i < two_subj_her.Count; i++)
				{
					string subj_full = two_subj_her[i];
					subj = subj_full[0].ToString();
					s2 = changche_areas[i];

					weeks.Clear();
					dates.Clear();
					days.Clear();
					units.Clear();
					topics.Clear();
					chasis.Clear();
					pages.Clear();
					bigos.Clear();

					big_titles.Clear();
					so_titles.Clear();
					subj_names.Clear();
					sigis.Clear();
					mmdds.Clear();
					sp_ts.Clear();
					big_title_spans.Clear();
					so_title_spans.Clear();
					event_stop.Clear();
					event_node.Clear();
					event_name.Clear();
					event_subj.Clear();

					int allcount1 = 0;

					// Each returned row is one scheduled period, in ano order, so dates.Count sets
					// how many rows the semester-1 table gets.
					s1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + stw1.ToString() + " and asubj = '" + subj + "' and ailsu in ( '1', '4', '5') order by ano";

					OleDbCommand year_table_cmd1 = new OleDbCommand(s1, year_table_db_conn);
					dr1 = year_table_cmd1.ExecuteReader();
					while (dr1.Read())
					{
						weeks.Add(dr1[0].ToString());
						dates.Add(dr1[1].ToString());
						days.Add(dr1[2].ToString());
						allcount1++;
					}
					dr1.Close();

					if (dates.Count != 0)
					{
						// Lesson rows are read in sgno order from the table named by the subject
						// code. Lesson n is later shown next to scheduled period n.
						s1 = @"Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, sp_t From " + subj + " order by sgno";
                        OleDbCommand recheck1_file_cmd1 = new OleDbCommand(s1, recheck1_file_conn1);
						dr1 = recheck1_file_cmd1.ExecuteReader();
						while (dr1.Read())
						{
							if (dr1[1].ToString() != "")
							{
								topics.Add(dr1[1].ToString());
							}
							else
							{
								topics.Add("-담임 재량-");
							}

							// The period column shows the two fields joined by a slash, for
							// example scs 3 and sct 10 give "3/10".
							chasis.Add(dr1[2].ToString() + "/" + dr1[3].ToString());

							bigos.Add(dr1[5].ToString());

							units.Add(dr1[0].ToString());
							// For subjects that ischangche accepts, the page-count field is
							// replaced with an empty string.
							if (ischangche(dr1[6].ToString()))
							{
								pages.Add("");

							}
							else
							{
								pages.Add(dr1[4].ToString());
							}
							subj_names.Add(smhamsu.Class1.convert_tolongname(dr1[6].ToString()));
							sigis.Add(dr1[12].ToString());
							big_titles.Add(dr1[11].ToString());

							so_titles.Add(dr1[7].ToString());

							// Combines date, weekday and period, for example "3/5", "월" and "2"
							// give "3/5(월)-2".
							mmdds.Add(dr1[8].ToString() + "(" + dr1[9].ToString() + ")-" + dr1[10].ToString());

							sp_ts.Add(dr1[13].ToString());

						}
						dr1.Close();
						int sdfd = 0;

						// Each index in event_stop gets an event row spliced into units, topics,
						// chasis, pages and bigos. A failed insert shows a message and the loop
						// moves on to the next index.
						foreach (int ss_1 in event_stop)
						{
							try
							{
								units.Insert(ss_1, event_node[sdfd]);
								topics.Insert(ss_1, event_name[sdfd]);
								chasis.Insert(ss_1, "1/1");
								pages.Insert(ss_1, "");
								bigos.Insert(ss_1, "◈" + event_node[sdfd]);
							}
							catch
							{
								MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
							}
							sdfd++;
						}

						// Matches the lesson count to the period count. Surplus lessons are cut
						// from the lists the span and row code reads by index. A shortfall is
						// padded with summary rows once the spans are built.
						int extra_units = units.Count - dates.Count;
						if (extra_units > 0)
						{
							units.RemoveRange(dates.Count, extra_units);
							subj_names.RemoveRange(dates.Count, extra_units);
							big_titles.RemoveRange(dates.Count, extra_units);
							so_titles.RemoveRange(dates.Count, extra_units);
						}


						// Computes rowspans from the bottom up; "レ" means no title has been seen
						// yet. Each entry added describes the row below h, so a run's length is
						// only known once its first row is passed. Trace for titles A, A, B: h=2
						// sets B; h=1 adds "1"; h=0 adds "0" and counts 2; the final add gives
						// "2". Reversed, this is 2, 0, 1.
						sdfd = 1;
						string szz1= "レ";
						
						for (int h = big_titles.Count - 1; h >= 0; h--)
						{
							if (szz1 != "レ")
							{
								if (big_titles[h] == szz1)
								{
									big_title_spans.Add("0");
									sdfd++;
								}
								else
								{
									big_title_spans.Add(sdfd.ToString());
									sdfd = 1;
									szz1 = big_titles[h];
								}
							}
							else
							{
								szz1 = big_titles[h];
							}
						}

						// Adds the span for row 0, the first row of the topmost run; an empty
						// title list adds nothing.
						if (szz1 != "レ")
						{
							big_title_spans.Add(sdfd.ToString());
						}

						// The spans were collected last row first; reversing aligns index j with
						// row j.
						big_title_spans.Reverse();


						sdfd = 1;
						szz1 = "レ";
						for (int h = so_titles.Count - 1; h >= 0; h--)
						{
							if (szz1 != "レ")
							{
								if (so_titles[h] == szz1)
								{
									so_title_spans.Add("0");
									sdfd++;
								}
								else
								{
									so_title_spans.Add(sdfd.ToString());
									sdfd = 1;
									szz1 = so_titles[h];
								}
							}
							else
							{
								szz1 = so_titles[h];
							}
						}

						if (szz1 != "レ")
						{
							so_title_spans.Add(sdfd.ToString());
						}

						so_title_spans.Reverse();

						// Padding runs after the span pass, so each padded row gets its own span
						// of "1" and is never merged with a real title.
						if (extra_units < 0)
						{
							extra_units = -1 * extra_units;

							for (int j = 0; j < extra_units; j++)
							{
								big_title_spans.Add("1");
								so_title_spans.Add("1");
								units.Add("학기말 총정리");
								topics.Add("한 학기 동안 배운 내용 총정리하기");
								chasis.Add("1/1");
								pages.Add("");
								bigos.Add("");

								so_titles.Add("");
								big_titles.Add("");

								sigis.Add("");
								subj_names.Add("");

								mmdds.Add("");
								sp_ts.Add("");
							}

						}

						// lo is the smallest count of 38-row blocks that is more than the period
						// count. The fixed budget 68742 is then split over the rows. For 40
						// periods: lo=2, loll=41/2=20, 41%2=1 gives gffe=1, so the height is
						// 68742/22=3124. For 10 periods: 68742/12=5728, capped at 4000.
						int lo = 1;

						for (int i2 = 1; i2 < 50; i2++)
						{
							if (i2 * 38 > dates.Count)
							{
								lo = i2;
								break;
							}
						}
						int kofix = 68742;
						int loll = (dates.Count + 1) / lo;
						int gffe = 0;

						if (lo > 1 && ((dates.Count + 1) % lo) > 0)
						{
							gffe = 1;
						}

						int rowheight = kofix / (loll + 1 + gffe);

						if (rowheight > 4000)
						{
							rowheight = 4000;
						}
						string row_height_str = rowheight.ToString();

						// Semester 1 is written for every hakgi except 2, and only when the
						// schedule returned at least one period.
						if (hakgi != 2)
						{
							// Only a later subject's semester-1 table gets a break; with one
							// subject, i is 0 and none is added here.
							if (i != 0)
							{
								if (ischang)
								{
									sb.Append(page_break_str);
								}
							}

							ischang = true;

							sb111.Append(tablehead);

							sb111.Replace("レ높", row_height_str);
							
							sb111.Replace("レ교과지도계획", "주제 통합 교육과정 연간지도계획");
							sb111.Replace("レ학년", as_year + "학년도 1학기");
							sb111.Replace("レ학교", user_school[0] + " " + user_school[1]);

							if (subj_full == "창체")
							{
								sb111.Replace("단 원 명", "학습 주제");
								sb111.Replace("학 습 주 제", "활동 내용");	
							}

							// This must run before the "비 고" label is set. Otherwise a column
							// relabelled "쪽수" below would be renamed again to "과목".
							sb111.Replace("쪽수", "과목");						

							if (bigoj == bigo_joung.b_chasi)
							{
								sb111.Replace("비 고", "차시");

							}
							else if (bigoj == bigo_joung.b_mmdd)
							{
								sb111.Replace("비 고", "날짜");
							}
							else if (bigoj == bigo_joung.b_sigi)
							{
								sb111.Replace("비 고", "시기");
							}
							else if (bigoj == bigo_joung.b_page)
							{
								sb111.Replace("비 고", "쪽수");
							}
							else if (bigoj == bigo_joung.b_jujaea)
							{
								sb111.Replace("비 고", "주제어");
							}
							
							sb.Append(sb111);
							sb111.Remove(0, sb111.Length);
							
							// Data rows are numbered from 3 on, after the two header rows. The
							// count becomes each row's "レ로에" value and, at the end, the table's
							// row totals.
							int rowcount = 2;
							for (int j = 0; j < dates.Count; j++ )
							{
								rowcount++;
								// The first data row uses its own fragment and every later row
								// uses the shared one.
								if ( j != 0)
								{
									sb111.Append(cell2);
								}
								else
								{
									sb111.Append(cell1);
								}

								// A span of "0" means the row sits inside a merged run, so the
								// whole title cell fragment is cut out of the row rather than
								// emptied.
								if (big_title_spans[j] == "0")
								{
									sb111.Replace(cellweek, "");
								}
								else 
								{
									sb111.Replace("レ로스팬주", big_title_spans[j]);	
								}

								if (so_title_spans[j] == "0")
								{
									sb111.Replace(celldan, "");
								}
								else 
								{
									sb111.Replace("レ로스팬단", so_title_spans[j]);	
								}

								// Any span token still left in the row after the two checks above
								// is set to a span of 1.
								sb111.Replace("レ로스팬단", "1");
								sb111.Replace("レ로스팬주", "1");

								sb111.Replace("レ주1", g_siilsu.get_text(big_titles[j]));
								sb111.Replace("レ날", g_siilsu.get_text(so_titles[j]));
								sb111.Replace("レ요", subj_names[j]);
								sb111.Replace("レ학", g_siilsu.get_text(topics[j]));


								// The last column follows bigoj. Any value not listed, b_chasi
								// included here in its own branch, falls through to the stjun note
								// in bigos.
								if (bigoj == bigo_joung.b_sigi)
								{
									sb111.Replace("レ템", g_siilsu.get_text(sigis[j]));

								}
								else if (bigoj == bigo_joung.b_chasi)
								{
									sb111.Replace("レ템", g_siilsu.get_text(chasis[j]));
								}
								else if (bigoj == bigo_joung.b_mmdd)
								{
									sb111.Replace("レ템", g_siilsu.get_text(mmdds[j]));
								}
								else if (bigoj == bigo_joung.b_page)
								{
									sb111.Replace("レ템", g_siilsu.get_text(pages[j]));
								}
								else if (bigoj == bigo_joung.b_jujaea)
								{
									sb111.Replace("レ템", g_siilsu.get_text(sp_ts[j]));
								}
								else
								{
									sb111.Replace("レ템", g_siilsu.get_text(bigos[j]));	
								}


								sb111.Replace("レ높", row_height_str);
								sb111.Replace("レ로에", rowcount.ToString());
								sb.Append(sb111);
								sb111.Remove(0, sb111.Length);
							}
							

							// Counts rows per normalized subject name in first-seen order. Names
							// X, X, Y build "▶X(2), Y(1), ".
							List<string> so_ary1 = new List<string>(12);
							List<int> so_count_ary1 = new List<int>(12);
							
							string subj_summary = "▶";
							
							foreach(string s121 in subj_names)
							{
								string subj_save = g_siilsu.fix_subjsave(s121);
								if (so_ary1.Contains(subj_save))
								{
									so_count_ary1[so_ary1.IndexOf(subj_save)] += 1;
								}
								else
								{
									so_ary1.Add(subj_save);
									so_count_ary1.Add(1);
								}
							}

							for (int s1_2 = 0; s1_2 < so_ary1.Count; s1_2++)
							{
								subj_summary += so_ary1[s1_2] + "(" + so_count_ary1[s1_2].ToString() + "), ";
							}

							// Trim drops the trailing space and TrimEnd the comma, leaving "▶X(2),
							// Y(1)".
							subj_summary = subj_summary.Trim();
							subj_summary = subj_summary.TrimEnd(new char[1] { ',' });

							
							rowcount++;
							sb111.Append(cell3);

							all_week = dates.Count;
							
							sb111.Replace("レ템", "▶ 1학기 총 시수: " + all_week.ToString() + "시간   " + subj_summary);

							sb111.Replace("レ높", row_height_str);
							sb111.Replace("レ로에", rowcount.ToString());
							sb.Append(sb111);
							sb111.Remove(0, sb111.Length);
							
							// These replace calls run over the whole buffer, so they must run
							// before the next table head adds fresh copies of the tokens. Each
							// table then gets its own totals: the last row number plus one, and
							// the last row number.
							int kzclead = rowcount + 1;
							sb.Replace("レ로카운트", kzclead.ToString());
							sb.Replace("レ엔드로", rowcount.ToString());
						}
					}

					// hakgi 2 goes on to semester 2, hakgi 1 stops this subject here, and any
					// other value falls through to write semester 2 as well.
					if (hakgi == 2)
					{
						all_week = dates.Count;
					}
					else if (hakgi == 1)
					{
						continue;
					}

					weeks.Clear();
					dates.Clear();
					days.Clear();
					units.Clear();
					topics.Clear();
					chasis.Clear();
					pages.Clear();
					bigos.Clear();

					big_titles.Clear();
					so_titles.Clear();
					subj_names.Clear();
					sigis.Clear();
					mmdds.Clear();
					sp_ts.Clear();
					big_title_spans.Clear();
					so_title_spans.Clear();
					event_stop.Clear();
					event_node.Clear();
					event_name.Clear();
					event_subj.Clear();

					int year_table_loop_count = 0;
					// Semester 2 takes periods from stw1 on. Subject "국" also takes four related
					// codes, and "창" takes the activity-area list built earlier for this subject.
					s1 = @"Select aweekt, adate, aday, ailsu From year_table where ano >= " + stw1.ToString() + @" and asubj = '" + subj + @"' and ailsu in ( '1', '4', '5') order by ano";
					if (subj == "국")
					{
						s1 = @"Select aweekt, adate, aday, ailsu From year_table where ano >= " + stw1.ToString() + @" and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
					}
					else if (subj == "창")
					{
						s1 = @"Select aweekt, adate, aday, ailsu From year_table where ano >= " + stw1.ToString() + @" and asubj in (" + s2 + @") and ailsu in ( '1', '4', '5') order by ano";
					}
					OleDbCommand year_table_cmd2 = new OleDbCommand(s1, year_table_db_conn);
					dr1 = year_table_cmd2.ExecuteReader();
					while (dr1.Read())
					{
						weeks.Add(dr1[0].ToString());
						dates.Add(dr1[1].ToString());
						days.Add(dr1[2].ToString());
						year_table_loop_count++;
					}
					dr1.Close();

					if (dates.Count != 0)
					{
						// Same column mapping as semester 1, read from the semester-2 lesson file.
						s1 = "Select sdan, ssub, scs, sct, sgs, stjun, subj, so_title, mmdd, yuil, gyosi, big_title, sigi, sp_t From " + subj + " order by sgno";
	                    OleDbCommand recheck1_file_cmd2 = new OleDbCommand(s1, recheck1_file_conn2);

						dr1 = recheck1_file_cmd2.ExecuteReader();
						while (dr1.Read())
						{
							if (dr1[1].ToString() != "")
							{
								topics.Add(dr1[1].ToString());
							}
							else
							{
								topics.Add("-담임 재량-");
							}

							chasis.Add(dr1[2].ToString() + "/" + dr1[3].ToString());

							bigos.Add(dr1[5].ToString());

							units.Add(dr1[0].ToString());

							if (ischangche(dr1[6].ToString()))
							{
								pages.Add("");

							}
							else
							{
								pages.Add(dr1[4].ToString());
							}

							subj_names.Add(smhamsu.Class1.convert_tolongname(dr1[6].ToString()));
							sigis.Add(dr1[12].ToString());
							big_titles.Add(dr1[11].ToString());

							so_titles.Add(dr1[7].ToString());

							mmdds.Add(dr1[8].ToString() + "(" + dr1[9].ToString() + ")-" + dr1[10].ToString());

							sp_ts.Add(dr1[13].ToString());
						}

						dr1.Close();

						int sdfd = 0;

						foreach (int ss_1 in event_stop)
						{
							try
							{
								units.Insert(ss_1, event_node[sdfd]);
								topics.Insert(ss_1, event_name[sdfd]);
								chasis.Insert(ss_1, "1/1");
								pages.Insert(ss_1, "");
								bigos.Insert(ss_1, "◈" + event_node[sdfd]);
							}
							catch
							{
								MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
							}

							sdfd++;


						}

						int extra_units = units.Count - dates.Count;
						if (extra_units > 0)
						{
							units.RemoveRange(dates.Count, extra_units);
							subj_names.RemoveRange(dates.Count, extra_units);
							big_titles.RemoveRange(dates.Count, extra_units);
							so_titles.RemoveRange(dates.Count, extra_units);
						}



						sdfd = 1;
						string szz1 = "レ";
						
						for (int h = big_titles.Count - 1; h >= 0; h--)
						{
							if (szz1 != "レ")
							{
								if (big_titles[h] == szz1)
								{
									big_title_spans.Add("0");
									sdfd++;
								}
								else
								{
									big_title_spans.Add(sdfd.ToString());
									sdfd = 1;
									szz1 = big_titles[h];
								}
							}
							else
							{
								szz1 = big_titles[h];
							}
						}

						if (szz1 != "レ")
						{
							big_title_spans.Add(sdfd.ToString());
						}

						big_title_spans.Reverse();

						sdfd = 1;
						szz1 = "レ";
						for (int h = so_titles.Count - 1; h >= 0; h--)
						{
							if (szz1 != "レ")
							{
								if (so_titles[h] == szz1)
								{
									so_title_spans.Add("0");
									sdfd++;
								}
								else
								{
									so_title_spans.Add(sdfd.ToString());
									sdfd = 1;
									szz1 = so_titles[h];
								}
							}
							else
							{
								szz1 = so_titles[h];
							}
						}

						if (szz1 != "レ")
						{
							so_title_spans.Add(sdfd.ToString());
						}

						so_title_spans.Reverse();
						
						if (extra_units < 0)
						{
							extra_units = -1 * extra_units;

							for (int j = 0; j < extra_units; j++)
							{
								big_title_spans.Add("1");
								so_title_spans.Add("1");
								units.Add("학기말 총정리");
								topics.Add("한 학기 동안 배운 내용 총정리하기");
								chasis.Add("1/1");
								pages.Add("");
								bigos.Add("");

								so_titles.Add("");
								big_titles.Add("");

								sigis.Add("");
								subj_names.Add("");

								mmdds.Add("");
								sp_ts.Add("");
							}


						}

						int lo = 1;

						for (int i2 = 1; i2 < 50; i2++)
						{
							if (i2 * 38 > dates.Count)
							{
								lo = i2;
								break;
							}
						}
						int kofix = 68742;
						int loll = (dates.Count + 1) / lo;
						int gffe = 0;

						if (lo > 1 && ((dates.Count + 1) % lo) > 0)
						{
							gffe = 1;
						}

						int rowheight = kofix / (loll + 1 + gffe);

						if (rowheight > 4000)
						{
							rowheight = 4000;
						}
						string row_height_str = rowheight.ToString();

						// For hakgi 0 the semester-1 table set ischang, so a page break separates
						// it from this one. With hakgi 2 and the first subject, this is the first
						// table and no break is added.
						if ((hakgi == 0 || hakgi == 1) || (i != 0))
						{
							
							if (ischang)
							{
								sb.Append(page_break_str);
							}
						}
						
						ischang = true;

						// Same header filling as semester 1, with the row-height token replaced
						// after the title texts.
						sb111.Append(tablehead);
						sb111.Replace("レ교과지도계획", "주제 통합 교육과정 연간지도계획");
						sb111.Replace("レ학년", as_year + "학년도 2학기");
						sb111.Replace("レ학교", user_school[0] + " " + user_school[1]);
						
						
						sb111.Replace("レ높", row_height_str);

						
						if (subj_full == "창체")
						{
							sb111.Replace("단 원 명", "학습 주제");
							sb111.Replace("학 습 주 제", "활동 내용");	
						}

						sb111.Replace("쪽수", "과목");						

						if (bigoj == bigo_joung.b_chasi)
						{
							sb111.Replace("비 고", "차시");

						}
						else if (bigoj == bigo_joung.b_mmdd)
						{
							sb111.Replace("비 고", "날짜");
						}
						else if (bigoj == bigo_joung.b_sigi)
						{
							sb111.Replace("비 고", "시기");
						}
						else if (bigoj == bigo_joung.b_page)
						{
							sb111.Replace("비 고", "쪽수");
						}
						else if (bigoj == bigo_joung.b_jujaea)
						{
							sb111.Replace("비 고", "주제어");
						}
						
						sb.Append(sb111);
						sb111.Remove(0, sb111.Length);

						int rowcount = 2;

						for (int j = 0; j < dates.Count; j++)
						{
							rowcount++;

							if (j != 0)
							{
								sb111.Append(cell2);
							}
							else
							{
                                sb111.Append(cell1);
							}

							if (big_title_spans[j] == "0")
							{
								sb111.Replace(cellweek, "");
							}
							else
							{
								sb111.Replace("レ로스팬주", big_title_spans[j]);
							}

							if (so_title_spans[j] == "0")
							{
								sb111.Replace(celldan, "");
							}
							else
							{
								sb111.Replace("レ로스팬단", so_title_spans[j]);
							}

							sb111.Replace("レ로스팬단", "1");
							sb111.Replace("レ로스팬주", "1");

							if (stw_exist)
							{
								if (!bang_mode)
								{
									int test_int = int.Parse(weeks[j]);
                                }
								else
								{
									int test_int = int.Parse(weeks[j]);
								}
							}

							sb111.Replace("レ주1", g_siilsu.get_text(big_titles[j]));
							sb111.Replace("レ날", g_siilsu.get_text(so_titles[j]));

							sb111.Replace("レ요", subj_names[j]);
							sb111.Replace("レ학", g_siilsu.get_text(topics[j]));

							if (bigoj == bigo_joung.b_sigi)
							{
								sb111.Replace("レ템", g_siilsu.get_text(sigis[j]));

							}
							else if (bigoj == bigo_joung.b_chasi)
							{
								sb111.Replace("レ템", g_siilsu.get_text(chasis[j]));
							}
							else if (bigoj == bigo_joung.b_mmdd)
							{
								sb111.Replace("レ템", g_siilsu.get_text(mmdds[j]));
							}
							else if (bigoj == bigo_joung.b_page)
							{
								sb111.Replace("レ템", g_siilsu.get_text(pages[j]));
							}
							else if (bigoj == bigo_joung.b_jujaea)
							{
								sb111.Replace("レ템", g_siilsu.get_text(sp_ts[j]));
							}
							else
							{
								sb111.Replace("レ템", g_siilsu.get_text(bigos[j]));
							}


							sb111.Replace("レ높", row_height_str);
							sb111.Replace("レ로에", rowcount.ToString());
							sb.Append(sb111);
							sb111.Remove(0, sb111.Length);
						}

						List<string> so_ary1 = new List<string>(12);
						List<int> so_count_ary1 = new List<int>(12);
						
						string subj_summary = "▶";
						
						foreach(string s121 in subj_names)
						{
							string subj_save = g_siilsu.fix_subjsave(s121);

							if (so_ary1.Contains(subj_save))
							{
								so_count_ary1[so_ary1.IndexOf(subj_save)] += 1;
							}
							else
							{
								so_ary1.Add(subj_save);
								so_count_ary1.Add(1);
							}
						}

						for (int s1_2 = 0; s1_2 < so_ary1.Count; s1_2++)
						{
							subj_summary += so_ary1[s1_2] + "(" + so_count_ary1[s1_2].ToString() + "), ";
						}

						subj_summary = subj_summary.Trim();
						subj_summary = subj_summary.TrimEnd(new char[1] { ',' });

						rowcount++;
						sb111.Append(cell3);
						// The total is the number of scheduled periods, which equals the number of
						// data rows above.
						sb111.Replace("レ템", "▶ 2학기 총 시수: " + dates.Count + "시간   " + subj_summary);
						
						sb111.Replace("レ높", row_height_str);
						sb111.Replace("レ로에", rowcount.ToString());
						sb.Append(sb111);
						sb111.Remove(0, sb111.Length);
						
						int kzclead = rowcount + 1;
						sb.Replace("レ로카운트", kzclead.ToString());
						sb.Replace("レ엔드로", rowcount.ToString());
					}
				}

				// The three connections are closed explicitly here and disposed again when the
				// using declarations leave scope.
				year_table_db_conn.Close();
				recheck1_file_conn1.Close();
				recheck1_file_conn2.Close();

				// The tail fragment closes the document after the last table.
				sb.Append(g_siilsu.get_fromfile(file1 + "5tail"));

				string path11 = "주제통합_연간지도계획";
				// The buffer is written as is to a fixed path under .\hwp, replacing any earlier
				// file of that name.
				StreamWriter sw335 = new StreamWriter(@".\hwp\" + path11 + @".hwp" );
				sw335.Write(sb);
				sw335.Close();

				// The saved file's path is passed to Process.Start so it opens in whatever program
				// the system links to the .hwp extension.
				Process.Start(@".\hwp\" + path11 + @".hwp");
			}
		}
    }
}
