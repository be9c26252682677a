/*
 * Declares the note kinds and part of Form1: a constructor that builds the controls, a test that
 * accepts six one-letter subject codes, and a conversion of an area code to its name through
 * another Form1.
 */
using System;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hf_save_subjyearplan
{
    public enum bigo_joung
    {
        b_chasi,
        b_mmdd,
        b_sigi,
        b_page,
        b_jujaea
    }

    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private bool ischangche(string subj)
        {
            // Only these six exact codes give true; any other string, including null, gives false.
            return subj == "창" || subj == "자" || subj == "동" || subj == "봉" || subj == "진" || subj == "안";
        }

        private string conv_chang_young(string code)
        {
            // 쪽수 칸의 영역 이름: sgs 에서 "활동"을 뺀 것
            return new g_siilsu_get.Form1(1).conv_changche_yungyuk_fullname(code).Replace("활동", "");
        }
    }
}
