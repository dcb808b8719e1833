/*
 * Runs attenuation auto-ranging as an IAutoRangingStrategy. Execute takes a status and peak
 * figures from DetectPeakAvg, builds a PowerRangingResult, posts a settings-conflict error for any
 * non-success, and on success writes the detected peak into two dictionary parameters.
 * DetectPeakAvg drives CaptureData, which prepares the active engine through AutoRangingUtils,
 * loads a starting range and acquires; on overload it raises the expected peak to the range
 * maximum and tries once more. The working range object is shared state: the first setup fills
 * every field and the retry setup only overwrites the peak, so they must run in that order.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace BriroDor.Measurements.MeasurementOperation
{
    public class AutoPowerRangingImpl : IAutoRangingStrategy
    {
        #region member variables
        IDataDictionary m_data = null;
        System.Collections.Hashtable m_platformDatabase = null;
        IMacSyncEngine m_iqAcqEngine = null;
        IMacSyncEngine m_sweepAcqEngine = null;
        IAutoRangingParameters m_params = null;

        /// <summary>
        /// Outcome of a capture: InputOverload means the overload persisted after the retry;
        /// AcquisitionFailed covers a failed engine run or a peak/average calculation that found no
        /// data.
        /// </summary>
        public enum ResultStatusType
        {
            Successful,
            InputOverload,
            AcquisitionFailed
        };


        /// <summary>
        /// The references are bound once in BindData, and their Value is read at each range setup.
        /// </summary>
        IAmplitudeParameter m_rfInputPowerRange = null;
        IRelativeAmplitudeParameter m_peakToMeanRatio = null;
        IRelativeAmplitudeParameter m_mixerLevelOffset = null;
        IRelativeAmplitudeParameter m_externalGain = null;
        /// <summary>
        /// Working range object created once in InitializeData, reused by both acquisition setups
        /// and pushed to the engine.
        /// </summary>
        IRFInputPowerRange m_rfInputPowerRangeCurrent = null;
        #endregion

        #region CTOR
        public AutoPowerRangingImpl(IDataDictionary data, IMacSyncEngine iqAcqEngine, IMacSyncEngine sweepAcqEngine, IAutoRangingParameters autoRangingParams)
        {
            m_data = data;
            m_iqAcqEngine = iqAcqEngine;
            m_sweepAcqEngine = sweepAcqEngine;
            m_params = autoRangingParams;

            BindData();
            // InitializeData must run before any capture, because both range setups write into the
            // object it creates.
            InitializeData();
        }

        void BindData()
        {
            m_platformDatabase = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            m_rfInputPowerRange = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm");
            m_peakToMeanRatio = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_mixerLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            m_externalGain = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainDb");
        }

        void InitializeData()
        {
            m_rfInputPowerRangeCurrent = new RFInputPowerRange();
        }
        #endregion

        public void Execute()
        {
            PeakAvgResult peakAvg = DetectPeakAvg();

            // Every case below either assigns this or returns, so it is always set when used
            // afterwards.
            PowerRangingResult autoRangeResults;
            switch (peakAvg.ResultStatus)
            {
                case ResultStatusType.Successful:
                    // The measured peak and peak-to-mean ratio are used, but the mixer level
                    // offset is taken from the dictionary rather than measured.
                    autoRangeResults = CalcAutoRangeResutls(peakAvg.PeakPower, peakAvg.PeakToMeanRatio, m_mixerLevelOffset.Value, true);
                    break;
                case ResultStatusType.InputOverload:
                    // On overload and failure the peak figures are NaN, because DetectPeakAvg
                    // built the status-only result; the outcome is still computed but never
                    // stored.
                    autoRangeResults = CalcAutoRangeResutlsOverload(peakAvg);
                    break;
                case ResultStatusType.AcquisitionFailed:
                    autoRangeResults = CalcAutoRangeResutlsFailed(peakAvg);
                    break;
                // An unknown status returns early, so no error is posted and nothing is written.
                default:
                    AssertUtil.DebugAssert("AutoPowerRangingImpl.Execute", false, String.Format("{0} is not supported.", peakAvg.ResultStatus.ToString()));
                    return;
            }

            // Both InputOverload and AcquisitionFailed reach this, and they post the same message.
            if (peakAvg.ResultStatus != ResultStatusType.Successful)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Auto Range Failure");
            }

            // The writes happen under the shared DataObject.SyncRoot lock, so they are not
            // interleaved with other code that takes that lock.
            lock (DataObject.SyncRoot)
            {
                if (peakAvg.ResultStatus == ResultStatusType.Successful)
                {
                    // Both parameters get the same value: the measured peak with amplitude
                    // correction already added, e.g. a raw peak of -10 dBm with a +1.5 dB
                    // correction stores -8.5.
                    m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange").Value = autoRangeResults.PeakPower;
                    m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value = autoRangeResults.PeakPower;
                }
            }
        }

        /// <summary>Return true if auto ranging of the attenuation is required.</summary>
        public bool IsAutoRangingRequired () 
        {
            bool enforceAutoAtten = m_data.SafeGetValue<bool>("_EnforceAutoAtten");
            PreAdjustAttenMethod preAdjustAttenMethod = m_data.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
            bool isAutoAttenEnabled = m_data.SafeGetValue<bool>("_IsAutoAttenEnabled");
            bool isAutoRequired;
            // Auto attenuation disabled gives false whatever the other two values are; enabled and
            // enforced gives true; enabled but not enforced gives true unless Pre-Adjust Atten is
            // Manual.
            if (isAutoAttenEnabled)
            {
                if (enforceAutoAtten)
                {
                    isAutoRequired = true;
                }
                else
                {
                    isAutoRequired = (preAdjustAttenMethod != PreAdjustAttenMethod.Manual);
                }
            }
            else
            {
                isAutoRequired = false;
            }

            return isAutoRequired;
        }


        #region Public methods
        /// <summary>
        /// Does nothing here; it is virtual so a derived class can override it.
        /// </summary>
        public virtual void ReleaseResources()
        {
        }
        #endregion

        private PeakAvgResult DetectPeakAvg()
        {
            // Execute 1st acquisition and update range if needed.
            ResultStatusType resultStatus = CaptureData();

            // Failed or overloaded captures skip the calculation and carry NaN peak, average and
            // ratio with their status.
            if (resultStatus != ResultStatusType.Successful)
                return new PeakAvgResult(resultStatus);

            // Calc
            AutoRangingUtils.PeakAvgResult peakAvgOfAcqData = AutoRangingUtils.CalcPeakAvgOfAcqData(m_data, m_params);

            // An empty data array or zero acquired points makes the calculation fail, which is
            // reported the same way as a failed acquisition.
            if (!peakAvgOfAcqData.Success)
                return new PeakAvgResult(ResultStatusType.AcquisitionFailed);

            return new PeakAvgResult(peakAvgOfAcqData, ResultStatusType.Successful);
        }

        /// <summary>Return 'success' results.</summary>
        public PowerRangingResult CalcAutoRangeResutls(double inPeakPower, double inPeakToAveragePowerRatio, double inmixerLvlOffset, bool inRangSuccess)
        {
            // A fresh single-entry range object, separate from the working one used for capture;
            // only index 0 is filled, and ExternalAtten is not set on it.
            RFInputPowerRange rfInputPowerRange = new RFInputPowerRange();
            rfInputPowerRange.NumAcquistions = 1;
            rfInputPowerRange.CenterFrequency[0] = m_params.CenterFrequency;
            rfInputPowerRange.PeakPower[0] = inPeakPower;
            rfInputPowerRange.PeakToAveragePowerRatio[0] = inPeakToAveragePowerRatio;
            rfInputPowerRange.MixerLevelOffset[0] = inmixerLvlOffset;
            rfInputPowerRange.RangingMode[0] = m_params.PowerRangingMode;

            // The result repeats the values just stored at index 0, so callers can read them
            // without indexing into the range object.
            PowerRangingResult results = new PowerRangingResult(
                inRangSuccess,
                rfInputPowerRange,
                rfInputPowerRange.PeakPower[0],
                rfInputPowerRange.MixerLevelOffset[0],
                rfInputPowerRange.PeakToAveragePowerRatio[0],
                rfInputPowerRange.RangingMode[0],
                rfInputPowerRange.CenterFrequency[0]); 

            return results;
        }

        /// <summary>
        /// Gives the same result as overload: RangeSuccess false with the NaN peak and ratio from
        /// DetectPeakAvg.
        /// </summary>
        private PowerRangingResult CalcAutoRangeResutlsFailed(PeakAvgResult peakAvg)
        {
            // See Programming Note #7.
            return CalcAutoRangeResutlsOverload(peakAvg);
        }

        private PowerRangingResult CalcAutoRangeResutlsOverload(PeakAvgResult peakAvg)
        {
            // See Programming Note #7.
            PowerRangingResult results = CalcAutoRangeResutls(
                peakAvg.PeakPower,
                peakAvg.PeakToMeanRatio, 
                m_mixerLevelOffset.Value, 
                false);

            return results;
        }

        ResultStatusType CaptureData()
        {
            // We did not pass an explicit IMacSyncEngine to CaptureData. It will use 
            // the acquire engine based on the auto-range data acquisition type: 
            // m_iqAcqEngine or m_sweepAcqEngine 
            IMacSyncEngine activeAcqEngine = m_params.GetActiveAcqEngine();

            // Set up everything except the ranging settings. These do not get changed by our retry mechanism.
            AutoRangingUtils.SetupCommonParameters(m_data, m_params);

            SetupRangeFor1stAcquisition();
            bool success = activeAcqEngine.Execute();
            if ( ! success )
            {
                AssertUtil.DebugAssert("AutoAttenuatorImpl.CaptureData", false, "1st acquisition failed.");
                return ResultStatusType.AcquisitionFailed;
            }

            // Overload is read from the engine's errors-and-warnings table after a successful run,
            // not from the return value of Execute.
            bool isInputOverloaded = AutoRangingUtils.IsInputOverloaded(m_params);
            if (isInputOverloaded)
            {
                // Retries once with the expected peak raised to the RangeInDbm maximum; there is
                // no third attempt.
                SetupRangeFor2ndAcquisition();
                success = activeAcqEngine.Execute();
                if (!success)
                {
                    AssertUtil.DebugAssert("AutoAttenuatorImpl.CaptureData", false, "2nd (retry) acquisition failed.");
                    return ResultStatusType.AcquisitionFailed;
                }

                isInputOverloaded = AutoRangingUtils.IsInputOverloaded(m_params);
                if (isInputOverloaded)
                {
                    // Still overloaded at the maximum range, so ranging gives up with
                    // InputOverload.
                    return ResultStatusType.InputOverload;
                }
            }

            // Reached when the first run was clean or the retry cleared the overload.
            return ResultStatusType.Successful;
        }

        void SetupRangeFor1stAcquisition()
        {
            m_rfInputPowerRangeCurrent.NumAcquistions = 1;
            m_rfInputPowerRangeCurrent.CenterFrequency[0] = m_params.CenterFrequency;
            // The starting expected peak is the user's range setting, combined with the standard's
            // peak-to-mean ratio and the configured mixer offset.
            m_rfInputPowerRangeCurrent.PeakPower[0] = m_rfInputPowerRange.Value;
            m_rfInputPowerRangeCurrent.PeakToAveragePowerRatio[0] = m_peakToMeanRatio.Value;
            m_rfInputPowerRangeCurrent.MixerLevelOffset[0] = m_mixerLevelOffset.Value;
            m_rfInputPowerRangeCurrent.RangingMode[0] = m_params.PowerRangingMode;
            // External gain becomes negative attenuation, e.g. an ExtGainDb of 10 gives
            // ExternalAtten -10.
            m_rfInputPowerRangeCurrent.ExternalAtten[0] = -1 * m_externalGain.Value;

            // We did not pass an explicit IMacSyncEngine to CaptureData. It will use 
            // the acquire engine based on the auto-range data acquisition type: 
            // m_iqAcqEngine or m_sweepAcqEngine 
            IMacSyncEngine activeAcqEngine = m_params.GetActiveAcqEngine();
            // The whole range object goes to the engine, and ExternalAtten is also passed
            // separately as its own variable.
            activeAcqEngine.Variables["RFInputPowerRange"].Value = m_rfInputPowerRangeCurrent;
            activeAcqEngine.Variables["ExternalAtten"].Value = m_rfInputPowerRangeCurrent.ExternalAtten[0];
        }

        void SetupRangeFor2ndAcquisition()
        {
            // Looked up again by the same key that BindData used for m_rfInputPowerRange; MaxValue
            // is the parameter's upper limit.
            double maxValue = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").MaxValue;
            // Only the peak changes; frequency, ratio, offset, mode and external attenuation stay
            // as the first setup left them.
            m_rfInputPowerRangeCurrent.PeakPower[0] = maxValue;

            // We did not pass an explicit IMacSyncEngine to CaptureData. It will use 
            // the acquire engine based on the auto-range data acquisition type: 
            // m_iqAcqEngine or m_sweepAcqEngine 
            IMacSyncEngine activeAcqEngine = m_params.GetActiveAcqEngine();
            // Only the range variable is reassigned; the ExternalAtten engine variable is not
            // written again here.
            activeAcqEngine.Variables["RFInputPowerRange"].Value = m_rfInputPowerRangeCurrent;
        }

        #region Internal classes
        /// <summary>
        /// Immutable outcome of one ranging pass; every property is fixed by the constructor.
        /// </summary>
        public class PowerRangingResult
        {
            public bool RangeSuccess
            {
                get;
                private set;
            }

            public IRFInputPowerRange RFInputPowerRange
            {
                get;
                private set;
            }
            public double PeakPower
            {
                get;
                private set;
            }

            public double MixerLvlOffset
            {
                get;
                private set;
            }

            public double PeakToMeanRatio
            {
                get;
                private set;
            }

            public BriroDor.MAC.PowerRangingMode PowerRangeMode
            {
                get;
                private set;
            }

            public double CentFreq
            {
                get;
                private set;
            }

            public PowerRangingResult(
                bool rangeSuccessIn,
                IRFInputPowerRange rfInputPowerRangeIn,
                double peakPowerIn, 
                double mixerLvlOffsetIn, 
                double peakToMeanRatioIn, 
                BriroDor.MAC.PowerRangingMode powerRangeModeIn,
                double centFreqIn)
            {
                RangeSuccess = rangeSuccessIn;
                RFInputPowerRange = rfInputPowerRangeIn;
                PeakPower = peakPowerIn;
                MixerLvlOffset = mixerLvlOffsetIn;
                PeakToMeanRatio = peakToMeanRatioIn;
                PowerRangeMode = powerRangeModeIn;
                CentFreq = centFreqIn;
            }
        }

        /// <summary>
        /// Status plus peak figures from one detection, copied from AutoRangingUtils with powers in
        /// dBm and the ratio in dB.
        /// </summary>
        public class PeakAvgResult
        {
            public double PeakPower
            {
                get;
                private set;
            }

            public double AvgPower
            {
                get;
                private set;
            }

            public double PeakToMeanRatio
            {
                get;
                private set;
            }

            public ResultStatusType ResultStatus
            {
                get;
                private set;
            }

            public PeakAvgResult(double peakPowerIn, double avgPowerIn, double peakToMeanRatioIn, ResultStatusType resultStatusIn)
            {
                PeakPower = peakPowerIn;
                AvgPower = avgPowerIn;
                PeakToMeanRatio = peakToMeanRatioIn;
                ResultStatus = resultStatusIn;
            }

            public PeakAvgResult(AutoRangingUtils.PeakAvgResult peakAvgIn, ResultStatusType resultStatusIn)
            {
                PeakPower = peakAvgIn.PeakPower;
                AvgPower = peakAvgIn.AvgPower;
                PeakToMeanRatio = peakAvgIn.PeakToAvgRatio;
                ResultStatus = resultStatusIn;
            }

            /// <summary>
            /// Status-only form used when nothing was measured: peak, average and ratio are all
            /// NaN.
            /// </summary>
            public PeakAvgResult(ResultStatusType resultStatusIn)
                : this(Double.NaN, Double.NaN, Double.NaN, resultStatusIn)
            {
            }

            public override string ToString()
            {
                // Each figure is formatted with one to three decimals, e.g. -12.3456 shows as
                // -12.346 and 5 as 5.0.
                return String.Format("Peak: {0}, Avg: {1}, PkToMean: {2}, Status: {3}", 
                    PeakPower.ToString("0.0##"),
                    AvgPower.ToString("0.0##"), 
                    PeakToMeanRatio.ToString("0.0##"), 
                    ResultStatus.ToString());
            }
        }
        #endregion

        /// <summary>
        /// One trace switch shared by all instances, with Warning as its default level.
        /// </summary>
        static DiagTraceSwitch m_debug = new DiagTraceSwitch("AutoPowerRangingImpl", "Control verbosity of AutoPowerRangingImpl debug output", "Warning");
    }
}
