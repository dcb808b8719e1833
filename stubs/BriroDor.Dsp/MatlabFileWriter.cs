// Stand-in for the host platform's measurement engines and signal processing: MatlabFileWriter (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class MatlabFileWriter
    {
        public void BeginComplexDoubleArray(string name, double p1) { }
        public void BeginMatlabCellArray(string name, int count) { }
        public void Close() { }
        public void EndMatlabCellArray() { }
        public void Open(string fileName) { }
        public void WriteComplexDoubleArrayElement(float real, float imaginary) { }
        public void WriteDouble(string name, double value) { }
        public void WriteStruct(string name, Agilent.SAPhysics.IQPairs.SegmentedCaptureTagBuffer[] tags, bool p2, bool p3) { }
        public MatlabFileWriter() { }
    }
}
