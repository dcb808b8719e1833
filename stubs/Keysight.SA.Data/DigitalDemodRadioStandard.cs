// Stand-in for the host platform's data model: DigitalDemodRadioStandard (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DigitalDemodRadioStandard
    {
    }
}
