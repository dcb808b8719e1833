// Stand-in for the host platform's swept analyzer engine: the time plots of a user trace kept in trace storage
// (BriroDor.GPSA): the trace's spectrum as the one time slot the stand-in storage keeps.
using Keysight.NativeMemory.Arrays;

namespace BriroDor.GPSA
{
    public class TimePlots : Spectrum, ITimePlots, Keysight.SA.Data.IXYZData
    {
        public TimePlots(ISpectrum source) : base(source) { }
        public int NumSlots => 1;
        public int NumValidSlots => NumValidPoints > 0 ? 1 : 0;
        public int SlotNumber { get; set; }
        public bool DirectAccessStorage { get; set; }
        public long UTCAbsoluteStartTime => 0;
        public double StartTimeForSlot(int slot) => 0;
        public DoubleArray FindYArrayFromZIndex(int zIndex) { var y = new DoubleArray(NumPoints); for (int i = 0; i < NumPoints; i++) y[i] = Y[i]; return y; }
        public void LoadBlockOfArrays(int firstSlot, long count) { }
    }
}
