/*
 * Supplies the trace type parameter for a Bt measurement. If the dictionary already holds a "Trace
 * Type" entry, that entry is reused. Otherwise a new enum parameter is created that defaults to
 * WriteClearAverage and is bound to a SCPI path built from measNode.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Do not delete this comment/Dev
    /// </summary>
    [DesignerCategory("")]
    public class BtTraceTypeSOAppsStateFactory : StateFactoryBase
    {    
        protected IEnumParameter _traceType;

        //Ctor - base class does not have a parameterless ctor!
        public BtTraceTypeSOAppsStateFactory(IDataDictionary dic, string measNode)
            : base("TraceTypeSOAppsStateFactory")
        {
            if (dic.Contains("Trace Type", false))
            {
                // The "as" cast leaves _traceType null when the existing entry is not an
                // IEnumParameter. A reused entry also gets no SCPI binding here.
                _traceType = dic["Trace Type"] as IEnumParameter;
            }
            else
            {
                _traceType = new EnumParameter<BriroDor.Types.TraceType>(true, null);
                _traceType.Key = "Trace Type";
                _traceType.DefaultValue = BriroDor.Types.TraceType.WriteClearAverage;
                _traceType.Value = BriroDor.Types.TraceType.WriteClearAverage;

                // For example, measNode "XYZ" yields ":TRACe<>:XYZ:TYPE".
                SetScpiCommand(_traceType, ":TRACe<>:"+measNode+":TYPE");
            }           
        }
    }
}
