/*
 * Configures an OFDMA acquisition measurement object from the shared data dictionary and works out
 * how many samples it must capture. SetupAcqMacParameters copies frequency, IF, attenuation, gain,
 * preamp, trigger, data-source and LO settings onto m_OfdmaAcquitionMacMeas, and copies software
 * decimation onto both MAC measurements. SetupAfterPredictSettings depends on the sample time
 * already held by that measurement object. It asks GetAcquisitionPoints for the capture length,
 * which also reports whether the trigger is free run, and then writes the sample interval and
 * measurement range back to the dictionary. The capture length adds frame-based, symbol-based and
 * fixed data and guard allowances, then is capped twice.
 */
using System;
using System.Windows.Forms;

using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;


namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region Acquisition

        /// <summary>
        /// Copies the front-end and trigger settings from the data dictionary onto the acquisition
        /// measurement; it only assigns values and reads no results back.
        /// </summary>
        private void SetupAcqMacParameters()
        {
            AssignOperationUtility.SetupCenterFrequency(m_OfdmaAcquitionMacMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));
            m_OfdmaAcquitionMacMeas.Variables["PreSelectorOffset"].Value = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
            m_OfdmaAcquitionMacMeas.Variables["VideoDecimation"].Value = DataDictionary.SafeGet<IIntParameter>("VideoDecimation").Value;
            m_OfdmaAcquitionMacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, false);
            m_OfdmaAcquitionMacMeas.IFBW = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw").Value;
            m_OfdmaAcquitionMacMeas.TimeCorrections = MAC.MiscEnums.OnOff.ON;

            IEnumParameter BbiqIRange = DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter BbiqQRange = DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            // Enum casts map by underlying integer value, so the dictionary's range enum must use
            // the same numbering as BbiqGainRange.
            m_OfdmaAcquitionMacMeas.BbiqIRange = (BbiqGainRange)BbiqIRange.Value;
            m_OfdmaAcquitionMacMeas.BbiqQRange = (BbiqGainRange)BbiqQRange.Value;

            m_OfdmaAcquitionMacMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_OfdmaAcquitionMacMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_OfdmaAcquitionMacMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;

            m_OfdmaAcquitionMacMeas.FeGain = m_FeGain.Value;
            m_OfdmaAcquitionMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            IBooleanParameter internalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            // The preamp ends up Off whenever Internal Preamp is false, and also when it is on but
            // the band is neither Auto nor LowBand.
            if (internalPreampOnOff.Value)
            {
                switch ((PreampBand)internalPreampBand.Value)
                {
                    case PreampBand.Auto:
                        m_OfdmaAcquitionMacMeas.Preamp = PhysicsEnums.PreAmpMode.OnAuto;
                        break;
                    case PreampBand.LowBand:
                        m_OfdmaAcquitionMacMeas.Preamp = PhysicsEnums.PreAmpMode.LowBand;
                        break;
                    default:
                        m_OfdmaAcquitionMacMeas.Preamp = PhysicsEnums.PreAmpMode.Off;
                        break;
                }
            }
            else
                m_OfdmaAcquitionMacMeas.Preamp = PhysicsEnums.PreAmpMode.Off;

            // External gain becomes negative attenuation; for example, a gain of 10 is sent as an
            // ExternalAtten of -10.
            m_OfdmaAcquitionMacMeas.ExternalAtten = -1 * GetExtGainValue();

            m_OfdmaAcquitionMacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_OfdmaAcquitionMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

            IEnumParameter trigSource = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            // Any trigger source except Free_Run moves the delay 0.00005 earlier. This is the same
            // 0.00005 that GetAcquisitionPoints converts to extra samples in its triggered branch.
            if (!trigSource.Value.Equals(TriggerSource.Free_Run))
            {
                // The shift is applied to whatever value TriggerDelay already holds on the
                // measurement, not to a value from the dictionary.
                m_OfdmaAcquitionMacMeas.Variables["TriggerDelay"].Value = ((double)m_OfdmaAcquitionMacMeas.Variables["TriggerDelay"].Value) + (-.5 * .0001);
            }

            m_OfdmaAcquitionMacMeas.PhysicsSourceLocationType = m_diagAcqParamsEvents.PhysicsSourceLocationType;
            m_OfdmaAcquitionMacMeas.PhysicsSourceLocation = m_diagAcqParamsEvents.PhysicsSourceLocation;
            m_OfdmaAcquitionMacMeas.PhysicsDataSourceSimulationType = m_diagAcqParamsEvents.SimulationType;
            // The same decimation value goes to both the acquisition and the mod-accuracy
            // measurements so that they agree on it.
            IIntParameter param = DataDictionary.SafeGet<IIntParameter>("SoftwareDecimation");
            m_OfdmaAcquitionMacMeas.Variables["SoftWareDecimation"].Value = param.Value;
            m_OfdmaModAccMacMeas.Variables["SoftWareDecimation"].Value = param.Value;

            ILoMapping loMapping = m_Platform["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", loMapping != null);

            IIntParameter phaseNoiseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // The LO mode is looked up from the phase-noise option for processed RF IQ
            // acquisition, using the current PNO mapping table.
            m_OfdmaAcquitionMacMeas.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(phaseNoiseOpt.Value, AcquisitionTech.ProcessedRFIQ, 0, double.NaN, PNOMappingTable.CurrentPNOMapping));

        }

        /// <summary>
        /// Sizes the capture and publishes the resulting timing. The SampleTime variable on the
        /// acquisition measurement must already be set before this runs, because both the sample
        /// interval and GetAcquisitionPoints read it.
        /// </summary>
        private void SetupAfterPredictSettings()
        {
            bool bBurstMode = true;
            // The initial true is always overwritten, because GetAcquisitionPoints sets bBurstMode
            // to whether the trigger source is Free_Run.
            int acquisitionPoints = GetAcquisitionPoints(ref bBurstMode);
            m_OfdmaAcquitionMacMeas.AcquisitionPoints = acquisitionPoints;

            ITimeParameter physicsSampleInterval = DataDictionary.SafeGet<ITimeParameter>("PhysicsSamplingInterval");
            physicsSampleInterval.Value = (double)m_OfdmaAcquitionMacMeas.Variables["SampleTime"].Value;

            ITimeParameter dataFrameDuration = DataDictionary.SafeGet<ITimeParameter>("WimaxOfdmaFrameDuration");
            double dMeasDuration = dataFrameDuration.Value;

            // In free-run mode the reported range covers two frame durations, which matches the
            // extra frame of samples GetAcquisitionPoints adds in that mode.
            if (bBurstMode)
            {
                dMeasDuration += dataFrameDuration.Value;
            }

            ITimeParameter setupMeasRange = DataDictionary.SafeGet<ITimeParameter>("SetupActualMeasRange");
            setupMeasRange.Value = dMeasDuration;
        }

        // computes the adjusted acquisition points required for OFDMA Mod Analysis Measurement based on input capture and xform window parameters.
        private int GetAcquisitionPoints(ref bool bBurstMode)
        {
            // Continuous mode is selected when RadioDevice is SA.
            bool bContinuousMode = ((IEnumParameter<RadioDevice>)DataDictionary["Radio Device"]).Value.Equals(RadioDevice.SA);

            // SampleTime must be non-zero, or sampleRate becomes infinite.
            double sampleRate = 1.0 / m_OfdmaAcquitionMacMeas.SampleTime;

            double frameTime = DataDictionary.SafeGet<ITimeParameter>("WimaxOfdmaFrameDuration").Value;

            int captureInterval = DataDictionary.SafeGet<IIntParameter>("SetupCaptureInterval").Value;
            int measOffset = DataDictionary.SafeGet<IIntParameter>("SetupMeasOffset").Value;

            double downlinkRatio = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio").Value * .01;

            double nominalBw = DataDictionary.SafeGet<IFrequencyParameter>("WimaxOfdmaNominalBW").Value;
            // Each fraction parameter is a two-element list of numerator and denominator; for
            // example, 28 and 25 give a ratio of 1.12.
            int bwRatioFractionSlash = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction").Value[0]);
            int bwRatioFractionN = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction").Value[1]);
            double bwRatioFraction = (double)bwRatioFractionSlash / (double)bwRatioFractionN;

            int guardIntervalFractionSlash = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction").Value[0]);
            int guardIntervalFractionN = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction").Value[1]);
            double guardIntervalFraction = (double)guardIntervalFractionSlash / guardIntervalFractionN;

            int fftSize = DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize").Value;

            // Bandwidth times ratio over FFT size gives a per-subcarrier frequency; for example,
            // 10e6*1.12/1024 = 10937.5. With a guard fraction of 1/8, guardTimeMultiplier =
            // 1.125/10937.5, about 102.9e-6, which is one symbol period.
            double nominalSymbolDuration = nominalBw * bwRatioFraction / (double)fftSize;

            // guard time multiplier, OFDMA symbol interval = multiplier * fft duration
            double guardTimeMultiplier = (1.0 + guardIntervalFraction) / nominalSymbolDuration;

            // fft duration in samples
            double fftDuration = 11.0;

            // Oversampling is the sample rate over 64 subcarrier spacings, floored and kept at
            // least 1; for example, 11.2e6/(10937.5*64) = 16.
            int iOversampling = (int)Math.Floor(sampleRate / (nominalSymbolDuration * 64.0));
            if (iOversampling < 1)
            {
                iOversampling = 1;
            }

            // minimum capture is one symbol time, which depends on the nominal bw
            double MIN_FRAC_RBW = .05;
            double MAX_FRAC_RBW = .5;
            // The capture bounds are 5% and 50% of a symbol's samples, rounded down to a multiple
            // of the oversampling. For example, 0.05*1152 = 57.6 gives floor(57.6/16)*16 = 48.
            double capturePointsMin = Math.Floor(MIN_FRAC_RBW * sampleRate * guardTimeMultiplier / (double)iOversampling) * iOversampling;
            double capturePointsMax = Math.Floor(MAX_FRAC_RBW * sampleRate * guardTimeMultiplier / (double)iOversampling) * iOversampling;

            // These clamps stop a very short symbol from producing a bound of zero points.
            if (capturePointsMin < iOversampling)
            {
                capturePointsMin = iOversampling;
            }

            if (capturePointsMax < iOversampling)
            {
                capturePointsMax = iOversampling;
            }

            // Frame-based counts in samples; AcqPoints4CapInt spans captureInterval whole frames.
            double AcqPoints4FrameDur = frameTime * sampleRate;
            double AcqPoints4CapInt = frameTime * sampleRate * captureInterval;
            double AcqPoints4Symbol = 0;
            double AcqPoints4DataPoints = 24;
            double AcqPoints4Guards = 2 * 6;
            double DataAcqPts = 0;
            double GuardAcqPts = 0;
            double MinOverage = 0;
            double UserOverage = 0;

            double AcqPoints4MeasInt = frameTime * sampleRate * measOffset;

            double DownlinkAcqPts = 0;
            double UplinkAcqPts = 0;
            double ULMaxTriggerAppendage = 0;
            double CoccumSlotAppendage = 0;

            // Free_Run selects the burst branch, and the result is returned to the caller through
            // the ref parameter.
            bBurstMode = DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Free_Run);

            if (bBurstMode)
            {
                // Free-run capture reserves one extra full frame of samples for the symbol
                // allowance.
                AcqPoints4Symbol += AcqPoints4FrameDur;

                // For example, 11*16 + 48 + 0 = 224, which replaces the default of 24 because it
                // is larger.
                double calcTmp = (fftDuration * iOversampling) + capturePointsMin + UserOverage;
                if (calcTmp > AcqPoints4DataPoints)
                {
                    AcqPoints4DataPoints = calcTmp;
                }

                double AcqPoints4Appendage = 0;

                if (AcqPoints4Appendage > AcqPoints4Guards)
                {
                    AcqPoints4Guards = AcqPoints4Appendage;
                }


            }
            else
            {
                // Triggered capture instead adds 4 data points and 0.00005 seconds' worth of
                // samples, which covers the earlier trigger delay set in SetupAcqMacParameters.
                double dwellTimeAppendage = 4;
                AcqPoints4DataPoints += dwellTimeAppendage;
                AcqPoints4CapInt += sampleRate * 0.00005;
            }

            // Two symbol periods of samples are added; for example, 2*11.2e6*102.9e-6 = 2304.
            AcqPoints4Symbol += (sampleRate * 2.0) * guardTimeMultiplier;
            GuardAcqPts += AcqPoints4Guards;
            DataAcqPts += AcqPoints4DataPoints;
            AcqPoints4CapInt += DataAcqPts;

            // Both appendages are zero, and DataAcqPts is at least 24 while GuardAcqPts is 12, so
            // the two padding branches below leave the totals unchanged.
            DownlinkAcqPts = DataAcqPts;
            UplinkAcqPts = GuardAcqPts;
            if (DownlinkAcqPts - UplinkAcqPts < ULMaxTriggerAppendage)
            {
                AcqPoints4MeasInt += (ULMaxTriggerAppendage - DownlinkAcqPts + UplinkAcqPts);
                DataAcqPts += (ULMaxTriggerAppendage - DownlinkAcqPts + UplinkAcqPts);
                AcqPoints4CapInt += (ULMaxTriggerAppendage - DownlinkAcqPts + UplinkAcqPts);
            }

            if (UplinkAcqPts < CoccumSlotAppendage)
            {
                GuardAcqPts += (CoccumSlotAppendage - UplinkAcqPts);
                DataAcqPts += (CoccumSlotAppendage - UplinkAcqPts);
                AcqPoints4CapInt += (CoccumSlotAppendage - UplinkAcqPts);
            }

            // Only AcqPoints4CapInt feeds the result; it now holds the capture-interval frames
            // plus the data points plus the symbol allowance.
            DataAcqPts += MinOverage + AcqPoints4Symbol;
            GuardAcqPts += MinOverage + AcqPoints4Symbol;
            AcqPoints4CapInt += MinOverage + AcqPoints4Symbol;

            // The first cap limits the raw total to 1,800,000 points.
            if (AcqPoints4CapInt > 1800000.0)
            {
                AcqPoints4CapInt = 1800000.0;
            }

            // Worked example, free run with a 5e-3 frame, 11.2e6 sample rate and capture interval
            // 1: 56000 + 224 + (56000 + 2304) = 114528 points. The total is rounded up and then
            // limited to WAVE_RESULTS_CONDUCTOR_MAX_POINTS.
            double totalAcqPoints = Math.Ceiling(AcqPoints4CapInt);

            if (totalAcqPoints > WAVE_RESULTS_CONDUCTOR_MAX_POINTS)
            {
                totalAcqPoints = (double)WAVE_RESULTS_CONDUCTOR_MAX_POINTS;
            }

            return (int)totalAcqPoints;
        }

        #endregion
    }
}
