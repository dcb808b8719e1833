// Stand-in for the host platform's data model: LteAdvSemAcquisitionNames (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteAdvSemAcquisitionNames
    {
    }
}
