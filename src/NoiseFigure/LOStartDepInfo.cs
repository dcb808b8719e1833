/*
 * Binds the shared start and stop dependency bases to the LO start, stop and span parameters, and
 * sets the frequency context to LO after the base constructor has run.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public class LOStartDepInfo : StartDepInfoBase
    {
        public LOStartDepInfo(IDataDictionary info)
            : base(info, "LOFreqStart", "LOFreqStop", NameStrings.LOSpan)
        {
            _paramContext = BriroDor.Types.FrequencyContext.LO;
        }
    }

    public class LOStopDepInfo : StopDepInfoBase
    {
        public LOStopDepInfo(IDataDictionary info)
            : base(info, "LOFreqStart", "LOFreqStop", NameStrings.LOSpan)
        {
            _paramContext = BriroDor.Types.FrequencyContext.LO;
        }
    }
}
