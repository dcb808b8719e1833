/*
 * Five dependency objects each keep one view-specific marker parameter in step with one element of
 * a shared per-trace array. The integer marker parameters pair with "TraceMarkers", and the time
 * parameters pair with "TraceMarkerTimeUIs". The element is the trace number stored at a fixed
 * slot of "TraceNumberDisplayTraces": slot 1 for powergram, 2 for real-time spectrogram and 3 for
 * real-time powergram. FirstChange copies the view value into the array and reads it back. Adjust
 * copies the view value into the array when this object is the adjusting origin, and otherwise
 * copies the array element into the view parameter.
 */
using System;

using BriroDor.GPSA.Deps;

using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using DR = Common.DR;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Pairs "TraceMarkerPgram" with the TraceMarkers entry of the trace stored at slot 1.
    /// </summary>
    public class TraceMarkerPowergramDepInfo : DR.DataObjDepInfo
    {
        private IIntParameter _traceMarkerPowergram;
        private IIntParameterArray _traceMarkers;
        private IIntParameterArray _traceNumberDisplayTrace;

        private static Type[] _superiors = new Type[] { typeof(TraceMarkerDepInfo) };

        public TraceMarkerPowergramDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("TraceMarkerPgram"), data, _superiors)
        {
            _traceMarkerPowergram = _externalObj as IIntParameter;
            _traceMarkers = data.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }

        /* 'FirstChange' is called before 'Adjust'; 
         * we will implement shared marker between normalUI and powergram always on.
         */
        public override void FirstChange()
        {
            base.FirstChange();

            // The slot holds a trace number that is used as the array index; if slot 1 holds 5,
            // TraceMarkers[5] is the shared element.
            int traceIndex = _traceNumberDisplayTrace[1].Value;
            _traceMarkers[traceIndex].Value = _traceMarkerPowergram.Value;

            // Reading back after the write leaves the view parameter equal to whatever value the
            // array element holds after it.
            _traceMarkerPowergram.Value = _traceMarkers[traceIndex].Value; // to maintain consistent selected tes
        }
        public override void Adjust()
        {
            base.Adjust();
            int traceIndex = _traceNumberDisplayTrace[1].Value;

            // The origin changed the view parameter, so it pushes into the shared array; any other
            // resolution treats the array as the source.
            if (ResolveType == DependencyResolveType.AdjustingOrigin)
            {
                _traceMarkers[traceIndex].Value = _traceMarkerPowergram.Value;
            }
            else
            {
                _traceMarkerPowergram.Value = _traceMarkers[traceIndex].Value; // to maintain consistent selected tes
            }
        }
    }

    /// <summary>
    /// Pairs the time parameter "TraceMarkerTimeUIPgram" with the TraceMarkerTimeUIs entry of the
    /// trace stored at slot 1.
    /// </summary>
    public class TraceMarkerTimeUIPowergramDepInfo : DR.DataObjDepInfo
    {
        private ITimeParameter _traceMarkerTimeUIPgram;
        private ITimeParameterArray _traceMarkerTimeUIs;
        private IIntParameterArray _traceNumberDisplayTrace;
        private static Type[] _superiors = new Type[] { typeof(TraceMarkerTimeUIsDepInfo) };

        public TraceMarkerTimeUIPowergramDepInfo(IDataDictionary data) :
            base(data.SafeGet<ITimeParameter>("TraceMarkerTimeUIPgram"), data, _superiors)
        {
            _traceMarkerTimeUIPgram = _externalObj as ITimeParameter;
            _traceMarkerTimeUIs = data.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int traceIndex = _traceNumberDisplayTrace[1].Value;
            
            _traceMarkerTimeUIs[traceIndex].Value = _traceMarkerTimeUIPgram.Value;
            // The read-back mirrors the integer powergram marker, so both parameters finish equal.
            _traceMarkerTimeUIPgram.Value = _traceMarkerTimeUIs[traceIndex].Value;
        }

        public override void Adjust()
        {
            base.Adjust();
            int traceIndex = _traceNumberDisplayTrace[1].Value;

            // The same origin rule applies: the origin pushes into the array and every other
            // resolution pulls from it.
            if (ResolveType == DependencyResolveType.AdjustingOrigin)
            {
                _traceMarkerTimeUIs[traceIndex].Value = _traceMarkerTimeUIPgram.Value;
            }
            else
            {
                _traceMarkerTimeUIPgram.Value = _traceMarkerTimeUIs[traceIndex].Value;
            }
        }
    }

    /// <summary>
    /// Pairs "TraceMarkerRtPgram" with the TraceMarkers entry of the trace stored at slot 3.
    /// </summary>
    public class TraceMarkerRtPowergramDepInfo : DR.DataObjDepInfo
    {
        private IIntParameter _traceMarkerRtPowergram;
        private IIntParameterArray _traceMarkers;
        private IIntParameterArray _traceNumberDisplayTrace;

        private static Type[] _superiors = new Type[] { typeof(TraceMarkerDepInfo) };

        public TraceMarkerRtPowergramDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("TraceMarkerRtPgram"), data, _superiors)
        {
            _traceMarkerRtPowergram = _externalObj as IIntParameter;
            _traceMarkers = data.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int traceIndex = _traceNumberDisplayTrace[3].Value; //Idx 3 = RtPowerGram view

            _traceMarkers[traceIndex].Value = _traceMarkerRtPowergram.Value;

            _traceMarkerRtPowergram.Value = _traceMarkers[traceIndex].Value; // to maintain consistent selected tes
        }
        public override void Adjust()
        {
            base.Adjust();

            int traceIndex = _traceNumberDisplayTrace[3].Value;

            // Because slot 1 and slot 3 can name different traces, the powergram and real-time
            // powergram markers may target different elements of the same array.
            if (ResolveType == DependencyResolveType.AdjustingOrigin)
            {
                _traceMarkers[traceIndex].Value = _traceMarkerRtPowergram.Value;
            }
            else
            {
                _traceMarkerRtPowergram.Value = _traceMarkers[traceIndex].Value; // to maintain consistent selected tes
            }
        }
    }

    /// <summary>
    /// Pairs "TraceMarkerTimeUIRtPgram" with the TraceMarkerTimeUIs entry of the trace stored at
    /// slot 3; the field _traceMarkerTimeUIPgram holds that real-time parameter here.
    /// </summary>
    public class TraceMarkerTimeUIRtPowergramDepInfo : DR.DataObjDepInfo
    {
        private ITimeParameter _traceMarkerTimeUIPgram;
        private ITimeParameterArray _traceMarkerTimeUIs;
        private IIntParameterArray _traceNumberDisplayTrace;

        private static Type[] _superiors = new Type[] { typeof(TraceMarkerTimeUIsDepInfo) };

        public TraceMarkerTimeUIRtPowergramDepInfo(IDataDictionary data) :
            base(data.SafeGet<ITimeParameter>("TraceMarkerTimeUIRtPgram"), data, _superiors)
        {
            _traceMarkerTimeUIPgram = _externalObj as ITimeParameter;
            _traceMarkerTimeUIs = data.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int traceIndex = _traceNumberDisplayTrace[3].Value; //Idx 3 = RtPowerGram view

            _traceMarkerTimeUIs[traceIndex].Value = _traceMarkerTimeUIPgram.Value;
            _traceMarkerTimeUIPgram.Value = _traceMarkerTimeUIs[traceIndex].Value;
        }

        public override void Adjust()
        {
            base.Adjust();
            int traceIndex = _traceNumberDisplayTrace[3].Value;

            // The direction follows the same origin rule as the other four classes.
            if (ResolveType == DependencyResolveType.AdjustingOrigin)
            {
                _traceMarkerTimeUIs[traceIndex].Value = _traceMarkerTimeUIPgram.Value;
            }
            else
            {
                _traceMarkerTimeUIPgram.Value = _traceMarkerTimeUIs[traceIndex].Value;
            }
        }
    }

    /// <summary>
    /// Pairs "TraceMarkerRt" with the TraceMarkers entry of the trace stored at slot 2.
    /// </summary>
    public class TraceMarkerRtSpectrogramDepInfo : DR.DataObjDepInfo
    {
        private IIntParameter _traceMarkerRtSpectrogram;
        private IIntParameterArray _traceMarkers;
        private IIntParameterArray _traceNumberDisplayTrace;

        private static Type[] _superiors = new Type[] { typeof(TraceMarkerDepInfo) };

        public TraceMarkerRtSpectrogramDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("TraceMarkerRt"), data, _superiors)
        {
            _traceMarkerRtSpectrogram = _externalObj as IIntParameter;
            _traceMarkers = data.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int traceIndex = _traceNumberDisplayTrace[2].Value; //Idx 2 = RtSpectrogram view

            _traceMarkers[traceIndex].Value = _traceMarkerRtSpectrogram.Value;

            _traceMarkerRtSpectrogram.Value = _traceMarkers[traceIndex].Value; // to maintain consistent selected tes
        }
        public override void Adjust()
        {
            base.Adjust();

            int traceIndex = _traceNumberDisplayTrace[2].Value;

            // The origin pushes its value into the array; otherwise the view parameter takes the
            // array value.
            if (ResolveType == DependencyResolveType.AdjustingOrigin)
            {
                _traceMarkers[traceIndex].Value = _traceMarkerRtSpectrogram.Value;
            }
            else
            {
                _traceMarkerRtSpectrogram.Value = _traceMarkers[traceIndex].Value; // to maintain consistent selected tes
            }
        }
    }

}
