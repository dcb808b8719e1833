/*
 * Registers the CoupleTrigToNumTraces boolean from the data dictionary as a dependency node with
 * no superiors, keeps a typed reference to it and adds no adjustment logic.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    internal class CoupleTrigToNumTracesDepInfo : DataObjDepInfo
    {
        protected IBooleanParameter _coupleTrigToNumTraces;

        public CoupleTrigToNumTracesDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(@"CoupleTrigToNumTraces"),data, null,"CoupleTrigToNumTracesDepInfo")
        { 
         
            _coupleTrigToNumTraces = _externalObj as IBooleanParameter;     

        }
    }
}
