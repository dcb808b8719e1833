/*
 * Dependency info for Sweep Time; only the parameter is passed to the base, not the data
 * dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class SweepTimeDepInfo : DataObjDepInfo
    {
		public SweepTimeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Sweep Time"])
		{ }
    }
}
