// Resource ids of the app's layouts and views, as Xamarin's build writes them from Resources/.
[assembly: global::Android.Runtime.ResourceDesignerAttribute("WeekCalendarApp.Resource", IsApplication = true)]

namespace WeekCalendarApp
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int StatisticsFrameLayout = 0x7F080000;
            public const int buttonViewBottomLayout0 = 0x7F080001;
            public const int buttonViewBottomNone = 0x7F080002;
            public const int buttonViewNone = 0x7F080003;
            public const int buttonViewPage0 = 0x7F080004;
            public const int editTextNote = 0x7F080005;
            public const int linearLayoutView0 = 0x7F080006;
            public const int linearLayoutViewNone = 0x7F080007;
            public const int listViewNotes = 0x7F080008;
            public const int listViewWeeks = 0x7F080009;
            public const int plus = 0x7F08000A;
            public const int plus_01 = 0x7F08000B;
            public const int plus_02 = 0x7F08000C;
            public const int text = 0x7F08000D;
            public const int text_01 = 0x7F08000E;
            public const int text_02 = 0x7F08000F;
            public const int textview_024 = 0x7F080010;
            public const int textview_025 = 0x7F080011;
            public const int textview_026 = 0x7F080012;
            public const int textview_11 = 0x7F080013;
            public const int textview_15 = 0x7F080014;
            public const int txDay0 = 0x7F080015;
            public const int txDay1 = 0x7F080016;
            public const int txDay2 = 0x7F080017;
            public const int txDay3 = 0x7F080018;
            public const int txDay4 = 0x7F080019;
            public const int txDay5 = 0x7F08001A;
            public const int txDay6 = 0x7F08001B;
            public const int txSelectedWeekNum = 0x7F08001C;
            public const int txSeletedItemOfWeek = 0x7F08001D;
            public const int txWeekNum = 0x7F08001E;
        }

        public partial class Layout
        {
            public const int activity_main_none = 0x7F0B0000;
            public const int activity_main_page0 = 0x7F0B0001;
            public const int item = 0x7F0B0002;
            public const int rowWeekItem = 0x7F0B0003;
            public const int widget_01 = 0x7F0B0004;
            public const int widgetlayout_02 = 0x7F0B0005;
            public const int widgetlayout_03 = 0x7F0B0006;
        }
    }
}
