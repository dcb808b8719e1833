// Stand-in for the host platform's data model: SetDoubleDefaultDepInfo (Common.DR). When one of its
// superiors changes (an auto switch's rule), the number goes back to the given default.
using System.Collections;
using Keysight.SA.Data;

namespace Common.DR
{
    public class SetDoubleDefaultDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter _switch;
        private readonly IDoubleParameter _target;
        private readonly double _default;

        public SetDoubleDefaultDepInfo(IBooleanParameter autoSwitch, IDoubleParameter target, double defaultValue, params System.Type[] superiors)
            : this(autoSwitch, target, defaultValue, superiors, null) { }
        public SetDoubleDefaultDepInfo(IBooleanParameter autoSwitch, IDoubleParameter target, double defaultValue, IEnumerable superiors, string name)
            : base(target, null, superiors, name)
        {
            _switch = autoSwitch; _target = target; _default = defaultValue;
        }

        public override void FirstChange() { }
        public override void Adjust() { if (_target != null) _target.Value = _default; }
    }
}
