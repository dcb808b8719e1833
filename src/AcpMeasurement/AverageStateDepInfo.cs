/*
 * Dependency info for the Average State parameter, built from the data dictionary with no
 * supporting dependency types.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class AverageStateDepInfo : DataObjDepInfo
    {
		public AverageStateDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Average State"], dd)
		{ }
    }
}
