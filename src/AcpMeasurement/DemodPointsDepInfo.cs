/*
 * Dependency info for the DemodPoints parameter, built from the data dictionary with no supporting
 * dependency types.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class DemodPointsDepInfo : DataObjDepInfo
    {
		public DemodPointsDepInfo(IDataDictionary dd)
            : base((IParameter)dd["DemodPoints"], dd)
		{ }
    }
}
