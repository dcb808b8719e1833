// Stand-in for the host platform's data model: GsmMaskRefPowerType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum GsmMaskRefPowerType
    {
    }
}
