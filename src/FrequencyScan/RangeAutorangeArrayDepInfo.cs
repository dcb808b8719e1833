/*
 * Passes the whole per-range autorange array to the dependency base class and adds no rules of its
 * own.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeAutorangeArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeAutorangeArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeAutorange])
        {
        }
    }
}
