// Stand-in for the host platform's data model: AutoSwitchDepInfo (Common.DR), a dependency rule
// bound to an auto/manual switch.
using System.Collections;
using Keysight.SA.Data;

namespace Common.DR
{
    public class AutoSwitchDepInfo : DataObjDepInfo
    {
        public AutoSwitchDepInfo(IBooleanParameter autoSwitch) : base(autoSwitch) { }
        public AutoSwitchDepInfo(IBooleanParameter autoSwitch, IEnumerable superiors) : base(autoSwitch, null, superiors, null) { }
        public AutoSwitchDepInfo(IBooleanParameter autoSwitch, params System.Type[] superiors) : base(autoSwitch, null, superiors, null) { }
        public AutoSwitchDepInfo(IBooleanParameter autoSwitch, IEnumerable superiors, string name) : base(autoSwitch, null, superiors, name) { }
    }
}
