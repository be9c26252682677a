using System;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\year_table.mdb";
        private string ConStrsj1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj1.mdb";
        private string ConStrsj2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sj2.mdb";

        public void save_tonghap(int hakgi)
        {
            System.Collections.Generic.List<string> vs = new System.Collections.Generic.List<string>(1);
            vs.Add("통합");

            dravalio.schoolmaster.g_siilsu_get.Form1 g_siilsu_get_Form1 = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
            System.Collections.Generic.List<string>[] re_bangsisu = null;
            bool is_bangsisu_saddo = false;
            if(inicls.IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                is_bangsisu_saddo = true;
                re_bangsisu = g_siilsu_get_Form1.conv_bangsisu();
            }

            System.Collections.Generic.List<string> ds = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> ns = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> ss = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> ss1 = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> jes = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> ks = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> ys = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> toys = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> weeks = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<int> event_stop = new System.Collections.Generic.List<int>(20);

            System.Collections.Generic.List<string> event_node = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> event_name = new System.Collections.Generic.List<string>(150);
            System.Collections.Generic.List<string> event_subj = new System.Collections.Generic.List<string>(40);

            string year_24 = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");

            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(ConStr);
            conn.Open();
            System.Data.OleDb.OleDbConnection connsj1 = new System.Data.OleDb.OleDbConnection(ConStrsj1);
            connsj1.Open();
            System.Data.OleDb.OleDbConnection connsj2 = new System.Data.OleDb.OleDbConnection(ConStrsj2);
            connsj2.Open();

            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select st2, stw From time_table where u1 = '2'", conn);
            System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
            dr.Read();
            int st2 = int.Parse(dr[0].ToString());
            int stw = int.Parse(dr[1].ToString());
            dr.Close();

            int[] one_jusu = new int[3];
            int[] two_jusu = new int[3];
            int[] tot_jusu = new int[3];

            string[] subjs = new string[] {"바", "슬", "즐"};

            for(int i=0; i<subjs.Length; i++)
            {
                System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand("Select count(asubj) From year_table Where (ano < " + st2.ToString() + ") and (asubj = '" + subjs[i] + "') and (ailsu in ('1', '5', '4'))", conn);
                one_jusu[i] = (int)cmd1.ExecuteScalar();
                cmd1 = new System.Data.OleDb.OleDbCommand("Select count(asubj) From year_table Where (ano >= " + st2.ToString() + ") and (asubj = '" + subjs[i] + "') and (ailsu in ('1', '5', '4'))", conn);
                two_jusu[i] = (int)cmd1.ExecuteScalar();
                tot_jusu[i] = one_jusu[i] + two_jusu[i];
            }


            bool is_stw = true;
            if(inicls.IniControl.getIni(".\\sett.ini", "set", "st2week") != "1") is_stw = false;
            else stw--;

            string prt_path = ".\\prt_db\\sisucheck\\jindo_nal\\sisucheck_pfdb_";

            string str_out1 = g_siilsu_get_Form1.get_fromfile(prt_path + "2tablehead");
            string str_out2_1 = g_siilsu_get_Form1.get_fromfile(prt_path + "3row1");
            string str_out2_2 = g_siilsu_get_Form1.get_fromfile(prt_path + "3row2");
            string str_out_weekstop = g_siilsu_get_Form1.get_fromfile(prt_path + "cellweek2");
            string str_out_danstop = g_siilsu_get_Form1.get_fromfile(prt_path + "celldan2");
            string str_out3 = g_siilsu_get_Form1.get_fromfile(prt_path + "3row3");

            System.Text.StringBuilder sb_data = new System.Text.StringBuilder(1000000);
            System.Text.StringBuilder sb_temp = new System.Text.StringBuilder(10000);
            string texpage = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";

            string[] wi = inicls.IniControl.getIni(".\\usd.ini", "login", "user").Split(new char[] { '_' });
            string yR = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            string ayear = inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear");

            int tot_csno = 0;

            sb_data.Append(g_siilsu_get_Form1.get_fromfile(prt_path + "1pre")); 

            string[] gyangs = inicls.IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split(new char[] { 'ロ' });

            sb_data.Replace("レ폰트1", gyangs[4]);
            sb_data.Replace("レ폰트2", gyangs[0]);
            sb_data.Replace("レ폰트3", gyangs[3]);
            sb_data.Replace("レ폰트4", gyangs[2]);
            sb_data.Replace("レ폰트5", gyangs[1]);
            sb_data.Replace("レ배경색1", gyangs[5]);

            bool is_first = false;

            for(int cs=0; cs<vs.Count; cs++)
            {
                string cschar = vs[cs];  
                string cschar0 = cschar[0].ToString();
                ds.Clear(); ns.Clear(); ss.Clear(); ss1.Clear();
                names.Clear(); jes.Clear(); ks.Clear(); ys.Clear();
                toys.Clear(); jes.Clear(); ks.Clear(); ys.Clear();
                toys.Clear(); weeks.Clear(); event_stop.Clear();
                event_node.Clear(); event_name.Clear(); event_subj.Clear();

                int mok;
                System.Data.OleDb.OleDbCommand cmd2;

                mok = 0;

                cmd2 = new System.Data.OleDb.OleDbCommand("Select aweekt, adate, aday, ailsu From year_table where ano < " + st2 + " and asubj in ('바', '슬', '즐', '통') and ailsu in ( '1', '4', '5') order by ano", conn);
                dr = cmd2.ExecuteReader();
                while(dr.Read())
                {
                    ds.Add(dr[0].ToString());
                    ns.Add(dr[1].ToString());
                    weeks.Add(dr[2].ToString());
                    if(dr[3].ToString() == "4") event_stop.Add(mok);
                    mok += 1;
                }
                dr.Close();

                if(ns.Count != 0)
                {
                    cmd2 = new System.Data.OleDb.OleDbCommand("Select sdan, ssub, scs, sct, sgs, ayoung, stjun From " + cschar0 + " order by sno", connsj1);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        if(dr[1].ToString() != "") ss.Add(dr[1].ToString());
                        else ss.Add("-담임 재량-");
                        jes.Add(dr[2].ToString() + "/" + dr[3].ToString());
                        ss1.Add(dr[0].ToString());
                        string kk = dr[4].ToString();
                        ks.Add(kk);
                        ys.Add("【" + dr[5].ToString() + "】 " + dr[6].ToString());
                    }
                    dr.Close();

                    cmd2 = new System.Data.OleDb.OleDbCommand("Select sub, nae, subj From 행 where subj in ('바', '슬', '즐', '통') order by sno", connsj1);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        event_node.Add(dr[0].ToString());
                        if(dr[1].ToString() != "") event_name.Add(dr[1].ToString());
                        else event_name.Add("-" + dr[0].ToString() + "-");
                        event_subj.Add(dr[2].ToString());
                    }
                    dr.Close();

                    mok = 0;

                    foreach(int x_eno in event_stop)
                    {
                        try
                        {
                            ss1.Insert(x_eno, event_node[mok]);
                            ss.Insert(x_eno, event_name[mok]);
                            jes.Insert(x_eno, "1/1");
                            ks.Insert(x_eno, "【" + event_subj[mok] + "】");
                            ys.Insert(x_eno, "◈" + event_node[mok]);
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        mok += 1;
                    }

                    int hd = ss1.Count - ns.Count;
                    if(hd > 0) ss1.RemoveRange(ns.Count, hd);

                    mok = 1;
                    string gozi = "レ";
                    for(int gi = ds.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = ds[gi];
                            continue;
                        }
                        if(ds[gi] == gozi)
                        {
                            names.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            names.Add(mok.ToString());
                            mok = 1;
                            gozi = ds[gi];
                        }
                    }
                    if(gozi != "レ") names.Add(mok.ToString());
                    names.Reverse();

                    mok = 1;
                    gozi = "レ";
                    for(int gi = ss1.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = ss1[gi];
                            continue;
                        }
                        if(ss1[gi] == gozi)
                        {
                            toys.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            toys.Add(mok.ToString());
                            mok = 1;
                            gozi = ss1[gi];
                        }
                    }
                    if(gozi != "レ") toys.Add(mok.ToString());
                    toys.Reverse();


                    if(hd < 0)
                    {
                        hd = -1 * hd;
                        for (int hdh = 0; hdh < hd; hdh++)
                        {
                            toys.Add("1");
                            ss1.Add("학기말 총정리");
                            ss.Add("한 학기 동안 배운 내용 총정리하기");
                            jes.Add("1/1");
                            ks.Add("");
                            ys.Add("【즐】");
                        }
                    }

                    int toppages = 1;
                    for (int tpg = 1; tpg < 50; tpg++)
                    {
                        if (tpg * 38 > ns.Count)
                        {
                            toppages = tpg;
                            break;
                        }
                    }

                    int tong_height = 68742;

                    int ppages = (ns.Count + 1) / toppages;
                    int ppteu = 0;
                    if (toppages > 1)
                    {
                        if ((ns.Count + 1) % toppages > 0) ppteu = 1;
                    }			

                    int row_height = tong_height / (ppages + 1 + ppteu);
                    if (row_height > 4000) row_height = 4000;

                    string row_heights = row_height.ToString();


                    if (hakgi != 2)
                    {
                        if (cs != 0)
                        {
                            if (is_first) sb_data.Append(texpage);
                        }

                        is_first = true;

                        sb_temp.Append(str_out1); 

                        sb_temp.Replace("レ높", row_heights);
                        sb_temp.Replace("レ교과지도계획", "통합교과(바생, 슬생, 즐생) 교육과정 연간지도계획");
                        sb_temp.Replace("レ학년", ayear + "학년도 1학기");

                        sb_temp.Replace("レ학교", wi[0] + " " + wi[1]);
                        if(cschar == "창체")
                        {
                            sb_temp.Replace("단 원 명", "학습 주제");
                            sb_temp.Replace("학 습 주 제", "활동 내용");
                        }

                        sb_data.Append(sb_temp); 

                        sb_temp.Remove(0, sb_temp.Length);

                        int paper_row = 2;
                        for (int jins=0; jins<ns.Count; jins++)
                        {
                            paper_row += 1;

                            if (jins != 0) sb_temp.Append(str_out2_2);
                            else sb_temp.Append(str_out2_1); 

                            if (names[jins] == "0") sb_temp.Replace(str_out_weekstop, "");
                            else sb_temp.Replace("レ로스팬주", names[jins]);

                            if (toys[jins] == "0") sb_temp.Replace(str_out_danstop, "");
                            else sb_temp.Replace("レ로스팬단", toys[jins]);

                            sb_temp.Replace("レ로스팬단", "1"); 
                            sb_temp.Replace("レ로스팬주", "1");

                            if (!is_bangsisu_saddo) sb_temp.Replace("주1", ds[jins]);
                            else 
                            {
                                int bangws = int.Parse(ds[jins]) - 1;
                                sb_temp.Replace("주1", re_bangsisu[0][bangws]);
                            }

                            sb_temp.Replace("날", ns[jins]);
                            sb_temp.Replace("요", weeks[jins]);
                            sb_temp.Replace("レ단", g_siilsu_get_Form1.get_text(ss1[jins]));
                            sb_temp.Replace("レ학", g_siilsu_get_Form1.get_text(ss[jins]));
                            sb_temp.Replace("レ과", jes[jins]);
                            sb_temp.Replace("レ쪽", g_siilsu_get_Form1.get_text(ks[jins]));
                            sb_temp.Replace("レ템", g_siilsu_get_Form1.get_text(ys[jins]));
                            sb_temp.Replace("レ높", row_heights);
                            sb_temp.Replace("レ로에", paper_row.ToString());

                            sb_data.Append(sb_temp); 

                            sb_temp.Remove(0, sb_temp.Length);
                        }

                        paper_row += 1;
                        sb_temp.Append(str_out3);

                        tot_csno = ns.Count;

                        sb_temp.Replace("レ템", "▶ 1학기 통합교과 총 시수: " + tot_csno.ToString() + "시간 [바생:" + one_jusu[0].ToString() + ", 슬생:" + one_jusu[1].ToString() + ", 즐생:" + one_jusu[2].ToString() + "]");
                        sb_temp.Replace("レ높", row_heights);
                        sb_temp.Replace("レ로에", paper_row.ToString());

                        sb_data.Append(sb_temp); 

                        sb_temp.Remove(0, sb_temp.Length);

                        int paper_totrow = paper_row + 1;
                        sb_data.Replace("レ로카운트", paper_totrow.ToString());
                        sb_data.Replace("レ엔드로", paper_row.ToString());
                    }
                }

                if (hakgi == 2) tot_csno = ns.Count;
                else if (hakgi == 1) continue;

                ds.Clear(); ns.Clear(); ss.Clear(); ss1.Clear();
                names.Clear(); jes.Clear(); ks.Clear(); ys.Clear();
                toys.Clear(); jes.Clear(); ks.Clear(); ys.Clear();
                toys.Clear(); weeks.Clear(); event_stop.Clear();
                event_node.Clear(); event_name.Clear(); event_subj.Clear();

                mok = 0;

                cmd2 = new System.Data.OleDb.OleDbCommand("Select aweekt, adate, aday, ailsu From year_table where ano >= " + st2 + " and asubj in ('바', '슬', '즐', '통') and ailsu in ( '1', '4', '5') order by ano", conn);
                dr = cmd2.ExecuteReader();
                while(dr.Read())
                {
                    ds.Add(dr[0].ToString());
                    ns.Add(dr[1].ToString());
                    weeks.Add(dr[2].ToString());
                    if(dr[3].ToString() == "4") event_stop.Add(mok);
                    mok += 1;
                }
                dr.Close();

                if(ns.Count != 0)
                {
                    cmd2 = new System.Data.OleDb.OleDbCommand("Select sdan, ssub, scs, sct, sgs, ayoung, stjun From " + cschar0 + " order by sno", connsj2);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        if (dr[1].ToString() != "") ss.Add(dr[1].ToString());
                        else ss.Add("-담임 재량-");
                        jes.Add(dr[2].ToString() + "/" + dr[3].ToString());
                        ss1.Add(dr[0].ToString());
                        string kk = dr[4].ToString();
                        ks.Add(kk);
                        ys.Add("【" + dr[5].ToString() + "】 " + dr[6].ToString());
                    }
                    dr.Close();

                    cmd2 = new System.Data.OleDb.OleDbCommand("Select sub, nae, subj From 행 where subj in ('바', '슬', '즐', '통') order by sno", connsj2);
                    dr = cmd2.ExecuteReader();
                    while(dr.Read())
                    {
                        event_node.Add(dr[0].ToString());
                        if(dr[1].ToString() != "") event_name.Add(dr[1].ToString());
                        else event_name.Add("-" + dr[0].ToString() + "-");
                        event_subj.Add(dr[2].ToString());
                    }
                    dr.Close();

                    mok = 0;

                    foreach(int x_eno in event_stop)
                    {
                        try
                        {
                            ss1.Insert(x_eno, event_node[mok]);
                            ss.Insert(x_eno, event_name[mok]);
                            jes.Insert(x_eno, "1/1");
                            ks.Insert(x_eno, "【" + event_subj[mok] + "】");
                            ys.Insert(x_eno, "◈" + event_node[mok]);
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        mok += 1;
                    }

                    int hd = ss1.Count - ns.Count;
                    if(hd > 0) ss1.RemoveRange(ns.Count, hd);

                    mok = 1;
                    string gozi = "レ";
                    for(int gi = ds.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = ds[gi];
                            continue;
                        }
                        if(ds[gi] == gozi)
                        {
                            names.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            names.Add(mok.ToString());
                            mok = 1;
                            gozi = ds[gi];
                        }
                    }
                    if(gozi != "レ") names.Add(mok.ToString());
                    names.Reverse();

                    mok = 1;
                    gozi = "レ";
                    for(int gi = ss1.Count - 1; gi >= 0; gi--)
                    {
                        if(gozi == "レ")
                        {
                            gozi = ss1[gi];
                            continue;
                        }
                        if(ss1[gi] == gozi)
                        {
                            toys.Add("0");
                            mok += 1;
                        }
                        else
                        {
                            toys.Add(mok.ToString());
                            mok = 1;
                            gozi = ss1[gi];
                        }
                    }
                    if(gozi != "レ") toys.Add(mok.ToString());
                    toys.Reverse();

                    if(hd < 0)
                    {
                        hd = -1 * hd;
                        for (int hdh = 0; hdh < hd; hdh++)
                        {
                            toys.Add("1");
                            ss1.Add("학기말 총정리");
                            ss.Add("한 학기 동안 배운 내용 총정리하기");
                            jes.Add("1/1");
                            ks.Add("");
                            ys.Add("【즐】");
                        }
                    }

                    int toppages = 1;
                    for (int tpg = 1; tpg < 50; tpg++)
                    {
                        if (tpg * 38 > ns.Count)
                        {
                            toppages = tpg;
                            break;
                        }
                    }

                    int tong_height = 68742;

                    int ppages = (ns.Count + 1) / toppages;
                    int ppteu = 0;
                    if (toppages > 1)
                    {
                        if ((ns.Count + 1) % toppages > 0) ppteu = 1;
                    }			

                    int row_height = tong_height / (ppages + 1 + ppteu);
                    if (row_height > 4000) row_height = 4000;

                    string row_heights = row_height.ToString();


                    if (cs != 0 || hakgi == 0 || hakgi == 1)
                    {
                        if (is_first) sb_data.Append(texpage);
                    }

                    is_first = true;

                    sb_temp.Append(str_out1); 

                    sb_temp.Replace("レ교과지도계획", "통합교과(바생, 슬생, 즐생) 교육과정 연간지도계획");
                    sb_temp.Replace("レ학년", ayear + "학년도 2학기");

                    sb_temp.Replace("レ학교", wi[0] + " " + wi[1]);
                    sb_temp.Replace("レ높", row_heights);
                    if(cschar == "창체")
                    {
                        sb_temp.Replace("단 원 명", "학습 주제");
                        sb_temp.Replace("학 습 주 제", "활동 내용");
                    }

                    sb_data.Append(sb_temp); 

                    sb_temp.Remove(0, sb_temp.Length);

                    int paper_row = 2;
                    for (int jins = 0; jins < ns.Count; jins++)
                    {
                        paper_row += 1;

                        if (jins != 0) sb_temp.Append(str_out2_2);
                        else sb_temp.Append(str_out2_1); 

                        if (names[jins] == "0") sb_temp.Replace(str_out_weekstop, "");
                        else sb_temp.Replace("レ로스팬주", names[jins]);

                        if (toys[jins] == "0") sb_temp.Replace(str_out_danstop, "");
                        else sb_temp.Replace("レ로스팬단", toys[jins]);

                        sb_temp.Replace("レ로스팬단", "1"); 
                        sb_temp.Replace("レ로스팬주", "1");

                        if (is_stw)
                        {
                            if (!is_bangsisu_saddo)
                            {
                                int replace_wis = int.Parse(ds[jins]) - stw;
                                sb_temp.Replace("주1", replace_wis.ToString());
                            }
                            else
                            {
                                int replace_wis = int.Parse(ds[jins]) - stw - 1;
                                sb_temp.Replace("주1", re_bangsisu[1][replace_wis]);
                            }
                        }
                        else sb_temp.Replace("주1", ds[jins]);

                        sb_temp.Replace("날", ns[jins]);
                        sb_temp.Replace("요", weeks[jins]);
                        sb_temp.Replace("レ단", g_siilsu_get_Form1.get_text(ss1[jins]));
                        sb_temp.Replace("レ학", g_siilsu_get_Form1.get_text(ss[jins]));
                        sb_temp.Replace("レ과", jes[jins]);
                        sb_temp.Replace("レ쪽", g_siilsu_get_Form1.get_text(ks[jins]));
                        sb_temp.Replace("レ템", g_siilsu_get_Form1.get_text(ys[jins]));
                        sb_temp.Replace("レ높", row_heights);
                        sb_temp.Replace("レ로에", paper_row.ToString());

                        sb_data.Append(sb_temp); 

                        sb_temp.Remove(0, sb_temp.Length);
                    }

                    paper_row += 1;
                    sb_temp.Append(str_out3);

                    int totxxx = tot_csno + ns.Count;

                    sb_temp.Replace("レ템", "▶ 2학기 총 시수: " + ns.Count.ToString() + "시간 [바생:" + two_jusu[0].ToString() + ", 슬생:" + two_jusu[1].ToString() + ", 즐생:" + two_jusu[2].ToString() + "]    ▶ 연간 총 시수: " + totxxx.ToString() + "시간 [바생:" + tot_jusu[0].ToString() + ", 슬생:" + tot_jusu[1].ToString() + ", 즐생:" + tot_jusu[2].ToString() + "]");
                    sb_temp.Replace("レ높", row_heights);
                    sb_temp.Replace("レ로에", paper_row.ToString());

                    sb_data.Append(sb_temp); 

                    sb_temp.Remove(0, sb_temp.Length);

                    int paper_totrow = paper_row + 1;
                    sb_data.Replace("レ로카운트", paper_totrow.ToString());
                    sb_data.Replace("レ엔드로", paper_row.ToString());
                }
            }		

            conn.Close();
            connsj1.Close();
            connsj2.Close();

            sb_data.Append(g_siilsu_get_Form1.get_fromfile(prt_path + "5tail"));
            string file_head = "";
            foreach (string xtte in vs) file_head += xtte + "_";
			
            System.IO.StreamWriter sw1 = new System.IO.StreamWriter(".\\hwp\\" + file_head.Trim(new char[] { '_' }) + ".hwp");
            sw1.Write(sb_data);
            sw1.Close();
			
            System.Diagnostics.Process.Start(".\\hwp\\" + file_head.Trim(new char[] { '_' }) + ".hwp");
        }
    }
}
