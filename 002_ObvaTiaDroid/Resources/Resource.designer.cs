// The resource ids the Android build generates from Resources/ (here only the layouts the head names).
namespace ObvaTia.Droid
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int Tabbar = 0x7f0b0001;
            public const int Toolbar = 0x7f0b0002;
        }
    }
}
