/*
 * Forces the "Average State" parameter on whenever any monitor-spectrum trace has a trace type
 * other than Write; when all traces are Write it keeps its current value. It is ordered after
 * MonitorSpecTraceTypeArrayDepInfo, which is passed to the base constructor.
 */
using System;

using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class MonitorSpecAverageStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter AverageState { get { return _data.SafeGet<IBooleanParameter>("Average State"); } }
        private IEnumParameterArray TraceTypeArray { get { return _data.SafeGet<IEnumParameterArray>(NameStrings.TraceTypeArray); } }

        public MonitorSpecAverageStateDepInfo(IDataDictionary dataDictionary)
            : base(GetExternalObject(dataDictionary), dataDictionary, 
                   typeof(MonitorSpecTraceTypeArrayDepInfo))
        {
            // The name is set to the AverageStateDepInfo type name rather than this class's own
            // name.
            _name = typeof(AverageStateDepInfo).Name;
        }

        private static IBooleanParameter GetExternalObject(IDataDictionary dataDictionary)
        {
            return dataDictionary.SafeGet<IBooleanParameter>("Average State");
        }
        
        public override void Adjust()
        {
            //turn averaging on if any trace is not in "write" mode
            bool avgState = AverageState.Value;
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                if (!TraceTypeArray[i].Value.Equals(TraceType.Write))
                {
                    // Averaging is only switched on here, never off. For example, traces Write,
                    // MaxHold, Write make it true even if it was false.
                    avgState = true;
                }
            }

            AverageState.Value = avgState;
        }
    }
}
