// Stand-in for the host platform's data model: LteModulationEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LteModulationEnum
    {
    }
}
