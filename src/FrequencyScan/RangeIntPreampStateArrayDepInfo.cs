/*
 * Passes the whole per-range internal preamp on/off state array to the dependency base class and
 * adds no rules of its own.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeIntPreampStateArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeIntPreampStateArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeIntPreampState])
        {
        }
    }
}
