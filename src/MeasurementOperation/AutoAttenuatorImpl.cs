/*
 * Picks mechanical and electrical input attenuation automatically. It captures data with the
 * attenuators set to a starting value and retries once at higher attenuation if the input
 * overloads. From the captured peak and average power it computes a required total attenuation,
 * using the power search mode, preamp gain and fixed RF loss. That total is split between the two
 * attenuators according to a combination type derived from data-dictionary flags. The split is
 * written back only when the capture succeeded. Platform attenuation limits are read once in the
 * static constructor, and per-instance parameter handles are bound before any calculation.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;

namespace BriroDor.Measurements.MeasurementOperation
{
    /// <summary>
    /// Execute runs the capture, the calculation and the write-back in one pass, and
    /// IsAutoRangingRequired decides from dictionary flags whether that pass is needed.
    /// </summary>
    public class AutoAttenuatorImpl : IAutoRangingStrategy
    {
        #region  public and internal definitions

        /// <summary>
        /// Set by the static constructor from the platform database entry "MaxMechAttenuation";
        /// stays 0 if no system data service is available.
        /// </summary>
        public static readonly double MAX_M_ATTEN_VALUE;
        public const double MIN_M_ATTEN_VALUE = 0.0;

        /// <summary>
        /// Besides being the mechanical setting used alongside electrical attenuation, this 10 also
        /// serves as the lower switch threshold in AdjustAttenValueToHwConfig, the 10 in the
        /// 10*log10 bandwidth term of BestInputPowerLevel and the drop in ADC clip level for high
        /// IF gain.
        /// </summary>
        public const double REF_M_ATTEN_VALUE_W_EATT = 10.0;
        public const double REF_M_ATTEN_VALUE_WO_EATT = 6.0;

        /// <summary>
        /// Set from "MaxElecAttenuation"; it is the electrical value preset for every acquisition
        /// that uses the electrical attenuator.
        /// </summary>
        public static readonly double MAX_E_ATTEN_VALUE;
        public const double MIN_E_ATTEN_VALUE = 0.0;

        /// <summary>
        /// Mechanical setting for the second (overload) acquisition in combined mode, the
        /// mechanical step for totals above 34 dB, and the mechanical term in BestInputPowerLevel.
        /// </summary>
        public const double LIMIT_M_ATTEN_VALUE = 30.0;
        /// <summary>
        /// Mechanical setting for the second acquisition in mechanical-only mode, and the upper cap
        /// applied by AdjustMechAttenOnly.
        /// </summary>
        public const double LIMIT_M_ATTEN_ONLY_VALUE = 40.0;

        /// <summary>
        /// With a single attenuator the total range is the mechanical range alone; otherwise both
        /// maxima add, e.g. 70 and 30 would give 100. ChanAttenToMaxPower clamps to these bounds.
        /// </summary>
        public static readonly double MAX_TOTAL_ATTEN_VALUE;
        public static readonly double MIN_TOTAL_ATTEN_VALUE;

        /// <summary>
        /// AdcClipLevel chooses between these by dither state; both are -10, so dither does not
        /// change the result.
        /// </summary>
        public const double ADC_Clipping_DitherOff_dBm = -10;
        public const double ADC_Clipping_DitherOn_dBm = -10;

        /// <summary>
        /// Immutable outcome of DetectPeakAvg, carrying the measured powers together with the
        /// attenuator values that were active during the capture.
        /// </summary>
        public class PeakAvgAndAttenResult
        {
            public double PeakPower { get; private set; }

            public double AvgPower { get; private set; }

            public double PeakToAvgRatio { get; private set; }

            public double MAttenValue { get; private set; }

            public double EAttenValue { get; private set; }

            public ResultStatusType ResultStatus { get; private set; }


            public PeakAvgAndAttenResult(double peakPowerDbmIn, double avgPowerDbmIn, double peakToAvgRatioDbIn,
                    double mAttenValueIn, double eAttenValueIn, ResultStatusType resultStatusIn)
            {
                PeakPower = peakPowerDbmIn;
                AvgPower = avgPowerDbmIn;
                PeakToAvgRatio = peakToAvgRatioDbIn;
                MAttenValue = mAttenValueIn;
                EAttenValue = eAttenValueIn;
                ResultStatus = resultStatusIn;
            }

            public PeakAvgAndAttenResult(AutoRangingUtils.PeakAvgResult peakAvgIn, double mAttenValueIn, double eAttenValueIn, ResultStatusType resultStatusIn)
            {
                PeakPower = peakAvgIn.PeakPower;
                AvgPower = peakAvgIn.AvgPower;
                PeakToAvgRatio = peakAvgIn.PeakToAvgRatio;
                MAttenValue = mAttenValueIn;
                EAttenValue = eAttenValueIn;
                ResultStatus = resultStatusIn;
            }

            /// <summary>
            /// Status-only results carry NaN for every value, so the overload and failure paths
            /// pass NaN powers through into their AttenAndMaxPowerValueResult.
            /// </summary>
            public PeakAvgAndAttenResult(ResultStatusType resultStatusIn)
                :this(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, resultStatusIn)
            {
            }
        }

        /// <summary>
        /// Output of the calculation methods: the attenuator split, powers reduced by the external
        /// gain, and the maximum power the chosen total attenuation allows.
        /// </summary>
        public class AttenAndMaxPowerValueResult
        {
            public double MAttenValue { get; private set; }

            public double EAttenValue { get; private set; }

            public double AvgPower { get; private set; }

            public double PeakPower { get; private set; }

            public double MaxPowerValue { get; private set; }

            public ResultStatusType ResultStatus { get; private set; }


            public AttenAndMaxPowerValueResult(double mAttenValueIn, double eAttenValueIn, 
                                               double avgPowerIn, double peakPowerIn, double maxPowerValueIn,
                                               ResultStatusType resultStatusIn)
            {
                MAttenValue = mAttenValueIn;
                EAttenValue = eAttenValueIn;
                AvgPower = avgPowerIn;
                PeakPower = peakPowerIn;
                MaxPowerValue = maxPowerValueIn;
                ResultStatus = resultStatusIn;
            }
        }

        /// <summary>
        /// Chosen by GetAttenCombinationType; it decides both the presets for each acquisition and
        /// how a required total is split.
        /// </summary>
        public enum AttenCombinationType
        {
            MechanicalAttenOnly,
            ElectricalAttenOnly,
            MechAndElecAttenCombined
        }

        /// <summary>
        /// Successful only when capture and peak/average calculation both succeed; InputOverload
        /// after two overloaded acquisitions; AcquisitionFailed for an engine failure or a failed
        /// peak/average calculation.
        /// </summary>
        public enum ResultStatusType
        {
            Successful,
            InputOverload,
            AcquisitionFailed
        }
        #endregion

        #region private variables
        private IDataDictionary m_data;
        private Hashtable m_platformDatabase;

        private IMacSyncEngine m_iqAcqEngine;
        private IMacSyncEngine m_sweepAcqEngine;
        
        private IAutoRangingParameters m_params;

        /// <summary>
        /// Copied from the acquisition engine variables at the end of a successful CaptureData, so
        /// they reflect whichever preset (first or retry) was applied last.
        /// </summary>
        private double m_mAttenCurrValue;
        private double m_eAttenCurrValue;
        
        //for getting the FixedAtten
        private double m_fixedAtten;
        //for getting the Internal Preamp gain
        private double m_internalPreampLowBandGain;
        private double m_internalPreampFullRangeGain;
        //for the mechanical atten
        private IRelativeAmplitudeParameter m_mAttenStep;
        //for the internal preamp
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        //for the External Gain
        private IRelativeAmplitudeParameter m_extGain;

        private static readonly DiagTraceSwitch m_debug = new DiagTraceSwitch("AutoAttenuatorImpl", "Control debug output from AutoAttenuatorImpl algorithms");
        #endregion

        #region ctor
        /// <summary>
        /// Runs once per type; if the system data service is missing, every static readonly limit
        /// keeps its default of 0, including MAX_TOTAL_ATTEN_VALUE.
        /// </summary>
        static AutoAttenuatorImpl()
        {
            ISystemDataService service = InstrumentServiceProvider.GetService<ISystemDataService>();

            if (service != null)
            {
                IDataDictionary data = service.DataDictionary;

                Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
                MAX_M_ATTEN_VALUE = platformDatabase.SafeGet<double>("MaxMechAttenuation");
                MAX_E_ATTEN_VALUE = platformDatabase.SafeGet<double>("MaxElecAttenuation");

                bool isSingleAtten = platformDatabase.SafeGet<bool>("SingleAttenuator");

                // A single attenuator means the electrical range is not added to the total.
                if (isSingleAtten)
                {
                    MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE;
                    MIN_TOTAL_ATTEN_VALUE = MIN_M_ATTEN_VALUE;
                }
                else
                {
                    MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE + MAX_E_ATTEN_VALUE;
                    MIN_TOTAL_ATTEN_VALUE = MIN_M_ATTEN_VALUE;
                }
            }
        }

        /// <summary>
        /// The two engine arguments are stored, but acquisitions go through
        /// m_params.GetActiveAcqEngine().
        /// </summary>
        public AutoAttenuatorImpl(IDataDictionary data, IMacSyncEngine iqAcqEngine, 
                                  IMacSyncEngine sweepAcqEngine,                                  
                                  IAutoRangingParameters autoRangingParams)
        {
            m_data = data;
            m_iqAcqEngine = iqAcqEngine;
            m_sweepAcqEngine = sweepAcqEngine;
            m_params = autoRangingParams;

            // BindData must run first because InitializeData reads m_platformDatabase, which
            // BindData assigns.
            BindData();
            InitializeData();
        }

        /// <summary>
        /// Parameter objects are held rather than their values, so later reads of .Value see
        /// current settings.
        /// </summary>
        private void BindData()
        {
            m_platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
            m_mAttenStep = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");

            m_internalPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_internalPreampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            m_extGain = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainDb");
        }

        private void InitializeData()
        {
            // Preamp gains are read once here; the calculation methods add the low-band gain when
            // the preamp band is Low and the high-band gain for any other band.
            m_internalPreampLowBandGain = m_platformDatabase.SafeGet<double>("PreampLowBandGainDb");
            m_internalPreampFullRangeGain = m_platformDatabase.SafeGet<double>("PreampHighBandGainDb");
        }

        #endregion

        #region IAutoRangingStrategy Members

        /// <summary>
        /// DetectPeakAvg runs first because it performs the acquisitions and updates the current
        /// attenuator values; GetFixedAtten then refreshes m_fixedAtten before any calculation
        /// method subtracts or adds it.
        /// </summary>
        public void Execute()
        {
            PeakAvgAndAttenResult peakPowerAndAtten = DetectPeakAvg();
            // Fixed RF loss is re-read on every run, so a change to it between runs takes effect
            // without rebuilding the object.
            GetFixedAtten();

            AttenAndMaxPowerValueResult newAttenAndPowerResult;
            
            switch (peakPowerAndAtten.ResultStatus)
            {
                case ResultStatusType.Successful:
                    newAttenAndPowerResult = CalcAutoAttenValue(peakPowerAndAtten);

                    break;

                case ResultStatusType.InputOverload:

                    newAttenAndPowerResult = CalcAutoAttenValueOverload(peakPowerAndAtten);

                    break;

                case ResultStatusType.AcquisitionFailed:

                    newAttenAndPowerResult = CalcAutoAttenValueCaptureFailed(peakPowerAndAtten);

                    break;
                // An unknown status returns before the write-back, leaving the auto-calculated
                // values unchanged.
                default: 
                    
                    AssertUtil.DebugAssert("AutoAttenuatorImpl.Execute", false,
                        peakPowerAndAtten.ResultStatus.ToString() + " is not supported.");
                    return;
            }

            // Only a successful capture is written back; results computed for overload or failed
            // captures are built but discarded. The lock groups the three writes against other
            // holders of DataObject.SyncRoot.
            lock (DataObject.SyncRoot)
            {
                if (peakPowerAndAtten.ResultStatus == ResultStatusType.Successful)
                {
                    m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = newAttenAndPowerResult.EAttenValue;
                    m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = newAttenAndPowerResult.MAttenValue;

                    m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value = newAttenAndPowerResult.PeakPower;
                }
            }
        }

        /// <summary>
        /// Auto attenuation off gives false outright; otherwise the pre-adjust method, the
        /// attenuator hardware and the enforce flag are combined as below.
        /// </summary>
        public bool IsAutoRangingRequired()
        {
            bool eAttenAvailable = m_data.SafeGetValue<bool>("ElecAttenuationAvailable");
            bool isEatt = m_data.SafeGetValue<bool>("Electrical Atten State");
            bool isSequence = m_data.SafeGetValue<bool>("_EnforceAutoAtten");
            PreAdjustAttenMethod preAdjustAttenMethod = m_data.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
            bool isAutoAttenOn = m_data.SafeGetValue<bool>("_IsAutoAttenEnabled");

            bool result;

            if (isAutoAttenOn)
            {
                // A pre-adjust method of Off disables ranging unless the enforce flag overrides it
                // below.
                result = (!(preAdjustAttenMethod == PreAdjustAttenMethod.Off));

                // only ranging when it is NOT an UW muxed system
                if (IoUtils.AttenIsAvailable)
                {
                    // Single attenuator requires ranging
                    bool isSingleAtten = m_platformDatabase.SafeGet<bool>("SingleAttenuator");
                    // With two attenuators, ranging also requires the electrical attenuator to be
                    // present and switched on; with a single attenuator the pre-adjust setting
                    // alone decides.
                    if (!isSingleAtten)
                    {
                        result &= (eAttenAvailable && isEatt);
                    }
                }

                // always ranging in the case of EnforceAutoAtten == true
                if (isSequence)
                {
                    result = true;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public virtual void ReleaseResources()
        {

        }
        #endregion

        #region private methods
        /// <summary>
        /// A failed or overloaded capture yields a status-only result; a failed peak/average
        /// calculation is reported as AcquisitionFailed even though the capture itself succeeded.
        /// </summary>
        private PeakAvgAndAttenResult DetectPeakAvg()
        {
            ResultStatusType status = CaptureData();

            if (status != ResultStatusType.Successful)
            {
                return new PeakAvgAndAttenResult(status);
            }
            else
            {
                AutoRangingUtils.PeakAvgResult peakAvgResult = AutoRangingUtils.CalcPeakAvgOfAcqData(m_data, m_params);
                if (!peakAvgResult.Success)
                {
                    return new PeakAvgAndAttenResult(ResultStatusType.AcquisitionFailed);
                }

                // The attenuator values recorded by CaptureData travel with the measured powers.
                return new PeakAvgAndAttenResult(peakAvgResult, m_mAttenCurrValue, m_eAttenCurrValue, ResultStatusType.Successful);
            }
        }

        private AttenAndMaxPowerValueResult CalcAutoAttenValue(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            AttenAndMaxPowerValueResult attenAndMaxPower;

            // Any mode other than peak or peak-average, including unknown ones, falls through to
            // average mode.
            switch (m_params.PowerSearchMode)
            {
                case PowerSearchModeType.modePEAK:

                    attenAndMaxPower = CalcAutoAttenPeakMode(peakAvgAndAtten);

                    break;

                case PowerSearchModeType.modePeakAVG:

                    attenAndMaxPower = CalcAutoAttenPeakAvgMode(peakAvgAndAtten);

                    break;

                case PowerSearchModeType.modeAVG:
                default:

                    attenAndMaxPower = CalcAutoAttenAvgMode(peakAvgAndAtten);
                    break;
            }

            return attenAndMaxPower;
        }

        /// <summary>
        /// Overload and capture failure both delegate to CalcAutoAttenOverload, so they produce the
        /// same fallback attenuation.
        /// </summary>
        private AttenAndMaxPowerValueResult CalcAutoAttenValueOverload(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            return CalcAutoAttenOverload(peakAvgAndAtten);
        }

        private AttenAndMaxPowerValueResult CalcAutoAttenValueCaptureFailed(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            return CalcAutoAttenOverload(peakAvgAndAtten);
        }
        
        /// <summary>
        /// Order: common parameters, first attenuator preset, acquire; if overloaded, apply the
        /// higher retry preset and acquire again. A second overload ends with InputOverload and
        /// leaves the stored current attenuator values untouched.
        /// </summary>
        private ResultStatusType CaptureData()
        {
            IMacSyncEngine acqEngine = m_params.GetActiveAcqEngine();

            // Common acquisition parameters are set before the attenuators so the attenuator
            // presets written next are not overridden by that setup.
            AutoRangingUtils.SetupCommonParameters(m_data, m_params);

            SetupAttenuatorsFor1stAcquisition();

            bool success = acqEngine.Execute();

            if (!success)
            {
                AssertUtil.DebugAssert("AutoAttenuatorImpl.CaptureData", false, "1st acquisition failed.");
                return ResultStatusType.AcquisitionFailed;
            }

            // Overload is checked on the parameters after each acquisition; no overload on the
            // first attempt skips the retry entirely.
            if (AutoRangingUtils.IsInputOverloaded(m_params)) //Input Overload
            {
                SetupAttenuatorsFor2ndAcquisition();

                success = acqEngine.Execute();
                if (!success)
                {
                    AssertUtil.DebugAssert("AutoAttenuatorImpl.CaptureData", false, "2nd (retry) acquisition failed.");
                    return ResultStatusType.AcquisitionFailed;
                }

                if (AutoRangingUtils.IsInputOverloaded(m_params)) // 2nd Input Overload
                {
                    return ResultStatusType.InputOverload;
                }
            }

            //save the current m_mAttenValue and m_eAttenValue for the further rendering
            //these two variables will be changed if it requires a retry 
            //After the automatic range when user hit the RF button on the panel and typed in the attenuator value
            //the AMB will send the value to E6651a and it will not be reset the value again. That's why we switch this value before
            //we do the render of the attenuator value and amplitude reference value
            m_mAttenCurrValue = (double)acqEngine.Variables["MechAttenuation"].Value;
            // Engine variables are read back as double, so they must hold boxed doubles at this
            // point.
            m_eAttenCurrValue = (double)acqEngine.Variables["ElecAttenuation"].Value;

            return ResultStatusType.Successful;
        }

        /// <summary>
        /// Electrical-only and mechanical-only keep the user's current mechanical setting; combined
        /// mode forces the mechanical reference value while the electrical attenuator is at
        /// maximum.
        /// </summary>
        private void SetupAttenuatorsFor1stAcquisition()
        {
            IMacSyncEngine acqEngine = m_params.GetActiveAcqEngine();

            AttenCombinationType attenCombinationType = GetAttenCombinationType();

            switch (attenCombinationType)
            {
                case AttenCombinationType.ElectricalAttenOnly:

                    // Electrical-only presets the electrical attenuator to its maximum with the
                    // bypass off.
                    acqEngine.Variables["ElecAttBypass"].Value = false;

                    acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                    // use existing mech atten
                    acqEngine.Variables["MechAttenuation"].Value = m_data.SafeGetValue<double>("Mechanical Atten");
                    break;

                case AttenCombinationType.MechanicalAttenOnly:

                    // Mechanical-only bypasses the electrical attenuator and sets it to its
                    // minimum.
                    acqEngine.Variables["ElecAttBypass"].Value = true;
                    acqEngine.Variables["ElecAttenuation"].Value = MIN_E_ATTEN_VALUE;

                    acqEngine.Variables["MechAttenuation"].Value = m_data.SafeGetValue<double>("Mechanical Atten");
                    break;
                
                case AttenCombinationType.MechAndElecAttenCombined:
                    acqEngine.Variables["ElecAttBypass"].Value = false;

                    acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                    acqEngine.Variables["MechAttenuation"].Value = REF_M_ATTEN_VALUE_W_EATT;  // avoid overload using a value of 10
                                                                                               // in the case that we previously adjust the amp level
                    break;

                default:

                    AssertUtil.DebugAssert("AutoAttenuatorImpl.SetupAttenuatorsFor1stAcquisition", false,
                        attenCombinationType.ToString() + " is not supported.");
                    break;
            }
        }
        
        /// <summary>
        /// Raises attenuation after an overload: mechanical to 40 dB in mechanical-only mode and to
        /// 30 dB in combined mode, with electrical at maximum where used.
        /// </summary>
        private void SetupAttenuatorsFor2ndAcquisition()
        {
            IMacSyncEngine acqEngine = m_params.GetActiveAcqEngine();

            AttenCombinationType attenCombinationType = GetAttenCombinationType();

            switch (attenCombinationType)
            {
                // Electrical-only leaves the mechanical value from the first preset in place, so
                // this retry applies the same settings as the first acquisition.
                case AttenCombinationType.ElectricalAttenOnly:

                    acqEngine.Variables["ElecAttBypass"].Value = false;

                    acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                    // use existing mech atten
                    break;

                case AttenCombinationType.MechanicalAttenOnly:

                    acqEngine.Variables["ElecAttBypass"].Value = true;
                    acqEngine.Variables["ElecAttenuation"].Value = MIN_E_ATTEN_VALUE;

                    acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_ONLY_VALUE;

                    break;

                case AttenCombinationType.MechAndElecAttenCombined:

                    acqEngine.Variables["ElecAttBypass"].Value = false;

                    acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                    acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_VALUE;
                    break;

                default:

                    AssertUtil.DebugAssert("AutoAttenuatorImpl.SetupAttenuatorsFor2ndAcquisition", false,
                        attenCombinationType.ToString() + " is not supported.");
                    break;
            }

        }

        /// <summary>
        /// Target level for the average power. Example: InfoBw 1e6 gives (-148 + 30 + 10*6) / 3 ≈
        /// -19.33. With clip -10, IF gain low and a peak-to-average of 12, -19.33 + 12 = -7.33
        /// exceeds -10, so the result becomes -10 - 12 = -22.
        /// </summary>
        private double BestInputPowerLevel(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            double noiseFloorPower = -148.0;
            double mechanicalAtten = LIMIT_M_ATTEN_VALUE;

            // noise floor power + mechanical atten (30 dBm) + 10 * log10(info BW)
            double bestInputPowerLevel = (noiseFloorPower + mechanicalAtten + REF_M_ATTEN_VALUE_W_EATT * Math.Log10(m_params.InfoBw)) / 3.0;        // scale factor of 3 used
            double clipLevel = AdcClipLevel();

            // High IF gain lowers the target by 0.5 dB; AdcClipLevel lowers the clip level by 10
            // dB for the same condition.
            if (m_params.IfGainHigh)
            {
                bestInputPowerLevel -= 0.5;
            }
            double peakToAvgRatio;

            // Measured mode uses the peak minus average from this capture; otherwise the
            // configured peak-to-mean ratio is assumed.
            if (m_params.PeakToMeanMode == PeakToMeanType.Measured) 
            {
                peakToAvgRatio = peakAvgAndAtten.PeakPower - peakAvgAndAtten.AvgPower;
            }
            else
            {
                peakToAvgRatio = m_params.PeakToMeanRatio;
            }


            // Caps the target so that target plus peak-to-average never exceeds the ADC clip
            // level.
            if ((bestInputPowerLevel + peakToAvgRatio) > clipLevel)
            {
                bestInputPowerLevel = clipLevel - peakToAvgRatio;
            }

            return bestInputPowerLevel;
        }
        
        /// <summary>
        /// Required attenuation is the average power minus the target level, plus preamp gain,
        /// minus fixed loss. Example: average -5 dBm, target -22, no preamp, no fixed loss gives
        /// 17. In combined mode 17 splits as 10 mechanical plus 7 electrical, rounded to 8, for a
        /// total of 18.
        /// </summary>
        private AttenAndMaxPowerValueResult CalcAutoAttenAvgMode(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            double attenValue = peakAvgAndAtten.AvgPower - BestInputPowerLevel(peakAvgAndAtten);

            //Add the preamp gain if the internal amp is turned on.
            if(m_internalPreamp.Value)
            {
                if(m_internalPreampBand.Value.Equals(PreampBand.Low))
                {
                    attenValue += m_internalPreampLowBandGain;
                }
                else
                {
                    attenValue += m_internalPreampFullRangeGain;
                }
            }

            // The fixed RF loss is deducted here and added back when computing maximum power, so
            // only the adjustable part is split across the attenuators.
            attenValue -= m_fixedAtten;
            // Rounding up to whole dB keeps the later integer casts in the split methods from
            // dropping a fraction.
            attenValue = Math.Ceiling(attenValue);
            
            // A strong-margin signal needing negative attenuation is clamped to 0 before the
            // hardware split applies its own minimums.
            if (attenValue < 0)
            {
                attenValue = 0;
            }

            double mAttenValue;
            double eAttenValue;

            AdjustAttenValueToHwConfig(attenValue, out mAttenValue, out eAttenValue);

            double maxPowerValue = ChanAttenToMaxPower(mAttenValue + eAttenValue + m_fixedAtten);

            // Reported powers are net of external gain.
            AttenAndMaxPowerValueResult attenAndMaxPower = new AttenAndMaxPowerValueResult(mAttenValue, eAttenValue,
                                                                                           peakAvgAndAtten.AvgPower - m_extGain.Value,
                                                                                           peakAvgAndAtten.PeakPower - m_extGain.Value,
                                                                                           maxPowerValue, peakAvgAndAtten.ResultStatus);


            return attenAndMaxPower;

        }
        
        /// <summary>
        /// Ignores the measured power: starts from the maximum of whichever attenuator is in use
        /// (mechanical when single, electrical otherwise) plus any preamp gain. Unlike the measured
        /// modes, it subtracts no fixed loss and applies no rounding or zero clamp before the
        /// split.
        /// </summary>
        private AttenAndMaxPowerValueResult CalcAutoAttenOverload(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            // The platform database is fetched again through the service here rather than through
            // m_platformDatabase.
            ISystemDataService service = InstrumentServiceProvider.GetService<ISystemDataService>();
            Hashtable platformDatabase = service.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            double attenValue; 

            if (platformDatabase.SafeGet<bool>("SingleAttenuator"))
            {
                attenValue = MAX_M_ATTEN_VALUE;
            }
            else
            {
                attenValue = MAX_E_ATTEN_VALUE;
            }

            //Add the preamp gain if the internal amp is turned on
            if (m_internalPreamp.Value)
            {
                if (m_internalPreampBand.Value.Equals(PreampBand.Low))
                {
                    attenValue += m_internalPreampLowBandGain;
                }
                else
                {
                    attenValue += m_internalPreampFullRangeGain;
                }
            }
            
            double mAttenValue;
            double eAttenValue;
            AdjustAttenValueToHwConfig(attenValue, out mAttenValue, out eAttenValue);

            double maxPowerValue = ChanAttenToMaxPower(mAttenValue + eAttenValue + m_fixedAtten);

            AttenAndMaxPowerValueResult attenAndMaxPower = new AttenAndMaxPowerValueResult(mAttenValue, eAttenValue,
                                                                                           peakAvgAndAtten.AvgPower - m_extGain.Value,
                                                                                           peakAvgAndAtten.PeakPower - m_extGain.Value,
                                                                                           maxPowerValue, peakAvgAndAtten.ResultStatus);


            return attenAndMaxPower;
        }

        /// <summary>
        /// Peak mode sizes attenuation so the peak lands at the target. With TOI range type the
        /// target is the lower of the mixer input level and the ADC clip level. Example: peak 0
        /// dBm, clip -10 and mixer level -20 give 20 dB before preamp and fixed-loss adjustments.
        /// </summary>
        private AttenAndMaxPowerValueResult CalcAutoAttenPeakMode(PeakAvgAndAttenResult peakAvgAndAtten)
        {

            double attenValue = 0.0;

            // if flagged to use Mixer Input Level to determine Optimize range when in Peak mode
            if (m_params.AttenRangeType == AttenRangeType.TOI)
            {
                attenValue = peakAvgAndAtten.PeakPower
                    - (m_params.MixerInputLevel < AdcClipLevel() ? m_params.MixerInputLevel : AdcClipLevel());
            }
            else
            {
                attenValue = peakAvgAndAtten.PeakPower - AdcClipLevel();
            }

            //Add the preamp gain if the internal amp is turned on
            if (m_internalPreamp.Value)
            {
                if (m_internalPreampBand.Value.Equals(PreampBand.Low))
                {
                    attenValue += m_internalPreampLowBandGain;
                }
                else
                {
                    attenValue += m_internalPreampFullRangeGain;
                }
            }

            attenValue -= m_fixedAtten;
            attenValue = Math.Ceiling(attenValue);

            if (attenValue < 0)
            {
                attenValue = 0;
            }
            double mAttenValue;
            double eAttenValue;

            AdjustAttenValueToHwConfig(attenValue, out mAttenValue, out eAttenValue);

            double maxPowerValue = ChanAttenToMaxPower(mAttenValue + eAttenValue + m_fixedAtten);

            AttenAndMaxPowerValueResult attenAndMaxPower = new AttenAndMaxPowerValueResult(mAttenValue, eAttenValue,
                                                                                           peakAvgAndAtten.AvgPower - m_extGain.Value,
                                                                                           peakAvgAndAtten.PeakPower - m_extGain.Value,
                                                                                           maxPowerValue, peakAvgAndAtten.ResultStatus);
            return attenAndMaxPower;
        }
        
        /// <summary>
        /// Peak minus the configured peak-to-mean ratio serves as the average estimate. In TOI
        /// range type it is compared with the best input level; otherwise the raw peak is compared
        /// with the clip level, as in non-TOI peak mode.
        /// </summary>
        private AttenAndMaxPowerValueResult CalcAutoAttenPeakAvgMode(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            double dTmpPeakPower = peakAvgAndAtten.PeakPower - m_params.PeakToMeanRatio;
            double attenValue;

            // if flagged to use Mixer Input Level to determine Optimize range 
            if (m_params.AttenRangeType == AttenRangeType.TOI)
            {
                attenValue = dTmpPeakPower - BestInputPowerLevel(peakAvgAndAtten);
            }
            else
            {
                attenValue = peakAvgAndAtten.PeakPower - AdcClipLevel();
            }


            //Add the preamp gain if the internal amp is turned on
            if (m_internalPreamp.Value)
            {
                if (m_internalPreampBand.Value.Equals(PreampBand.Low))
                {
                    attenValue += m_internalPreampLowBandGain;
                }
                else
                {
                    attenValue += m_internalPreampFullRangeGain;
                }
            }
            
            attenValue -= m_fixedAtten;
            attenValue = Math.Ceiling(attenValue);

            if (attenValue < 0)
            {
                attenValue = 0;
            }
            

            double mAttenValue;
            double eAttenValue;

            AdjustAttenValueToHwConfig(attenValue, out mAttenValue, out eAttenValue);

            double maxPowerValue = ChanAttenToMaxPower(mAttenValue + eAttenValue + m_fixedAtten);

            // The reported AvgPower is the estimate derived from the configured ratio, not the
            // measured average.
            AttenAndMaxPowerValueResult attenAndMaxPower = new AttenAndMaxPowerValueResult(mAttenValue, eAttenValue,
                                                                                           dTmpPeakPower - m_extGain.Value,
                                                                                           peakAvgAndAtten.PeakPower - m_extGain.Value,
                                                                                           maxPowerValue, peakAvgAndAtten.ResultStatus);
            return attenAndMaxPower;
        }

        /// <summary>
        /// Gives -10 dBm normally and -20 dBm with high IF gain.
        /// </summary>
        private double AdcClipLevel()
        {
            double raw_adcClipLevel = (m_params.IsDitherOn) ? ADC_Clipping_DitherOn_dBm : ADC_Clipping_DitherOff_dBm;
            if (m_params.IfGainHigh)
            {
                raw_adcClipLevel -= REF_M_ATTEN_VALUE_W_EATT;
            }
            return raw_adcClipLevel;
        }

        /// <summary>
        /// In combined mode, totals under 10 dB use the mechanical attenuator alone, totals above
        /// 34 dB use 30 dB mechanical steps, and the range in between uses 10 dB steps. The default
        /// branch handles electrical-only.
        /// </summary>
        private void AdjustAttenValueToHwConfig(double attenValueIn, out double mAttenValue, out double eAttenValue)
        {
            double attenValue = attenValueIn;

            AttenCombinationType attenCombination = GetAttenCombinationType();

            switch (attenCombination)
            {
                case AttenCombinationType.MechAndElecAttenCombined:

                    if (attenValue < REF_M_ATTEN_VALUE_W_EATT)
                    {
                        AdjustMechAttenOnly(attenValue, out mAttenValue, out eAttenValue);
                    }
                    else if (attenValue > 34.0)
                    {
                        AdjustBothMechAndElecAtten(attenValue, LIMIT_M_ATTEN_VALUE, out mAttenValue, out eAttenValue);
                    }
                    else
                    {
                        AdjustBothMechAndElecAtten(attenValue, REF_M_ATTEN_VALUE_W_EATT, out mAttenValue, out eAttenValue);
                    }

                    break;

                case AttenCombinationType.MechanicalAttenOnly:

                    AdjustMechAttenOnly(attenValue, out mAttenValue, out eAttenValue);

                    break;

                default:
                    
                     AdjustElecAttenOnly(attenValue, out mAttenValue, out eAttenValue);

                    break;
            }
        }

        /// <summary>
        /// Mechanical takes the largest whole multiple of the step not exceeding the total;
        /// electrical takes the remainder, rounded up to an even value. Example: 25 with step 10
        /// gives mechanical 20 and electrical 5, raised to 6, total 26. Example: 45 with step 30
        /// gives 30 and 15, raised to 16.
        /// </summary>
        private static void AdjustBothMechAndElecAtten(double attenValue, double calibratedMAttenWithEAtten, out double mAttenValue, out double eAttenValue)
        {
            int iMValue;
            iMValue = (int)(attenValue / calibratedMAttenWithEAtten);
            if (iMValue != 0)
            {
                mAttenValue = calibratedMAttenWithEAtten * iMValue;
            }
            else
            {
                mAttenValue = REF_M_ATTEN_VALUE_W_EATT;
            }
            // The mechanical value is truncated to an integer before the subtraction.
            eAttenValue = attenValue - (int)mAttenValue;

            // A negative remainder is clamped to 0 before the parity check.
            if (eAttenValue < 0)
            {
                eAttenValue = 0;
            }

            // Parity is tested on the truncated integer, and an odd value is bumped by 1 to the
            // next even step.
            int temp = (int)eAttenValue % 2;

            if (temp == 1)
            {
                eAttenValue = eAttenValue + 1;          //adjust eAttenValue by step width 2 
            }
        }
        
        /// <summary>
        /// The mechanical value is the current dictionary setting truncated to an integer; only the
        /// electrical attenuator absorbs the rest. Example: need 17 with mechanical 10 leaves 7,
        /// which rounds up to the even value 8. If the need is at or below the mechanical value,
        /// electrical is 0 and the total can exceed the need.
        /// </summary>
        private void AdjustElecAttenOnly(double attenValue, out double mAttenValue, out double eAttenValue)
        {
            // Note that we must use exising mech atten; do NOT set it!
            mAttenValue = (int)m_data.SafeGetValue<double>("Mechanical Atten");

            attenValue -= mAttenValue;    // attenValue now reflects the atten required by the Elec Atten 

            if (attenValue > 0)  //reading is too low so go for mech and/or pre-amp to attempt to increase (not desired, but this is the path needed)
            {
                int iEValue = (int)(attenValue / 2);    //E4443 has step width = 2
                int temp = (int)attenValue % 2;

                if (temp != 0)
                {
                    iEValue++;
                }

                eAttenValue = 2.0 * iEValue;            //E4443 has step width = 2
            }
            else //eAttenValue <= 0
            {
                eAttenValue = 0.0;
            }
        }

        /// <summary>
        /// Rounds the total up to a multiple of the mechanical step size. Example: step 2 and 17
        /// gives 9 steps, or 18 dB. The remainder is truncated to an integer before testing, so a
        /// fractional remainder under 1 does not round up; for example, 16.5 stays at 16.
        /// </summary>
        private void AdjustMechAttenOnly(double attenValue, out double mAttenValue, out double eAttenValue)
        {
            eAttenValue = 0;
            int iMValue = (int)(attenValue / m_mAttenStep.Value);
            int temp = (int)(attenValue % m_mAttenStep.Value);
            if (temp != 0)
            {
                iMValue++;
            }
            mAttenValue = m_mAttenStep.Value * iMValue;
            
            //4448: in the case of 0dB < mAtten < 10dB, there is a mechanical attenuation (0~6dB) and amplifier(gain 6dB) combination; adjust
            //mAtten accordingly in case the amplifier is used.
            if (mAttenValue <= 6.0)
            {
                // Any result of 6 dB or less, including 0, becomes 6, and the early return skips
                // the upper cap.
                mAttenValue = 6.0;
                return;
            }
            // Results of 40 dB or more are capped at LIMIT_M_ATTEN_ONLY_VALUE.
            if (mAttenValue >= LIMIT_M_ATTEN_ONLY_VALUE)
            {
                mAttenValue = LIMIT_M_ATTEN_ONLY_VALUE;
            }
        }

        /// <summary>
        /// Result equals the clip term (0) minus the configured peak-to-mean ratio plus the total
        /// attenuation clamped to the platform range, plus external attenuation. Example: ratio 10,
        /// attenuation 18 within range and no external attenuation give 8. Attenuation at or below
        /// the minimum contributes 0, and attenuation above the maximum contributes
        /// MAX_TOTAL_ATTEN_VALUE.
        /// </summary>
        private double ChanAttenToMaxPower(double inputAttenDbIn)
        {
            double maxPowerForCurrMixerLevel = 0.0;

            double adcClipLevel = (m_params.IsDitherOn) ? 0.0 : 0.0;

            if (inputAttenDbIn <= MIN_TOTAL_ATTEN_VALUE)
            {
                maxPowerForCurrMixerLevel = adcClipLevel - m_params.PeakToMeanRatio + 0 + 0 + m_params.ExtAttenValue;
            }
            else if (inputAttenDbIn > MIN_TOTAL_ATTEN_VALUE && inputAttenDbIn <= MAX_TOTAL_ATTEN_VALUE)
            {
                maxPowerForCurrMixerLevel = adcClipLevel - m_params.PeakToMeanRatio + inputAttenDbIn
                                         + m_params.ExtAttenValue;
            }
            else if (inputAttenDbIn > MAX_TOTAL_ATTEN_VALUE)
            {
                maxPowerForCurrMixerLevel = adcClipLevel - m_params.PeakToMeanRatio + MAX_TOTAL_ATTEN_VALUE
                                         + m_params.ExtAttenValue;
            }

            return maxPowerForCurrMixerLevel;
        }
        
        /// <summary>
        /// The `as` casts make a missing or differently typed entry count as false. The result is
        /// true only when auto attenuation is enforced and the adjust type is ElecAtten.
        /// </summary>
        private bool IsOptimizeAttenRangeByElecAttenOnly()
        {
            IBooleanParameter isInSequence = m_data["_EnforceAutoAtten"] as IBooleanParameter;
            bool bIsInSequence = isInSequence != null && isInSequence.Value;

            IEnumParameter adjustAttenTypeInSequence = m_data["Adjust Atten Type"] as IEnumParameter;
            bool bIsAdjustAttenTypeByElecOnly = adjustAttenTypeInSequence != null && (AdjustAttenType) adjustAttenTypeInSequence.Value == AdjustAttenType.ElecAtten;

            if (bIsInSequence && bIsAdjustAttenTypeByElecOnly)
            {
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// Electrical-only is chosen when the electrical attenuator is available and on, and either
        /// the pre-adjust method is MinimumSwrUpperFreqLimit outside enforcement or the enforced
        /// adjust type is ElecAtten. Other cases with the electrical attenuator available and on
        /// are combined, and everything else is mechanical-only.
        /// </summary>
        private AttenCombinationType GetAttenCombinationType()
        {
            bool eAttenAvailable = m_data.SafeGetValue<bool>("ElecAttenuationAvailable");
            bool isEatt = m_data.SafeGetValue<bool>("Electrical Atten State");
            bool isSequence = m_data.SafeGetValue<bool>("_EnforceAutoAtten");
            PreAdjustAttenMethod preAdjustAttenMethod = m_data.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
            bool isSingleAtten = m_platformDatabase.SafeGet<bool>("SingleAttenuator");

            AttenCombinationType combinationType;

            if (eAttenAvailable && isEatt)
            {
                if (!isSequence)
                {
                    if (preAdjustAttenMethod == PreAdjustAttenMethod.MinimumSwrUpperFreqLimit)
                    {
                        combinationType = AttenCombinationType.ElectricalAttenOnly;
                    }
                    else
                    {
                        combinationType = AttenCombinationType.MechAndElecAttenCombined;    // else mobile, ....
                    }
                }
                else
                {
                    if (IsOptimizeAttenRangeByElecAttenOnly())
                    {
                        combinationType = AttenCombinationType.ElectricalAttenOnly;
                    }
                    else
                    // will use both atten
                    {
                        combinationType = AttenCombinationType.MechAndElecAttenCombined;
                    }
                }
            }
            else
            {
                combinationType = AttenCombinationType.MechanicalAttenOnly;

            }

            // A single-attenuator platform overrides every earlier choice with mechanical-only.
            if(isSingleAtten)
            {
                combinationType = AttenCombinationType.MechanicalAttenOnly;
            }

            return combinationType;

        }
        
        /// <summary>
        /// Reads "AdditionalRfLoss" from the active database with a direct cast, so the entry must
        /// hold a boxed double or the cast throws.
        /// </summary>
        private void GetFixedAtten()
        {
            ActiveDatabase ad = m_data.SafeGet<ActiveDatabase>("ActiveDB");
            m_fixedAtten = (double)ad["AdditionalRfLoss"];
        }

        #endregion
        
    }

}
