/*
 * Passes the whole per-range scan points array to the dependency base class and adds no checks or
 * adjustments of its own.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeScanPointsArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeScanPointsArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeScanPoints])
        {
        }
    }
}
