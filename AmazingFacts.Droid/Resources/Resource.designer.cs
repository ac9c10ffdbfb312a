// Xamarin.Android writes this file anew from Resources/ on an Android build (aapt's R ids).
[assembly: global::Android.Runtime.ResourceDesignerAttribute("AmazingFacts.Droid.Resource", IsApplication = true)]

namespace AmazingFacts.Droid
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int cl1 = 0x7f020000;
            public const int ft1 = 0x7f020001;
            public const int ft2 = 0x7f020002;
            public const int ft3 = 0x7f020003;
            public const int ft4 = 0x7f020004;
            public const int ft5 = 0x7f020005;
            public const int ft6 = 0x7f020006;
            public const int ft7 = 0x7f020007;
            public const int rate1 = 0x7f020008;
            public const int rate2 = 0x7f020009;
            public const int rate3 = 0x7f02000a;
            public const int rt2 = 0x7f02000b;
        }

        public partial class Mipmap
        {
            public const int icon = 0x7f030000;
        }

        public partial class Layout
        {
            public const int Tabbar = 0x7f040000;
            public const int Toolbar = 0x7f040001;
        }

        public partial class Style
        {
            public const int MainTheme = 0x7f050000;
        }

        public partial class Id
        {
            public const int sliding_tabs = 0x7f060000;
            public const int toolbar = 0x7f060001;
        }
    }
}
