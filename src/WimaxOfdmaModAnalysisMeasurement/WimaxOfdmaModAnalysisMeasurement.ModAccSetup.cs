using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using Agilent.TMFrameworkInternal.InstrumentIO;
using BriroDor.Types;
using BriroDor.Metric.UI.ObjectModel;
using Agilent.Common.MemoryManager;
using Agilent.TMFrameworkInternal;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region members

        /// <summary>
        /// isBase true selects the base-station modulation parameters and permits burst
        /// auto-detection; false selects the mobile-station parameters and forces auto-detection
        /// off. The acquisition variables are read at the end, so they carry whatever the
        /// acquisition measurement last stored.
        /// </summary>
        private void SetupModAccParameters(bool isBase)
        {

            // Holding DataObject.SyncRoot keeps all the dictionary reads and variable writes below
            // as one consistent snapshot against other code that takes the same lock.
            lock (DataObject.SyncRoot)
            {
                m_OfdmaModAccMacMeas.Variables["AvgStateOn"].Value = _averageState.Value;
                m_OfdmaModAccMacMeas.Variables["AvgHoldCount"].Value = _averageCounter.Value;

                // Single-continuous repeat uses RMS average termination; every other repeat mode
                // falls to the linear case.
                switch (_averageMode.Value)
                {
                    case ExpRepeatParameter.ExpRepeat.SingleContinuous:
                        m_OfdmaModAccMacMeas.Variables["AverageTermType"].Value = AverageEnums.AverageTerm.RMS;
                        break;
                    default:
                        m_OfdmaModAccMacMeas.Variables["AverageTermType"].Value = AverageEnums.AverageTerm.Linear;
                        break;
                }

                m_OfdmaModAccMacMeas.Variables["AverageType"].Value = AverageEnums.AverageType.RMSX;

                IBooleanParameter useFastResampler = DataDictionary.SafeGet<IBooleanParameter>("UseFastResampler");
                IDoubleParameter preSyncRatio = DataDictionary.SafeGet<IDoubleParameter>("PreambleSyncRatio");

                m_OfdmaModAccMacMeas.Variables["enableFastResampler"].Value = useFastResampler.Value;
                m_OfdmaModAccMacMeas.Variables["preambleSyncLengthUseRatio"].Value = preSyncRatio.Value;

                IBooleanParameter multiChannelFilter = DataDictionary.SafeGet<IBooleanParameter>("SetupMultiChannelFilter");
                m_OfdmaModAccMacMeas.Variables["antiAliasFilterEn"].Value = multiChannelFilter.Value;

                IIntParameter burstZoneNumber = DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
                // With auto-detect active the zone index is forced to 0. Otherwise the 1-based
                // user zone number becomes 0-based, e.g. SetupZoneNumber 3 gives ZoneNumber 2.
                if ((bool)m_AutoDetectActive)
                {
                    m_OfdmaModAccMacMeas.Variables["ZoneNumber"].Value = 0;
                }
                else
                {
                    m_OfdmaModAccMacMeas.Variables["ZoneNumber"].Value = burstZoneNumber.Value - 1;
                }

                // Auto-detection needs both base mode and the active flag. In mobile mode it is
                // written as false even when m_AutoDetectActive is true.
                bool burstAutoDetectionEnabled = isBase && (bool)m_AutoDetectActive;
                m_OfdmaModAccMacMeas.Variables["IsAutoDetectionActive"].Value = burstAutoDetectionEnabled;
                if (burstAutoDetectionEnabled)
                {
                    IEnumParameterArray diucProfiles = DataDictionary.SafeGet<IEnumParameterArray>("SetupDiucProfiles");
                    // The array taken from the variable is updated in place, so its writes land in
                    // the array the variable holds. Slots 1 to 12 are overwritten and slot 0 is
                    // left as it was. The array needs at least 13 entries and diucProfiles at
                    // least 12.
                    DcdMcs[] dcdModeCodeLocals = (DcdMcs[])m_OfdmaModAccMacMeas.Variables["ofdmaManualDcdBurstProfiles"].Value;
                    for (int i = 1; i < 13; i++)
                    {
                        // Profile parameter i-1 fills slot i, e.g. the first profile (index 0)
                        // goes to slot 1 and the twelfth to slot 12.
                        var diucProfileParam = (IDataObject)diucProfiles[i - 1];
                        DcdModCodeType diucDataParam = (DcdModCodeType)diucProfileParam.Value;
                        dcdModeCodeLocals[i] = diucDataParam;
                    }
                }

                IEnumParameter burstAnalysisParam = DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
                IEnumParameter burstMod;
                // One of four parameters supplies the modulation: uniform-zone or single-burst,
                // each in a base-station and a mobile-station variant.
                if (isBase)
                {
                    if (burstAnalysisParam.Value.Equals(BurstAnalysisMethod.UniformZone))
                    {
                        burstMod = DataDictionary.SafeGet<IEnumParameter>("SetupUniformZoneModTypeBs");
                    }
                    else
                    {
                        burstMod = DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeBs");
                    }
                }
                else
                {
                    if (burstAnalysisParam.Value.Equals(BurstAnalysisMethod.UniformZone))
                    {
                        burstMod = DataDictionary.SafeGet<IEnumParameter>("SetupUniformZoneModTypeMs");
                    }
                    else
                    {
                        burstMod = DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeMs");
                    }
                }

                // The code rate is dropped and only the constellation is kept, e.g. Qam64_2by3 and
                // Qam64_3by4 both give Qam64. A value not listed leaves fofdmDataModFmt at its
                // previous setting.
                switch ((SingleBurstModType)burstMod.Value)
                {
                    case SingleBurstModType.Qpsk_1by2:
                    case SingleBurstModType.Qpsk_3by4:
                        m_OfdmaModAccMacMeas.Variables["fofdmDataModFmt"].Value = WiMaxVsaOFDMADataToneModFmt.Qpsk;
                        break;
                    case SingleBurstModType.Qam16_1by2:
                    case SingleBurstModType.Qam16_3by4:
                        m_OfdmaModAccMacMeas.Variables["fofdmDataModFmt"].Value = WiMaxVsaOFDMADataToneModFmt.Qam16;
                        break;
                    case SingleBurstModType.Qam64_1by2:
                    case SingleBurstModType.Qam64_2by3:
                    case SingleBurstModType.Qam64_3by4:
                        m_OfdmaModAccMacMeas.Variables["fofdmDataModFmt"].Value = WiMaxVsaOFDMADataToneModFmt.Qam64;
                        break;
                }

                IEnumParameter burstMapSelectParam = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                // Data modulation select is true only when burst-map analysis is chosen and
                // m_MapNeedAutoDetect is set.
                m_OfdmaModAccMacMeas.Variables["fofdmDataModSel"].Value =
                    burstAnalysisParam.Value.Equals(BurstAnalysisMethod.BurstMap) && m_MapNeedAutoDetect;

                IEnumParameter equalizerTrainingParam = DataDictionary.SafeGet<IEnumParameter>("SetupEqualizerTraining");
                // An equalizer-training value not listed here leaves fofdmEqTraining unchanged.
                switch ((EqualizerTraining)equalizerTrainingParam.Value)
                {
                    case EqualizerTraining.Preamble:
                        m_OfdmaModAccMacMeas.Variables["fofdmEqTraining"].Value = WiMaxVsaDigDemodFOFDMEqTraining.Preamble;
                        break;
                    case EqualizerTraining.PreambleData:
                        m_OfdmaModAccMacMeas.Variables["fofdmEqTraining"].Value = WiMaxVsaDigDemodFOFDMEqTraining.PreambleAndData;
                        break;
                    case EqualizerTraining.PreamblePilot:
                        m_OfdmaModAccMacMeas.Variables["fofdmEqTraining"].Value = WiMaxVsaDigDemodFOFDMEqTraining.PreambleAndPilot;
                        break;
                }

                IListParameter guardIntevalListParam = DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction");
                // The guard-interval list holds a numerator and a denominator and must have at
                // least two elements, e.g. [1, 8] gives 1 / 8 = 0.125.
                double firstGaurd = Convert.ToDouble(guardIntevalListParam.Value[0]);
                double secondGaurd = Convert.ToDouble(guardIntevalListParam.Value[1]);
                double guardValue = firstGaurd / secondGaurd;

                m_OfdmaModAccMacMeas.Variables["fofdmGuardInt"].Value = guardValue;
                // Measurement interval and offset are fixed here, whatever the user settings are.
                m_OfdmaModAccMacMeas.Variables["fofdmMeasInt"].Value = 1;
                m_OfdmaModAccMacMeas.Variables["fofdmMeasOffset"].Value = 0;

                IEnumParameter spectrumInvertionParam = DataDictionary.SafeGet<IEnumParameter>("SetupSpectrumInvertion");
                // The spectrum is mirrored only for Invert; any other setting writes false.
                m_OfdmaModAccMacMeas.Variables["fofdmMirrorFreq"].Value = (spectrumInvertionParam.Value.Equals(SpectrumInversion.Invert));

                m_OfdmaModAccMacMeas.Variables["Normalized"].Value = true;

                IEnumParameter TriggerSource = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
                var TrigSouce = TriggerSource.Value.Equals(BriroDor.Types.TriggerSource.FreeRun) | !isBase;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaPulsSearchEnabled"].Value = true;

                m_OfdmaModAccMacMeas.Variables["Result Length"].Value = 13;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarrierInterval"].Value = 841;
                IDoubleParameter symbolTiming = DataDictionary.SafeGet<IDoubleParameter>("SetupSymbolTimingAdjust");
                m_OfdmaModAccMacMeas.Variables["fofdmSymTimeAdj"].Value = symbolTiming.Value;
                m_OfdmaModAccMacMeas.Variables["fofdmSubcarSel"].Value = WiMaxVsaDigDemodFOFDMSubcarSel.FirstSC;

                IBooleanParameter param = DataDictionary.SafeGet<IBooleanParameter>("SetupPilotTrackAmplitude");
                m_OfdmaModAccMacMeas.Variables["fofdmTrkAmp"].Value = param.Value;

                param = DataDictionary.SafeGet<IBooleanParameter>("SetupPilotTrackPhase");
                m_OfdmaModAccMacMeas.Variables["fofdmTrkPhase"].Value = param.Value;

                param = DataDictionary.SafeGet<IBooleanParameter>("SetupPilotTrackTiming");
                m_OfdmaModAccMacMeas.Variables["fofdmTrkTiming"].Value = param.Value;

                IEnumParameter radioDevice = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaRadioStd");
                IEnumParameter presetMobile = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefY05");
                IEnumParameter presetSub = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefWiBro");

                // Mobile sets both the standard and the Y05 preset. WiBro sets only the preset and
                // leaves wmanStd as it was. Any other radio standard changes neither variable.
                if (radioDevice.Value.Equals(WimaxOfdmaRadioStandard.Mobile))
                {
                    m_OfdmaModAccMacMeas.Variables["wmanStd"].Value = WiMaxVsaOFDMAStandards.IEEE80216_90;
                    m_OfdmaModAccMacMeas.Variables["WMANOFDMA Preset"].Value = WiMaxVsaOFDMAProfile.Y05;
                }
                else if (radioDevice.Value.Equals(WimaxOfdmaRadioStandard.Wibro))
                {
                    m_OfdmaModAccMacMeas.Variables["WMANOFDMA Preset"].Value = WiMaxVsaOFDMAProfile.Wibro;
                }

                IFrequencyParameter nominalFrequency = DataDictionary.SafeGet<IFrequencyParameter>("WimaxOfdmaNominalBW");
                m_OfdmaModAccMacMeas.Variables["wmanBW"].Value = nominalFrequency.Value;

                IListParameter bandwidthListParam = DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction");
                // Same numerator/denominator form as the guard interval, e.g. [8, 7] gives about
                // 1.142857.
                m_OfdmaModAccMacMeas.Variables["wmanBWRatio"].Value = Convert.ToDouble(bandwidthListParam.Value[0]) / Convert.ToDouble(bandwidthListParam.Value[1]);

                IEnumParameter am = DataDictionary["SetupBurstAnalysisMethod"] as IEnumParameter;
                // Data-burst analysis is enabled for every burst analysis method except
                // UniformZone.
                bool analsis = Object.Equals((BurstAnalysisMethod)am.Value, BurstAnalysisMethod.UniformZone);
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaUseDataBurstAnalysis"].Value = !analsis;
                m_OfdmaModAccMacMeas.Variables["wmanDataMod256QAM"].Value = false;

                IDoubleParameter downLinkRatio = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio");
                // The dictionary holds the downlink ratio as a percentage and the measurement
                // expects a fraction, e.g. 60 becomes 0.6.
                m_OfdmaModAccMacMeas.Variables["DownlinkRatio"].Value = downLinkRatio.Value * 0.01;

                m_OfdmaModAccMacMeas.Variables["EnforceStdBw"].Value = true;

                IEnumParameter inactiveSubChan = DataDictionary.SafeGet<IEnumParameter>("DispInactiveSubchan");
                bool inActiveSubChan = inactiveSubChan.Value.Equals(InactiveSubchan.Include);
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaEVMAllSubchan"].Value = inActiveSubChan;

                IIntParameter fftSize = DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");

                // Only 128, 512, 1024 and MaxSubCarrierNumber (mapped to FFT2048) are recognized.
                // Any other size leaves wmanOfdmaFFTLength unchanged.
                if (fftSize.Value == 128)
                {
                    m_OfdmaModAccMacMeas.Variables["wmanOfdmaFFTLength"].Value = WiMaxVsaOFDMAFftSize.FFT128;
                }
                else if (fftSize.Value == 512)
                {
                    m_OfdmaModAccMacMeas.Variables["wmanOfdmaFFTLength"].Value = WiMaxVsaOFDMAFftSize.FFT512;
                }
                else if (fftSize.Value == 1024)
                {
                    m_OfdmaModAccMacMeas.Variables["wmanOfdmaFFTLength"].Value = WiMaxVsaOFDMAFftSize.FFT1024;
                }
                else if (fftSize.Value == MaxSubCarrierNumber)
                {
                    m_OfdmaModAccMacMeas.Variables["wmanOfdmaFFTLength"].Value = WiMaxVsaOFDMAFftSize.FFT2048;
                }

                #region [Set Mac Proof Of Concept]

                IDoubleParameter frameDuration = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaFrameDuration");
                // The user's frame duration becomes the frame length, while the frame number is
                // pinned to 0.
                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Frame Length"].Value = frameDuration.Value;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaFrameNumber"].Value = 0;

                IIntParameter measOffSet = DataDictionary.SafeGet<IIntParameter>("SetupMeasOffset");
                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Frame Offset"].Value = measOffSet.Value;

                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Preamble Index Override"].Value = false;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaPmblAuto"].Value = false;
                IIntParameter preambleIndex = DataDictionary.SafeGet<IIntParameter>("SetupPreambleIndex");
                // The same preamble index feeds both the preamble index and the cell ID.
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaPmblIndx"].Value = preambleIndex.Value;
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaCellID"].Value = preambleIndex.Value;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSegNum"].Value = 0;

                // Precedence: an auto-detected map selection wins over the analysis method.
                // Otherwise BurstMap gives MAC, and SingleBurst or UniformZone gives SingleBurst.
                // Any other case leaves Definition unchanged.
                if (burstMapSelectParam.Value.Equals(BurstMapSelection.AutoDetectedMap))
                {
                    m_OfdmaModAccMacMeas.Variables["Definition"].Value = WiMaxVsaOFDMADefinition.BMap;
                }
                else if (burstAnalysisParam.Value.Equals(BurstAnalysisMethod.BurstMap))
                {
                    m_OfdmaModAccMacMeas.Variables["Definition"].Value = WiMaxVsaOFDMADefinition.MAC;
                }
                else if (
                    burstAnalysisParam.Value.Equals(BurstAnalysisMethod.SingleBurst) ||
                    burstAnalysisParam.Value.Equals(BurstAnalysisMethod.UniformZone))
                {
                    m_OfdmaModAccMacMeas.Variables["Definition"].Value = WiMaxVsaOFDMADefinition.SingleBurst;
                }

                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Pre-Demod Includes extra"].Value = false;
                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Pre-Demod Region"].Value = WiMaxVsaOFDMAPreDemodRegion.DataAndPilots;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarrierInterval"].Value = 841;
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarIndx"].Value = 0;
                m_OfdmaModAccMacMeas.Variables["fofdmSubcarSel"].Value = WiMaxVsaOFDMASubCarrierSelect.FirstSC;

                IListParameter subChanGroupBit = DataDictionary.SafeGet<IListParameter>("SetupSubChanGroupBitMask");
                int subGrpBitInt = GetSubchGroupBitMaskInt();

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubCarGroupBitMask"].Value = subGrpBitInt;

                var radioDeviceparam = (IEnumParameter<RadioDevice>)(object)DataDictionary["Radio Device"];
                WiMaxVsaOFDMASubFrameType linkType;
                // A BTS radio device analyzes the downlink subframe; every other device is treated
                // as uplink.
                if (radioDeviceparam.Value.Equals(RadioDevice.BTS))
                {
                    linkType = WiMaxVsaOFDMASubFrameType.Dl;
                }
                else
                {
                    linkType = WiMaxVsaOFDMASubFrameType.Ul;
                }
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaLinkType"].Value = linkType;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSyncSearchLengthInSamples"].Value = 0;
                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Sync Search Length Auto"].Value = true;
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaSyncSearchOffsetInSamples"].Value = 0;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaUseBlindSync"].Value = true;

                IBooleanParameter zonePowerBoostParam = DataDictionary.SafeGet<IBooleanParameter>("SetupUseDefinedBoostingLevel");
                // Burst boosting follows the user's defined-boosting-level switch, while zone
                // boosting below is always on.
                m_OfdmaModAccMacMeas.Variables["wmanOfdmaDataBurstUseBoosting"].Value = zonePowerBoostParam.Value;

                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Use Def Adv"].Value = false;
                m_OfdmaModAccMacMeas.Variables["WMANOFDMA Use Measurement Region"].Value = false;

                m_OfdmaModAccMacMeas.Variables["wmanOfdmaUsePreFreqEstimator"].Value = false;
                m_OfdmaModAccMacMeas.Variables["ofdmaUseZoneBoosting"].Value = true;

                #endregion

                // Sample count, sample time, software-decimated sample time and the data buffer
                // are all assigned from the acquisition measurement, so these four stay consistent
                // with one another.
                m_OfdmaModAccMacMeas.Variables["AcquisitionPoints"].Value = m_OfdmaAcquitionMacMeas.Variables["AcquisitionPoints"].Value;
                m_OfdmaModAccMacMeas.Variables["SampleTime"].Value = m_OfdmaAcquitionMacMeas.Variables["SampleTime"].Value;
                m_OfdmaModAccMacMeas.Variables["SampleTimeSwDecimated"].Value = m_OfdmaAcquitionMacMeas.Variables["SampleTimeSwDecimated"].Value;
                m_OfdmaModAccMacMeas.Variables["Data"].Value = m_OfdmaAcquitionMacMeas.Variables["Data"].Value;

                IFrequencyParameter spanFreq = DataDictionary.SafeGet<IFrequencyParameter>("Span");
                m_OfdmaModAccMacMeas.Variables["Span"].Value = spanFreq.Value;

                IBooleanParameter useEqSmoothingParameter = DataDictionary.SafeGet<IBooleanParameter>("SetupUseEqSmoothing");
                IDoubleParameter eqSmoothingAlphaParameter = DataDictionary.SafeGet<IDoubleParameter>("SetupEqSmoothingAlpha");
                m_OfdmaModAccMacMeas.Variables["fofdmUseEqSmoothing"].Value = useEqSmoothingParameter.Value;
                // The smoothing alpha is narrowed from double to float, dropping precision beyond
                // single precision.
                m_OfdmaModAccMacMeas.Variables["fofdmEqSmoothingAlpha"].Value = (float)eqSmoothingAlphaParameter.Value;

                var IqMismatchParam = DataDictionary.SafeGet<IBooleanParameter>("SetupIqMismatchCompensation");
                m_OfdmaModAccMacMeas.Variables["ofdmaCompensateIqMismatch"].Value = IqMismatchParam.Value;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// The result equals 20·log10(src/100), converting a percentage amplitude into dB: 1% gives
        /// -40 dB, 10% gives -20 dB and 100% gives 0 dB. A zero or negative input returns -999
        /// rather than the -Infinity or NaN that Log10 would produce.
        /// </summary>
        private double ConvertPercentIntoDB(double src)
        {
            double ratio = -999;
            if (src > 0)
            {
                ratio = 20 * Math.Log10(src) - 40;
            }
            return ratio;
        }

        private void CalcIQPolarResults(ArraySegmentEx<float> measV)
        {
            CalculateTrace(measV);
            NormalizeIqTrace(m_IqTraceComplex, m_ITrace, m_QTrace);
            m_IPolarVector.Value = ListValueUtil.GetSAListValue(m_ITrace);
            m_QPolarVector.Value = ListValueUtil.GetSAListValue(m_QTrace);
        }

        /// <summary>
        /// Derives the measurement region from the zone's inclusive symbol range and writes it both
        /// to the measurement and back to the dictionary. A null zone returns at once and leaves
        /// both untouched.
        /// </summary>
        private void SetupZoneRegionsInMac(WiMaxOfdmaZone zone)
        {
            if (zone == null)
            {
                return;
            }

            int measRegInterval = 100;
            int measRegOffset = 0;

            // The interval counts symbols inclusively, e.g. MinSymbolIndex 3 and MaxSymbolIndex 10
            // give interval 8 and offset 3. The initial 100 and 0 are always overwritten here.
            measRegInterval = zone.MaxSymbolIndex - zone.MinSymbolIndex + 1;
            measRegOffset = zone.MinSymbolIndex;

            m_OfdmaModAccMacMeas.Variables["MeasRegInterval"].Value = measRegInterval;
            m_OfdmaModAccMacMeas.Variables["MeasRegOffset"].Value = measRegOffset;

            // Writing the region back to the dictionary keeps the user-visible parameters equal to
            // the region the measurement uses.
            DataDictionary.SafeGet<IIntParameter>("SetupBebopMeasRegInterval").Value = measRegInterval;
            DataDictionary.SafeGet<IIntParameter>("SetupBebopMeasRegOffset").Value = measRegOffset;
        }

        /// <summary>
        /// measV holds interleaved I,Q values, so 10 floats become 5 points. The display buffer is
        /// resized only when the input length changes, and the I, Q and complex buffers only when
        /// the point count changes, so repeated same-size calls reuse them.
        /// </summary>
        private void CalculateTrace(ArraySegmentEx<float> measV)
        {
            int length = measV.Length;
            if (m_IqDispTrace.Length != length)
            {
                m_IqDispTrace.Resize(length);
            }
            measV.CopyTo(m_IqDispTrace);
            if (m_ITrace.Length != m_IqDispTrace.Length / 2)
            {
                m_ITrace.Resize(m_IqDispTrace.Length / 2);
                m_QTrace.Resize(m_IqDispTrace.Length / 2);
                m_IqTraceComplex = new Complex[m_IqDispTrace.Length / 2];
            }
            // Passing false builds the points without the 45-degree rotation.
            RotateConstellation(false, m_IqTraceComplex, m_IqDispTrace);
            for (int i = 0; i < m_IqTraceComplex.Length; i++)
            {
                m_ITrace[i] = Convert.ToSingle(m_IqTraceComplex[i].Real);
                m_QTrace[i] = Convert.ToSingle(m_IqTraceComplex[i].Imaginary);
            }
        }

        /// <summary>
        /// Element 2k becomes the real part and element 2k+1 the imaginary part of point k. When
        /// isRotated is true, each point is multiplied by Rot45Deg. With fewer than two values,
        /// iqTraceComplex is left untouched.
        /// </summary>
        private void RotateConstellation(bool isRotated, Complex[] iqTraceComplex,
           double[] iqDispTrace)
        {
            if (iqDispTrace.Length >= 2)
            {
                for (int i = 0; i < iqDispTrace.Length; i += 2)
                {
                    // Fill the results in array
                    iqTraceComplex[i / 2] = new Complex((double)iqDispTrace.GetValue(i), (double)iqDispTrace.GetValue(i + 1));
                    if (isRotated)
                    {
                        iqTraceComplex[i / 2] *= Rot45Deg;
                    }
                }
            }
        }
        #endregion
    }
}
