// Stand-in for the host platform's data model: LisnPEarthTypeAll (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class LisnPEarthTypeAll
    {
        public static int PeFLO { get; set; }
        public static int PeGRO { get; set; }
    }
}
