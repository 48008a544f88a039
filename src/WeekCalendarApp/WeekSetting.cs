namespace WeekCalendarApp
{
    public static class WeekSetting
    {
        /// <summary>
        /// The shown year less the current one.
        /// </summary>
        public static int yearOffset;
    }
}
