/*
 * Chooses a detector for each monitor-spectrum trace. When one trace's detector is first changed,
 * ElementFirstChanged makes that trace manual, updating and visible. When Adjust runs with no
 * instigator, it first copies the single "Detector" value to every trace. It then picks a detector
 * for each trace that has both detector auto and update on, based on the trace's markers, its
 * trace type and the signal-ID settings. Both paths finish with PeakPitAdjust, which turns the
 * remaining auto Normal detectors into Negative whenever any updating trace uses Peak or Pit.
 */
using System;

using BriroDor.Application;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Based on the detector array boolean value, this class modifies 
    /// a boolean value for each trace to determine if the detector 
    /// auto should be true or false.
    /// </summary>
    public class MonitorSpecDetectorArrayDepInfo : ParameterArrayDepInfo
    {
        #region Members
        /// <summary>
        /// These names are passed to the base class as superiors. They cover the marker, trace and
        /// signal-ID settings that Adjust reads.
        /// </summary>
        private static readonly string[] Superiors = 
            {
                typeof(DetectorDepInfo).Name, 
                typeof(MonitorSpecDetectorAutoArrayDepInfo).Name,
                NameStrings.TraceUpdateArray,
                "MarkerState",
                typeof(MonitorSpecTraceTypeArrayDepInfo).Name,
                typeof(MarkerCommonTraceArrayDepInfo).Name,
                NameStrings.MarkerFunctionType,
                "RF Signal Input",
                "SigID",
                "SigIDMode"
            };
        #endregion
        #region Constructors
        public MonitorSpecDetectorArrayDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary, NameStrings.DetectorArray, Superiors, 
            typeof(MonitorSpecDetectorArrayDepInfo).Name)
        {
            ConnectDataTouchedEvent();
        }
        #endregion

        /// <summary>
        /// The trace that changed keeps its new detector because it is made manual. It is also made
        /// updating, so AnyTraceSetToPeakOrPit counts it and PeakPitAdjust can react to a Peak or
        /// Pit choice.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            ChangeDetectorAutoToManual(indexThatChanged);
            TurnUpdateOn(indexThatChanged);
            TurnVisibleOn(indexThatChanged);
            PeakPitAdjust();
        }
        
        /// <summary>
        /// DataObjDepInfo Adjust.
        /// </summary>
        public override void Adjust()
        {
            // With no instigator, every trace is first reset from the scalar Detector parameter.
            // Manual traces keep that copied value, and auto traces are chosen again below.
            if (this.Instigator == null)
            {
                SyncWithBwcDetectorObject();
            }

            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                // The order of the checks sets the priority: noise or band markers, then the
                // Average, MaxHold and MinHold trace types, then SigID fast lock, then Normal. For
                // example, a MaxHold trace that has a BandPower marker gets Sample, not Peak.
                if (DetectorAutoArray[i].Value && TraceUpdateArray[i].Value)
                {
                    if (AnyNoiseOrPowerMarkers(i))
                    {
                        DetectorArray[i].Value = Detector.Sample;
                    }
                    else if (TraceTypeArray[i].Value == TraceType.Average)
                    {
                        DetectorArray[i].Value = Detector.Sample;
                    }
                    else if (TraceTypeArray[i].Value == TraceType.MaxHold)
                    {
                        DetectorArray[i].Value = Detector.Peak;
                    }
                    else if (TraceTypeArray[i].Value == TraceType.MinHold)
                    {
                        DetectorArray[i].Value = Detector.Pit;
                    }
                    else if ((RFSignalInput)SignalInput.Value == BriroDor.Types.RFSignalInput.SigID
                          && SigId.Value == true
                          && (SigIDMode)SigIdMode.Value == SigIDMode.FastLock)
                    {                        
                        DetectorArray[i].Value = Detector.Peak;
                    }
                    else if (Instigator == null || Instigator.Name != "MarkerState" || !DetectorArray[i].Value.Equals(Detector.Normal))
                    {
                       // Normal is the fallback. It is skipped only when MarkerState is the
                       // instigator and the trace already has a non-Normal detector, such as a
                       // Negative set earlier by PeakPitAdjust, which is then kept.
                       DetectorArray[i].Value = Detector.Normal;
                    }
                }
            }

            // This runs last so that Peak or Pit detectors chosen above can move the other auto
            // traces from Normal to Negative.
            PeakPitAdjust();
        }

        #region Private Methods
        private void SyncWithBwcDetectorObject()
        {
            IEnumParameter detector = _data.SafeGet<IEnumParameter>("Detector");
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                DetectorArray[i].Value = detector.Value;
            }
        }

        private void ChangeDetectorAutoToManual(int indexThatChanged)
        {
            DetectorAutoArray[indexThatChanged].Value = false;
        }

        private void TurnUpdateOn(int indexThatChanged)
        {
            TraceUpdateArray[indexThatChanged].Value = true;
        }

        private void TurnVisibleOn(int indexThatChanged)
        {
            TraceVisibleArray[indexThatChanged].Value = true;
        }

        /// <summary>
        /// Example: auto trace 1 is MaxHold and gets Peak, while auto trace 2 is Write and gets
        /// Normal; trace 2 then becomes Negative. Manual traces and traces that are not updating
        /// are left as they are.
        /// </summary>
        private void PeakPitAdjust()
        {
            if (AnyTraceSetToPeakOrPit())
            {
                for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
                {
                    if (DetectorAutoArray[i].Value &&
                        TraceUpdateArray[i].Value &&
                        (Detector)DetectorArray[i].Value == Detector.Normal)
                    {
                        DetectorArray[i].Value = Detector.Negative;
                    }
                }
            }
        }

        /// <summary>
        /// Only updating traces count, so a Peak detector on a trace whose update is off does not
        /// trigger the switch.
        /// </summary>
        private bool AnyTraceSetToPeakOrPit()
        {
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                if (TraceUpdateArray[i].Value)
                {
                    if ((Detector)DetectorArray[i].Value == Detector.Peak || 
                        (Detector)DetectorArray[i].Value == Detector.Pit)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when any of the first 12 markers is on, is assigned to this trace, and uses
        /// BandDensity, BandPower or Noise. Marker trace values are 1-based, so trace index 0
        /// matches the value 1.
        /// </summary>
        private bool AnyNoiseOrPowerMarkers(int traceIndex)
        {
            IBooleanParameterArray markerStateArray = _data.SafeGet<IBooleanParameterArray>("MarkerState");
            IEnumParameterArray markerTraceEnumArray = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            IEnumParameterArray markerFunctionTypeArray = _data.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);

            for (int i = 0; i < 12; i++)
            {
                if (markerStateArray[i].Value && (int)markerTraceEnumArray[i].Value == traceIndex + 1)
                {
                    MarkerFunctionType markerFunctionType = (MarkerFunctionType)markerFunctionTypeArray[i].Value;
                    if (markerFunctionType == MarkerFunctionType.BandDensity ||
                        markerFunctionType == MarkerFunctionType.BandPower ||
                        markerFunctionType == MarkerFunctionType.Noise)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// These accessors look the parameters up in _data on every access instead of caching them.
        /// </summary>
        private IEnumParameterArray DetectorArray { get { return _data.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray); } }
        private IBooleanParameterArray DetectorAutoArray { get { return _data.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray); } }
        private IBooleanParameterArray TraceUpdateArray { get { return _data.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateArray); } }
        private IBooleanParameterArray TraceVisibleArray { get { return _data.SafeGet<IBooleanParameterArray>(NameStrings.TraceVisibleArray); } }
        private IEnumParameterArray TraceTypeArray { get { return _data.SafeGet<IEnumParameterArray>(NameStrings.TraceTypeArray); } }

        private IEnumParameter SignalInput { get { return _data.SafeGet<IEnumParameter>("RF Signal Input"); } }
        private IBooleanParameter SigId { get { return _data.SafeGet<IBooleanParameter>("SigID"); } }
        private IEnumParameter SigIdMode { get { return _data.SafeGet<IEnumParameter>("SigIDMode"); } } 
        #endregion
    }
}
