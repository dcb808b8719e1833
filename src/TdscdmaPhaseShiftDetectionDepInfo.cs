/*
 * Binds the Phase Shift Detection boolean parameter, fetched with SafeGet, to a dependency object
 * that passes no type list and overrides nothing.
 */
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaPhaseShiftDetectionDepInfo : DataObjDepInfo
    {
        public TdscdmaPhaseShiftDetectionDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("Phase Shift Detection"), data)
        {
        }
    }
}
