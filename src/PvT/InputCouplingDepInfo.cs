/*
 * Wraps the "Input Coupling" enum parameter; it is one of PvTRestartDepInfo's default superiors,
 * so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class InputCouplingDepInfo : DataObjDepInfo
    {
        public InputCouplingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
        {

        }
    }
}
