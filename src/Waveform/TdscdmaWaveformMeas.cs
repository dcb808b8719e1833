/*
 * Tailors the waveform measurement for Tdscdma. It adds mode dependencies, narrows the allowed
 * trigger sources, and sets defaults for center-frequency stepping, information bandwidth, capture
 * time and time scale. InitializeEvents subscribes radioDevice_ValueChanged, which picks trigger
 * sources from the radio device and the platform database and then restarts the measurement. The
 * step-provider adjustment runs both during initialization and at each OnSetup, before the base
 * setup.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Waveform
{
    public partial class TdscdmaWaveformMeas : WaveformMeas
    {
        public  TdscdmaWaveformMeas(IApplication app, WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(_dependencyResolver, DataDictionary, true, true, this);
        }

        protected override void SetSupportedTriggerSource()
        {
            base.SetSupportedTriggerSource();

            // Gate, External and External3 are marked unsupported after the base has built its
            // list, so these settings override whatever the base allowed for those three sources.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Gate, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External3, false);
        }

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();
            CenterFrequencyRpgStepProvider.AdjustCenterFrequencyRpgStepProvider(DataDictionary);
            IDoubleParameter wav_Freq = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency");
            // Center frequency gets its own step provider. The same variable is then reused for
            // the separate Center Frequency Step parameter.
            wav_Freq.StepProvider = new CenterFrequencyStepProvider(this.DataDictionary);
            wav_Freq = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency Step");
            // The step is limited to 1 Hz through 1 GHz and defaults to 1.6 MHz, and Step State is
            // set true for both its default and its current value.
            wav_Freq.MaxValue = 1e9;
            wav_Freq.MinValue = 1.0;
            wav_Freq.DefaultValue = 1.6e6;
            wav_Freq.Value = 1.6e6;
            IParameter wav_StepManual = DataDictionary.SafeGet<IParameter>("Center Frequency Step State");
            wav_StepManual.DefaultValue = true;
            wav_StepManual.Value = true;
            // Information bandwidth (1.3 MHz) and capture time (5 ms) set both DefaultValue and
            // Value, so the current values start at these defaults.
            IParameter wav_InfoBw = DataDictionary.SafeGet<IParameter>("WAV_InfoBw");
            wav_InfoBw.DefaultValue = 1.3e6;
            wav_InfoBw.Value = 1.3e6;
            IParameter wav_CaptureTime = DataDictionary.SafeGet<IParameter>("WAV_CaptureTime");
            wav_CaptureTime.DefaultValue = 5.0e-3;
            wav_CaptureTime.Value = 5.0e-3;

            // change xScalePerDiv to .5 ms to improve the resolution, the display time span becomes 5ms
            IParameter wav_XScalePerDiv_RfEnv = DataDictionary.SafeGet<IParameter>("WAV_XScalePerDiv_RfEnv");
            wav_XScalePerDiv_RfEnv.DefaultValue = 0.5e-3;
            wav_XScalePerDiv_RfEnv.Value = 0.5e-3;
            IParameter wav_XScalePerDiv_IQ = DataDictionary.SafeGet<IParameter>("WAV_XScalePerDiv_IQ");
            wav_XScalePerDiv_IQ.DefaultValue = 0.5e-3;
            wav_XScalePerDiv_IQ.Value = 0.5e-3;
            IEnumParameter<TriggerSource> trigsrc = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // Every trigger source default becomes Video, which matches the Video default given to
            // the trigger factory in CreateTriggerParams.
            TriggerUtils.SetAllTrigSrcDefaultValues(trigsrc, TriggerSource.Video);
        }

        /// <summary>
        /// This function allows for the on-the-fly updating of center frequency step
        ///  which, during Initialize, may not have history or active card data available
        /// </summary>
        protected override void OnSetup()
        {
            CenterFrequencyRpgStepProvider.AdjustCenterFrequencyRpgStepProvider(DataDictionary);
            base.OnSetup();
        }



        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // The handler is attached only if the dictionary holds a Radio Device parameter of
            // this enum type. Otherwise device changes never reach radioDevice_ValueChanged.
            var radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
            {
                radioDevice.ValueChanged += radioDevice_ValueChanged;
            }
        }

        void radioDevice_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is looked up again on each change instead of being taken from sender.
            var radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            var rfBurstTrigLevelType = DataDictionary["RFBurst Trigger Level Type"] as IEnumParameter;
            var rfBurstTrigLevelAbs = DataDictionary["RFBurst Trigger Level Abs"] as IAmplitudeParameter;
            if (radioDevice != null)
            {
                // There are three outcomes. BtsNB uses Video for both slots. Other devices use
                // FrameTrig when the platform database reports the frame-aligned event; otherwise
                // they use IF with Gated, plus a Peak RF burst trigger at level -60.
                if (radioDevice.Value == RadioDevice.BtsNB)
                {
                    TriggerUtils.SetAllTrigSrcValues(DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource"),
                        TriggerSource.Video, TriggerSource.Video);
                }
                else
                {
                    var platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                    // The lookup passes false as the fallback value, and false leads to the
                    // IF/Gated branch.
                    bool isFrameTrigEventAvailable = platformDatabase.SafeGet("Protocol FrameAligned Event Available", false);
                    if (isFrameTrigEventAvailable)
                    {
                        TriggerUtils.SetAllTrigSrcValues(DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource"),
                            TriggerSource.FrameTrig, TriggerSource.FrameTrig);
                    }
                    else
                    {
                        TriggerUtils.SetAllTrigSrcValues(DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource"),
                            TriggerSource.IF, TriggerSource.Gated);  //Apply gated trigger for Zbb/td-scdma

                        //always update RFBurst trigger level for I2Q2S/R14/R14.05
                        rfBurstTrigLevelType.Value = RfBurstTriggerLevelType.Peak;
                        // The RF burst settings change only in the IF/Gated branch. The Video and
                        // FrameTrig branches leave both of them as they were.
                        rfBurstTrigLevelAbs.Value = -60;
                    }
                }
            }
            // Runs on every change, even when Radio Device cannot be cast, so the measurement
            // restarts with whatever trigger settings were chosen above.
            AbortAndRestart();
        }
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // Video is passed as the factory's default trigger source, consistent with the
            // defaults set in InitializeOtherDataObjects.
            factoryManager.Add(
                new TriggerParamFactory(
                    DataDictionary,
                    ScpiName,
                    useVideoTrigger: true,
                    useRfBurstLevelRelative: true,
                    supportsBBIQ: MeasConfig.SupportBBIQ,
                    defaultTrigSource: new[] { TriggerSource.Video },
                    defaultTimerSyncSource: PeriodTrigSyncSource.None,
                    defaultAutoTrigState: false,
                    supportTriggerHoldoffType: true,
                    supportTvTrigger: false),
                true);

            //Set Gate and External to Not Supported
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Gate, false);
            // Applies the same Gate and External restriction as SetSupportedTriggerSource, here
            // right after the trigger parameters are created.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External, false);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Holds one string constant whose value equals the constant's own name.
        /// </summary>
        public class NameStringTdscdmaWaveForm
        {
            public const string TdscdmaWaveFormTrgSrcState = "TdscdmaWaveFormTrgSrcState";
        }
    }
}
