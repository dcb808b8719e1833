/*
 * Ties the update and display flags of one trace to the RT spectrogram result state. The trace
 * index comes from element 2 of TraceNumberDisplayTraces. FirstChange and Adjust both run the same
 * setup after the base call, so a direct change and a view-type change end the same way: both
 * flags on when the result is on, both off otherwise.
 */
using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class will enable the trace update and display of trace 3 when the RT Spectrogram view is switched on
    /// </summary>
    public class RtSpectrogramViewDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
        private IBooleanParameter _rtSpectrogramViewOn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public RtSpectrogramViewDepInfo(IDataDictionary data)
            : base(data["RtSpectrogramResultState"], data, _sups)
        {
            _rtSpectrogramViewOn = _externalObj as IBooleanParameter;
        }

        /// <summary>
        /// FirstChange
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            SetupRtSpectrogramView();
        }
        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            SetupRtSpectrogramView();
        }

        private void SetupRtSpectrogramView()
        {
            // The arrays and the index are fetched on each call, not cached, so the current trace
            // mapping is always used.
            IBooleanParameterArray isTrUp = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            IBooleanParameterArray isTrDsp = _data.SafeGet<IBooleanParameterArray>("Trace Display");
            IIntParameterArray dispTrace = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            int traceIdx = dispTrace[2].Value;
            // A null result state, such as a failed cast in the constructor, is treated as off and
            // clears both flags.
            if (_rtSpectrogramViewOn != null && _rtSpectrogramViewOn.Value == true)
            {
                // Flags are written only when they are false, so a trace that is already on is not
                // set again.
                if (!isTrUp[traceIdx].Value)
                    isTrUp[traceIdx].Value = true;
                if (!isTrDsp[traceIdx].Value)
                    isTrDsp[traceIdx].Value = true;
            }
            else
            {
                // When the view is off both flags are cleared without checking, which also turns
                // the trace off if it had been enabled some other way.
                isTrUp[traceIdx].Value = false;
                isTrDsp[traceIdx].Value = false;
            }
        }
    }
}
