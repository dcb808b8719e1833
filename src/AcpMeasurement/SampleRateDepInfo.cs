/*
 * Dependency info for the SampleRate parameter, built from the data dictionary with no supporting
 * dependency types.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class SampleRateDepInfo : DataObjDepInfo
    {
		public SampleRateDepInfo(IDataDictionary dd)
            : base((IParameter)dd["SampleRate"], dd)
		{ }
    }
}
