/*
 * Dependency-info classes that recompute spurious-emission and digital-video SEM parameters after
 * the parameters they follow change. The digital-video group turns the limit type into a restart
 * flag, and that flag decides whether the measurement aborts and restarts. The spur group sets the
 * averaging mode from the measurement type and shifts the UI copies of the centre and range
 * frequencies by the frequency offset. The gate group builds one preview request per enabled range
 * and writes the largest or smallest previewed gate delay, gate length, holdoff or minimum
 * fast-gated time into its external time parameter. Each constructor hands the base a list of
 * superior names, built from fixed type names plus per-range names.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.SweptBuckets;


namespace BriroDor.Measurements
{
    #region Digital Video SEM restarts on limit type change

    /// <summary>
    /// Aborts and restarts the measurement when the restart flag is set, and does nothing
    /// otherwise.
    /// </summary>
    public class DigitalVideoSemAbortAndRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Measurement that is aborted and restarted.
        /// </summary>
        private IMeasurement m_theMeas;

        /// <summary>
        /// Flag read in Adjust, normally written by DigitalVideoSemIsRestartNeededDepInfo.
        /// </summary>
        private IBooleanParameter m_isMeasRestart;

        public DigitalVideoSemAbortAndRestartDepInfo(IMeasurement meas, IBooleanParameter isMeasRestart, string[] superiors)
            : base(superiors)
        {
            m_theMeas = meas;
            m_isMeasRestart = isMeasRestart;
        }

        public override void Adjust()
        {
            if (m_isMeasRestart.Value)
            {
                m_theMeas.AbortAndRestart();
            }
        }
    }

    /// <summary>
    /// Turns the digital-video limit type into the restart flag that
    /// DigitalVideoSemAbortAndRestartDepInfo reads.
    /// </summary>
    internal class DigitalVideoSemIsRestartNeededDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Limit type parameter; its value is compared with the DVB-T/H bandwidth choice.
        /// </summary>
        private IEnumParameter m_limitType;

        /// <summary>
        /// Restart flag written on every Adjust; it is also the data object handed to the base.
        /// </summary>
        private IBooleanParameter m_isRestartNeeded;

        public DigitalVideoSemIsRestartNeededDepInfo(IBooleanParameter isRestartNeeded, IEnumParameter limitType, string[] superiors)
            : base(isRestartNeeded, superiors)
        {
            m_limitType = limitType;
            m_isRestartNeeded = isRestartNeeded;
        }

        /// <summary>
        /// Resolves both parameters from the dictionary by name, so the flag given to the base is
        /// the same object that Adjust writes.
        /// </summary>
        public DigitalVideoSemIsRestartNeededDepInfo(IDataDictionary dict, string[] superiors)
            : base(dict.SafeGet<IBooleanParameter>("IsDigitalVideoSemMeasRestart"), superiors)
        {
            m_limitType = dict.SafeGet<IEnumParameter>("LimitTypeForDigitalVideo");
            m_isRestartNeeded = dict.SafeGet<IBooleanParameter>("IsDigitalVideoSemMeasRestart");
        }

        public override void Adjust()
        {
            // The value goes through object before the enum cast, so it is unboxed as
            // enumLimitTypeForDVBTH. Only the bandwidth limit type sets the flag to true, and
            // every other limit type clears it.
            if ((enumLimitTypeForDVBTH)(object)m_limitType.Value == enumLimitTypeForDVBTH.enum_DVBT_H_BANDWIDTH)
            {
                m_isRestartNeeded.Value = true;
            }
            else
            {
                m_isRestartNeeded.Value = false;
            }
        }

    }

    /// <summary>
    /// Wraps the digital-video limit type parameter from the dictionary. Both overrides call
    /// straight into the base, so this class behaves the same as a plain DataObjDepInfo.
    /// </summary>
    internal class DigitalVideoSemLimitTypeDepInfo : DataObjDepInfo
    {
        public DigitalVideoSemLimitTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("LimitTypeForDigitalVideo"))
        {
        }

        public override void FirstChange()
        {
            base.FirstChange();
        }

        public override void Adjust()
        {
            base.Adjust();
        }
    }

    #endregion Digital Video SEM restarts on limit type change

    #region Spur Average State and Mode
    /// <summary>
    /// Dependency info for the spur average state, with no logic beyond the base.
    /// </summary>
    public class SpurAverageStateDepInfo : DataObjDepInfo
    {
        public SpurAverageStateDepInfo(IBooleanParameter averageState)
            : base(averageState)
        {
        }
    }

    /// <summary>
    /// Sets the spur averaging mode from the measurement type. The base also receives
    /// SpurMeasTypeDepInfo.
    /// </summary>
    public class SpurAverageModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Averaging repeat mode that Adjust writes.
        /// </summary>
        private IExpRepeatParameter m_averageMode;

        /// <summary>
        /// Measurement type, read as MeasTypeSelection.
        /// </summary>
        private IEnumParameter m_measType;

        public SpurAverageModeDepInfo(IExpRepeatParameter averageMode, IEnumParameter measType)
          : base(averageMode, typeof(SpurMeasTypeDepInfo))
        {
            m_averageMode = averageMode;
            m_measType = measType;
        }

        public override void Adjust()
        {
            // Examine gives Single averaging and Full gives Continuous. Any other measurement type
            // leaves the averaging mode unchanged.
            switch ((MeasTypeSelection)m_measType.Value)
            {
                case MeasTypeSelection.Examine:
                    m_averageMode.Value = ExpRepeatParameter.ExpRepeat.Single;
                    break;
                case MeasTypeSelection.Full:
                    m_averageMode.Value = ExpRepeatParameter.ExpRepeat.Continuous;
                    break;
            }
        }
    }
    #endregion

    #region Spur Frequency parameter DepInfo's

    /// <summary>
    /// Centre-frequency dependency info for the spur measurement. It looks up the parameter by name
    /// and uses a cast that yields null instead of throwing.
    /// </summary>
    public class SpurCenterFrequencyDepInfo : DataObjDepInfo
    {
        public SpurCenterFrequencyDepInfo(IDataDictionary dic)
           : base(dic.SafeGet("Center Frequency") as IFrequencyParameter, dic)
        {
            // Takes the name of CenterFreqDepInfo in place of its own type name.
            _name = typeof(CenterFreqDepInfo).Name;
        }
    }

    /// <summary>
    /// Applies the frequency offset to the UI copies of the centre frequency and of every range's
    /// start, stop and centre frequencies.
    /// </summary>
    public class SpurFrequencyOffsetDepInfo : FrequencyOffsetDepInfo
    {
        public SpurFrequencyOffsetDepInfo(IDataDictionary dic)
           : base(dic)
        {
            // Goes by the name of FrequencyOffsetDepInfo rather than its own type name.
            _name = typeof(FrequencyOffsetDepInfo).Name;
        }

        protected override void AdjustFrequencies()
        {
            // The external object is the offset parameter. Its Value and PreviousValue tell which
            // way the offset moved.
            IFrequencyParameter trace = _externalObj as IFrequencyParameter;
            if (trace == null)
            {
                return;
            }

            IFrequencyParameter centerFreq = _data.SafeGet("Center Frequency") as IFrequencyParameter;
            IFrequencyParameter centerFreqUI = _data.SafeGet("Center Frequency UI") as IFrequencyParameter;
            IFrequencyParameterArray rangeStartFreq = _data.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
            IFrequencyParameterArray rangeStartFreqUI = _data.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray) as IFrequencyParameterArray;
            IFrequencyParameterArray rangeStopFreq = _data.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;
            IFrequencyParameterArray rangeStopFreqUI = _data.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray) as IFrequencyParameterArray;
            IFrequencyParameterArray rangeCenterFreq = _data.SafeGet(SpuriousEmissionNameStrings.RangeCenterFrequencyArray) as IFrequencyParameterArray;
            IFrequencyParameterArray rangeCenterFreqUI = _data.SafeGet(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray) as IFrequencyParameterArray;

            // If any of the eight parameters is missing or of the wrong type, the method returns
            // and leaves every UI value and limit as it was.
            if (centerFreq == null || centerFreqUI == null || rangeStartFreq == null || rangeStartFreqUI == null ||
                rangeStopFreq == null || rangeStopFreqUI == null || rangeCenterFreq == null || rangeCenterFreqUI == null)
            {
                return;
            }

            // Limits and values are updated in a set order so that each UI value is never written
            // outside its UI limits. When the offset rises, the maxima go up first, then the
            // values, then the minima. When it falls, the minima go down first, then the values,
            // then the maxima. Example: a centre of 1 GHz with base limits 0 to 3 GHz and an
            // offset going from 0 to 100 MHz gives a UI maximum of 3.1 GHz, then a UI value of 1.1
            // GHz, then a UI minimum of 100 MHz.
            if (trace.Value > trace.PreviousValue)
            {
                centerFreqUI.MaxValue = centerFreq.MaxValue + trace.Value;
                // Covers all c_NumberOfRanges ranges, whether or not each range is enabled. Each
                // UI limit is the base limit plus the offset.
                for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
                {
                    rangeStartFreqUI[i].MaxValue = rangeStartFreq[i].MaxValue + trace.Value;
                    rangeStopFreqUI[i].MaxValue = rangeStopFreq[i].MaxValue + trace.Value;
                    rangeCenterFreqUI[i].MaxValue = rangeCenterFreq[i].MaxValue + trace.Value;
                }
            }
            else if (trace.Value < trace.PreviousValue)
            {
                centerFreqUI.MinValue = centerFreq.MinValue + trace.Value;
                for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
                {
                    rangeStartFreqUI[i].MinValue = rangeStartFreq[i].MinValue + trace.Value;
                    rangeStopFreqUI[i].MinValue = rangeStopFreq[i].MinValue + trace.Value;
                    rangeCenterFreqUI[i].MinValue = rangeCenterFreq[i].MinValue + trace.Value;
                }
            }

            // Every UI value is its base value plus the offset. This runs even when the offset did
            // not change; in that case no limit is touched.
            centerFreqUI.Value = centerFreq.Value + trace.Value;
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                rangeStartFreqUI[i].Value = rangeStartFreq[i].Value + trace.Value;
                rangeStopFreqUI[i].Value = rangeStopFreq[i].Value + trace.Value;
                rangeCenterFreqUI[i].Value = rangeCenterFreq[i].Value + trace.Value;
            }

            // Second half of the ordering: limits on the side the value moved away from are
            // updated only after the values have moved.
            if (trace.Value < trace.PreviousValue)
            {
                centerFreqUI.MaxValue = centerFreq.MaxValue + trace.Value;
                for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
                {
                    rangeStartFreqUI[i].MaxValue = rangeStartFreq[i].MaxValue + trace.Value;
                    rangeStopFreqUI[i].MaxValue = rangeStopFreq[i].MaxValue + trace.Value;
                    rangeCenterFreqUI[i].MaxValue = rangeCenterFreq[i].MaxValue + trace.Value;
                }
            }
            else if (trace.Value > trace.PreviousValue)
            {
                centerFreqUI.MinValue = centerFreq.MinValue + trace.Value;
                for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
                {
                    rangeStartFreqUI[i].MinValue = rangeStartFreq[i].MinValue + trace.Value;
                    rangeStopFreqUI[i].MinValue = rangeStopFreq[i].MinValue + trace.Value;
                    rangeCenterFreqUI[i].MinValue = rangeCenterFreq[i].MinValue + trace.Value;
                }
            }
        }
    }

    #endregion

    #region Spur gate parameter DepInfo's

    /// <summary>
    /// Computes the compensated gate delay as the largest delay previewed across the enabled spur
    /// ranges.
    /// </summary>
    public class SpurCompensatedGateDelayDepInfo : CompensatedGateDelayDepInfo
    {
        /// <summary>
        /// Gate utility behind SpurGateUtilObj; it stays null until first read unless one is
        /// assigned.
        /// </summary>
        private ISpurGateUtility _spurGateUtil;
        public SpurCompensatedGateDelayDepInfo(IDataDictionary dataDictionary)
           : base(dataDictionary, BuildSuperiors(), typeof(CompensatedGateDelayDepInfo).Name)
        {
        }

        /// <summary>
        /// Superiors are four fixed type names plus an RBW name and a filter-type name for each
        /// range. With two ranges this gives 8 names, including "RangeRbwDepInfo_0" and
        /// "RangeFilterTypeDepInfo_1".
        /// </summary>
        private static string[] BuildSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(GateDelayDepInfo).Name);
            superiors.Add(typeof(GateLengthDepInfo).Name);
            superiors.Add(typeof(GateDelayCompensationDepInfo).Name);
            superiors.Add(typeof(SpurRangeStateArrayDepInfo).Name);

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                superiors.Add(string.Format("RangeRbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeFilterTypeDepInfo_{0}", i.ToString()));
            }
            return superiors.ToArray();
        }



        /// <summary>
        /// The getter creates a SpurGateUtility only when none has been set. The setter lets any
        /// ISpurGateUtility be used in its place.
        /// </summary>
        public ISpurGateUtility SpurGateUtilObj
        {
            get
            {
                return _spurGateUtil ?? (_spurGateUtil = new SpurGateUtility());
            }
            set
            {
                _spurGateUtil = value;
            }
        }

        public override void Adjust()
        {
            // One request is reset and given the shared gate settings once. After that, each
            // enabled range overwrites only its own RBW and filter type before it is previewed.
            SpurGateUtilObj.ResetRequest();
            SpurGateUtilObj.SetGateCompensationMode(_data);
            SpurGateUtilObj.SetGateDelay(_data);
            SpurGateUtilObj.SetGateLength(_data);
            SpurGateUtilObj.SetGateMethod(Agilent.Physics.GateMethod.Gated);

            // double.MinValue marks that no range has been previewed yet.
            double compensatedGateDelayValue = double.MinValue;

            IBooleanParameterArray rangeState = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
            // Loops over rangeState.Size entries and skips ranges that are switched off.
            for (int i = 0; i < rangeState.Size; ++i)
            {
                if (rangeState[i].Value)
                {
                    SpurGateUtilObj.SetRangeRbw(_data, i);
                    SpurGateUtilObj.SetRangeFilterType(_data, i);

                    CompleteEventArgs result = SpurGateUtilObj.PreviewSettings();
                    // Keeps the largest value. Example: enabled ranges previewing 1.2 µs and 3.5
                    // µs leave 3.5 µs.
                    if (compensatedGateDelayValue < result.CompensatedGateDelaySec)
                    {
                        compensatedGateDelayValue = result.CompensatedGateDelaySec;
                    }
                }
            }

            // If no range is enabled, the external parameter keeps its old value. When a value is
            // found, the external object must be a time parameter or an exception is thrown.
            if (compensatedGateDelayValue != double.MinValue)
            {
                ITimeParameter externalObject = _externalObj as ITimeParameter;
                if (externalObject == null)
                {
                    throw new NullReferenceException("External Object was null in SpurCompensatedGateDelayDepInfo.");
                }
                externalObject.Value = compensatedGateDelayValue;
            }
        }
    }

    /// <summary>
    /// Computes the compensated gate length as the shortest duration previewed across the enabled
    /// ranges, and raises or clears a settings alert when compensation was clipped.
    /// </summary>
    public class SpurCompensatedGateLengthDepInfo : CompensatedGateLengthDepInfo
    {
        private ISpurGateUtility _spurGateUtil;
        public SpurCompensatedGateLengthDepInfo(IMeasurement measurement)
           : base(measurement, BuildSuperiors(), typeof(CompensatedGateLengthDepInfo).Name)
        {
        }

        /// <summary>
        /// Same superiors as the delay class, plus GateStateDepInfo, because gate state decides
        /// whether the alert is shown.
        /// </summary>
        private static string[] BuildSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(GateStateDepInfo).Name);
            superiors.Add(typeof(GateDelayDepInfo).Name);
            superiors.Add(typeof(GateLengthDepInfo).Name);
            superiors.Add(typeof(GateDelayCompensationDepInfo).Name);
            superiors.Add(typeof(SpurRangeStateArrayDepInfo).Name);

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                superiors.Add(string.Format("RangeRbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeFilterTypeDepInfo_{0}", i.ToString()));
            }

            return superiors.ToArray();
        }

        public ISpurGateUtility SpurGateUtilObj
        {
            get
            {
                return _spurGateUtil ?? (_spurGateUtil = new SpurGateUtility());
            }
            set
            {
                _spurGateUtil = value;
            }
        }

        /// <summary>
        /// Builds the request the same way as the compensated delay calculation, but keeps the
        /// minimum duration and records whether any preview reported clipping.
        /// </summary>
        public override void CalculateCompensatedGateLength()
        {
            SpurGateUtilObj.ResetRequest();
            SpurGateUtilObj.SetGateCompensationMode(_data);
            SpurGateUtilObj.SetGateDelay(_data);
            SpurGateUtilObj.SetGateLength(_data);
            SpurGateUtilObj.SetGateMethod(Agilent.Physics.GateMethod.Gated);

            // double.MaxValue marks that no range has been previewed yet.
            double compensatedGateDurationValue = double.MaxValue;
            bool wasClippedCompensatedGate = false;

            IBooleanParameterArray rangeState = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
            for (int i = 0; i < rangeState.Size; ++i)
            {
                if (rangeState[i].Value)
                {
                    SpurGateUtilObj.SetRangeRbw(_data, i);
                    SpurGateUtilObj.SetRangeFilterType(_data, i);

                    CompleteEventArgs result = SpurGateUtilObj.PreviewSettings();
                    // Keeps the smallest duration. Example: 10 ms and 4 ms give 4 ms.
                    if (compensatedGateDurationValue > result.CompensatedGateDurationSec)
                    {
                        compensatedGateDurationValue = result.CompensatedGateDurationSec;
                    }

                    // Clipping in any one enabled range is enough to flag the whole result.
                    if (result.ClippedCompensatedGateDuration)
                    {
                        wasClippedCompensatedGate = true;
                    }
                }
            }

            // With no enabled range, the external parameter is left unchanged.
            if (compensatedGateDurationValue != double.MaxValue)
            {
                ITimeParameter externalObject = _externalObj as ITimeParameter;
                if (externalObject == null)
                {
                    throw new NullReferenceException("External Object was null in SpurCompensatedGateLengthDepInfo.");
                }
                externalObject.Value = compensatedGateDurationValue;
            }

            IBooleanParameter gateState = _data.SafeGet<IBooleanParameter>("GateState");
            // The alert applies only when clipping happened and the gate is on.
            // InSettingAlertCondition makes sure the status bit is set once on entry and cleared
            // once on exit, not on every recalculation.
            if (wasClippedCompensatedGate && gateState.Value)
            {
                if (!InSettingAlertCondition)
                {
                    MessageService.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert, "can't apply full Delay Comp");
                    InSettingAlertCondition = true;
                }
            }
            else
            {
                if (InSettingAlertCondition)
                {
                    MessageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                    InSettingAlertCondition = false;
                }
            }
        }
    }

    /// <summary>
    /// In auto mode, computes the gate holdoff as the largest auto holdoff previewed across the
    /// enabled ranges.
    /// </summary>
    public class SpurGateHoldoffDepInfo : GateHoldoffDepInfo
    {
        public SpurGateHoldoffDepInfo(IDataDictionary dic)
            : base(dic, BuildSuperiors())
        {
            _name = typeof(GateHoldoffDepInfo).Name;
        }

        /// <summary>
        /// Superiors are the holdoff-auto and range-state names plus eight per-range names. With N
        /// ranges this gives 2 + 8N names.
        /// </summary>
        private static string[] BuildSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(GateHoldoffAutoDepInfo).Name);
            superiors.Add(typeof(SpurRangeStateArrayDepInfo).Name);

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                superiors.Add(string.Format("RangeStartFrequencyDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeStopFrequencyDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeRbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeFilterTypeDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeVbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeSweepTimeDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangePointsDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeDetector1DepInfo_{0}", i.ToString()));
            }

            return superiors.ToArray();
        }

        public override void Adjust()
        {
            // If the holdoff parameter, the auto flag or the range-state array cannot be found,
            // the method returns quietly instead of throwing.
            ITimeParameter trace = _externalObj as ITimeParameter;
            if (trace == null)
            {
                return;
            }

            IBooleanParameter autoHoldOffMode = _data.SafeGet("GateHoldoffAuto") as IBooleanParameter;
            if (autoHoldOffMode == null)
            {
                return;
            }

            IBooleanParameterArray rangeState = _data.SafeGet(SpuriousEmissionNameStrings.RangeStateArray) as IBooleanParameterArray;
            if (rangeState == null)
            {
                return;
            }

            // In manual mode the holdoff is left as it is.
            if (autoHoldOffMode.Value)
            {
                // These base-class setters fill m_request with the gate settings before the
                // per-range fields are added.
                SetGateMethodValue();
                SetGateControlValue();
                SetGateDelayValue();
                SetGateLengthValue();

                double autoGateHoldOffValue = double.MinValue;
                // Loops over c_NumberOfRanges and not rangeState.Size. Each enabled range
                // overwrites the full set of range fields in the shared m_request before it is
                // previewed.
                for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
                {
                    if (rangeState[i].Value)
                    {
                        SpurGateUtil.SetRangeCenterFrequency(m_request, _data, i);
                        SpurGateUtil.SetRangeSpan(m_request, _data, i);
                        SpurGateUtil.SetRangeRbw(m_request, _data, i);
                        SpurGateUtil.SetRangeVbw(m_request, _data, i);
                        SpurGateUtil.SetRangeSweepTime(m_request, _data, i);
                        SpurGateUtil.SetRangeSweepPoints(m_request, _data, i);
                        SpurGateUtil.SetRangeFilterType(m_request, _data, i);
                        SpurGateUtil.SetRangeLOMode(m_request, _data, i);
                        SpurGateUtil.SetRangeDetector(m_request, _data, i);

                        CompleteEventArgs result;
                        // When preview is disabled, an empty CompleteEventArgs stands in for the
                        // preview result.
                        if (IoUtils.IsSwappedBucketsPreviewDisabled)
                        {
                            result = new CompleteEventArgs();
                        }
                        else
                        {
                            result = m_request.PreviewSettings();
                        }

                        // Keeps the largest holdoff. If no range is enabled, the holdoff stays
                        // unchanged.
                        if (autoGateHoldOffValue < result.AutoGateHoldOffValueSec)
                        {
                            autoGateHoldOffValue = result.AutoGateHoldOffValueSec;
                        }
                    }
                }

                if (autoGateHoldOffValue != double.MinValue)
                {
                    trace.Value = autoGateHoldOffValue;
                }
            }
        }
    }

    /// <summary>
    /// Computes the minimum fast gated LO time as the largest value previewed across the enabled
    /// ranges, and writes it to the "GateMinFast" parameter.
    /// </summary>
    public class SpurGateMinFastDepInfo : DataObjDepInfo
    {
        private ISpurGateUtility _spurGateUtil;
        public SpurGateMinFastDepInfo(IDataDictionary dataDictionary)
           : base(dataDictionary.SafeGet<ITimeParameter>("GateMinFast"), dataDictionary, BuildSuperiors(), typeof(GateMinFastDepInfo).Name)
        {
        }

        /// <summary>
        /// Superiors are the range-state name plus five per-range frequency, bandwidth and
        /// sweep-time names.
        /// </summary>
        private static string[] BuildSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(SpurRangeStateArrayDepInfo).Name);

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                superiors.Add(string.Format("RangeStartFrequencyDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeStopFrequencyDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeRbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeVbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeSweepTimeDepInfo_{0}", i.ToString()));
            }
            return superiors.ToArray();
        }

        public ISpurGateUtility SpurGateUtilObj
        {
            get
            {
                return _spurGateUtil ?? (_spurGateUtil = new SpurGateUtility());
            }
            set
            {
                _spurGateUtil = value;
            }
        }

        public override void Adjust()
        {
            // The request is reset once, and no gate delay or length is set. Each enabled range
            // then overwrites centre, span, RBW, VBW, sweep time and LO mode before it is
            // previewed.
            SpurGateUtilObj.ResetRequest();
            double gateMinFastValue = double.MinValue;
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                // The range-state array is looked up again on every pass of the loop.
                IBooleanParameterArray rangeState = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
                if (rangeState[i].Value)
                {
                    SpurGateUtilObj.SetRangeCenterFrequency(_data, i);
                    SpurGateUtilObj.SetRangeSpan(_data, i);
                    SpurGateUtilObj.SetRangeRbw(_data, i);
                    SpurGateUtilObj.SetRangeVbw(_data, i);
                    SpurGateUtilObj.SetRangeSweepTime(_data, i);
                    SpurGateUtilObj.SetRangeLOMode(_data, i);

                    CompleteEventArgs result = SpurGateUtilObj.PreviewSettings();
                    // Keeps the largest value. If no range is enabled, the external parameter is
                    // left unchanged.
                    if (gateMinFastValue < result.MinFastGatedLOSec)
                    {
                        gateMinFastValue = result.MinFastGatedLOSec;
                    }
                }
            }

            if (gateMinFastValue != double.MinValue)
            {
                ITimeParameter externalObject = _externalObj as ITimeParameter;
                if (externalObject == null)
                {
                    throw new NullReferenceException("External Object was null in SpurGateMinFastDepInfo.");
                }
                externalObject.Value = gateMinFastValue;
            }
        }
    }

    /// <summary>
    /// Computes the reference of the gate delay from a single preview, not one preview per range.
    /// </summary>
    public class SpurGateReferenceDepInfo : GateReferenceDepInfo
    {
        public SpurGateReferenceDepInfo(IDataDictionary dataDictionary)
           : base(dataDictionary, BuildSuperiors())
        {
        }

        /// <summary>
        /// Same superiors as the compensated gate delay class.
        /// </summary>
        private static string[] BuildSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(GateDelayDepInfo).Name);
            superiors.Add(typeof(GateLengthDepInfo).Name);
            superiors.Add(typeof(GateDelayCompensationDepInfo).Name);
            superiors.Add(typeof(SpurRangeStateArrayDepInfo).Name);

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                superiors.Add(string.Format("RangeRbwDepInfo_{0}", i.ToString()));
                superiors.Add(string.Format("RangeFilterTypeDepInfo_{0}", i.ToString()));
            }

            return superiors.ToArray();
        }

        public override void Adjust()
        {
            IBooleanParameterArray rangeState = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);

            // Uses the base's SOAppsGateUtilObj. Its RBW and filter type come from the dictionary
            // as a whole, not from any particular range.
            SOAppsGateUtilObj.ResetRequest();
            SOAppsGateUtilObj.SetGateCompensationMode(_data);
            SOAppsGateUtilObj.SetGateDelay(_data);
            SOAppsGateUtilObj.SetGateLength(_data);
            SOAppsGateUtilObj.SetGateMethod(Agilent.Physics.GateMethod.Gated);

            double gateReferenceValue = double.MinValue;

            SOAppsGateUtilObj.SetRbw(_data);
            SOAppsGateUtilObj.SetFilterType(_data);

            // One preview is made, so the result is always written, unlike the per-range classes.
            // A missing external time parameter throws.
            CompleteEventArgs result = SOAppsGateUtilObj.PreviewSettings();
            gateReferenceValue = result.ReferenceOfGateDelaySec;

            ITimeParameter externalObject = _externalObj as ITimeParameter;
            if (externalObject == null)
            {
                throw new NullReferenceException("External Object was null in SpurGateReferenceDepInfo.");
            }
            externalObject.Value = gateReferenceValue;
        }
    }

    #endregion
}
