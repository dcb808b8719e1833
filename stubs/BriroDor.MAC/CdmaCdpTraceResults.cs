// Stand-in for the host platform's measurement engines and signal processing: CdmaCdpTraceResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum CdmaCdpTraceResults
    {
        IqRaw, Accumulated, Spectrum, SpectrumUncati, Ber, CompositeEvm, CompositeMag, FrequencyErrorVector, Iq,
        PccpchCompRef, PccpchMeaRef, PdschCompRef, PchCompRef, VresCodeErrors, VresModScheme, RawEvm, Max
    }
}
