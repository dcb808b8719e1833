/*
 * Dependency info for the DecimationRate parameter, built from the data dictionary with no
 * supporting dependency types.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class DecimationRateDepInfo : DataObjDepInfo
    {
		public DecimationRateDepInfo(IDataDictionary dd)
            : base((IParameter)dd["DecimationRate"], dd)
		{ }
    }
}
