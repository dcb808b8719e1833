// Stand-in for the host platform's services: ITimePlots (BriroDor.GPSA), a trace stored as a
// series of time slots (a spectrogram or powergram), one y array per slot over a shared x axis.
using Keysight.NativeMemory.Arrays;

namespace BriroDor.GPSA
{
    public interface ITimePlots : ISpectrum
    {
        int NumSlots { get; }
        int NumValidSlots { get; }
        int SlotNumber { get; set; }
        bool DirectAccessStorage { get; set; }
        long UTCAbsoluteStartTime { get; }
        double StartTimeForSlot(int slot);
        DoubleArray FindYArrayFromZIndex(int zIndex);
        void LoadBlockOfArrays(int firstSlot, long count);
    }
}
