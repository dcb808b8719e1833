/*
 * Passes the whole per-range resolution bandwidth array to the dependency base class and adds no
 * checks or adjustments of its own.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeRBWArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeRBWArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeRBW])
        {
        }
    }
}
