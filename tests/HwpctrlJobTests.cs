using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using example;

namespace tests
{
    public class HwpctrlJobTests
    {
        [Fact]
        public void lorraria_job_writes_both_semesters_with_the_event_day_in_place()
        {
            Workdir.Make();
            // With st2 6 and stw 20, rows 1–5 fall in semester 1, week 1, and rows 6–7 in semester
            // 2, week 20. Row 3 has ailsu 4 and row 7 has ailsu 3.
            Databases.Exec("bin/year_table.mdb", "INSERT INTO time_table VALUES ('2', 6, 20);"
                + "INSERT INTO year_table VALUES (1, '1', '3.2', '월', '1', '국'), (2, '1', '3.3', '화', '1', '국'),"
                + " (3, '1', '3.4', '수', '4', '국'), (4, '1', '3.5', '목', '1', '읽'), (5, '1', '3.6', '금', '1', '수'),"
                + " (6, '20', '8.24', '월', '1', '국'), (7, '20', '8.25', '화', '3', '국');");
            Databases.Exec("bin/sj1.mdb", "INSERT INTO 국 (sno, sdan, ssub, scs, sct, sgs, stjun) VALUES"
                + " (1, '1. 시의 세계', '시를 낭송하기', '1', '3', '12~15', '시 낭송'),"
                + " (2, '1. 시의 세계', '', '2', '3', '16~19', ''), (3, '1. 시의 세계', '시 바꿔 쓰기', '3', '3', '20~23', '');"
                + "INSERT INTO 행 VALUES (1, '현장체험학습', '박물관 견학', '국');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 국 (sno, sdan, ssub, scs, sct, sgs, stjun) VALUES"
                + " (1, '5. 글쓰기', '겪은 일 쓰기', '1', '2', '80~83', '');");

            using (dravalio.schoolmaster.hf_save_subjyearplan.Form1 form = new dravalio.schoolmaster.hf_save_subjyearplan.Form1())
            {
                form.save_sisucheck_lorraria_nal_hml_selectedsubj_f_hwpctrl(new List<string> { "국어" }, 1, null);
                Assert.False(File.Exists("sjj2.hwp"));
                // Each whole file is compared after the call with 0, so sjj1.hwp must hold exactly
                // one header and four rows.
                form.save_sisucheck_lorraria_nal_hml_selectedsubj_f_hwpctrl(new List<string> { "국어" }, 0, null);
            }

            // The ailsu 4 day shows the 행 event (1/1, with a note of ◈ and its name), and lesson 3
            // moves on to 3.5. An empty ssub prints as -담임 재량-, and the 수 day is left out.
            Assert.Equal(new string[] {
                "주\t날짜\t요일\t단원\t학습주제\t차시\t쪽수\t비고",
                "1\t3.2\t월\t1. 시의 세계\t시를 낭송하기\t1/3\t12~15\t시 낭송",
                "1\t3.3\t화\t1. 시의 세계\t-담임 재량-\t2/3\t16~19\t",
                "1\t3.4\t수\t현장체험학습\t박물관 견학\t1/1\t\t◈현장체험학습",
                "1\t3.5\t목\t1. 시의 세계\t시 바꿔 쓰기\t3/3\t20~23\t" }, File.ReadAllLines("sjj1.hwp"));
            // The ailsu 3 day gets no row, and the week column shows aweekt 20 as stored.
            Assert.Equal(new string[] {
                "주\t날짜\t요일\t단원\t학습주제\t차시\t쪽수\t비고",
                "20\t8.24\t월\t5. 글쓰기\t겪은 일 쓰기\t1/2\t80~83\t" }, File.ReadAllLines("sjj2.hwp"));

            Workdir.NothingOpen(form => form.save_sisucheck_lorraria_nal_hml_selectedsubj_f_hwpctrl(new List<string> { "국어" }, 1, null), false);
        }

        [Fact]
        public void conv_bangsisu_skips_a_week_without_school_days()
        {
            Workdir.Make();
            Databases.Exec("bin/year_table.mdb", "INSERT INTO time_table VALUES ('2', 5, 20);"
                + "INSERT INTO year_table VALUES (1, '1', '3.2', '월', '1', '국'), (2, '2', '3.9', '월', '3', ''),"
                + " (3, '3', '3.16', '월', '5', '수'), (4, '3', '3.17', '화', '1', '국'),"
                + " (5, '20', '8.24', '월', '3', ''), (6, '21', '8.31', '월', '4', '국');");

            List<string>[] bangsisu = new dravalio.schoolmaster.g_siilsu_get.Form1(1).conv_bangsisu();

            // Week 2 has only an ailsu 3 row, so semester 1 reads 1, blank, 2. In semester 2, week
            // 20 is blank and week 21 (ailsu 4) takes 1.
            Assert.Equal(new string[] { "1", "", "2" }, bangsisu[0]);
            Assert.Equal(new string[] { "", "1" }, bangsisu[1]);

            string dir = Workdir.Make();
            // No rows are inserted into that folder, so the call must throw, and OpenFiles must
            // still give 0 afterwards.
            Assert.ThrowsAny<Exception>(() => new dravalio.schoolmaster.g_siilsu_get.Form1(1).conv_bangsisu());
            Assert.Equal(0, Workdir.OpenFiles(dir));
        }
    }
}
