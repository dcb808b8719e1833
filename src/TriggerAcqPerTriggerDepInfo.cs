using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency info for siblings of AcqsPerTrigger. These types of parameters must
    /// be derived from DataObj, be numeric, and have a bounded maximum value.
    /// </summary>
    public class TriggerAcqPerTriggerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Holds the per-source acquisitions value whose maximum follows averaging and trace depth.
        /// </summary>
        protected IBooleanParameter _averageState;
        protected IIntParameter _acqsPerTrigger;
        protected IIntParameter _traceStorageDepth;
        protected IIntParameter _avgHold;
        protected IBooleanParameter _coupleTrigToNumTraces;

        private static string[] m_sups = new string[] {   
                "AverageStateDepInfo",            // adding this to superior list because when state changes,AcqsPerTrigger Max changes
                "TraceStorageDepthDepInfo",       // adding this to superior list because when depth changes,AcqsPerTrigger Max changes
                "AverageNumberDepInfo" ,          // adding this to superior list because when depth changes,AcqsPerTrigger Max changes
                "CoupleTrigToNumTracesDepInfo" }; // because when trace count changes, CoupleTrigToNumTraces can not be changed

        public TriggerAcqPerTriggerDepInfo(IDataDictionary dict, string acqPerTriggerKey) :
            this(dict, acqPerTriggerKey, acqPerTriggerKey + "DepInfo",m_sups) { }

        public TriggerAcqPerTriggerDepInfo(IDataDictionary dict, string acqPerTriggerKey, string depInfoName, string[] superiors) : 
            base(dict.SafeGet<IIntParameter>(acqPerTriggerKey), 
                  dict, 
                  superiors, 
                  depInfoName)
        {
            _acqsPerTrigger = (IIntParameter)_externalObj;

            _averageState = dict.SafeGet<IBooleanParameter>("Average State");
            // Trace depth and coupling may be absent; UpdateMax handles both as null.
            _traceStorageDepth = dict.SafeGetIfExists<IIntParameter>("TraceStorageDepth");
            _avgHold = dict.SafeGet<IIntParameter>("Average Number");
            _coupleTrigToNumTraces = dict.SafeGetIfExists<IBooleanParameter>("CoupleTrigToNumTraces");
        }

        public override void Adjust()
        {
            UpdateMax();
        }

        public override void FirstChange()
        {
            UpdateMax();
        }

        protected virtual void UpdateMax()
        {
            UpdateMax(_acqsPerTrigger, _data);
        }
        /// <summary>
        /// Static so AcqPerTriggerDepInfo can apply the same bound to AcqsPerTrigger and per-source
        /// values.
        /// </summary>
        public static void UpdateMax(IIntParameter acqsPerTrigger, IDataDictionary data)
        {
            IBooleanParameter averageState = data.SafeGetIfExists<IBooleanParameter>("Average State");
            //traceStorageDepth may not exist in MultitraceEditor
            IIntParameter traceStorageDepth = data.SafeGetIfExists<IIntParameter>("TraceStorageDepth");
            IIntParameter avgHold = data.SafeGetIfExists<IIntParameter>("Average Number");
            IBooleanParameter coupleTrigToNumTraces = data.SafeGetIfExists<IBooleanParameter>("CoupleTrigToNumTraces");

            // Stays -1 when neither depth source exists, leaving the maximum at 1.
            int depth = -1;

            int acqPerTriggerMax = 1;
            if (traceStorageDepth != null)
            {
                depth = traceStorageDepth.Value;
            }
            else if (avgHold != null)
            {
                //N9048 does not have trace count. 
                depth = avgHold.MaxValue;
            }
            // Example: depth 100 with averaging on, no coupling and average number 10 gives 10;
            // with coupling on it stays 100.
            if (depth > -1 && averageState != null && avgHold != null)
            {
                 acqPerTriggerMax = averageState.Value && ((coupleTrigToNumTraces == null) || 
                     ((coupleTrigToNumTraces != null) && (! coupleTrigToNumTraces.Value)))
                    ? (depth / avgHold.Value) : depth;
            }

            // Never below 1, even when the average number exceeds the depth and division gives 0.
            acqsPerTrigger.MaxValue = acqPerTriggerMax > 0 ? acqPerTriggerMax : 1;
        }
    }
}
