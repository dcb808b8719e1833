/*
 * Binds the dependency base class to the dictionary's "MeasMethod" parameter and adds no behavior
 * of its own.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class MeasMethodDepInfo : DataObjDepInfo
    {
        
        public MeasMethodDepInfo(IDataDictionary dd)
            : base((IParameter)dd["MeasMethod"], dd)
        {
            
        }
    }
}
