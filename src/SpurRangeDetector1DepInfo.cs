/*
 * Wraps one detector enum parameter as a dependency object under a name chosen by the caller.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    public class SpurRangeDetector1DepInfo : DataObjDepInfo {

        public SpurRangeDetector1DepInfo(string name, IEnumParameter detector) : base(detector) {
            _name = name;
        }
    }
}
