// Stand-in for the host platform's data model: HPFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum HPFilter
    {
        Off,
        OFF = Off,
        HpfOff = Off,
        Filter20Hz,
        Filter50Hz,
        Filter300Hz,
        Filter400Hz,
        Filter10to100kHz,
    }
}
