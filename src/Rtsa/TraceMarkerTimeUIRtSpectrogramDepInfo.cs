using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This CLS keeps marker time ui and markertimeui[] in consistent value. 
    /// </summary>
    public class TraceMarkerTimeUIRtSpectrogramDepInfo : DataObjDepInfo
    {
        private ITimeParameter _traceMarkerTimeUI;
        private ITimeParameterArray _traceMarkerTimeUIs;
        private IIntParameterArray _traceNumberDisplayTrace;

        public TraceMarkerTimeUIRtSpectrogramDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TraceMarkerTimeUIRt"), data, _superiors)
        {
            _traceMarkerTimeUI = _externalObj as ITimeParameter;
            _traceMarkerTimeUIs = data.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Slot 2 of the display trace numbers picks which entry of the per-trace marker time
            // array this single marker time mirrors.
            int traceIndex = _traceNumberDisplayTrace[2].Value;
            //always set by user change
            _traceMarkerTimeUIs[traceIndex].Value = _traceMarkerTimeUI.Value;
            // Reading back the array entry lets the array element clamp or coerce the value, so
            // the single marker time ends up holding whatever the array accepted.
            _traceMarkerTimeUI.Value = _traceMarkerTimeUIs[traceIndex].Value;
        }
        public override void Adjust()
        {
            base.Adjust();
            int traceIndex = _traceNumberDisplayTrace[2].Value;
            // When this parameter started the change the single value is the source and is pushed
            // into the array; otherwise the array entry wins and is copied back.
            if (ResolveType == DependencyResolveType.AdjustingOrigin)
            {
                _traceMarkerTimeUIs[traceIndex].Value = _traceMarkerTimeUI.Value;
            }
            else
            {
                _traceMarkerTimeUI.Value = _traceMarkerTimeUIs[traceIndex].Value;
            }
        }

        /// <summary>
        /// The per-trace marker times must settle first, so the copy back in Adjust reads their
        /// final value.
        /// </summary>
        private static Type[] _superiors = 
		{ 
			typeof(BriroDor.GPSA.Deps.TraceMarkerTimeUIsDepInfo) 
		};
    }
}
