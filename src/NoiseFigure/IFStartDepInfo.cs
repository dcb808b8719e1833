/*
 * Binds the shared start and stop dependency bases to the IF start, stop and span parameters, and
 * sets the frequency context to IF after the base constructor has run.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public class IFStartDepInfo : StartDepInfoBase
    {
        public IFStartDepInfo(IDataDictionary info)
            : base(info, "IFFreqStart", "IFFreqStop", NameStrings.IFSpan)
        {
            _paramContext = BriroDor.Types.FrequencyContext.IF;
        }
    }

    public class IFStopDepInfo : StopDepInfoBase
    {
        public IFStopDepInfo(IDataDictionary info)
            : base(info, "IFFreqStart", "IFFreqStop", NameStrings.IFSpan)
        {
            _paramContext = BriroDor.Types.FrequencyContext.IF;
        }
    }
}
