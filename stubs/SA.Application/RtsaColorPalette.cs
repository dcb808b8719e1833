// Stand-in for the host platform's services: RtsaColorPalette (SA.Application).
namespace SA.Application
{
    public class RtsaColorPalette
    {
        public static object Rainbow1 { get; set; }
    }
}
