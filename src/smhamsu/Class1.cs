/*
 * Maps one-letter subject codes to full Korean subject names through a fixed switch, so callers
 * can show a readable name; each lookup is independent and keeps no state.
 */
using System;

namespace dravalio.schoolmaster.smhamsu
{
    public class Class1
    {
        // 과목 코드를 전체 이름으로, 모르는 코드는 그대로
        public static string convert_tolongname(string code)
        {
            // Cases compare the whole string exactly, so a null code matches none and null is
            // returned.
            switch (code)
            {
                case "국": return "국어";
                case "수": return "수학";
                case "사": return "사회";
                case "과": return "과학";
                case "영": return "영어";
                case "도": return "도덕";
                case "체": return "체육";
                case "음": return "음악";
                case "미": return "미술";
                case "실": return "실과";
                case "바": return "바른 생활";
                case "슬": return "슬기로운 생활";
                case "즐": return "즐거운 생활";
                case "창": return "창의적 체험활동";
                case "자": return "자율활동";
                case "동": return "동아리활동";
                case "봉": return "봉사활동";
                case "진": return "진로활동";
                case "안": return "안전한생활";
                case "듣": return "듣기·말하기";
                case "읽": return "읽기";
                case "쓰": return "쓰기";
                case "통": return "통합";
            }
            // For example "국" gives "국어", while "국어" or an empty string comes back as given.
            return code;
        }
    }
}
