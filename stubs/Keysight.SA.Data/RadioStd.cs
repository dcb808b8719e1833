// Stand-in for the host platform's data model: RadioStd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum RadioStd
    {
        Basic,
        EDR,
        LowEnergy,
    }
}
