/*
 * Dependency info for SweepPointsAuto; only the parameter is passed to the base, not the data
 * dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class SweepPointsAutoDepInfo : DataObjDepInfo
    {
		public SweepPointsAutoDepInfo(IDataDictionary dd)
            : base((IParameter)dd["SweepPointsAuto"])
		{ }
    }
}
