// Stand-in for the host platform's data model: WimaxOfdmaBwRatio (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WimaxOfdmaBwRatio
    {
        Fraction2825,
        Fraction87,
    }
}
