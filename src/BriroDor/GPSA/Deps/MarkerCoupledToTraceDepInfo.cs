/*
 * Recomputes each marker's flag saying whether it is coupled to its trace. Adjust sets the flag
 * true only when the global CoupleTraceMarker switch is on, the marker's mode is not Off, and the
 * TraceMarkers entry for the marker's trace equals that marker's MarkerZPosUI entry; otherwise it
 * sets the flag false. The flags are fully rewritten on every pass.
 */
using BriroDor.Types;
namespace BriroDor.GPSA.Deps
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    public class MarkerCoupledToTraceDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray m_markerCoupledOnTrace;
        private IEnumParameterArray m_markerMode;
        /// <summary>
        /// The coupling switch is resolved before this node, so Adjust sees its settled value.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(CoupleTraceMarkerDepInfo) };
        private IBooleanParameter m_coupleTraceMarker;
        private IIntParameterArray m_traceMarker;
        private IIntParameterArray m_zPosUI;
        private IIntParameterArray _markerTraceNum;

        public MarkerCoupledToTraceDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameterArray>("MarkerCoupledOnTrace"), data, m_sups)
        {
            this.m_markerCoupledOnTrace = base._externalObj as IBooleanParameterArray;
            this.m_coupleTraceMarker = base._data.SafeGet<IBooleanParameter>("CoupleTraceMarker");
            this.m_traceMarker = base._data.SafeGet<IIntParameterArray>("TraceMarkers");
            this.m_zPosUI = base._data.SafeGet<IIntParameterArray>("MarkerZPosUI");
            this.m_markerMode = base._data.SafeGet<IEnumParameterArray>("MarkerMode");
            this._markerTraceNum = base._data.SafeGet<IIntParameterArray>("MarkerTraceNum");
        }

        public override void Adjust()
        {
            int itemCount = this.m_markerCoupledOnTrace.Size;
            for (int i = 0; i < itemCount; i++)
            {
                // MarkerTraceNum holds 1-based trace numbers. Marker i on trace 3 therefore reads
                // TraceMarkers[2]. The same i also indexes the mode, Z position and trace-number
                // arrays, so these must be at least as long as the flag array.
                int traceIndex = this._markerTraceNum[i].Value - 1;
                if ((this.m_coupleTraceMarker.Value && ((MarkerMode)this.m_markerMode[i].Value != MarkerMode.Off)) && (this.m_traceMarker[traceIndex].Value == this.m_zPosUI[i].Value))
                {
                    this.m_markerCoupledOnTrace[i].Value = true;
                }
                else
                {
                    this.m_markerCoupledOnTrace[i].Value = false;
                }
            }
        }
    }
}
