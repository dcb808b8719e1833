// Stand-in for the host platform's VSA engine: VsaTimeInputSdfClass (AgtVsaAssetsLib), the playback input of a recorded
// (SDF) time capture. It keeps its channel and its named parameters.
using System.Collections.Generic;

namespace AgtVsaAssetsLib
{
    public class VsaTimeInputSdfClass : IVisaConfigure
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        public short Channel { get; set; }
        public TallalorVsaAssetsLib.IVisaConfigure[] MeasHardware { get; set; }
        public void ConfigHw() { }
        public void ReleaseHw() { }
        public object get_Parameter(string name) { object v; return _parameters.TryGetValue(name, out v) ? v : null; }
        public void set_Parameter(string name, object value) { _parameters[name] = value; }
    }
}
