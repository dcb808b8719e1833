// Stand-in for the host platform's data model: BandPower (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BandPower
    {
    }
}
