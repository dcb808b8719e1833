/*
 * Wraps one boolean RF power range mode parameter as a dependency object under a name the caller
 * supplies.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    public class SpurRangeRfPowerRangeModeDepInfo : DataObjDepInfo {
        public SpurRangeRfPowerRangeModeDepInfo(string name, IBooleanParameter RfPowerRangeMode) : base(RfPowerRangeMode) {
            _name = name;
        }
    }
}
