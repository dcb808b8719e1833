/*
 * Keeps the spectrogram and powergram trace-marker positions equal while the CoupleTracePosition
 * flag is true. CoupleTracePositionDepInfo reacts to a change of that flag by copying one marker
 * value onto the other and into both traces' entries of the marker and display arrays.
 * CoupleSpectrogramToPowergramDepInfo reacts in Adjust by copying whichever marker alone changed
 * onto the other marker. Both find the trace slots through TraceNumberDisplayTraces, using the
 * Trace1 entry for the spectrogram and the Trace2 entry for the powergram.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This CLS keeps coupletracepositin in consistent when couple powergram with spectrogram.
    /// </summary>
    public class CoupleTracePositionDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _coupleTraces;
        private IIntParameterArray _markerTraces;
        private IIntParameterArray _displayTraceNumbers;
        private IIntParameter _spectrogram;
        private IIntParameter _powergram;
        private IDoubleParameterArray _displayTrace;
        private IIntParameter _selectedResult;

        public CoupleTracePositionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("CoupleTracePosition"), data, _sups)
        {
            _coupleTraces = (IBooleanParameter)_externalObj;
            _markerTraces = data.SafeGet<IIntParameterArray>("TraceMarkers");
            _displayTraceNumbers = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            _spectrogram = data.SafeGet<IIntParameter>("TraceMarker");
            _powergram = data.SafeGet<IIntParameter>("TraceMarkerPgram");
            _displayTrace = data.SafeGet<IDoubleParameterArray>("DisplayTrace");
            // Fetched with SafeGetIfExists, so this may be null; FirstChange then treats the
            // spectrogram as the source.
            _selectedResult = data.SafeGetIfExists<IIntParameter>("TraceMarkerPositionCoupleSource");
        }

        public override void FirstChange()
        {
            // Turning coupling off copies nothing, and each marker keeps its current value.
            if (_coupleTraces.Value)
            {
                int spgTraceId = _displayTraceNumbers[GpsaEnum.RtDisplayTrace.Trace1].Value;
                int pgTraceId = _displayTraceNumbers[GpsaEnum.RtDisplayTrace.Trace2].Value;
                // A null or Spectrogram source makes the spectrogram marker the master. Any other
                // source value that is not Powergram leaves all values unchanged.
                if (_selectedResult == null || _selectedResult.Value == (int)global::Common.RtSpecUIRtsaMeasConsts.MarkerSource.Spectrogram)
                {
                    _powergram.Value = _spectrogram.Value;
                    // The chained assignment writes the same marker index into both traces' array
                    // slots, for example 5 into slots spgTraceId and pgTraceId.
                    _markerTraces[pgTraceId].Value = _markerTraces[spgTraceId].Value = _spectrogram.Value;
                    _displayTrace[pgTraceId].Value = _displayTrace[spgTraceId].Value = _spectrogram.Value;
                }
                else if (_selectedResult.Value == (int)global::Common.RtSpecUIRtsaMeasConsts.MarkerSource.Powergram)
                {
                    _spectrogram.Value = _powergram.Value;
                    _markerTraces[spgTraceId].Value = _markerTraces[pgTraceId].Value = _powergram.Value;
                    _displayTrace[spgTraceId].Value = _displayTrace[pgTraceId].Value = _powergram.Value;
                }

            }
        }
        /// <summary>
        /// No superiors are declared, so this object depends on none of the other dependency types.
        /// </summary>
        private static Type[] _sups = new Type[] { };
    }

    /// <summary>
    /// This CLS keeps powergramtraces and spectrogram traces in consistent when couple powergram with spectrogram.
    /// </summary>
    public class CoupleSpectrogramToPowergramDepInfo : DataObjDepInfo
    {
        private IIntParameter _powergram;
        private IIntParameter _spectrogram;
        private IBooleanParameter _coupleTraces;
        private IIntParameterArray _traceMarkers;
        private IIntParameterArray _traceNumberDisplayTrace;
        private IDoubleParameterArray _displayTrace;
        public CoupleSpectrogramToPowergramDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TraceMarkerPgram"), data, _sups)
        {
            _powergram = (IIntParameter)_externalObj;
            _spectrogram = data.SafeGet<IIntParameter>("TraceMarker");
            _coupleTraces = data.SafeGet<IBooleanParameter>("CoupleTracePosition");
            _traceMarkers = data.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            _displayTrace = data.SafeGet<IDoubleParameterArray>("DisplayTrace");
        }
        public override void Adjust()
        {
            if (_coupleTraces.Value)
            {
                // Each change is detected against PreviousValue. If both markers changed, or
                // neither did, nothing is copied, because the source is then unclear.
                bool isSgramChanged = _spectrogram.Value != _spectrogram.PreviousValue;
                bool isPgramChanged = _powergram.Value != _powergram.PreviousValue;
                if (isSgramChanged && !isPgramChanged)
                {
                    // Only the powergram's own slot is updated here, since the spectrogram's slot
                    // is assumed to have been set by whatever changed it.
                    int pgTraceId = _traceNumberDisplayTrace[GpsaEnum.RtDisplayTrace.Trace2].Value;
                    _powergram.Value = _spectrogram.Value;
                    _traceMarkers[pgTraceId].Value = _powergram.Value;
                    // The display-trace array holds doubles, so the integer marker index is
                    // widened here.
                    _displayTrace[pgTraceId].Value = (double)_powergram.Value;

                }
                else if (isPgramChanged && !isSgramChanged)
                {
                    int sgTraceId = _traceNumberDisplayTrace[GpsaEnum.RtDisplayTrace.Trace1].Value;
                    _spectrogram.Value = _powergram.Value;
                    _traceMarkers[sgTraceId].Value = _spectrogram.Value;
                    _displayTrace[sgTraceId].Value = (double)_spectrogram.Value;
                }
            }
        }

        /// <summary>
        /// These superiors make this object adjust after the powergram marker and BWC marker
        /// dependencies have run.
        /// </summary>
        private static Type[] _sups = 
		{ 
            typeof(TraceMarkerPowergramDepInfo),
            typeof(BriroDor.GPSA.Deps.TraceMarkerBWCDepInfo)
		};
    }
}
