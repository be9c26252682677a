/*
 * Runs each plan job of Form1 against the sample rows from Sample.Jujae, or against rows a test
 * inserts itself. It reads the written document back through Sample.Texts and compares it with
 * expected values through Sample.Row. TotalsOverrun reruns three-semester-capable jobs on
 * Sample.Overrun data. Every test ends by handing its job to Workdir.NothingOpen, with true for
 * the three project jobs (jindo5, jindo51, jindo55) and false for the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dravalio.schoolmaster.hf_save_subjyearplan;
using Xunit;
using example;

namespace tests
{
    // Each job through new Form1() as the host calls it, in a fresh working folder; the document
    // it writes must parse as XML and hold its rows and totals.
    public class JobTests
    {
        /// <summary>
        /// Jujae is the document that the year-plan jobs are read back from. Project takes its name
        /// from the project's big_title, as the 봄/여름 case in jindo5 shows.
        /// </summary>
        private const string Jujae = "hwp/주제통합_연간지도계획.hwp";
        private const string Project = "hwp/주제통합프로젝트_봄.hwp";
        /// <summary>
        /// Both expected total lines count three hours, one for each of three subjects.
        /// </summary>
        private const string Spring = "▶ 1학기 총 시수: 3시간   ▶슬기로운 생활(1), 즐거운 생활(1), 바른 생활(1)";
        private const string Autumn = "▶ 2학기 총 시수: 3시간   ▶슬기로운 생활(1), 즐거운 생활(1), (1)";

        // With more lessons than days, the totals count only the lessons printed, in both semesters,
        // and no merged cell reaches past them.
        private static void TotalsOverrun(Action<Form1> job)
        {
            Sample.Overrun();
            using (Form1 form = new Form1()) job(form);
            Sample.Cells(Jujae);
            List<string> texts = Sample.Texts(Jujae);
            // Both semester lines must equal Spring, with only 1학기 changed to 2학기 for the second.
            // So each semester counts three printed lessons, not the surplus ones in the data.
            Sample.Row(texts, Spring);
            Sample.Row(texts, Spring.Replace("1학기", "2학기"));
        }

        [Fact]
        public void jindo_writes_both_semesters_by_date()
        {
            Workdir.Make();
            Sample.Jujae();
            // Argument 0 writes both semesters. Units carry a bracketed range such as (1~3), and
            // an empty topic prints as -담임 재량-.
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo(0, true, bigo_joung.b_sigi);

            List<string> texts = Sample.Texts(Jujae);
            Sample.Row(texts, "주", "날짜", "요일", "단 원 명", "학 습 주 제", "차시", "과목", "시기");
            Sample.Row(texts, "1", "3.2", "월", "1. 봄 동산(1~3)", "봄 꽃 관찰하기", "1/3", "슬기로운 생활", "3월 1주");
            // Spring follows the last first-semester row. Autumn follows the year-end review row,
            // which takes 1/1 with an empty subject and period.
            Sample.Row(texts, "2", "3.9", "월", "2. 봄 나들이(3~3)", "-담임 재량-", "3/3", "바른 생활", "3월 2주", Spring);
            Sample.Row(texts, "2", "8.31", "월", "학기말 총정리", "한 학기 동안 배운 내용 총정리하기", "1/1", "", "", Autumn);

            TotalsOverrun(form => form.save_jujae_tonghap_jindo(0, true, bigo_joung.b_sigi));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo(1, true, bigo_joung.b_sigi), false);
        }

        [Fact]
        public void jindo2_writes_the_page_column()
        {
            Workdir.Make();
            Sample.Jujae();
            // With 1, only the first semester is written: the second-semester heading must be
            // absent, and Spring follows the last page range.
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo2(1, bigo_joung.b_page);

            List<string> texts = Sample.Texts(Jujae);
            Sample.Row(texts, "대주제", "단 원 명", "과목", "학 습 주 제", "쪽수");
            Sample.Row(texts, "봄", "봄 꽃", "슬기로운 생활", "봄 꽃 관찰하기", "10~11", "즐거운 생활", "봄 노래 부르기", "12~13");
            Sample.Row(texts, "14~15", Spring);
            Assert.DoesNotContain("2026학년도 2학기", texts);

            TotalsOverrun(form => form.save_jujae_tonghap_jindo2(0, bigo_joung.b_page));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo2(1, bigo_joung.b_page), false);
        }

        [Fact]
        public void jindo34_takes_the_unit_column_when_danwon()
        {
            Workdir.Make();
            Sample.Jujae();
            // With both flags false, the fourth column is 재구성 전 and shows the sample's text for
            // it. With both true, the second call shows 단 원 with unit and range instead.
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo34(1, bigo_joung.b_chasi, false, false);
            List<string> texts = Sample.Texts(Jujae);
            Sample.Row(texts, "대주제", "소주제", "교과", "재구성 전", "학습 내용", "차시");
            Sample.Row(texts, "봄", "봄 꽃", "슬기로운 생활", "꽃 이름 알기", "봄 꽃 관찰하기", "1/3", "봄 꽃", "즐거운 생활", "노래 익히기");

            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo34(1, bigo_joung.b_chasi, true, true);
            texts = Sample.Texts(Jujae);
            Sample.Row(texts, "대주제", "소주제", "교과", "단 원", "학습 내용", "차시");
            Sample.Row(texts, "봄", "봄 꽃", "슬기로운 생활", "1. 봄 동산(1~3)", "봄 꽃 관찰하기", "1/3", "봄 꽃", "즐거운 생활", "1. 봄 동산(2~3)");
            Sample.Row(texts, "3/3", Spring);

            TotalsOverrun(form => form.save_jujae_tonghap_jindo34(0, bigo_joung.b_chasi, true, true));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo34(1, bigo_joung.b_chasi, true, true), false);
        }

        [Fact]
        public void jindo5_writes_a_table_a_project()
        {
            Workdir.Make();
            Sample.Jujae();
            using (Form1 form = new Form1())
            {
                // Two projects go into one Project document. Each has its own table, period and
                // total: 3 hours for 봄 in semester 1 and 2 hours for 가을 in semester 2.
                form.save_jujae_tonghap_jindo5(new List<string> { "1", "2" }, new List<string> { "1", "2" }, bigo_joung.b_jujaea, true, true);
            }

            List<string> texts = Sample.Texts(Project);
            Sample.Row(texts, "봄", "◆서울 1학기", "<학습시기: 3월 1주>", "주제 설명", "봄을 느끼며 함께 하는 프로젝트");
            Sample.Row(texts, "대주제", "소주제", "교과", "단 원 ( 차시 )", "학습 내용", "주제어");
            Sample.Row(texts, "봄", "봄 꽃", "슬기로운 생활", "1. 봄 동산(1~3)", "봄 꽃 관찰하기", "꽃", "봄", "즐거운 생활");
            Sample.Row(texts, "약속", "▶총 시수: 3시간   ▶슬기로운 생활(1), 즐거운 생활(1), 바른 생활(1)");
            Sample.Row(texts, "가을", "◆서울 2학기", "<학습시기: 8월 4주>", "주제 설명", "가을 프로젝트");
            Sample.Row(texts, "노래", "▶총 시수: 2시간   ▶슬기로운 생활(1), 즐거운 생활(1)");

            // A title with a character a file name can't hold still names the document.
            Databases.Exec("bin/sj1.mdb", "UPDATE tong SET big_title = '봄/여름' WHERE ano = 1;");
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo5(new List<string> { "1" }, new List<string> { "1" }, bigo_joung.b_jujaea, true, true);
            // The expected file name writes the title's '/' as '-', so 봄/여름 yields _봄-여름.hwp.
            Assert.True(File.Exists("hwp/주제통합프로젝트_봄-여름.hwp"));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo5(new List<string> { "1" }, new List<string> { "1" }, bigo_joung.b_jujaea, true, true), true);
        }

        [Fact]
        public void jindo51_writes_the_project_by_subject()
        {
            Workdir.Make();
            Sample.Jujae();
            using (Form1 form = new Form1())
            {
                form.save_jujae_tonghap_jindo51(new List<string> { "1" }, new List<string> { "1" }, bigo_joung.b_chasi, true);
            }

            List<string> texts = Sample.Texts(Project);
            // The period line spans the project's first and last dates, 3.2 to 3.9. Dates in the
            // rows appear as month.day(weekday).
            Sample.Row(texts, "◆서울 1학기", "<학습시기: 3월 2일 ~ 3월 9일>");
            Sample.Row(texts, "봄 꽃", "3.2(월)", "슬기로운 생활", "봄 꽃 관찰하기", "1. 봄 동산(1~3)", "1/3", "3.3(화)");
            Sample.Row(texts, "3/3", "▶총 시수: 3시간   ▶슬기로운 생활(1), 즐거운 생활(1), 바른 생활(1)");
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo51(new List<string> { "1" }, new List<string> { "1" }, bigo_joung.b_chasi, true), true);
        }

        [Fact]
        public void jindo55_writes_the_standards_a_paragraph_each()
        {
            Workdir.Make();
            Sample.Jujae();
            using (Form1 form = new Form1())
            {
                form.save_jujae_tonghap_jindo55(new List<string> { "1" }, new List<string> { "1" }, bigo_joung.b_sigi);
            }

            List<string> texts = Sample.Texts(Project);
            Sample.Row(texts, "소주제", "날짜", "교과", "학습 내용", "성취기준", "시기");
            // Each standard is its own paragraph, led by a bracketed subject mark and a ☞ before
            // its text. The period follows the standards.
            Sample.Row(texts, "봄 꽃", "3.2(월)", "슬기로운 생활", "1. 봄 동산 ☞ 봄 꽃 관찰하기",
                "(국) 2국01-01 ☞ 소리 내어 읽기", "(슬) 2슬01-02 ☞ 봄 꽃 관찰", "3월 1주");
            Sample.Row(texts, "2즐01-01 ☞ 노래 익히기", "3월 1주");
            Sample.Row(texts, "3월 2주", "▶총 시수: 3시간   ▶슬기로운 생활(1), 즐거운 생활(1), 바른 생활(1)");
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo55(new List<string> { "1" }, new List<string> { "1" }, bigo_joung.b_sigi), true);
        }

        [Fact]
        public void jindo6_writes_both_semesters_by_week()
        {
            Workdir.Make();
            Sample.Jujae();
            // Rows are grouped by week, with 3월 2주 as the last first-semester period before
            // Spring.
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo6(0, bigo_joung.b_sigi, true);

            List<string> texts = Sample.Texts(Jujae);
            Sample.Row(texts, "봄", "3.2(월)", "슬기로운 생활", "봄 꽃 관찰하기", "1. 봄 동산(1~3)", "1/3", "3월 1주", "3.3(화)");
            Sample.Row(texts, "3월 2주", Spring);
            // The second-semester review row ends the table, followed by Autumn.
            Sample.Row(texts, "학기말 총정리", "1/1", "", Autumn);

            TotalsOverrun(form => form.save_jujae_tonghap_jindo6(0, bigo_joung.b_sigi, true));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo6(1, bigo_joung.b_sigi, true), false);
        }

        [Fact]
        public void jindo7_writes_the_plan_with_the_printing_fonts()
        {
            Workdir.Make();
            Sample.Jujae();
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo7(1, bigo_joung.b_sigi, true);

            List<string> texts = Sample.Texts(Jujae);
            Sample.Row(texts, "봄", "3.2(월)", "슬기로운 생활", "봄 꽃 관찰하기", "1. 봄 동산(1~3)", "1/3", "10~11", "3월 1주");
            Sample.Row(texts, "3월 2주", Spring);
            string hml = File.ReadAllText(Jujae);
            // The font entry and the cell fill are checked as literal attributes in the written
            // HML.
            Assert.Contains("<FONT Id=\"0\" Name=\"바탕\" Type=\"ttf\"/>", hml);
            Assert.Contains("FaceColor=\"15132390\"", hml);

            TotalsOverrun(form => form.save_jujae_tonghap_jindo7(0, bigo_joung.b_sigi, true));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo7(1, bigo_joung.b_sigi, true), false);
        }

        [Fact]
        public void jindo8_splits_the_standards_and_pads_the_semester()
        {
            Workdir.Make();
            Sample.Jujae();
            using (Form1 form = new Form1()) form.save_jujae_tonghap_jindo8(0, bigo_joung.b_chasi, true);

            List<string> texts = Sample.Texts(Jujae);
            // Standards are split as in jindo55. An empty topic again prints as -담임 재량-.
            Sample.Row(texts, "봄", "3.2(월)", "슬기로운 생활", "1. 봄 동산 ☞ 봄 꽃 관찰하기",
                "(국) 2국01-01 ☞ 소리 내어 읽기", "(슬) 2슬01-02 ☞ 봄 꽃 관찰", "1/3");
            Sample.Row(texts, "-담임 재량-", " ☞ 약속 정하기", "3/3", Spring);
            // The second semester's review row has empty cells before and after its text, and then
            // comes Autumn.
            Sample.Row(texts, "가을 노래", "노래", "2/2", "", "", "", "한 학기 동안 배운 내용 총정리하기", "", "1/1", Autumn);
            Assert.Contains("<FONT Id=\"2\" Name=\"굴림\" Type=\"ttf\"/>", File.ReadAllText(Jujae));

            TotalsOverrun(form => form.save_jujae_tonghap_jindo8(0, bigo_joung.b_chasi, true));
            Workdir.NothingOpen(form => form.save_jujae_tonghap_jindo8(1, bigo_joung.b_chasi, true), false);
        }

        [Fact]
        public void changche_writes_the_chosen_activities()
        {
            Workdir.Make();
            // With st2 5, rows 1–4 are semester 1 and rows 5–6 are semester 2, counted from week
            // 20.
            Databases.Exec("bin/year_table.mdb", "INSERT INTO time_table VALUES ('2', 5, 20);"
                + "INSERT INTO year_table VALUES (1, '1', '3.2', '월', '1', '자'), (2, '1', '3.3', '화', '1', '동'),"
                + " (3, '2', '3.9', '월', '1', '자'), (4, '2', '3.10', '화', '4', '봉'), (5, '20', '8.24', '월', '1', '자'), (6, '21', '8.31', '월', '1', '진');");
            Databases.Exec("bin/sj1.mdb", "INSERT INTO 창 (sno, sdan, ssub, scs, sct, sgs, stjun) VALUES"
                + " (1, '입학 적응', '학교 둘러보기', '1', '2', '자율활동', '교실'), (2, '동아리 만들기', '동아리 정하기', '1', '1', '동아리활동', ''),"
                + " (3, '입학 적응', '친구 사귀기', '2', '2', '자율활동', '');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 창 (sno, sdan, ssub, scs, sct, sgs, stjun) VALUES (2, '입학 적응', '2학기 다짐', '1', '1', '자율활동', '');");

            using (Form1 form = new Form1()) form.save_changeche_jujae_f(0, false, "입학 적응", false);

            List<string> texts = Sample.Texts("hwp/창체.hwp");
            Sample.Row(texts, "주", "날짜", "요일", "학습 주제", "활동 내용", "차시", "영역", "비 고");
            // Only 자 days get the chosen topic's lessons: 3.2 and 3.9 take lessons 1 and 2, while
            // 3.3 (a 동 day) gets none. The 영역 column shows 자율 for 자율활동.
            Sample.Row(texts, "1", "3.2", "월", "입학 적응", "학교 둘러보기", "1/2", "자율", "교실", "2", "3.9", "월", "친구 사귀기");
            // The semester-2 lesson lands on 8.31, week 21, shown as 2 (21 - 20 + 1). The year
            // total is 3: two semester-1 lessons plus this one.
            Sample.Row(texts, "2", "8.31", "월", "입학 적응", "2학기 다짐", "1/1", "자율", "", "▶ 2학기 총 시수: 1시간    ▶ 연간 총 시수: 3시간");

            // The chosen topic stands in the title as it is written.
            Databases.Exec("bin/sj1.mdb", "UPDATE 창 SET sdan = '''나''와 <너>' WHERE sdan = '입학 적응';");
            // SQL doubles the single quotes. The title must read back with its quotes and angle
            // brackets intact after the document is parsed as XML.
            using (Form1 form = new Form1()) form.save_changeche_jujae_f(1, false, "'나'와 <너>", false);
            Sample.Row(Sample.Texts("hwp/창체.hwp"), "'나'와 <너> 연간지도계획");
            Workdir.NothingOpen(form => form.save_changeche_jujae_f(1, false, "입학 적응", false), false);
        }

        [Fact]
        public void tonghap_puts_the_event_day_in_place()
        {
            Workdir.Make();
            // With st2 5, 3.3 carries ailsu 4 and takes the 행 event, and 3.10 carries ailsu 3 and
            // gets no row.
            Databases.Exec("bin/year_table.mdb", "INSERT INTO time_table VALUES ('2', 5, 20);"
                + "INSERT INTO year_table VALUES (1, '1', '3.2', '월', '1', '바'), (2, '1', '3.3', '화', '4', '슬'),"
                + " (3, '2', '3.9', '월', '1', '즐'), (4, '2', '3.10', '화', '3', '즐'), (5, '20', '8.24', '월', '1', '통');");
            Databases.Exec("bin/sj1.mdb", "INSERT INTO 통 (sno, sdan, ssub, scs, sct, sgs, stjun, ayoung) VALUES"
                + " (1, '1. 학교에 가면', '학교 둘러보기', '1', '2', '6~7', '학교', '바'), (2, '1. 학교에 가면', '', '2', '2', '8~9', '', '즐');"
                + "INSERT INTO 행 VALUES (1, '입학식', '입학식 날', '슬');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 통 (sno, sdan, ssub, scs, sct, sgs, stjun, ayoung) VALUES (1, '5. 가을', '가을 길', '1', '1', '50~51', '', '슬');");

            using (Form1 form = new Form1()) form.save_tonghap(0);

            List<string> texts = Sample.Texts("hwp/통합.hwp");
            // Each lesson row shows its ayoung in 【】 before its note. The event shows the subject
            // from its 행 row and a ◈ note.
            Sample.Row(texts, "1", "3.2", "월", "1. 학교에 가면", "학교 둘러보기", "1/2", "6~7", "【바】 학교",
                "3.3", "화", "입학식", "입학식 날", "1/1", "【슬】", "◈입학식", "2", "3.9", "월", "1. 학교에 가면", "-담임 재량-");
            // The semester-1 total is 3 hours: lesson 1 under 바, the event under 슬 and lesson 2
            // under 즐. Adding the one semester-2 lesson makes the year total 4.
            Sample.Row(texts, "【즐】 ", "▶ 1학기 통합교과 총 시수: 3시간 [바생:1, 슬생:1, 즐생:1]");
            Sample.Row(texts, "1", "8.24", "월", "5. 가을", "가을 길", "1/1", "50~51", "【슬】 ",
                "▶ 2학기 총 시수: 1시간 [바생:0, 슬생:0, 즐생:0]    ▶ 연간 총 시수: 4시간 [바생:1, 슬생:1, 즐생:1]");
            Workdir.NothingOpen(form => form.save_tonghap(1), false);
        }

        [Fact]
        public void jindo_week_writes_the_period_of_each_week()
        {
            Workdir.Make();
            Databases.Exec("bin/year_table.mdb", "INSERT INTO time_table VALUES ('2', 5, 20);"
                + "INSERT INTO year_table VALUES (1, '1', '3.2', '월', '1', '국'), (2, '1', '3.3', '화', '4', '읽'),"
                + " (3, '2', '3.9', '월', '1', '국'), (4, '2', '3.10', '화', '1', '수'), (5, '20', '8.24', '월', '1', '국');");
            Databases.Exec("bin/sj1.mdb", "INSERT INTO 국 (sno, sdan, ssub, scs, sct, sgs, stjun, ayoung) VALUES"
                + " (1, '1. 시의 세계', '시 낭송하기', '1', '2', '12~15', '낭송', '읽기'), (2, '1. 시의 세계', '비유 찾기', '2', '2', '16~19', '', '읽기');"
                + "INSERT INTO 행 VALUES (1, '독서의 날', '', '국');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 국 (sno, sdan, ssub, scs, sct, sgs, stjun, ayoung) VALUES (1, '5. 글쓰기', '겪은 일 쓰기', '1', '1', '80~83', '', '쓰기');");
            // sm_md.mdb, in the folder root, gives each week's period: ypone by week for semester
            // 1 and yptwo for semester 2.
            Databases.Exec("sm_md.mdb", "INSERT INTO ypone VALUES (1, '3.2~3.6'), (2, '3.9~3.13'); INSERT INTO yptwo VALUES (20, '8.24~8.28');");

            using (Form1 form = new Form1()) form.save_sisucheck_jindo_week_hml_selectedsubj_f(new List<string> { "국어" }, 0, null);

            List<string> texts = Sample.Texts("hwp/국어.hwp");
            // The event has no text of its own, so its topic prints as -독서의 날-. Weeks show as 1
            // and 2, and week 20 shows as 1 in semester 2.
            Sample.Row(texts, "1", "3.2~3.6", "1. 시의 세계", "시 낭송하기", "1/2", "12~15", "낭송",
                "독서의 날", "-독서의 날-", "1/1", "", "◈독서의 날", "2", "3.9~3.13", "1. 시의 세계", "비유 찾기");
            Sample.Row(texts, "16~19", "", "▶ 1학기 총 시수: 3시간");
            // Two lessons plus the event make 3 hours in semester 1. With the one semester-2
            // lesson, the year total is 4.
            Sample.Row(texts, "1", "8.24~8.28", "5. 글쓰기", "겪은 일 쓰기", "1/1", "80~83", "", "▶ 2학기 총 시수: 1시간    ▶ 연간 총 시수: 4시간");

            // A later subject with no first-semester lessons counts none of the earlier one's in its yearly total.
            Databases.Exec("bin/year_table.mdb", "INSERT INTO year_table VALUES (6, '20', '8.25', '화', '1', '통');");
            Databases.Exec("bin/sj2.mdb", "INSERT INTO 통 (sno, sdan, ssub, scs, sct, sgs, stjun, ayoung) VALUES (1, '5. 가을', '가을 길', '1', '1', '50~51', '', '');");
            using (Form1 form = new Form1()) form.save_sisucheck_jindo_week_hml_selectedsubj_f(new List<string> { "국어", "통합" }, 0, null);
            // The document for two subjects is named by joining them with '_'.
            texts = Sample.Texts("hwp/국어_통합.hwp");
            Sample.Row(texts, "▶ 2학기 총 시수: 1시간    ▶ 연간 총 시수: 4시간");
            // 통합 has no semester-1 lesson and one in semester 2, so its year line reads 1 and not
            // 4 + 1.
            Sample.Row(texts, "50~51", "", "▶ 2학기 총 시수: 1시간    ▶ 연간 총 시수: 1시간");
            Workdir.NothingOpen(form => form.save_sisucheck_jindo_week_hml_selectedsubj_f(new List<string> { "국어" }, 1, null), false);
        }
    }
}
