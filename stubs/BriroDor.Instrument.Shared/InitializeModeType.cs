// Stand-in for the host platform's physics and hardware layer: InitializeModeType (BriroDor.Instrument.Shared),
// how the cdma2000 demodulation engine initializes before a run.
namespace BriroDor.Instrument.Shared
{
    public enum InitializeModeType
    {
        initializeDemodulate,
        initializeDemodulateChecked,
    }
}
