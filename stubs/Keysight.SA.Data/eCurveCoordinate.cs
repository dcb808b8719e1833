// Stand-in for the host platform's data model: eCurveCoordinate (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class eCurveCoordinate
    {
        public static int ZeroBaseline { get; set; }
    }
}
