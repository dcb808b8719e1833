// Stand-in for the host platform's data model: MicrowaveParameterNameStrings (Common.DR).
namespace Common.DR
{
    public class MicrowaveParameterNameStrings
    {
        public const string IFGain = "IFGain";
        public const string IFGainAuto = "IFGainAuto";
    }
}
