using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Diagnostics;
using System.Runtime.InteropServices;
using inicls;
using System.Security.Cryptography;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public partial class Form1 : Form
    {

        public void
        save_sisucheck_lorraria_nal_hml_selectedsubj_f_hwpctrl(List<string> subjlist, int hakgi,string[] changche_youngyuk)
        {
            progressBar1.Maximum = 10 * subjlist.Count;
            progressBar1.Value = 0;

            dravalio.schoolmaster.g_siilsu_get.Form1 f1 = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
            dravalio.schoolmaster.hwpctrl_hamsu.Form1 hm1 = new dravalio.schoolmaster.hwpctrl_hamsu.Form1();

            List<string> ss = new List<string>(150);//주
            List<string> ss2 = new List<string>(150);//날짜
            List<string> ss3 = new List<string>(150);//요일
            List<string> ss4 = new List<string>(150);//학습주제
            List<string> ss9 = new List<string>(150);//단원
            List<string> ss5 = new List<string>(150);//차시
            List<string> ss7 = new List<string>(150);//쪽수
            List<string> ss8 = new List<string>(150);//비고
            List<int> ss10 = new List<int>(20);//행사

            List<string> ss11 = new List<string>(150);
            List<string> ss12 = new List<string>(150);
            List<string> ss13 = new List<string>(40);

            string changche_engsubj =
                 "'창', '자', '동', '봉', '진', '안'";
           
            List<string> changcheyount = new List<string>();
            if (changche_youngyuk == null)
            {
                for (int j = 0; j < subjlist.Count; j++)
                {
                    changcheyount.Add(changche_engsubj);
                }
            }
            else {
               
                foreach (string youngyuk in changche_youngyuk)
                {
                    changcheyount.Add("'" + EscapeSqlText(youngyuk) + "'");
                }
                if (changcheyount.Count != subjlist.Count)
                {
                    MessageBox.Show("창체세부영역 오류! 과목수를 창체 세부영역과 같이 만드세요.");
                    return;
                }
            }
            
           string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");

            OleDbConnection conn1 = new OleDbConnection(ConStr);
            OleDbConnection conn2 = new OleDbConnection(ConStrsj1);
            OleDbConnection conn3 = new OleDbConnection(ConStrsj2);


            conn1.Open();
            conn2.Open();
            conn3.Open();

            string sql1 = "Select st2, stw From time_table where u1 = '2'";
            OleDbCommand cmd1 = new OleDbCommand(sql1, conn1);
            OleDbDataReader rd1;

            rd1 = cmd1.ExecuteReader();
                       
            rd1.Read();

            int mahakgi=int.Parse(rd1[0].ToString());
            int stw = int.Parse(rd1[1].ToString());
            
            
            rd1.Close();

            string user_id = IniControl.getIni(".\\usd.ini", "login", "user");
            string[] user_id0 = user_id.Split('_');
            string user_nm = IniControl.getIni(".\\usd.ini", "login", "aname"); 
            string ayearini = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            
            
            for(int i=0;i<subjlist.Count;i++){
                String temp;
                temp = subjlist[i][0].ToString();
                if(hakgi==0 || hakgi==1){
                ss.Clear();
                ss2.Clear();
                ss3.Clear();
                ss9.Clear();
                ss4.Clear();
                ss5.Clear();
                ss7.Clear();
                ss8.Clear();
                ss10.Clear();
                ss11.Clear();
                ss12.Clear();
                ss13.Clear();

                int cnt = 0;

                sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + mahakgi.ToString() + " and asubj = '" + EscapeSqlText(temp) + "' and ailsu in ( '1', '4', '5') order by ano";

                if (temp == "국")
                {
                    sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + mahakgi.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                }
                else if (temp == "창")
                {
                    sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano < " + mahakgi.ToString() + " and asubj in (" + changcheyount[i] + ") and ailsu in ( '1', '4', '5') order by ano";
                }

                    cmd1 = new OleDbCommand(sql1, conn1);
                    rd1 = cmd1.ExecuteReader();
                while(rd1.Read()){ 
                    ss.Add(rd1[0].ToString());
                    ss2.Add(rd1[1].ToString());
                    ss3.Add(rd1[2].ToString());
                    if (rd1[3].ToString() == "4")
                    {
                        ss10.Add(cnt);
                    }

                    cnt++;
                }
                rd1.Close();
                int jk0 = ss2.Count;
                
                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + temp + " order by sno";
                 if (temp == "국")
                {
                    sql1 = "Select sdan, ssub, scs, sct, sgs, stjun, ayoung From " + temp + " order by sno";
                }
                else if (temp == "창" && changche_youngyuk == null)
                {
                    sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + temp + "  where sgs in ('자율활동', '동아리활동', '봉사활동', '진로활동', '안전한생활') order by sno";

                }
                else if (temp == "창" && changche_youngyuk != null)
                {
                    sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + temp + "  where sgs = '" + EscapeSqlText(f1.conv_changche_yungyuk_fullname(changche_youngyuk[i])) + "' order by sno";

                }
    
                    cmd1 = new OleDbCommand(sql1, conn2);
                    rd1=cmd1.ExecuteReader();
                    while(rd1.Read()){
                        if(rd1[1].ToString()!=""){
                            ss4.Add(rd1[1].ToString());
                        }else{
                        ss4.Add("-담임 재량-");
                        }
                        ss5.Add(rd1[2].ToString()+"/"+rd1[3].ToString());
                        ss8.Add(rd1[5].ToString());
                        if (temp == "창" && changche_youngyuk == null) {
                            ss9.Add(rd1[0].ToString());
                            ss7.Add(rd1[4].ToString().Replace("활동", ""));
                        }
                        else if (temp == "창" && changche_youngyuk != null)
                        {
                            ss9.Add(rd1[0].ToString());
                            ss7.Add("");
                        }
                        else
                        {
                            ss9.Add(rd1[0].ToString());
                            ss7.Add(rd1[4].ToString());
                        }
                    }
                    rd1.Close();

                   sql1 = "Select sub, nae, subj From 행 where subj = '" + EscapeSqlText(temp) + "' order by sno";
                   if (temp == "국")
                   {
                       sql1 = "Select sub, nae, subj From 행 where subj in ('국', '듣', '읽', '쓰') order by sno";
                   }
                   else if (temp == "창")
                   {
                       sql1 = "Select sub, nae, subj From 행 where subj in (" + changcheyount[i] + ") order by sno";
                   }
                    cmd1 = new OleDbCommand(sql1, conn2);                    

                    rd1 = cmd1.ExecuteReader();
                    
                    while(rd1.Read()){
                        ss11.Add(rd1[0].ToString());
                        if(rd1[1].ToString()!=""){
                            ss12.Add(rd1[1].ToString());}
                        else{
                            ss12.Add("-"+rd1[0].ToString()+"-");}


                        if (temp == "창" && changche_youngyuk == null)
                        {
                            ss13.Add(rd1[2].ToString());
                        }
                        else
                        {
                            ss13.Add("");
                        }

                    }
                    rd1.Close();

                    int cnt2 = 0;
                    foreach (int kk in ss10)
                    {
                        try
                        {

                            ss9.Insert(kk, ss11[cnt2]);
                            ss4.Insert(kk, ss12[cnt2]);
                            ss5.Insert(kk, "1/1");
                            ss7.Insert(kk, conv_chang_young(ss13[cnt2]));
                            ss8.Insert(kk, "◈" + ss11[cnt2]);

                        }
                        catch
                        {
                            MessageBox.Show("1학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                        }
                        cnt2++;
                    }

                    int dobun = ss9.Count - jk0;
                    if (dobun > 0)
                    {
                        ss9.RemoveRange(jk0, dobun);
                    }
                    progressBar1.Value = 3;

                    List<string> ss55 = new List<string>(150);
                    ss55.Add("주も날짜も요일も단원も학습주제も차시も쪽수も비고");
                    for (int j = 0; j < ss.Count; j++)
                    {
                        String cbcsdt;
                        cbcsdt = ss[j] + "も" + ss2[j] + "も" + ss3[j] + "も" + ss9[j] + "も" + ss4[j] + "も" + ss5[j] + "も" + ss7[j] + "も" + ss8[j];
                        ss55.Add(cbcsdt);

                    }
                    hm1.make_line_set_field_load_db3(ss55, "sj.hwp", true, 20, "주^날짜^요일^단원", "주", "7", "sjj1.hwp", "", "");

                    progressBar1.Value = 5;

                }

                        if (hakgi == 0 || hakgi == 2)
                        {
                            ss.Clear();
                            ss2.Clear();
                            ss3.Clear();
                            ss9.Clear();
                            ss4.Clear();
                            ss5.Clear();
                            ss7.Clear();
                            ss8.Clear();
                            ss10.Clear();
                            ss11.Clear();
                            ss12.Clear();
                            ss13.Clear();

                            int cnt = 0;

                            sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + mahakgi.ToString() + " and asubj = '" + EscapeSqlText(temp) + "' and ailsu in ( '1', '4', '5') order by ano";

                            if (temp == "국")
                            {
                                sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + mahakgi.ToString() + " and asubj in ('국', '듣', '읽', '쓰') and ailsu in ( '1', '4', '5') order by ano";
                            }
                            else if (temp == "창")
                            {
                                sql1 = "Select aweekt, adate, aday, ailsu From year_table where ano >= " + mahakgi.ToString() + " and asubj in (" + changcheyount[i] + ") and ailsu in ( '1', '4', '5') order by ano";
                            }

                            cmd1 = new OleDbCommand(sql1, conn1);
                            rd1 = cmd1.ExecuteReader();
                            while (rd1.Read())
                            {
                                ss.Add(rd1[0].ToString());
                                ss2.Add(rd1[1].ToString());
                                ss3.Add(rd1[2].ToString());
                                if (rd1[3].ToString() == "4")
                                {
                                    ss10.Add(cnt);
                                }

                                cnt++;
                            }
                            rd1.Close();
                            int jk0 = ss2.Count;

                            sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + temp + " order by sno";

                            if (temp == "국")
                            {
                                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun, ayoung From " + temp + " order by sno";
                            }
                            else if (temp == "창" && changche_youngyuk == null)
                            {
                                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + temp + "  where sgs in ( '자율활동', '동아리활동', '봉사활동', '진로활동', '안전한생활') order by sno";

                            }
                            else if (temp == "창" && changche_youngyuk != null)
                            { 
                                sql1 = "Select sdan, ssub, scs, sct, sgs, stjun From " + temp + "  where sgs = '" + EscapeSqlText(f1.conv_changche_yungyuk_fullname(changche_youngyuk[i])) + "' order by sno";

                            }

                            cmd1 = new OleDbCommand(sql1, conn3);
                            rd1 = cmd1.ExecuteReader();
                            while (rd1.Read())
                            {
                                if (rd1[1].ToString() != "")
                                {
                                    ss4.Add(rd1[1].ToString());
                                }
                                else
                                {
                                    ss4.Add("-담임 재량-");
                                }
                                ss5.Add(rd1[2].ToString() + "/" + rd1[3].ToString());
                                ss8.Add(rd1[5].ToString());
                                if (temp == "창" && changche_youngyuk == null)
                                {
                                    ss9.Add(rd1[0].ToString());
                                    ss7.Add(rd1[4].ToString().Replace("활동",""));

                                }
                                else if (temp == "창" && changche_youngyuk != null)
                                {
                                    ss9.Add(rd1[0].ToString());
                                    ss7.Add("");

                                }
                                else
                                {
                                    ss9.Add(rd1[0].ToString());
                                    ss7.Add(rd1[4].ToString());
                                }
                            }
                            rd1.Close();

                            sql1 = "Select sub, nae, subj From 행 where subj = '" + EscapeSqlText(temp) + "' order by sno";
                            if (temp == "국")
                            {
                                sql1 = "Select sub, nae, subj From 행 where subj in ('국', '듣', '읽', '쓰') order by sno";
                            }
                            else if (temp == "창")
                            {
                                sql1 = "Select sub, nae, subj From 행 where subj in (" + changcheyount[i] + ") order by sno";
                            }
                            cmd1 = new OleDbCommand(sql1, conn3);

                            rd1 = cmd1.ExecuteReader();

                            while (rd1.Read())
                            {                            
                                ss11.Add(rd1[0].ToString());
                                if (rd1[1].ToString() != "")
                                {
                                    ss12.Add(rd1[1].ToString());
                                }
                                else
                                {
                                    ss12.Add("-" + rd1[0].ToString() + "-");
                                }

                                
                                if (temp == "창" && changche_youngyuk == null)
                                {
                                    ss13.Add(rd1[2].ToString());

                                }
                                else
                                {
                                    ss13.Add("");
                                }


                             }


                            rd1.Close();
                            
                            cnt = 0;
                            foreach (int kk in ss10)
                            {
                                try
                                {

                                    ss9.Insert(kk, ss11[cnt]);
                                    ss4.Insert(kk, ss12[cnt]);
                                    ss5.Insert(kk, "1/1");
                                    ss7.Insert(kk, conv_chang_young(ss13[cnt]));
                                    ss8.Insert(kk, "◈" + ss11[cnt]);

                                }
                                catch
                                {
                                    MessageBox.Show("2학기 행사과목이 올바르게 적용되지 않았습니다. 행사설정을 다시 해 보세요.");
                                }
                                cnt++;
                            }

                            int dobun = ss9.Count - jk0;
                            if (dobun > 0)
                            {
                                ss9.RemoveRange(jk0, dobun);
                            }
                            progressBar1.Value = 8;
                            List<string> ss55 = new List<string>(150);
                            ss55.Add("주も날짜も요일も단원も학습주제も차시も쪽수も비고");
                            for (int j = 0; j < ss.Count; j++)
                            {
                                String cbcsdt;
                                cbcsdt = ss[j] + "も" + ss2[j] + "も" + ss3[j] + "も" + ss9[j] + "も" + ss4[j] + "も" + ss5[j] + "も" + ss7[j] + "も" + ss8[j];
                                ss55.Add(cbcsdt);

                            }
                            hm1.make_line_set_field_load_db3(ss55, "sj.hwp", true, 20, "주^날짜^요일^단원", "주", "7", "sjj2.hwp", "", "");
                            progressBar1.Value = 10;
                        }


            }
            conn1.Close();
            conn2.Close();
            conn3.Close();
            hm1.Dispose();
            System.Diagnostics.Process.Start(hakgi == 1 ? "sjj1.hwp" : "sjj2.hwp");
            
        }

        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
