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
            return subj == "창" || subj == "자" || subj == "동" || subj == "봉" || subj == "진" || subj == "안";
        }

        private string conv_chang_young(string code)
        {
            switch (code)
            {
                case "자": return "자율";
                case "동": return "동아리";
                case "봉": return "봉사";
                case "진": return "진로";
                case "안": return "안전한생활";
            }
            return "";
        }
    }
}
