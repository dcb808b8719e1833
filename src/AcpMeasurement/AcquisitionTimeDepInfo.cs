/*
 * Dependency info for the BTModeAcqTime parameter, built from the data dictionary with no
 * supporting dependency types.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class AcquisitionTimeDepInfo : DataObjDepInfo
    {
		public AcquisitionTimeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["BTModeAcqTime"], dd)
		{ }
    }
}
