// Stand-in for the host platform's data model: BebopCalcEngineTdscdma (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineTdscdma
    {
    }
}
