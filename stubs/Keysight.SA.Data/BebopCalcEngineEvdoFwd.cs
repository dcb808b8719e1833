// Stand-in for the host platform's data model: BebopCalcEngineEvdoFwd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineEvdoFwd
    {
    }
}
