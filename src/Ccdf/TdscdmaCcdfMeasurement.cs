/*
 * Adapts the CCDF measurement to TD-SCDMA slot analysis. Initialization sets defaults: 1.3 MHz
 * information bandwidth, a periodic-timer trigger and a 200 µs slot-view margin. It also caches
 * the slot result parameters and hooks the analysis time slot and slot number so that a change
 * aborts and restarts the measurement. OnSetup copies settings from the data dictionary into
 * _macMeas under the DataObject.SyncRoot lock, then calls Setup. OnReady sets up the CCDF engine.
 * OnProcessResults copies traces, power statistics and nine per-slot timings back under
 * _lockValue. Start forces continuous mode off, and Exit restores it through the shared
 * _isInitialContMode flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Agilent.Common.MemoryManager;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MacUtilities;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.Ccdf;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;

using AcqMagSqrData = BriroDor.InstInterfaces.CBlockList<float>;
using AcqDBmData = BriroDor.InstInterfaces.CBlockList<float>;
using AmptValues = BriroDor.MAC.PhysicsEnums.EnumValueAmptDetectorType;
using BbIQRange = BriroDor.MAC.PhysicsEnums.EnumValueBbIQRange;
using Behavior = BriroDor.MAC.BehaviorFlag;
using CcdfUtils = BriroDor.Utils.FundamentalUtilities;
using Graph = BriroDor.Instrument.Shared.Utils.ListValueUtil;
using NameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;
using ParameterSettings = BriroDor.Measurements.Common.ParameterSettings;
using RadioDeviceRange = BriroDor.Types.RadioDevice;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Ccdf
{
    public class TdscdmaCcdfMeasurement : CcdfMeasurement
    {
        #region Ccl Parameters

        /// <summary>
        /// Slot Number parameter definition
        /// </summary>
        private IIntParameter _slotNum;
        #endregion Ccl Parameters

        #region Callbacks

        /// <summary>
        /// Result lists of per-slot start and width times. OnProcessResults fills them with nine
        /// entries per update, and InitializeResultsForDerivedMeas resets them to nine zeros.
        /// </summary>
        private IListParameter _slotStartTime;
        private IListParameter _slotWidthTime;
        /// <summary>
        /// Receives _macMeas.TriggerDiffTime on each result update and is reset to 0.0 before
        /// results exist.
        /// </summary>
        private IDoubleParameter _triggerDiffTime;

        // Variable to store the initial state of ContinuousMode
        private bool _isInitialContMode;
        #endregion Callbacks

        #region Constructor

        /// <summary>
        /// The same MeasMode.TDSCDMA value goes both to the base constructor and to
        /// _ampcorEnabledMeasMode.
        /// </summary>
        public TdscdmaCcdfMeasurement(IApplication parent, MeasConfig measConfig)
            : base(parent, measConfig, MeasMode.TDSCDMA)
        {
            _ampcorEnabledMeasMode = MeasMode.TDSCDMA;
        }
        #endregion Constructor

        #region Methods

        protected override void InitializeDataObjects(BriroDor.Application.StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);

            //Update default infoBW
            _infoBw.DefaultValue = 1.3e6;
            // Setting only DefaultValue would leave the current bandwidth unchanged, so the 1.3
            // MHz value is also copied into Value.
            _infoBw.Value = _infoBw.DefaultValue;

            //Update default trig source
            _triggerSource = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // Both the current value and the default become PeriodicTimer, so the measurement
            // starts on it and returns to it on preset.
            _triggerSource.Value = TriggerSource.PeriodicTimer;
            _triggerSource.DefaultValue = TriggerSource.PeriodicTimer;

            // Update slot view display margin
            _slotViewDspMargin = DataDictionary.SafeGet<ITimeParameter>(DataDictionaryNames.SlotViewDspMargin);
            // Only the current value is set to 200e-6 s, which is 200 µs; the parameter's default
            // is left as it was.
            _slotViewDspMargin.Value = 200e-6;

            // Update slot view resolution
            _slotViewSampleTime = DataDictionary.SafeGet<ITimeParameter>(DataDictionaryNames.SlotViewSampleTime);
        }

        protected override void CreateTriggerParams(BriroDor.Application.StateFactoryManager factoryManager)
        {
            // PeriodicTimer is the only entry in the trigger source array handed to the factory.
            factoryManager.Add(new TriggerParamFactory(_dataDictionary, ScpiName, true, true,
                                                       MeasConfig.SupportBBIQ, new TriggerSource[] { TriggerSource.PeriodicTimer }, PeriodTrigSyncSource.Off,
                                                       false, true, false), true);

            // Turn off trigger sources that are not supported in the TD-SCDMA measurement.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Time, false);
            // Together with Time on the line above, these calls mark video, IF envelope and
            // auxiliary IF magnitude triggers unsupported after the factory has been registered.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Video, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFEnvelope, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.AuxIfMag, false);

            // The trigger events object is created last, after the supported-source flags are in
            // place.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        protected override void Initialize()
        {
            // The base runs first so the dictionary entries fetched below already exist.
            base.Initialize();
            _rfEnvelopeTrace = DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
            // The direct casts throw if an entry has another type, while _slotNum is read with
            // 'as' and stays null when the entry is missing or of another type.
            _slotStartTime = (IListParameter)DataDictionary[NameStrings.SlotStartTime];
            _slotWidthTime = (IListParameter)DataDictionary[NameStrings.SlotWidthTime];
            _triggerDiffTime = (IDoubleParameter)DataDictionary[NameStrings.TriggerDiffTime];
            _slotNum = DataDictionary[NameStrings.SlotNum] as IIntParameter;

            // Attach event handler to "Analysis Time Slot"
            DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot").ValueChanged += EventHandle_AbortAndRestart;
            // The handler is attached only when the slot-number parameter was found, so a missing
            // entry does not throw here.
            if (_slotNum != null)
            {
                _slotNum.ValueChanged += EventHandle_AbortAndRestart;
            }
            // True means Start has not yet forced continuous mode off, so Exit has nothing to
            // restore.
            _isInitialContMode = true;
        }

        /// <summary>
        /// Handle the radioDevice dependency methods
        /// </summary>
        protected override void RadioDeviceValueChanged(object sender, EventArgs e)
        {
            // For BBIQ input both entries of the two-element source array become PeriodicTimer.
            if (_radioDevice.Value == RadioDeviceRange.BBIQ)
            {
                TriggerUtils.SetAllTrigSrcValues(_triggerSource, new[] { TriggerSource.PeriodicTimer, TriggerSource.PeriodicTimer });
            }
            else
            {
                Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                // Reads the frame-aligned event flag from the platform database, which selects
                // between frame-aligned triggering and an RF burst fallback.
                bool frameAlignedTriggerAvailable = platformDB.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);

                if (frameAlignedTriggerAvailable)
                {
                    TriggerUtils.SetAllTrigSrcValues(_triggerSource, new[] { TriggerSource.FrameAlignedEvents, TriggerSource.FrameAlignedEvents });
                }
                else
                {
                    IEnumParameter _rfBurstTriggerLevelType = _dataDictionary["RFBurst Trigger Level Type"] as IEnumParameter;
                    IAmplitudeParameter _rfBurstTriggerLevelAbs = _dataDictionary["RFBurst Trigger Level Abs"] as IAmplitudeParameter;

                    // In the fallback the sources become RF burst absolute and BBIQ, and the RF
                    // burst level is switched to an absolute type fixed at -60.
                    TriggerUtils.SetAllTrigSrcValues(_triggerSource, new[] {TriggerSource.RfBurstAbs, TriggerSource.BBIQ });
                    _rfBurstTriggerLevelType.Value = RfBurstTriggerLevelType.Absolute;
                    _rfBurstTriggerLevelAbs.Value = -60;
                }
            }

            // The base handler runs after the trigger source has been chosen, so it sees the new
            // source values.
            base.RadioDeviceValueChanged(sender, e);
        }

        protected override void AdjustDependencyInfosForDerivedMeas(List<Type> instigators)
        {
            // The measurement-times dependency info is added to the resolver, and its type is
            // added to the instigators list supplied by the caller.
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(_dependencyResolver, DataDictionary);
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            _dependencyResolver.Add(new TdscdmaMeasTimesDepInfo(DataDictionary));
            instigators.Add(typeof(TdscdmaMeasTimesDepInfo));
        }
        #endregion Methods

        /// <summary>
        /// Starts the measurement.
        /// Always start CCDF with Continuous Mode <b>OFF</b>
        /// </summary>
        public override void Start()
        {
            // Runs the base start first. If continuous mode was on, the flag records that it was
            // forced off. If it was already off, the flag stays true and Exit leaves the mode
            // alone.
            base.Start();
            if (ContinuousMode.Value)
            {
                _isInitialContMode = false;
                ContinuousMode.Value = false;
            }
        }

        public override void Exit()
        {
            // Turns continuous mode back on only when Start turned it off, then resets the flag so
            // a second Exit does nothing.
            base.Exit();
            if (_isInitialContMode == false)
            {
                ContinuousMode.Value = true;
                _isInitialContMode = true;
            }
        }

        protected override void OnSetup()
        {
            InputOutputUtility.SetOutputValues(_dataDictionary, _macMeas);
            double preselectorEstimate;

            // When all four auto-ranging objects exist, the preselector estimate comes from power
            // ranging if the RF input supports it, or from auto attenuation if not. Otherwise it
            // falls back to the stored detected peak power for RF burst relative.
            if (_peakToMeanRatio != null && _adjustAttenMinClip != null && _preAdjustAtten != null && _commonIQAcq != null)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    preselectorEstimate = AutoPowerRanging();
                }
                else
                {
                    preselectorEstimate = AutoAtten();
                }
            }
            else
            {
                preselectorEstimate = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            // Other code that locks DataObject.SyncRoot cannot run while these settings are read
            // into _macMeas.
            lock (DataObject.SyncRoot)
            {
                _setupAssistant.Run();
                _macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, false);
                _macMeas.IFBW = _infoBw.Value;
                _macMeas.MeasInterval = _measInterval.Value;
                AssignOperationUtility.SetupCenterFrequency(_macMeas, DataDictionary["Center Frequency"] as IFrequencyParameter);
                _macMeas.TargetCounts = _targetCounts.Value;
                _macMeas.MechAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                _macMeas.ElecAttBypass = _elecAttBypass.Value;
                _macMeas.ElecAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                _macMeas.PreSelectorOffset = _preselAdjust.Value;
                // External attenuation is the negative of the external gain less the reference
                // level offset. For example, a gain of 10 and an offset of 3 give 7, so
                // ExternalAtten becomes -7.
                double _extGainValue = GetExtGainValue();

                if (_refLevelOffset != null)
                {
                    _extGainValue -= _refLevelOffset.Value;
                }

                _macMeas.ExternalAtten = -_extGainValue;
                var ibbIQRange = DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
                var qbbIQRange = DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
                _macMeas.BbiqIRange = (BbiqGainRange)ibbIQRange.Value;
                _macMeas.BbiqQRange = (BbiqGainRange)qbbIQRange.Value;

                // When IF gain is on, the maximum IF gain in dB comes from the platform database.
                // When it is off, the IF gain is 0.
                if (_ifGainState.Value)
                {
                    Hashtable platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                    _macMeas.IFGain = platformDB.SafeGet<double>("MaxIfGainInDb");
                }
                else
                {
                    _macMeas.IFGain = 0;
                }

                // Preamp off gives PreAmpMode.None, the wideband band gives Full, and any other
                // band gives Mid.
                if (_internalPreampOnOff.Value)
                {
                    if (_internalPreampBand.Value.Equals(PreampBand.wideband))
                    {
                        _macMeas.PreAmpMode = PreAmpMode.Full;
                    }
                    else
                    {
                        _macMeas.PreAmpMode = PreAmpMode.Mid;
                    }
                }
                else
                {
                    _macMeas.PreAmpMode = PreAmpMode.None;
                }

                TriggerUtils.SetMacParameters(_macMeas, DataDictionary, preselectorEstimate);
                // The analysis time slot enum is converted to its integer value, which becomes
                // both the start slot and the count of shifted entries below.
                int timeSlot = (int)(StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot").Value;
                // The nine expected slot start times are copied so that the shared
                // TdscdmaUtilities.SlotStartTime array is left unchanged.
                double[] expectedSlotStartTime = new double[9];

                for (int i = 0; i < 9; i++)
                {
                    expectedSlotStartTime[i] = TdscdmaUtilities.SlotStartTime[i];
                }

                // The first timeSlot entries are moved 5e-3 s later. For example, timeSlot 2
                // shifts entries 0 and 1 by 5 ms and leaves entries 2 to 8 as they were. With
                // timeSlot 0 nothing moves.
                if (timeSlot > 0)
                {
                    for (int i = 0; i < timeSlot; i++)
                    {
                        expectedSlotStartTime[i] += 5e-3;
                    }
                }

                _macMeas.TDMode = true;
                _macMeas.DisplayMargin = _slotViewDspMargin.Value;
                _macMeas.IFBW = _infoBw.Value;

                _macMeas.StartSlot = timeSlot;

                // The number of slots to analyse, which TdscdmaMeasTimesDepInfo caps at 1 or 9
                // depending on the trigger source.
                _macMeas.SlotNum = _slotNum.Value;
                _macMeas.ExpectSlotStartTime = expectedSlotStartTime;
                _macMeas.ExpectSlotWidthTime = TdscdmaUtilities.SlotWidth;
                _macMeas.NoiseFloor = -60;
                // The trigger source is converted to the MAC form last, after
                // TriggerUtils.SetMacParameters has already applied the other trigger settings
                // above.
                _macMeas.TriggerSource = Misc.TriggerUtils.ConvertTriggerSource(DataDictionary, _triggerSource);
                // Setup runs only after every property is assigned. The current count is then
                // reset, and trace 0 is set to an empty list so an earlier CCDF trace is not
                // shown.
                _macMeas.Setup();
                _currentCounts.Value = 0;
                _traceArray[0].Value = new SAListValue<double>(new double[0]);
            }
        }

        /// <summary>
        /// After setup, only the CCDF engine needs to be prepared here.
        /// </summary>
        protected override void OnReady()
        {
            _macMeas.SetupCcdfEngine();
        }

        protected override void OnProcessResults()
        {
            // Status bits are updated before taking _lockValue, a different lock from the SyncRoot
            // used in OnSetup.
            _statusBitsManager.SetStatusBits(_macMeas.StatusBits);

            lock (_lockValue)
            {
                _currentCounts.Value = _macMeas.CurrentCounts;

                // The Gaussian reference trace is copied again only when its length differs from
                // the stored one, while the CCDF trace below is copied on every update.
                if (((Keysight.Ccl.Api.UI.ListValue)_traceArray[1].Value).Length != _macMeas.GaussTrace.Length)
                {
                    // change lots less frequently
                    _traceArray[1].Value = _macMeas.GaussTrace.CopyAndGetSAListValue(_traceArraySegment[1]);
                }

                _traceArray[0].Value = _macMeas.CcdfTrace.CopyAndGetSAListValue(_traceArraySegment[0]);
                // The raw-data buffer is resized to the MAC length before copying, so the copy of
                // that many points fits.
                _rawData.Resize(_macMeas.RawData.Length);
                _macMeas.RawData.CopyTo(_rawData, 0, 0, _macMeas.RawData.Length);
                _avgPowDbmValue.Value = _macMeas.AveragePower;
                _avgPowDbmPercent.Value = _macMeas.AveragePowerPercent;
                _tenPerValue.Value = _macMeas.TenPercentPower;
                _onePerValue.Value = _macMeas.OnePercentPower;
                _oneTenthPerValue.Value = _macMeas.OneTenthPercentPower;
                _oneHundredthPerValue.Value = _macMeas.OneHundredthPercetPower;
                _oneThousandthPerValue.Value = _macMeas.OneThousandthPercentPower;
                _tenThousandthPerValue.Value = _macMeas.TenThousandthPercentPower;
                _peakRelValue.Value = _macMeas.PeakResPower;
                // Absolute peak is the average power plus the relative peak. For example, an
                // average of -20 with a relative peak of 8 gives -12.
                _peakAbsValue.Value = _macMeas.AveragePower + _macMeas.PeakResPower;
                double[] slotStartTimeArray = new double[9];
                double[] slotWidthTimeArray = new double[9];
                // The magnitude-squared samples are resized and copied, then converted from watts
                // to dBm into _acqDBm, which becomes the RF envelope trace.
                _acqMagSqr.Resize(_macMeas.IQ_Data_MagSqr.Length);
                _macMeas.IQ_Data_MagSqr.CopyTo(_acqMagSqr, 0);
                ConvertWattToDBm(_acqMagSqr, ref _acqDBm);
            
                // New nine-element arrays are filled on each update, so each ListValue gets its
                // own arrays.
                for (int i = 0; i < 9; i++)
                {
                    slotStartTimeArray[i] = _macMeas.SlotStartTime[i];
                    slotWidthTimeArray[i] = _macMeas.SlotWidthTime[i];
                }

                _acquisitionPoints.Value = _macMeas.AcquisitionPoints;
                _rfEnvelopeTrace.Value = _acqDBm.GetSAListValue<float>();
                _slotStartTime.Value = new Keysight.Ccl.Api.UI.ListValue(slotStartTimeArray);
                _slotWidthTime.Value = new Keysight.Ccl.Api.UI.ListValue(slotWidthTimeArray);
                _triggerDiffTime.Value = _macMeas.TriggerDiffTime;
                _slotViewSampleTime.Value = _macMeas.SampleInterval;
                // Clears the dirty marker and flags that fresh results are available.
                _dirtyMarker.Value = false;
                _resultsUpdated = true;
                // The RF burst level is adjusted for a relative trigger, and again with the final
                // argument true when the trigger source is RF burst absolute.
                if (TriggerUtils.IsRfBurstRel(DataDictionary))
                {
                    TriggerUtils.AdjustRfBurstRel(_macMeas, DataDictionary, _macMeas.SpectrumTrace, false);
                }

                if (DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.RfBurstAbs))
                {
                    TriggerUtils.AdjustRfBurstRel(_macMeas, DataDictionary, _macMeas.SpectrumTrace, true);
                }
            }
        }

        protected override void InitializeResultsForDerivedMeas()
        {
            // Before any result exists, the envelope buffers hold -999 and the slot times, trigger
            // difference and sample time are zero.
            _acqMagSqr.Fill(-999f);
            _acqDBm.Fill(-999f);
            double[] slotStartTimeArray = new double[9];
            double[] slotWidthTimeArray = new double[9];

            for (int i = 0; i < 9; i++)
            {
                slotStartTimeArray[i] = 0.0;
                slotWidthTimeArray[i] = 0.0;
            }

            _rfEnvelopeTrace.Value = _acqDBm.GetSAListValue<float>();
            _slotStartTime.Value = new Keysight.Ccl.Api.UI.ListValue(slotStartTimeArray);
            _slotWidthTime.Value = new Keysight.Ccl.Api.UI.ListValue(slotWidthTimeArray);
            _triggerDiffTime.Value = 0.0;
            _slotViewSampleTime.Value = 0.0;
        }
    }
}
