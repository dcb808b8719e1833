// Stand-in for the host platform's data model: LteSetupNumTxAntennas (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteSetupNumTxAntennas
    {
    }
}
