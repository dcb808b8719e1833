// Stand-in for the host platform's measurement engines and signal processing: VsaMultiScanStep (BriroDor.MacUtilities),
// the step that keeps a trace's scans, a measurement step like the others.
using System.Collections.Generic;

namespace BriroDor.MacUtilities
{
    public class VsaMultiScanStep : Keysight.SA.Data.IMeasStep
    {
        private readonly Dictionary<short, TallalorVsaDataLib.VsaDataVector> _vectors = new Dictionary<short, TallalorVsaDataLib.VsaDataVector>();
        private readonly Dictionary<double, object> _inputs = new Dictionary<double, object>();
        private readonly Dictionary<double, object> _outputs = new Dictionary<double, object>();
        private readonly Dictionary<string, int> _parameters = new Dictionary<string, int>();

        public TallalorVsaDataLib.VsaDataVector this[short p0]
        {
            get { TallalorVsaDataLib.VsaDataVector v; return _vectors.TryGetValue(p0, out v) ? v : null; }
            set { _vectors[p0] = value; }
        }
        public void LimitState(AgtVsaDataLib.IState p0) { }
        public void UpdateFromState(AgtVsaDataLib.IState p0) { }
        public void UpdatePass1(AgtVsaDataLib.IState p0) { }
        public AgtVsaDataLib.IState get_InputItem(int p0) { object v; return _inputs.TryGetValue(p0, out v) ? v as AgtVsaDataLib.IState : null; }
        public object get_OutputItem(double p0) { object v; return _outputs.TryGetValue(p0, out v) ? v : null; }
        public void set_InputItem(double p0, object p1) { _inputs[p0] = p1; }
        public void set_Parameter(string p0, int p1) { _parameters[p0] = p1; }
        public string DisplayName { get; set; }
        public TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        public int InputCount { get; set; }
        public object MeasSection { get; set; }
        public string Name { get; set; }
        public int OutputCount { get; set; }
        public int index { get; set; }
    }
}
