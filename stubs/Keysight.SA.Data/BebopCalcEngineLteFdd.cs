// Stand-in for the host platform's data model: BebopCalcEngineLteFdd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineLteFdd
    {
    }
}
