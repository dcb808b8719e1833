/*
 * Second dependency info for Sweep Time, built with the data dictionary.
 * CenterOfAcquisitionTimeDefInfo names it as its supporting dependency.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class SweepTimeRestartDepInfo : DataObjDepInfo
    {
		public SweepTimeRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Sweep Time"], dd)
		{ }
    }
}
