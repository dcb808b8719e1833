/*
 * Sets up and runs automatic input ranging for a measurement. The constructor reads its flags from
 * the data dictionary, checks the two acquisition engines and picks one ranging strategy from the
 * instrument's capabilities. It enables the shared enable flag only when every check passes.
 * GeneralSetup writes mode-specific span, RBW, timing and peak-to-mean values into Params. That
 * same Params object was handed to the strategy at construction, so the strategy sees these values
 * when ExecuteIfNeeded asks whether ranging is required and, if so, runs it.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Utils;
using BriroDor.Measurements.Msr;
using BriroDor.Measurements.LteAdvCommon;

namespace BriroDor.Measurements.MeasurementOperation
{
    public class AutoRanging : IAutoRanging
    {
        private IDataDictionary _data;

        private System.Collections.Hashtable _platformDB;

        private IAutoRangingStrategy _concreteAutoRangingStrategy;

        private IBooleanParameter _isAutoRangingEnabled;

        private IBooleanParameter _enforceAutoAtten;

        private IEnumParameter _preAdjustAtten;

        private IDoubleParameter _detectedPeakPowerLevelForRFBurstRelativeTriggerLevel;

        private IRelativeAmplitudeParameter _peakToMeanRatio;

        public IAutoRangingParameters Params { get; private set; } 



        /// <summary>
        /// The constructor either leaves the enable flag false, or sets it true with a strategy
        /// assigned. A missing flag parameter leaves it null instead, and both public methods then
        /// do nothing.
        /// </summary>
        public AutoRanging(IDataDictionary data, IMacSyncEngine iqAcqEngine, IMacSyncEngine sweepAcqEngine)
        {
            _data = data;
            // The platform database may come back null or empty here; it is passed unchecked into
            // AutoRangingParameters together with both engines.
            _platformDB = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            Params = new AutoRangingParameters(_platformDB, iqAcqEngine, sweepAcqEngine);
            _isAutoRangingEnabled = _data["_IsAutoAttenEnabled"] as IBooleanParameter;

            // Without the flag there is nowhere to record enabled or disabled, so construction
            // stops after the debug assert with no strategy chosen.
            if (_isAutoRangingEnabled == null)
            {
                // We ensured that the parameter is always added in Engine * MeasOperation.cs (IF auto-ranging is supported). So this assert should not happen.
                AssertUtil.DebugAssert("AutoRanging", false, 
                    "Names.IsAutoRangingEnabled parameter is missing in DataDictionary. This parameter is always required even if auto-ranging is disabled.", "", null);
                return;
            }


            _peakToMeanRatio = _data["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            _enforceAutoAtten = _data["_EnforceAutoAtten"] as IBooleanParameter;
            _preAdjustAtten = _data["Pre-Adjust Atten"] as IEnumParameter;
            _detectedPeakPowerLevelForRFBurstRelativeTriggerLevel = _data["DetectedPeakPowerLevelRFBurstRel"] as IDoubleParameter;
            // If any required parameter is missing, auto-ranging is switched off before a strategy
            // is created. This keeps the strategy null only while the flag is false, which the
            // guards in ExecuteIfNeeded and GeneralSetup rely on.
            if (_peakToMeanRatio == null || _enforceAutoAtten == null || _preAdjustAtten == null || _detectedPeakPowerLevelForRFBurstRelativeTriggerLevel == null)
            {
                _isAutoRangingEnabled.Value = false;
                return;
            }

            // The wrapped engine type must match exactly by type equality, so a handler derived
            // from IQAcqHandler or SASweepAcqHandler is rejected and disables auto-ranging.
            if (iqAcqEngine == null || iqAcqEngine.WrappedEngineType != typeof(IQAcqHandler))
            {
                _isAutoRangingEnabled.Value = false;
                return;
            }

            if (sweepAcqEngine == null || sweepAcqEngine.WrappedEngineType != typeof(SASweepAcqHandler))
            {
                _isAutoRangingEnabled.Value = false;
                return;
            }

            // Strategies are tried in priority order: front-end gain first, then RF input power
            // ranging, with the attenuator strategy as the fallback when neither is available.
            if (IoUtils.AutoFeGainAvailable() == true)
            {
                // If instrument supports auto FE gain, use auto FE gain.
                _concreteAutoRangingStrategy = new AutoFeGainImpl(_data, iqAcqEngine, sweepAcqEngine, Params);
            }
            else if (IoUtils.RFInputPowerRangingAvailable == true)
            {
                _concreteAutoRangingStrategy = new AutoPowerRangingImpl(_data, iqAcqEngine, sweepAcqEngine, Params);
            }
            else
            {
                _concreteAutoRangingStrategy = new AutoAttenuatorImpl(_data, iqAcqEngine, sweepAcqEngine, Params);
            }

            // Enabling happens only on this path, after the required parameters, both engines and
            // a strategy are all in place.
            _isAutoRangingEnabled.Value = true;
        }

        /// <summary>
        /// Implementing method of IAutoRanging
        /// </summary>
        public void ExecuteIfNeeded()
        {
            if (_isAutoRangingEnabled != null && _isAutoRangingEnabled.Value == true)
            {
                // The strategy decides by itself whether ranging is needed, so a call may do no
                // ranging work.
                bool isAutoRangingRequired = _concreteAutoRangingStrategy.IsAutoRangingRequired();

                if (isAutoRangingRequired == true)
                {
                    _concreteAutoRangingStrategy.Execute();
                }

                // This is reset after every enabled call, whether or not Execute ran, so a true
                // value lasts for a single pass.
                _enforceAutoAtten.Value = false;
            }
        }

        /// <summary>
        /// Implementing method of IAutoRanging
        /// </summary>       
        public void GeneralSetup(MeasMode mode, double centerFrequency, double extGain)
        {
            if (_isAutoRangingEnabled != null && _isAutoRangingEnabled.Value == true)
            {
                // The center frequency is stored for every mode, including modes that change
                // nothing else.
                Params.CenterFrequency = centerFrequency;

                switch (mode)
                {
                    // These modes keep whatever span, RBW, timing and ratio Params already holds.
                    case MeasMode.AnalogDemod:
                    case MeasMode.ZigBee:
                    case MeasMode.Vma:
                        {
                            break;
                        }

                    // GMSK and EDGE use identical zero-span settings and differ only in the fixed
                    // peak-to-mean ratio: 0.1 here against 3.5 for EDGE.
                    case MeasMode.GMSK:
                        {
                            Params.Span = 0.0;
                            Params.Rbw = 8000000.0;
                            Params.SweepTime = 0.004615384615384616;
                            Params.InfoBw = 500000.0;
                            Params.AcquisitionTime = 0.004615384615384616;
                            Params.PeakToMeanRatio = 0.1;
                            break;
                        }

                    case MeasMode.EDGE:
                        {
                            Params.Span = 0.0;
                            Params.Rbw = 8000000.0;
                            Params.SweepTime = 0.004615384615384616;
                            Params.InfoBw = 500000.0;
                            Params.AcquisitionTime = 0.004615384615384616;
                            Params.PeakToMeanRatio = 3.5;
                            break;
                        }

                    // For MSR, the span and the information bandwidth both follow the
                    // whole-carrier span. The ratio comes from the dictionary parameter checked in
                    // the constructor.
                    case MeasMode.MSR:
                    {
                        Params.Span = MsrEntireCarrierInfo.ChpSpan;
                        Params.Rbw = 8000000.0;
                        Params.SweepTime = 0.025;
                        Params.InfoBw = MsrEntireCarrierInfo.ChpSpan;
                        Params.AcquisitionTime = 0.025;
                        Params.PeakToMeanRatio = _peakToMeanRatio.Value;
                        break;
                    }

                    // The two LTE-Advanced modes and NR5G share the LTE-Advanced whole-carrier
                    // span for both span and information bandwidth.
                    case MeasMode.FDDLTEADV:
                    case MeasMode.TDDLTEADV:
                    case MeasMode.NR5G:
                        {
                            Params.Span = LteAdvEntireCarrierInfo.ChpSpan;
                            Params.Rbw = 8000000.0;
                            Params.SweepTime = 0.025;
                            Params.InfoBw = LteAdvEntireCarrierInfo.ChpSpan;
                            Params.AcquisitionTime = 0.025;
                            Params.PeakToMeanRatio = _peakToMeanRatio.Value;
                            break;
                        }

                    // WCDMA uses zero span but still sets an 8 MHz information bandwidth, equal to
                    // its RBW.
                    case MeasMode.WCDMA:
                        {
                            Params.Span = 0.0;
                            Params.Rbw = 8000000.0;
                            Params.SweepTime = 0.025;
                            Params.InfoBw = 8000000.0;
                            Params.AcquisitionTime = 0.025;
                            Params.PeakToMeanRatio = _peakToMeanRatio.Value;
                            break;
                        }

                    // WiMAX OFDMA uses a fixed 50 MHz span and information bandwidth. Any mode not
                    // listed in this switch leaves Params unchanged apart from the center
                    // frequency.
                    case MeasMode.WiMAXOFDMA:
                        {
                            Params.Span = 50000000.0;
                            Params.Rbw = 8000000.0;
                            Params.SweepTime = 0.025;
                            Params.InfoBw = 50000000.0;
                            Params.AcquisitionTime = 0.025;
                            Params.PeakToMeanRatio = _peakToMeanRatio.Value;
                            break;
                        }
                }
            }

        }
    }
}
