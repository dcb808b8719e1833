/*
 * Wraps the "ObwLimitBWAutoMan" boolean as a dependency node with no inputs of its own;
 * LteAdvObwLimitBWDepInfo lists it as one of its inputs.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.OccupiedBW {
    public class LteAdvObwLimitBWModeDepInfo : DataObjDepInfo {
        public LteAdvObwLimitBWModeDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IBooleanParameter>("ObwLimitBWAutoMan"), dict) {
        }
    }
}
