// Stand-in for the host platform's data model: BebopCalcEngineEvdoRev (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineEvdoRev
    {
    }
}
