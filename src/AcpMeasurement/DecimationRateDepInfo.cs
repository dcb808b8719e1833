using BriroDor.InstInterfaces;
using BriroDor.Instrument.Classes.ArbDemodAnalysis;
using BriroDor.Instrument.Shared.Advn;
using BriroDor.Instrument.Shared.Advn.Interfaces;
using BriroDor.Instrument.Shared.Instrumentation;
using BriroDor.Serialize;
using BriroDor.Services;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    /// <summary>
    /// Registers DecimationRate with the dependency resolver and uses only the base class
    /// behaviour.
    /// </summary>
    public class DecimationRateDepInfo : DataObjDepInfo
    {
		public DecimationRateDepInfo(IDataDictionary dd)
            : base((IParameter)dd["DecimationRate"], dd)
		{ }
    }
}
