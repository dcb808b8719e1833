using System;

using BriroDor.Application;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using Common.DR;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Waveform WLAN measurement.
    /// </summary>
    public partial class WlanWaveformMeas : WaveformMeas
    {
        /// <summary>
        /// The base is built with the WLAN mode, which the other waveform measurements do not pass.
        /// </summary>
        public WlanWaveformMeas(IApplication app, WaveformMeasConfig measConfig)
            : base(app, measConfig, MeasMode.WLAN)
        {
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            ///< 1. lodither
            _dependencyResolver.Remove(typeof(LoDitherDepInfo).Name);
            _dependencyResolver.Add(new WlanLoDitherDepInfo(DataDictionary));

            ///< 2. PhaseNoiseOpt
            _dependencyResolver.Remove(typeof(PhaseNoiseOptIQDepInfo).Name);
            _dependencyResolver.Add(new WlanPhaseNoiseOptDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new WlanPhaseNoiseOptAutoDepInfo(this.DataDictionary));
            IFrequencyParameter infoBw = DataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            // The generic IQ phase noise rule is added again but now depends on
            // WlanLoDitherDepInfo, so it runs after the WLAN LO dither rule.
            _dependencyResolver.Add(new PhaseNoiseOptIQDepInfo(this.DataDictionary, this._parentApp, this.ScpiName, infoBw,
               new Type[] { typeof(InfoBWDepInfo), typeof(PhaseNoiseOptAutoIQDepInfo), typeof(WlanLoDitherDepInfo) }));

            ///< 3. mode setup radio standard
            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(this.DataDictionary));

            ///< 4. ap / mean ratio
            _dependencyResolver.Add(new WlanPeakToMeanRatioDepInfo(this.DataDictionary));

            ///< 5. InfoBW
            _dependencyResolver.Add(new WLAN_Waveform_InfoBWDepInfo(this.DataDictionary));
        }

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();

            ///< Center Frequency Step
            IParameter wav_CenterFreqStep = DataDictionary.SafeGet<IParameter>("Center Frequency Step");
            // Only the default is changed here; the current step value stays as it is until the
            // next preset.
            wav_CenterFreqStep.DefaultValue = 1.25e6;

            ///< InfoBw 25MHz
            IFrequencyParameter wav_InfoBw = DataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            wav_InfoBw.DefaultValue = 25.0e6; //default infoBw for WLAN
            wav_InfoBw.Value = wav_InfoBw.DefaultValue;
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

        protected override void AddRadioDeviceRestrictDepInfos()
        {
            // no need to add radio restriction dep infos.
        }


        /// <summary>
        /// Left empty, so the base class's radio device preset is not applied for WLAN.
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
        }
    }

    /// <summary>
    /// Power conversions, with the impedance factor given as a dB offset. For example, 1 mW with a
    /// factor of 30 gives 10·log10(0.001)+30 = 0 dBm.
    /// </summary>
    public class CalcUtilities
    {
        /// <summary>
        /// Conversion from watts to dbm
        /// </summary>
        /// <param name="input">The input in watts</param>
        /// <param name="impedanceFactor">The impedance in dB</param>
        /// <returns>The result in dBm</returns>
        public static double ConvertWattToDBm(double input, double impedanceFactor)
        {
            // If input is zero, Log10 gives negative infinity; if input is negative, it gives NaN.
            // Neither throws.
            double dbMagnitude = (10 * Math.Log10(input)) + impedanceFactor;

            return dbMagnitude;
        }

        /// <summary>
        /// Conversion from dBm to watts.
        /// </summary>
        /// <param name="input">The input in dBm</param>
        /// <param name="impedanceFactor">The impedance in dB</param>
        /// <returns>The result in watts</returns>
        public static double ConvertDbmToWatt(double input, double impedanceFactor)
        {
            double power = Math.Pow(10, ((input - impedanceFactor) / 10));

            return power;
        }

        /// <summary>
        /// Conversion from volts to dBm
        /// </summary>
        /// <param name="input">The input in volts</param>
        /// <param name="impedanceFactor">conversion factor</param>
        /// <returns>The result in dBm</returns>
        public static double ConvertVoltsToDbm(double input, double impedanceFactor)
        {
            // Voltage uses 20·log10 because power goes with the square of voltage; for example, 1
            // V with a factor of 13 gives 13 dBm.
            double dbMagnitude = (20 * Math.Log10(input)) + impedanceFactor;

            return dbMagnitude;
        }

        /// <summary>
        /// Conversion from dBm to volts.
        /// </summary>
        /// <param name="input">The input in dBm</param>
        /// <param name="impedanceFactor">conversion factor</param>
        /// <returns>The result in volts</returns>
        public static double ConvertDbmToVolts(double input, double impedanceFactor)
        {
            // The inverse of ConvertVoltsToDbm for the same factor: 13 dBm with a factor of 13
            // gives 1 V.
            double power = Math.Pow(10, ((input - impedanceFactor) / 20));

            return power;
        }
    }
}
