/*
 * Builds, for one carrier at a time, the IQ acquisition setup and the BEBOP calc engine for
 * cdma2000 and IS-95 code-domain EVM. GetSettings takes the carrier's format index from
 * "Cdma2kFormatParamSet" and reads that format's sub-dictionary. It fills an IQAcqConfig, and
 * fills the cached parameter table for that format only while its invalid flag is set. It then
 * picks an engine type and BOP configuration from the radio device and radio config. The three
 * thin subclasses fix a BOP configuration, so the base constructor attaches the matching MAC
 * reference table to every cache entry. GetBinLongCodeMask and CreateBebopOutputData supply the
 * uplink long code bits and the per-configuration result table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.MAC;
using BriroDor.Types;
using TmInstrInterfaces = BriroDor.InstInterfaces;
using Msr = BriroDor.MAC.Msr;
using Keysight.SA.Data;

using MsrEnums = BriroDor.Measurements.Cdma2kEnums;
using Atype = BriroDor.Types.AcquisitionTech;
using Pn = BriroDor.PlatformDatabase;
using Mac = BriroDor.MAC;
using RadioDevice = BriroDor.Types.RadioDevice;
using MsrFormatParamSet = BriroDor.Measurements.Msr.MsrFormatParamSet;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.MsrCevm
{

    /// <summary>
    /// Downlink helper; passing Cdma2kDownlink makes the base constructor look up that
    /// configuration's reference table in the MAC and set it as ReferenceData on all three cached
    /// parameter entries.
    /// </summary>
    class CarrierSetupHelperCdma2kDownlink : CarrierSetupHelperCdma2k
    {
        public CarrierSetupHelperCdma2kDownlink(
            TmInstrInterfaces.IDataDictionary data,
            MsrCevmMac mac)
            : base(data, mac, MsrBopConfiguration.Cdma2kDownlink)
        {
            ;
        }
    }

    /// <summary>
    /// Uplink cdma2000 helper; binds the Cdma2kUplinkC2k reference table to the parameter cache in
    /// the same way as the downlink helper.
    /// </summary>
    class CarrierSetupHelperCdma2kUplinkC2k : CarrierSetupHelperCdma2k
    {
        public CarrierSetupHelperCdma2kUplinkC2k(
            TmInstrInterfaces.IDataDictionary data,
            MsrCevmMac mac)
            : base(data, mac, MsrBopConfiguration.Cdma2kUplinkC2k)
        {
            ;
        }
    }

    /// <summary>
    /// Uplink IS-95 helper; binds the Cdma2kUplinkIS95 reference table to the parameter cache in
    /// the same way as the other two helpers.
    /// </summary>
    class CarrierSetupHelperCdma2kUplinkIS95 : CarrierSetupHelperCdma2k
    {
        public CarrierSetupHelperCdma2kUplinkIS95(
            TmInstrInterfaces.IDataDictionary data,
            MsrCevmMac mac)
            : base(data, mac, MsrBopConfiguration.Cdma2kUplinkIS95)
        {
            ;
        }
    }

    /// <summary>
    /// Shared setup logic for the three cdma2000 helpers. When built directly with no
    /// configuration, the cache entries get a null ReferenceData.
    /// </summary>
    class CarrierSetupHelperCdma2k : CarrierSetupHelperBase
    {
        #region Constructors
        public CarrierSetupHelperCdma2k(
            TmInstrInterfaces.IDataDictionary data,
            MsrCevmMac mac,
            MsrBopConfiguration? bopConfiguration = null)
            : base(data, mac, bopConfiguration)
        {
            ;
        }

        #endregion

        #region Method for Calc Engine Setup

        /// <summary>
        /// Builds both outputs on every call, but caches the parameter table per format index. A
        /// change to a format's settings reaches the engine only after ReleaseResources sets that
        /// format's flag again.
        /// </summary>
        public override void GetSettings(
            int carrierIndex,
            out Keysight.SA.Data.AcqConfigBase acqConfig,
            out Msr::CalcEngineBase calcEngine)
        {
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

            #region Parameter

            Keysight.SA.Data.IEnumParameterArray carrierFormatParam = _data.SafeGet<IEnumParameterArray>("Cdma2kFormatParamSet");
            // The format enum, cast to int, indexes both the sub-dictionary key list and the
            // three-entry parameter cache, so it must lie in 0..2.
            MsrFormatParamSet carrierFormat = (MsrFormatParamSet)carrierFormatParam[carrierIndex].Value;

            int formatIndex = (int)carrierFormat;


            DataDictionary satSubDic = _data[MsrKeyStrings.Cdma2kParamSet[formatIndex]] as DataDictionary;

            // Gives 1 when averaging is off, otherwise the configured count. The value is used as
            // the acquisition run number and as both counts on the engine.
            int average_number = GetAverageNumber(
                "Cdma2kAverageState", "Cdma2kAverageNumber");

            double cf_ref = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            double cf_offset = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset")[carrierIndex].Value;
            // Carrier frequency is the reference plus this carrier's offset; for example, 1 GHz
            // plus -1.25 MHz gives 998.75 MHz.
            double cf = cf_ref + cf_offset;

            int numSlots = 1;
            // With numSlots at 1 this is 8 slots of 1.25 ms plus 50 µs, so (1 + 7) * 0.00125 +
            // 0.00005 = 0.01005 s. The extra 50 µs covers the pre-trigger subtracted from the
            // trigger delay below.
            double dblSpan = (numSlots + 7) * 0.00125 + 0.00005;	// Slot has 1536 chips (0.00125 s).
            const double dblIfBw = 1.5 * Constants.MHz;
            // The IF bandwidth is passed as the span, so the auto IF-gain frequency check uses cf
            // ± 0.75 MHz. The IF gain auto and on keys are read from the format sub-dictionary.
            double dblIfGain = DetermineIFGain(
                satSubDic,
                cf,
                dblIfBw);

            Double triggerDelay = _data.SafeGet<ITimeParameter>("Trigger Delay").Value;

            Boolean triggerDelayState = _data.SafeGet<IBooleanParameter>("Trigger Delay State").Value;

            triggerDelay = triggerDelayState ? triggerDelay : 0.0;
            // Capture starts 50 µs before the trigger point even when the delay is off, which
            // gives -0.00005 s. This keeps the signal start inside the padded span.
            triggerDelay -= 0.00005;

            Keysight.SA.Data.IQAcqConfig config = new Keysight.SA.Data.IQAcqConfig();

            // The LO mode comes from the platform's LO mapping for this format's phase noise
            // option and a time-domain acquisition, then is converted to the MAC enum.
            Mac.PhysicsEnums.LOMode internalLoMode =
               MacEnumConverter.ToMacEnum(((Pn.ILoMapping)platformDatabase["LOMapping"]).Mapping(
                   satSubDic.SafeGet<IIntParameter>("Phase Noise Opt").Value, Atype.TimeDomain, 0.0, double.NaN, default(PNOMappingTable))
                   );

            config.CenterFrequency = cf;
            config.AcquisitionTime = dblSpan;		 // the time span to acquire
            config.AcquisitionPoints = 0;				// not used, use time instead
            config.IFBW = dblIfBw;
            config.IFGain = dblIfGain;
            config.LOMode = internalLoMode;
            config.TriggerDelay = triggerDelay;
            config.RunNumber = average_number;
            config.AdcDither = Mac.PhysicsEnums.AdcDither.AdcDitherOn;
            config.IFTypeAuto = MiscEnums.IFAutomationType.Off;
            config.ArbitrarySampleRate = false;

            acqConfig = config;


            RadioDevice radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

            MsrEnums.RadioConfig radioConfig = (MsrEnums.RadioConfig)satSubDic.SafeGet<IEnumParameter>("Radio Config").Value;

            // The wrapper is kept across calls, so carriers that share a format also share one
            // parameter table.
            var bebopParameterDataWrapper = ParameterDataCache[formatIndex];

            if (ParameterDataInvalidFlags[formatIndex])
            {

                // Creates the table only when it is absent or empty, for example after
                // ReleaseResources has cleared it.
                if (bebopParameterDataWrapper.ParameterData == null || bebopParameterDataWrapper.Count == 0)
                    bebopParameterDataWrapper.CreateParameterData();

                // IS-95 uplink uses the flexible-demodulation table; every other combination uses
                // the cdma2000 code-domain table. The sampling frequency comes from the MAC for
                // this acquisition config. It is stored as float in the IS-95 branch and as
                // returned in the other.
                if (radioDevice == RadioDevice.UPLINK && radioConfig == MsrEnums.RadioConfig.IS95)
                {
                    SetupUplinkIS95Parameter(satSubDic, bebopParameterDataWrapper);
                    bebopParameterDataWrapper["samplingFrequency"] = (float)_mac.GetSamplingFrequency(config);
                }
                else
                {
                    SetupCdma2kParameter(satSubDic, bebopParameterDataWrapper);
                    bebopParameterDataWrapper["samplingFrequency"] = _mac.GetSamplingFrequency(config);
                }

                // Clearing the flag lets later calls with the same format, for any carrier, reuse
                // the table without rebuilding it.
                ParameterDataInvalidFlags[formatIndex] = false;
            }

            // A fresh output table is made per call and seeded with zero results and an error
            // status of NONE, so every result key exists before the engine writes to it.
            Hashtable calcEngineOutputDataDictionary = new Hashtable();

            // init calcEngineOutputDataDictionary
            calcEngineOutputDataDictionary.Add("globalRmsEVM", 0.0);
            calcEngineOutputDataDictionary.Add("globalPeakEVM", 0.0);
            calcEngineOutputDataDictionary.Add("globalRmsMagnitudeError", 0.0);
            calcEngineOutputDataDictionary.Add("globalRmsPhaseError", 0.0);
            calcEngineOutputDataDictionary.Add("globalIQOffset", 0.0);
            calcEngineOutputDataDictionary.Add("globalRmsFrequencyError", 0.0);
            calcEngineOutputDataDictionary.Add("globalRho", 0.0);
            calcEngineOutputDataDictionary.Add("peakCdeValue", 0.0);
            calcEngineOutputDataDictionary.Add("peakCdeCodeIndex", 0.0);
            calcEngineOutputDataDictionary.Add("numActiveChannels", 0.0);
            calcEngineOutputDataDictionary.Add("timeOffset", 0.0);
            calcEngineOutputDataDictionary.Add("CarrierErrorStatus", Msr::ErrorStatusBits.NONE);

            
            // Uplink with IS-95 gets the IS-95 engine. Downlink gets the cdma2000 engine with the
            // downlink configuration whatever the radio config. All remaining cases (uplink,
            // non-IS-95) get the cdma2000 engine with the uplink C2k configuration. The
            // configuration also serves as the thread output key.
            if (radioDevice== RadioDevice.UPLINK && radioConfig == MsrEnums.RadioConfig.IS95)
            {
                var calcEngineData = new Msr::BebopCalcEngineCdma2kUplinkIS95()
                {
                    ParameterData = bebopParameterDataWrapper.ParameterData,
                    CalcEngineOutputData = calcEngineOutputDataDictionary,
                    BopConfiguration = MsrBopConfiguration.Cdma2kUplinkIS95,
                    ThreadOutputDataKey = MsrBopConfiguration.Cdma2kUplinkIS95,
                    AverageNumber = average_number,
                    RunNumber = average_number
                };
                calcEngine = calcEngineData;
            }
            else if (radioDevice == RadioDevice.DOWNLINK)
            {
                var calcEngineData = new Msr::BebopCalcEngineCdma2k()
                {
                    ParameterData = bebopParameterDataWrapper.ParameterData,
                    CalcEngineOutputData = calcEngineOutputDataDictionary,
                    BopConfiguration = MsrBopConfiguration.Cdma2kDownlink,
                    ThreadOutputDataKey = MsrBopConfiguration.Cdma2kDownlink,
                    AverageNumber = average_number,
                    RunNumber = average_number
                };
                calcEngine = calcEngineData;
            }
            else
            {
                var calcEngineData = new Msr::BebopCalcEngineCdma2k()
                {
                    ParameterData = bebopParameterDataWrapper.ParameterData,
                    CalcEngineOutputData = calcEngineOutputDataDictionary,
                    BopConfiguration = MsrBopConfiguration.Cdma2kUplinkC2k,
                    ThreadOutputDataKey = MsrBopConfiguration.Cdma2kUplinkC2k,
                    AverageNumber = average_number,
                    RunNumber = average_number
                };
                calcEngine = calcEngineData;
            }
        }

        /// <summary>
        /// Fills the cdma2000 code-domain table from the format sub-dictionary passed in, except
        /// Spectrum, which is read from the top-level settings.
        /// </summary>
        private void SetupCdma2kParameter(TmInstrInterfaces.IDataDictionary data, IDictionary table)
        {
            float fltActiveSetThreshold = (float)data.SafeGet<IRelativeAmplitudeParameter>("Active Set Threshold").Value;
            Boolean blnAutoThreshold = data.SafeGet<IBooleanParameter>("Active Set Threshold Auto").Value;
            Boolean blnIqOffsetState = data.SafeGet<IBooleanParameter>("EVM Result I/Q Offset Limit").Value;
            int intPnOffset = data.SafeGet<IIntParameter>("PN Offset").Value;
            float fltAlpha = (float)data.SafeGet<IDoubleParameter>("Alpha").Value;
            float fltChipRate = (float)data.SafeGet<IFrequencyParameter>("Chip Rate").Value;
            Boolean blnMultiChannelEstimator = data.SafeGet<IBooleanParameter>("Multi Channel Estimator").Value;
            MsrEnums.RadioConfig radioConfig = (MsrEnums.RadioConfig)data.SafeGet<IEnumParameter>("Radio Config").Value;
            long lngLongCodeMask = (long)data.SafeGet<IDoubleParameter>("Long Code Mask").Value;
            MsrEnums.SyncType syncType = (MsrEnums.SyncType)data.SafeGet<IEnumParameter>("Sync Type").Value;

            SpectrumOrderType spectrum = (SpectrumOrderType)_data.SafeGet<IEnumParameter>("Spectrum").Value;

            bool specInvert = false;
            // The inversion rule flips with the radio config. For CDMA2000 the engine is told to
            // invert when Spectrum is Normal; for any other config, when Spectrum is Invert.
            if (radioConfig.Equals(MsrEnums.RadioConfig.CDMA2000))
            {
                specInvert = (spectrum == SpectrumOrderType.Normal);
            }
            else
            {
                specInvert = (spectrum == SpectrumOrderType.Invert);
            }

            RadioDevice radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

            bool isDownlink = radioDevice == RadioDevice.DOWNLINK;
            // Downlink sets the sync mode and feature flags. Uplink instead passes the long code
            // mask as 42 booleans.
            if( isDownlink)
            {
                table["syncModeSelection"] = (int)syncType;
                table["enableOneXEVDVFeatures"] = true;
                table["enableIS95Features"] = true;
            }
            else
            {
                int[] codeMaskNotReversed = new int[42];
                codeMaskNotReversed = GetBinLongCodeMask(lngLongCodeMask);
                bool[] c2kUplinkLongCodeMask = new bool[42];
                // Nonzero bits become true, with the most significant bit first, in the order
                // GetBinLongCodeMask produces.
                for (int i = 0; i < 42; i++)
                {
                    c2kUplinkLongCodeMask[i] = codeMaskNotReversed[i] == 0 ? false : true;
                }
                table["c2kUplinkLongCodeMask"] = c2kUplinkLongCodeMask;
            }

            // Mode 0 detects active channels automatically; mode 2 uses the manual threshold in dB
            // set on the next line.
            table["activeIDMode"] = (blnAutoThreshold) ? 0 : 2;
            table["activeIDPowerThresholdInDB"] = fltActiveSetThreshold;
            table["alpha"] = fltAlpha;
            // Downlink searches code levels 2..7 and measures peak CDE at level 7. Uplink searches
            // levels 1..5 and measures peak CDE at level 5.
            table["minimumCodeLevel"] = isDownlink ? C2kConstants.MIN_SPREADING_CODE_LEVEL_BS : C2kConstants.MIN_SPREADING_CODE_LEVEL_MS;
            table["maximumCodeLevel"] = isDownlink ? C2kConstants.MAX_SPREADING_CODE_LEVEL_BS : C2kConstants.MAX_SPREADING_CODE_LEVEL_MS;
            table["codeLevelForPkCDE"] = isDownlink ? C2kConstants.PEAK_CDE_CODE_LEVEL_DOWNLINK : C2kConstants.PEAK_CDE_CODE_LEVEL_UPLINK;
            table["evmIncludingIQOffset"] = blnIqOffsetState;
            table["signalChipRate"] = fltChipRate;
            table["useMultiChannelEstimator"] = blnMultiChannelEstimator;
            table["enableMultiChannelTimingCompensation"] = blnMultiChannelEstimator;
            table["pnOffset"] = intPnOffset;
            table["spectralInversion"] = specInvert;
            // Fixed at 6, independent of the numSlots value used for the acquisition span in
            // GetSettings.
            table["totalNumSlots"] = 6;
        
        }

        /// <summary>
        /// Returns a 42-element bit array with the most significant bit at index 0 and leading
        /// zeros. Repeated division by 2 writes each remainder from index 41 leftward. Once the
        /// quotient is 0 or 1, it is written as the next higher bit and the loop stops. Example 5:
        /// remainder 1 goes to [41] with dividend 2, then remainder 0 goes to [40] and quotient 1
        /// to [39], giving ...101. Zero gives all zeros. This holds for masks below 2^42.
        /// </summary>
        public static int[] GetBinLongCodeMask(long longCodeMask)
        {
            int[] binaryCodeMask = new int[42];

            long dividend = longCodeMask;
            for (int i = 0; i < 42; i++)
            {
                long remainder = 0;
                long quotient = Math.DivRem(dividend, 2, out remainder);
                if (quotient <= 1)
                {
                    binaryCodeMask[41 - i] = (int)remainder;
                    binaryCodeMask[41 - i - 1] = (int)quotient;
                    break;
                }
                else
                {
                    binaryCodeMask[41 - i] = (int)remainder;
                    dividend = quotient;
                }
            }
            return binaryCodeMask;
        }

        /// <summary>
        /// Describes the IS-95 uplink signal to a flexible demodulator. It is OQPSK with two-bit
        /// code words and an IS-95 base reference filter, with no measurement filter. The symbol
        /// rate is the chip rate, with 4 samples per symbol, and the result length is 1536 symbols,
        /// one slot's chip count.
        /// </summary>
        private void SetupUplinkIS95Parameter(TmInstrInterfaces.IDataDictionary data, IDictionary table)
        {
            float fltActiveSetThreshold = (float)data.SafeGet<IRelativeAmplitudeParameter>("Active Set Threshold").Value;
            Boolean blnAutoThreshold = data.SafeGet<IBooleanParameter>("Active Set Threshold Auto").Value;
            Boolean blnIqOffsetState = data.SafeGet<IBooleanParameter>("EVM Result I/Q Offset Limit").Value;
            int intPnOffset = data.SafeGet<IIntParameter>("PN Offset").Value;
            float fltAlpha = (float)data.SafeGet<IDoubleParameter>("Alpha").Value;
            float fltChipRate = (float)data.SafeGet<IFrequencyParameter>("Chip Rate").Value;
            Boolean blnMultiChannelEstimator = data.SafeGet<IBooleanParameter>("Multi Channel Estimator").Value;
            MsrEnums.RadioConfig radioConfig = (MsrEnums.RadioConfig)data.SafeGet<IEnumParameter>("Radio Config").Value;
            long lngLongCodeMask = (long)data.SafeGet<IDoubleParameter>("Long Code Mask").Value;
            MsrEnums.SyncType syncType = (MsrEnums.SyncType)data.SafeGet<IEnumParameter>("Sync Type").Value;

            SpectrumOrderType spectrum = (SpectrumOrderType)_data.SafeGet<IEnumParameter>("Spectrum").Value;

            bool specInvert = false;
            // Same inversion rule as the cdma2000 path, written as a single conditional.
            specInvert = radioConfig.Equals(MsrEnums.RadioConfig.CDMA2000) ? (spectrum == SpectrumOrderType.Normal) : (spectrum == SpectrumOrderType.Invert);

            table["flexModulationFormat"] = "OQPSK";
            table["codeWordLength"] = 2;
            table["measFilterType"] = "NONE";
            table["refFilterType"] = "IS_95_BASE";
            table["standardSetup"] = "NONSTANDARD";
            table["symbolRate"] = fltChipRate;
            table["resultLengthInSymbol"] = (1536);  //one slot length
            table["spectralInversionFlag"] = specInvert;
            table["samplesPerSymbol"] = 4;
            table["preFrequencyEstimationFlag"] = true;
            // The flag is inverted here, so when the I/Q offset limit setting is on, the
            // demodulator is told not to compensate I/Q offset.
            table["compensateIQOffset"] = !blnIqOffsetState;
        }
        #endregion

        /// <summary>
        /// create a output data dictionary in bebop calc engine, this output data dictionary contains all bebop calc engine output.
        /// </summary>
        /// <param name="bopConfiguration"></param>
        /// <returns></returns>
        public override System.Collections.Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            // IS-95 results use symbol-prefixed keys. Other configurations use global keys plus
            // peak CDE value and code index, active channel count and time offset. The seeds fix
            // each value's type: double, except a float peakCdeValue and int code index and
            // channel count.
            Hashtable table = new Hashtable();

            if (bopConfiguration == MsrBopConfiguration.Cdma2kUplinkIS95)
            {
                table.Add("symbolRmsEVM", 0.0);
                table.Add("symbolPeakEVM", 0.0);
                table.Add("symbolRmsMagnitudeError", 0.0);
                table.Add("symbolRmsPhaseError", 0.0);
                table.Add("symbolIQOffset", 0.0);
                table.Add("symbolRmsFrequencyError", 0.0);
                table.Add("symbolRho", 0.0);
            }
            else
            {
                table.Add("globalRmsEVM", 0.0);
                table.Add("globalPeakEVM", 0.0);
                table.Add("globalRmsMagnitudeError", 0.0);
                table.Add("globalRmsPhaseError", 0.0);
                table.Add("globalIQOffset", 0.0);
                table.Add("globalRmsFrequencyError", 0.0);
                table.Add("globalRho", 0.0);
                table.Add("peakCdeValue", 0.0f);
                table.Add("peakCdeCodeIndex", 0);
                table.Add("numActiveChannels", 0);
                table.Add("timeOffset", 0.0);
            }
            return table;
        }
    }
    #endregion
}
