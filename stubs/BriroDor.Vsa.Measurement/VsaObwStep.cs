// Stand-in for the host platform's VSA engine: VsaObwStep (BriroDor.Vsa.Measurement), the occupied-bandwidth measurement step.
using System.Collections.Generic;

namespace BriroDor.Vsa.Measurement
{
    public class VsaObwStep : Keysight.SA.Data.IMeasStep
    {
        private readonly Dictionary<short, TallalorVsaDataLib.VsaDataVector> _vectors = new Dictionary<short, TallalorVsaDataLib.VsaDataVector>();
        private readonly Dictionary<double, object> _inputs = new Dictionary<double, object>();
        private readonly Dictionary<double, object> _outputs = new Dictionary<double, object>();
        private readonly Dictionary<string, int> _parameters = new Dictionary<string, int>();

        public TallalorVsaDataLib.VsaDataVector this[short index]
        {
            get { TallalorVsaDataLib.VsaDataVector v; return _vectors.TryGetValue(index, out v) ? v : null; }
            set { _vectors[index] = value; }
        }
        /// <summary>
        /// These three state calls have empty bodies in this stub.
        /// </summary>
        public void LimitState(AgtVsaDataLib.IState state) { }
        public void UpdateFromState(AgtVsaDataLib.IState state) { }
        public void UpdatePass1(AgtVsaDataLib.IState state) { }
        /// <summary>
        /// Unknown indices give null, and an int index finds an entry stored under the equal
        /// double.
        /// </summary>
        public AgtVsaDataLib.IState get_InputItem(int index) { object v; return _inputs.TryGetValue(index, out v) ? v as AgtVsaDataLib.IState : null; }
        public object get_OutputItem(double index) { object v; return _outputs.TryGetValue(index, out v) ? v : null; }
        public void set_InputItem(double index, object item) { _inputs[index] = item; }
        public void set_Parameter(string name, int value) { _parameters[name] = value; }
        public string DisplayName { get; set; }
        public TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        public int InputCount { get; set; }
        public object MeasSection { get; set; }
        public string Name { get; set; }
        public int OutputCount { get; set; }
        public int index { get; set; }
    }
}
