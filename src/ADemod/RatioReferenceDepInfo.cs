/*
 * Keeps the RMS ratio reference settings consistent for the analog demod measurements.
 * RatioReferenceValueDepInfo rescales RmsRatioReferenceValue between degrees and radians, and
 * updates its suffix, when a PM unit dependency started the resolve. When the detector metric is
 * RMSRatio, SetRatioReferenceDepInfo and its FMStereo variant set the SetRatioReference flag, call
 * the measurement's SetRatioReference, then clear the flag. During state recall they instead clear
 * the flag and call SetRatioReference unconditionally. The superior lists chain unit changes into
 * the value, and the value, state and detector metric into SetRatioReferenceDepInfo.
 */
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;


namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Dependency info class for the RatioReferenceValue. In PM it converts the value
    /// between degrees and radians when the unit changes.
    /// </summary>
    public class RatioReferenceValueDepInfo : global::Common.DR.DataObjDepInfo
    {
        // Measurement
        ADemodMeasurement _measurement;

        /// <summary>
        /// The two unit dependency types that Adjust recognizes as instigators.
        /// </summary>
        private static System.Type[] superiors = new Type[] { typeof(YAxisUnitPMDepInfo), typeof(DemodWfmTraceUnitPmDepInfo) };

        private IEnumParameter _yAxisUnitPM;
        private IEnumParameter _demodWfmTrcUnitPm;
        private IDoubleParameter _rmsRefValue;

        /// <summary>
        /// The measurement is cast directly to ADemodMeasurement, so any other IMeasurement throws
        /// InvalidCastException here.
        /// </summary>
        public RatioReferenceValueDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement measurement)
            : base(data.SafeGet<IDoubleParameter>("RmsRatioReferenceValue"), data, superiors)
        {
            _measurement = (ADemodMeasurement)measurement;

            // The unit parameters are fetched only for the PM dictionary and stay null otherwise;
            // Adjust reads them only behind the same PM check.
            if (_data.Name.Equals("PM"))
            {
                _yAxisUnitPM = _data.SafeGet<IEnumParameter>("YAxisUnit");
                _demodWfmTrcUnitPm = _data.SafeGet<IEnumParameter>("DemodWaveformUnitPM");
            }

            _rmsRefValue = _data.SafeGet<IDoubleParameter>("RmsRatioReferenceValue");
        }

        /// <summary>
        /// Nothing happens outside PM, during state recall, or without an instigator. A conversion
        /// runs only when the previous unit is the opposite one, so reselecting the current unit
        /// leaves the value alone. Example: 90 deg becomes 90 * π / 180 ≈ 1.5708 rad, and 1 rad
        /// becomes 180 / π ≈ 57.2958 deg.
        /// </summary>
        public override void Adjust()
        {
            if (_data.Name.Equals("PM") && !_measurement.ParentApplication.IsStateRecalling)
            {
                if (_dependencyResolver.Instigator != null)
                {                    
                    if (_dependencyResolver.Instigator is YAxisUnitPMDepInfo)
                    {
                        // Any value other than Degree takes the rad suffix in the else branch.
                        if ((enumYAxisUnitPM)_yAxisUnitPM.Value == enumYAxisUnitPM.Degree)
                        {
                            _rmsRefValue.FormattedValueSuffix = "deg";
                            if ((enumYAxisUnitPM)_yAxisUnitPM.PreviousValue == enumYAxisUnitPM.Radian)
                            {
                                _rmsRefValue.Value = _rmsRefValue.Value * 180 / Math.PI;
                            }
                        }
                        else
                        {
                            _rmsRefValue.FormattedValueSuffix = "rad";
                            if ((enumYAxisUnitPM)_yAxisUnitPM.PreviousValue == enumYAxisUnitPM.Degree)
                            {
                                _rmsRefValue.Value = _rmsRefValue.Value * Math.PI / 180;
                            }
                        }
                    }
                    
                    // The same conversion is repeated for the demod waveform unit. The two checks
                    // are separate, so only the unit belonging to the actual instigator is
                    // consulted.
                    if (_dependencyResolver.Instigator is DemodWfmTraceUnitPmDepInfo)
                    {
                        if ((DemodWfmUnitPM)_demodWfmTrcUnitPm.Value == DemodWfmUnitPM.Degree)
                        {
                            _rmsRefValue.FormattedValueSuffix = "deg";
                            if ((DemodWfmUnitPM)_demodWfmTrcUnitPm.PreviousValue == DemodWfmUnitPM.Radian)
                            {
                                _rmsRefValue.Value = _rmsRefValue.Value * 180 / Math.PI;
                            }
                        }
                        else
                        {
                            _rmsRefValue.FormattedValueSuffix = "rad";
                            if ((DemodWfmUnitPM)_demodWfmTrcUnitPm.PreviousValue == DemodWfmUnitPM.Degree)
                            {
                                _rmsRefValue.Value = _rmsRefValue.Value * Math.PI / 180;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dependency info class for the RatioReferenceState
    /// </summary>
    public class RatioReferenceStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        // List of superior dependency infos
        private static System.Type[] superiors = new Type[] { };

        /// <summary>
        /// Owned by RmsRatioReferenceState with no superiors; its type is one of the instigators
        /// SetRatioReferenceDepInfo.Adjust acts on. The measurement argument is not stored.
        /// </summary>
        public RatioReferenceStateDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement measurement)
            : base(data.SafeGet<IBooleanParameter>("RmsRatioReferenceState"), data, superiors)
        {
        }
    }

    /// <summary>
    /// Dependency info class for RatioReference
    /// </summary>
    public class RatioReferenceDepInfo : global::Common.DR.DataObjDepInfo
    {
        // List of superior dependency infos
        private static System.Type[] superiors = new Type[] { typeof(SetRatioReferenceDepInfo) };

        /// <summary>
        /// Owned by RatioReference, with SetRatioReferenceDepInfo as its only superior; the
        /// measurement argument is not stored.
        /// </summary>
        public RatioReferenceDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement measurement)
            : base(data.SafeGet<IDoubleParameter>("RatioReference"), data, superiors)
        {
        }
    }

    /// <summary>
    /// Dependency info class for SetRatioReference
    /// </summary>
    public class SetRatioReferenceDepInfo : global::Common.DR.DataObjDepInfo
    {
        // Measurement
        private ADemodMeasurement _measurement;

        // Parameters that need to be checked to determine whether this settings needs adjust 
        private IBooleanParameter _setRatioReference;
        private IEnumParameter _detectorMetricState;
        private IDoubleParameter _ratioReference;

        /// <summary>
        /// Adjust acts on the first three of these types as instigators; RatioReferenceDepInfo is
        /// listed but not tested there.
        /// </summary>
        private static System.Type[] superiors = new Type[] { typeof(RatioReferenceValueDepInfo), typeof(RatioReferenceStateDepInfo), typeof(DetectorMetricStateDepInfo), typeof(RatioReferenceDepInfo)};

        public SetRatioReferenceDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement measurement)
            : base(data.SafeGet<IBooleanParameter>("SetRatioReference"), data, superiors)
        {
            _measurement = (ADemodMeasurement)measurement;
            // _externalObj is the SetRatioReference parameter handed to the base, cast back to its
            // boolean type.
            _setRatioReference = (IBooleanParameter)_externalObj;

            _detectorMetricState = data.SafeGet<IEnumParameter>("DetectorMetricState");

            _ratioReference = data.SafeGet<IDoubleParameter>("RatioReference");
        }

        /// <summary>
        /// Outside recall, a change started by the detector metric, the ratio value or the ratio
        /// state makes a new reference, but only while the metric is RMSRatio. The flag is true
        /// only for the duration of the SetRatioReference call and is false afterwards.
        /// </summary>
        public override void Adjust()
        {
            if (!_measurement.ParentApplication.IsStateRecalling)
            {
                if (_dependencyResolver.Instigator != null)
                {
                    if (_dependencyResolver.Instigator is DetectorMetricStateDepInfo || _dependencyResolver.Instigator is RatioReferenceValueDepInfo || _dependencyResolver.Instigator is RatioReferenceStateDepInfo)
                    {
                        if ((DetectorMetricState)_detectorMetricState.Value == DetectorMetricState.RMSRatio)
                        {
                            // Set Ratio Reference
                            _setRatioReference.Value = true;
                            _measurement.SetRatioReference();

                            // Reset Ratio Reference Back to false
                            _setRatioReference.Value = false;
                        }
                    }
                }
            }
            else
            {
                // During recall, the flag is forced false before SetRatioReference is called,
                // whatever the instigator or metric.
                _setRatioReference.Value = false;
                _measurement.SetRatioReference();
            }
        }
    }

    /// <summary>
    /// Dependency info class for SetRatioReference in FMStereo
    /// </summary>
    public class FMStereoSetRatioReferenceDepInfo : global::Common.DR.DataObjDepInfo
    {
        // Measurement
        private ADemodMeasurement _measurement;

        // Parameters that need to be checked to determine whether this settings needs adjust 
        private IBooleanParameter _setRatioReference;
        private IEnumParameter _detectorMetricState;
        private IDoubleParameter _ratioReference;

        /// <summary>
        /// Narrower than SetRatioReferenceDepInfo: with no value or state superiors, only
        /// detector-metric changes produce a new reference here.
        /// </summary>
        private static System.Type[] superiors = new Type[] { typeof(DetectorMetricStateDepInfo), typeof(RatioReferenceDepInfo) };

        public FMStereoSetRatioReferenceDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement measurement)
            : base(data.SafeGet<IBooleanParameter>("SetRatioReference"), data, superiors)
        {
            _measurement = (ADemodMeasurement)measurement;
            _setRatioReference = (IBooleanParameter)_externalObj;

            _detectorMetricState = data.SafeGet<IEnumParameter>("DetectorMetricState");

            _ratioReference = data.SafeGet<IDoubleParameter>("RatioReference");
        }

        public override void Adjust()
        {
            if (!_measurement.ParentApplication.IsStateRecalling)
            {
                if (_dependencyResolver.Instigator != null)
                {
                    // Both the instigator type and the RMSRatio metric must match;
                    // RatioReferenceDepInfo as instigator does nothing.
                    if (_dependencyResolver.Instigator is DetectorMetricStateDepInfo && (DetectorMetricState)_detectorMetricState.Value == DetectorMetricState.RMSRatio)
                    {
                        // Set Ratio Reference
                        _setRatioReference.Value = true;
                        _measurement.SetRatioReference();

                        // Reset Ratio Reference Back to false
                        _setRatioReference.Value = false;
                    }
                }
            }
            else
            {
                _setRatioReference.Value = false;
                _measurement.SetRatioReference();
            }
        }
    }
}
