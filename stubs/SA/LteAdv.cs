// Stand-in for the host platform's services: LteAdv (SA).
namespace SA
{
    public class LteAdv
    {
        public static object LteAdvUtils { get; set; }
    }
}
