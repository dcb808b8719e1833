// Stand-in for the host platform's measurement engines and signal processing: MatlabFileWriter (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class MatlabFileWriter
    {
        public void BeginComplexDoubleArray(string p0, double p1) { }
        public void BeginMatlabCellArray(string p0, int p1) { }
        public void Close() { }
        public void EndMatlabCellArray() { }
        public void Open(string p0) { }
        public void WriteComplexDoubleArrayElement(float p0, float p1) { }
        public void WriteDouble(string p0, double p1) { }
        public void WriteStruct(string p0, Agilent.SAPhysics.IQPairs.SegmentedCaptureTagBuffer[] p1, bool p2, bool p3) { }
        public MatlabFileWriter() { }
    }
}
