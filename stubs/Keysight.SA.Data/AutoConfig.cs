// Stand-in for the host platform's data model: AutoConfig (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AutoConfig
    {
        FastModeRadioStdAndMeasErrorMsg,
        RadioStdAndMeasErrorMsg,
    }
}
