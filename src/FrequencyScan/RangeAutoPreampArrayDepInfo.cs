/*
 * Passes the whole per-range auto preamp array to the dependency base class and adds no rules of
 * its own.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeAutoPreampArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeAutoPreampArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeAutoPreamp])
        {
        }
    }
}
