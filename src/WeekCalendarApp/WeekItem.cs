namespace WeekCalendarApp
{
    /// <summary>
    /// One row of the 52 weeks: WeekNum is "Wk" and the week's two digits, Day0..Day6 are Monday..Sunday.
    /// </summary>
    public class WeekItem
    {
        public string WeekNum { get; set; }
        public string Day0 { get; set; }
        public string Day1 { get; set; }
        public string Day2 { get; set; }
        public string Day3 { get; set; }
        public string Day4 { get; set; }
        public string Day5 { get; set; }
        public string Day6 { get; set; }
    }
}
