/*
 * Works out frequency ranges, bandwidths, filter settings and display texts for one carrier of a
 * multi-standard radio measurement, from parameter objects and a shared data dictionary. The
 * setters under Data Object must supply the on/off, offset and format-and-parameter-set objects
 * before any property is read. Almost every property first derives RadioFormat from the combined
 * format-and-set enum, then reads fixed per-format constants or a per-format parameter-set
 * dictionary picked by ParameterSetIndex. Absolute frequencies add this carrier's offset to a
 * reference frequency held by MsrEntireCarrierInfo. Text properties all write into one shared
 * formatter parameter taken from the dictionary and read its formatted value straight back.
 */
using System;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Carries no measurement state of its own apart from the injected parameter objects, so each
    /// property recomputes its value from their current contents at the moment it is read.
    /// </summary>
    public class MsrSingleCarrierInfo
    {
        /// <summary>
        /// Source of the parameter-set dictionaries, the band category, the allocation settings and
        /// the shared frequency formatter, all looked up by string key.
        /// </summary>
        private IDataDictionary _dataDictionary;
        private IBooleanParameter _measureCarrierOn;
        private IFrequencyParameter _carrierFreqOffset;
        /// <summary>
        /// Combined enum holding both the radio format and which of three parameter sets is chosen.
        /// RadioFormat and ParameterSetIndex both decode it, and both fail when it has not been
        /// set.
        /// </summary>
        private IEnumParameter _radioFormatAndParameterSet;
        /// <summary>
        /// Scratch holder that the RadioFormat getter overwrites on every read. It holds no value
        /// of its own between reads.
        /// </summary>
        private IEnumParameter _radioFormat = new EnumParameter<MsrRadioFormat>();
        /// <summary>
        /// Fallback text that CarrierBWText returns for formats with no case of their own: None,
        /// LteTdd and TDSCDMA.
        /// </summary>
        private const string NONE_BW_STRING = "5.000 MHz";
        private const string GSM_BW_STRING = "600 kHz";
        private const string WCDMA_BW_STRING = "5.000 MHz";
        private const string CDMA2K_BW_STRING = "1.250 MHz";
        private const string EVDO_BW_STRING = "1.250 MHz";
        /// <summary>
        /// Returned by RRCFilterStateText when SEM_ACP_Method is true, and OFF_STRING is returned
        /// otherwise.
        /// </summary>
        private const string RRC_STRING = "RRC";
        private const string OFF_STRING = "OFF";
        /// <summary>
        /// Text that MeasureCarrierText returns while MeasureOn is true.
        /// </summary>
        private const string MEAS_CARR_ON_STRING = "On";
        public const string MEAS_CARR_OFF_STRING = "Off";

        /// <summary>
        /// Stores the dictionary only. The three parameter objects stay null until their setters
        /// run, so this instance cannot answer any frequency query before then.
        /// </summary>
        public MsrSingleCarrierInfo(IDataDictionary dic)
        {
            _dataDictionary = dic;
        }

        #region Data Object

        /// <summary>
        /// Gives the object read by MeasureOn and MeasureCarrierText.
        /// </summary>
        public void SetMeasureCarrierOnDataObject(IBooleanParameter param)
        {
            _measureCarrierOn = param;
        }

        /// <summary>
        /// Gives the offset object that CarrierFreqOffset and CarrierFrequency read.
        /// </summary>
        public void SetCarrierOffsetDataObject(IFrequencyParameter param)
        {
            _carrierFreqOffset = param;
        }

        /// <summary>
        /// Must be called before RadioFormat or any value that depends on it. RadioFormat reads
        /// this object's Value directly, and ParameterSetIndex throws ArgumentNullException while
        /// it is null.
        /// </summary>
        public void SetRadioFormatAndParameterSetDataObject(IEnumParameter param)
        {
            _radioFormatAndParameterSet = param;
        }
        #endregion

        #region public properties

        public bool MeasureOn
        {
            get
            {
                return _measureCarrierOn.Value;
            }
        }

        public double CarrierFreqOffset
        {
            get
            {
                return _carrierFreqOffset.Value;
            }
        }

        /// <summary>
        /// Absolute carrier frequency, taken as the shared reference plus this carrier's offset.
        /// For example, a 1.8 GHz reference and a -5 MHz offset give 1.795 GHz.
        /// </summary>
        public double CarrierFrequency
        {
            get
            {
                return MsrEntireCarrierInfo.CarrierRefFrequency + _carrierFreqOffset.Value;
            }
        }

        /// <summary>
        /// Sets the shared formatter to the absolute frequency and reads its text right away, since
        /// other text properties overwrite the same formatter.
        /// </summary>
        public string CarrierAbsFreqFormattedValue
        {
            get
            {
                IFrequencyParameter fParam = FrequencyValueFormatter;
                fParam.Value = CarrierFrequency;
                return fParam.FormattedValue;
            }
        }

        #region Special Range Properties

        /// <summary>
        /// Half-width of the RAT range around the carrier, used by the
        /// Start/StopFrequencyDefinedByFoffsetRAT pair. None gives 0. LteFdd is worked out from
        /// bandwidth and band category. LteTdd, TDSCDMA and any other unlisted value take the 2.5
        /// MHz default.
        /// </summary>
        public double Foffset_RAT
        {
            get
            {
                double fOffsetRat = 0;
                switch (RadioFormat)
                {
                    case MsrRadioFormat.None:
                        break;
                    case MsrRadioFormat.LteFdd:
                        fOffsetRat = CalcFoffsetRATForLTE();
                        break;
                    case MsrRadioFormat.WCDMA:
                        fOffsetRat = 2.5e6;
                        break;
                    case MsrRadioFormat.GSM:
                        fOffsetRat = 2.0e5;
                        break;
                    case MsrRadioFormat.Cdma2k:
                        fOffsetRat = 6.25e5;
                        break;
                    case MsrRadioFormat.Evdo:
                        fOffsetRat = 6.25e5;
                        break;
                    default:
                        fOffsetRat = 2.5e6;
                        break;
                }
                return fOffsetRat;
            }
        }

        /// <summary>
        /// Looks up the LTE FDD parameter set picked by ParameterSetIndex and maps its demodulation
        /// bandwidth to an offset. Only the two narrowest bandwidths depend on BandCategory.
        /// Category 1 or 3 and up give 0.9 MHz for G1_4M and 1.7 MHz for G3M, and category 2 gives
        /// 0.7 MHz and 1.5 MHz.
        /// </summary>
        private double CalcFoffsetRATForLTE()
        {
            double fOffsetRat = 0;
            // BandCategory is read from the top-level dictionary, not from the parameter set, so
            // it applies to all LTE carriers alike.
            IIntParameter bandCategory = _dataDictionary.SafeGet<IIntParameter>(@"BandCategory");
            int index = ParameterSetIndex(_radioFormatAndParameterSet);
            IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[index]);
            var demodLteBw = (LteBWType)data.SafeGet<IEnumParameter>(@"DemodLTEBW").Value;

            // A bandwidth with no case here, or a band category of 0 or below on the narrow
            // bandwidths, leaves the offset at 0. This is not treated as an error.
            switch (demodLteBw)
            {
                case LteBWType.G10M:
                    fOffsetRat = 5.0e6;
                    break;
                case LteBWType.G15M:
                    fOffsetRat = 7.5e6;
                    break;
                case LteBWType.G1_4M:
                    if (bandCategory.Value == 1 || bandCategory.Value >= 3)
                    {
                        fOffsetRat = 0.9e6;
                    }
                    else if (bandCategory.Value == 2)
                    {
                        fOffsetRat = 0.7e6;
                    }
                    break;
                case LteBWType.G20M:
                    fOffsetRat = 10.0e6;
                    break;
                case LteBWType.G3M:
                    if (bandCategory.Value == 1 || bandCategory.Value >= 3)
                    {
                        fOffsetRat = 1.7e6;
                    }
                    else if (bandCategory.Value == 2)
                    {
                        fOffsetRat = 1.5e6;
                    }
                    break;
                case LteBWType.G5M:
                    fOffsetRat = 2.5e6;
                    break;
            }
            return fOffsetRat;
        }

        /// <summary>
        /// Nominal channel width. StartFrequency and StopFrequency derive from it as ±half,
        /// NarrowBwCarrier uses it for LTE, and CarrierBWText formats it for LTE FDD. None gives 0,
        /// and LteTdd and TDSCDMA fall to the 5 MHz default.
        /// </summary>
        public double ChannelSpacing
        {
            get
            {
                double chSpacing = 0;
                switch (RadioFormat)
                {
                    case MsrRadioFormat.None:
                        break;
                    case MsrRadioFormat.LteFdd:
                        chSpacing = CalcChannelSpacingForLTE();
                        break;
                    case MsrRadioFormat.WCDMA:
                        chSpacing = 5.0e6;
                        break;
                    case MsrRadioFormat.GSM:
                        chSpacing = 6.0e5;
                        break;
                    case MsrRadioFormat.Cdma2k:
                        chSpacing = 1.25e6;
                        break;
                    case MsrRadioFormat.Evdo:
                        chSpacing = 1.25e6;
                        break;
                    default:
                        chSpacing = 5.0e6;
                        break;
                }
                return chSpacing;
            }
        }

        /// <summary>
        /// Reads the channel-power integration bandwidth from the active parameter set. When
        /// GetRadioFormatParamSet returns null, as it does for None, the 5 MHz default is used.
        /// </summary>
        public double ChpIntegBw
        {
            get
            {
                IDataDictionary radioFormatSettings = GetRadioFormatParamSet();
                double chpIntegBw;
                if (radioFormatSettings != null)
                    chpIntegBw = radioFormatSettings.SafeGet<IFrequencyParameter>("CHP Integration BW").Value;
                else
                    chpIntegBw = 5.0e6;
                return chpIntegBw;
            }
        }

        /// <summary>
        /// Formats ChpIntegBw through the shared formatter, so the text reflects the same parameter
        /// set and fallback as the numeric value.
        /// </summary>
        public string ChpIntegBWText
        {
            get
            {
                IFrequencyParameter fParam = FrequencyValueFormatter;
                fParam.Value = ChpIntegBw;
                return fParam.FormattedValue;
            }
        }

        /// <summary>
        /// Selects the parameter-set key array for the current format and indexes it with the 0–2
        /// result of ParameterSetIndex. None and any unlisted format return null. Callers check for
        /// that null and switch to their built-in defaults.
        /// </summary>
        private IDataDictionary GetRadioFormatParamSet()
        {
            var intdex = ParameterSetIndex(_radioFormatAndParameterSet);
            IDataDictionary data;
            switch (RadioFormat)
            {
                case MsrRadioFormat.GSM:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.GsmParamSet[intdex]);
                    break;
                case MsrRadioFormat.LteFdd:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[intdex]);
                    break;
                case MsrRadioFormat.WCDMA:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.WcdmaParamSet[intdex]);
                    break;
                case MsrRadioFormat.Cdma2k:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.Cdma2kParamSet[intdex]);
                    break;
                case MsrRadioFormat.Evdo:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.EvdoParamSet[intdex]);
                    break;
                case MsrRadioFormat.LteTdd:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteTddParamSet[intdex]);
                    break;
                case MsrRadioFormat.TDSCDMA:
                    data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.TdscdmaParamSet[intdex]);
                    break;
                default:
                    data = null;
                    break;
            }
            return data;
        }

        /// <summary>
        /// Offset for the occupied-bandwidth range. LteFdd uses its bandwidth table. None stays 0,
        /// and LteTdd, TDSCDMA and other unlisted formats get 10 MHz.
        /// </summary>
        public double Foffset_OBW
        {
            get
            {
                double fOffsetOBW = 0;
                switch (RadioFormat)
                {
                    case MsrRadioFormat.None:
                        break;
                    case MsrRadioFormat.LteFdd:
                        fOffsetOBW = CalcFOffset_ObwForLTE();
                        break;
                    case MsrRadioFormat.WCDMA:
                        fOffsetOBW = 5.0e6;
                        break;
                    case MsrRadioFormat.GSM:
                        fOffsetOBW = 6.0e5;
                        break;
                    case MsrRadioFormat.Cdma2k:
                        fOffsetOBW = 1.0e6;
                        break;
                    case MsrRadioFormat.Evdo:
                        fOffsetOBW = 1.875e6;
                        break;
                    default:
                        fOffsetOBW = 10.0e6;
                        break;
                }
                return fOffsetOBW;
            }
        }

        /// <summary>
        /// Picks the SEM integration bandwidth from a two-entry array in the parameter set, with
        /// the entry chosen by radio device. Without a parameter set, as for None, it falls back to
        /// 4.515 MHz.
        /// </summary>
        public double SEM_IntegBW
        {
            get
            {
                IDataDictionary radioFormatSettings = GetRadioFormatParamSet();
                double semIntegBW;
                if (radioFormatSettings != null)
                {
                    int arrayIdx = GetDeviceArrayIndex(radioFormatSettings);
                    var intgBWArray = radioFormatSettings.SafeGet<IFrequencyParameterArray>(@"SEM Integration BW");
                    semIntegBW = intgBWArray[arrayIdx].Value;
                }
                else
                {
                    semIntegBW = 4.515e6;
                }
                return semIntegBW;
            }
        }

        /// <summary>
        /// Maps the parameter set's radio device to an array slot. Base gives 0 and every other
        /// device gives 1, so the per-device arrays need at least two entries.
        /// </summary>
        private static int GetDeviceArrayIndex(IDataDictionary data)
        {
            var radioDeviceParam = data.SafeGet<IEnumParameter<RadioDevice>>(@"Radio Device");
            var radioDevValue = radioDeviceParam.Value;
            return radioDevValue == RadioDevice.Base ? 0 : 1;
        }

        /// <summary>
        /// Reads the ACP measurement noise bandwidth the same way as SEM_IntegBW, from a per-device
        /// array chosen by GetDeviceArrayIndex, with the same 4.515 MHz fallback.
        /// AcpIntegBwStart/StopFrequency use this value.
        /// </summary>
        public double ACPMeasNoiseBW
        {
            get
            {
                IDataDictionary radioFormatSettings = GetRadioFormatParamSet();
                double aCPMeasNoiseBW;
                if (radioFormatSettings != null)
                {
                    int arrayIdx = GetDeviceArrayIndex(radioFormatSettings);
                    var aCPMeasNoiseBWArray = radioFormatSettings.SafeGet<IFrequencyParameterArray>(@"ACP Measurement Noise BW");
                    aCPMeasNoiseBW = aCPMeasNoiseBWArray[arrayIdx].Value;
                }
                else
                {
                    aCPMeasNoiseBW = 4.515e6;
                }
                return aCPMeasNoiseBW;
            }
        }

        public string ACPMeasNoiseBWText
        {
            get
            {
                IFrequencyParameter fParam = FrequencyValueFormatter;
                fParam.Value = ACPMeasNoiseBW;
                return fParam.FormattedValue;
            }
        }

        private double CalculateLteSemIntegBW()
        {
            int index = ParameterSetIndex(_radioFormatAndParameterSet);
            IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[index]);
            
                var demodLteBw = (LteBWType)data.SafeGet<IEnumParameter>(@"DemodLTEBW").Value;
                switch (demodLteBw)
                { 
                    case LteBWType.G10M:
                         return 9.0150e6;
                    case LteBWType.G15M:
                        return 13.5150e6;
                    case LteBWType.G1_4M:
                        return 1.0950E6;
                    case LteBWType.G20M:
                        return 18.0150e6;
                    case LteBWType.G3M:
                        return 2.715E6;
                    case LteBWType.G5M:
                        return 4.515E6;
                    default:
                        throw new InvalidOperationException("MsrSingleCarrierInfo.CalculateLteSemIntegBW detected unknown LteBWType: " + demodLteBw);
             }
        }

        /// <summary>
        /// Display text for the carrier bandwidth. Only LTE FDD is computed, by formatting
        /// ChannelSpacing. The other formats return fixed strings, so changing ChannelSpacing for
        /// those formats does not change this text.
        /// </summary>
        public string CarrierBWText
        {
            get
            {
                IFrequencyParameter fParam = FrequencyValueFormatter;
                String text = NONE_BW_STRING;
                switch (RadioFormat)
                {
                    case MsrRadioFormat.GSM:
                        text = GSM_BW_STRING;
                        break;
                    case MsrRadioFormat.LteFdd:
                        // Writing to the shared formatter matters only in this branch. The other
                        // branches return constants and leave the formatter untouched.
                        fParam.Value = ChannelSpacing;
                        text = fParam.FormattedValue;
                        break;
                    case MsrRadioFormat.WCDMA:
                        text = WCDMA_BW_STRING;
                        break;
                    case MsrRadioFormat.Cdma2k:
                        text = CDMA2K_BW_STRING;
                        break;
                    case MsrRadioFormat.Evdo:
                        text = EVDO_BW_STRING;
                        break;
                }
                return text;
            }       
        }

        public string SEM_IntegBWText
        {
            get
            {
                IFrequencyParameter fParam = FrequencyValueFormatter;
                fParam.Value = SEM_IntegBW;
                return fParam.FormattedValue;
            }
        }

        /// <summary>
        /// Returns the one shared formatter object from the dictionary. Every text property sets
        /// its Value and then reads FormattedValue, so that read must come right after the write.
        /// </summary>
        private IFrequencyParameter FrequencyValueFormatter
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameter>(@"FrequencyValueFormatter");
            }
        }

        /// <summary>
        /// True only for WCDMA and TDSCDMA. It switches the ACP band edges to the 1.22-scaled width
        /// and makes RRCFilterStateText report RRC.
        /// </summary>
        public bool SEM_ACP_Method 
        {
            get
            {
                switch (RadioFormat)
                {
                    case MsrRadioFormat.WCDMA:
                        return true;
                    case MsrRadioFormat.TDSCDMA:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Resolution bandwidth in Hz for the SEM measurement. LteFdd comes from
        /// CalculateLteSemRbw. The others are fixed, and None, LteTdd and TDSCDMA take the 47 kHz
        /// default.
        /// </summary>
        public double SEM_rbw
        {
            get  
            {
                switch (RadioFormat)
                {
                    case MsrRadioFormat.LteFdd:
                        return CalculateLteSemRbw();

                    case MsrRadioFormat.WCDMA:
                        return 75000;
                    case MsrRadioFormat.GSM:
                        return 30000;
                    case MsrRadioFormat.Cdma2k:
                        return 24000;
                    case MsrRadioFormat.Evdo:
                        return 30000;
                    default:
                        return 47000;
                }
            }
        }

        /// <summary>
        /// Maps the LTE FDD demodulation bandwidth to an RBW in Hz. Unlike the other LTE lookups,
        /// which quietly return 0, an unlisted bandwidth here throws InvalidOperationException.
        /// </summary>
        private double CalculateLteSemRbw()
        {
            int index = ParameterSetIndex(_radioFormatAndParameterSet);
            IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[index]);

            var demodLteBw = (LteBWType)data.SafeGet<IEnumParameter>(@"DemodLTEBW").Value;
            switch (demodLteBw)
            {
                case LteBWType.G1_4M:
                    return 13000;
                case LteBWType.G3M:
                    return 27000;
                case LteBWType.G5M:
                    return 47000;
                case LteBWType.G10M:
                    return 91000;
                case LteBWType.G15M:
                    return 150000;
                case LteBWType.G20M:
                    return 180000;
                default:
                    throw new InvalidOperationException("MsrSingleCarrierInfo.CalculateLteSemRbw detected unknown LteBWType: " + demodLteBw);
            }
        }

        public int Index
        {
            get;set;   
        }
        #endregion

        #endregion

        #region private methods

        /// <summary>
        /// Nominal LTE FDD channel width for each demodulation bandwidth, from 1.4 MHz for G1_4M up
        /// to 20 MHz for G20M. An unlisted bandwidth returns 0, so ChannelSpacing becomes 0 and
        /// NarrowBwCarrier counts the carrier as narrow.
        /// </summary>
        private double CalcChannelSpacingForLTE()
        {
            double lteChSpacing = 0;
            int index = ParameterSetIndex(_radioFormatAndParameterSet);
            IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[index]);
            var demodLteBw = (LteBWType)data.SafeGet<IEnumParameter>(@"DemodLTEBW").Value;

            switch ((LteBWType)demodLteBw)
            {
                case LteBWType.G10M:
                    lteChSpacing = 1.0e7;
                    break;
                case LteBWType.G15M:
                    lteChSpacing = 1.5e7;
                    break;
                case LteBWType.G1_4M:
                    lteChSpacing = 1.4e6;
                    break;
                case LteBWType.G20M:
                    lteChSpacing = 2.0e7;
                    break;
                case LteBWType.G3M:
                    lteChSpacing = 3.0e6;
                    break;
                case LteBWType.G5M:
                    lteChSpacing = 5.0e6;
                    break;
            }
            return lteChSpacing;
        }

        /// <summary>
        /// Occupied-bandwidth offsets for LTE FDD. The three narrowest bandwidths all share 5 MHz,
        /// while G10M, G15M and G20M get 10, 15 and 20 MHz. An unlisted bandwidth gives 0.
        /// </summary>
        private double CalcFOffset_ObwForLTE()
        {
            double lteOffsetObw = 0;
            int index = ParameterSetIndex(_radioFormatAndParameterSet);
            IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[index]);
            var demodLteBw = (LteBWType)data.SafeGet<IEnumParameter>(@"DemodLTEBW").Value;
            
            switch (demodLteBw)
            {
                case LteBWType.G10M:
                    lteOffsetObw = 1.0e7;
                    break;
                case LteBWType.G15M:
                    lteOffsetObw = 1.5e7;
                    break;
                case LteBWType.G1_4M:
                    lteOffsetObw = 5.0e6;
                    break;
                case LteBWType.G20M:
                    lteOffsetObw = 2.0e7;
                    break;
                case LteBWType.G3M:
                    lteOffsetObw = 5.0e6;
                    break;
                case LteBWType.G5M:
                    lteOffsetObw = 5.0e6;
                    break;
            }
            return lteOffsetObw;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Collapses the three parameter-set members of each format into one MsrRadioFormat, and
        /// any unlisted combined value becomes None. Each read also rewrites _radioFormat, so the
        /// getter has a side effect on that field.
        /// </summary>
        public MsrRadioFormat RadioFormat
        {
            get
            {
                switch ((MsrRadioFormatAndPSet)_radioFormatAndParameterSet.Value)
                {
                    case MsrRadioFormatAndPSet.GSM1:
                    case MsrRadioFormatAndPSet.GSM2:
                    case MsrRadioFormatAndPSet.GSM3:
                        _radioFormat.Value = MsrRadioFormat.GSM;
                        break;
                    case MsrRadioFormatAndPSet.LteFdd1:
                    case MsrRadioFormatAndPSet.LteFdd2:
                    case MsrRadioFormatAndPSet.LteFdd3:
                        _radioFormat.Value = MsrRadioFormat.LteFdd;
                        break;
                    case MsrRadioFormatAndPSet.WCDMA1:
                    case MsrRadioFormatAndPSet.WCDMA2:
                    case MsrRadioFormatAndPSet.WCDMA3:
                        _radioFormat.Value = MsrRadioFormat.WCDMA;
                        break;
                    case MsrRadioFormatAndPSet.Cdma2k1:
                    case MsrRadioFormatAndPSet.Cdma2k2:
                    case MsrRadioFormatAndPSet.Cdma2k3:
                        _radioFormat.Value = MsrRadioFormat.Cdma2k;
                        break;
                    case MsrRadioFormatAndPSet.Evdo1:
                    case MsrRadioFormatAndPSet.Evdo2:
                    case MsrRadioFormatAndPSet.Evdo3:
                        _radioFormat.Value = MsrRadioFormat.Evdo;
                        break;
                    case MsrRadioFormatAndPSet.LteTdd1:
                    case MsrRadioFormatAndPSet.LteTdd2:
                    case MsrRadioFormatAndPSet.LteTdd3:
                        _radioFormat.Value = MsrRadioFormat.LteTdd;
                        break;
                    case MsrRadioFormatAndPSet.TDSCDMA1:
                    case MsrRadioFormatAndPSet.TDSCDMA2:
                    case MsrRadioFormatAndPSet.TDSCDMA3:
                        _radioFormat.Value = MsrRadioFormat.TDSCDMA;
                        break;
                    default:
                        _radioFormat.Value = MsrRadioFormat.None;
                        break;
                }
                return (MsrRadioFormat)_radioFormat.Value;
            }
        }

        /// <summary>
        /// Decides whether this carrier sits in the first or second sub-block. Contiguous
        /// allocation, or a break point beyond the carrier count, always gives 1. Otherwise the
        /// break point is treated as 1-based. For example, break point 2 with four carriers
        /// compares against list entry 1: carriers at or below that frequency are in block 1, and
        /// higher ones in block 2.
        /// </summary>
        public int SubBlockIndex
        {
            get
            {
                // Both allocation settings are read before the contiguous check, so their keys
                // must resolve even when the allocation is contiguous.
                int breakPoint = _dataDictionary.SafeGet<IIntParameter>(@"AllocationBreakPoint").Value;
                var carrierAlloc = (CarrierAllocationType)_dataDictionary.SafeGet<IEnumParameter>(@"CarrierAllocation").Value;
                if (carrierAlloc == CarrierAllocationType.Contiguous)
                    return 1;
                int totalNumOfCarr = MsrEntireCarrierInfo.NumberOfCarriers;
                if (breakPoint > totalNumOfCarr)
                    return 1;
                double bp_ocFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[breakPoint - 1].CarrierFrequency;
                if (CarrierFrequency <= bp_ocFreq)
                    return 1;
                return 2;
            }
        }

        /// <summary>
        /// Turns the combined enum's underlying value into a 0–2 slot with (value − 1) mod 3. For
        /// example, 1 gives 0, 5 gives 4 mod 3 = 1, and 6 gives 2. Because C# keeps the sign in %,
        /// a value of 0 gives −1, which Math.Max raises to 0.
        /// </summary>
        private static int ParameterSetIndex(IEnumParameter radioFormatAndParamSet)
        {
            if (radioFormatAndParamSet == null)
                throw new ArgumentNullException(@"radioFormatAndParamSet");
            int index = (((int)radioFormatAndParamSet.Value) - 1) % 3;
            index = Math.Max(index, 0);
            return index;
        }

        /// <summary>
        /// Low edge of the RAT range. For a WCDMA carrier at 2.14 GHz this is 2.14 GHz − 2.5 MHz =
        /// 2.1375 GHz, and the stop edge below is 2.1425 GHz.
        /// </summary>
        public double StartFrequencyDefinedByFoffsetRAT
        {
            get
            {
                return CarrierFrequency - Foffset_RAT;
            }
        }

        public double StopFrequencyDefinedByFoffsetRAT
        {
            get
            {
                return CarrierFrequency + Foffset_RAT;
            }
        }

        /// <summary>
        /// Channel edges lie symmetric about the carrier at half of ChannelSpacing. For example, a
        /// 5 MHz spacing puts the edges 2.5 MHz each side. When the format is None the spacing is
        /// 0, so both edges fall on the carrier frequency.
        /// </summary>
        public double ChSpacingStartFrequency
        {
            get
            {
                return CarrierFrequency - (ChannelSpacing / 2.0);
            }
        }

        public double ChSpacingStopFrequency
        {
            get
            {
                return CarrierFrequency + (ChannelSpacing / 2.0);
            }
        }

        /// <summary>
        /// Lower ACP integration edge. When SEM_ACP_Method is true the noise bandwidth is widened
        /// by 1.22. For example, 4 MHz gives 4 × 1.22 / 2 = 2.44 MHz below the carrier instead of 2
        /// MHz.
        /// </summary>
        public double AcpIntegBwStartFrequency
        {
            get
            {
                double sFreq;
                if (SEM_ACP_Method)
                { 
                    // RRC filtered power
                    sFreq = CarrierFrequency - ACPMeasNoiseBW * 1.22 / 2.0;
                }
                else
                {
                    sFreq = CarrierFrequency - ACPMeasNoiseBW / 2.0;
                }
                return sFreq;
            }
        }

        /// <summary>
        /// Mirrors AcpIntegBwStartFrequency above the carrier, with the same choice of 1.22
        /// scaling, so the two edges stay symmetric.
        /// </summary>
        public double AcpIntegBwStopFrequency
        {
            get
            {
                double sFreq;
                if (SEM_ACP_Method)
                {
                    // RRC filtered power
                    sFreq = CarrierFrequency + ACPMeasNoiseBW * 1.22 / 2.0;
                }
                else
                {
                    sFreq = CarrierFrequency + ACPMeasNoiseBW / 2.0;
                }
                return sFreq;
            }
        }

        /// <summary>
        /// Channel-power band edges at ±half of ChpIntegBw. With the 5 MHz fallback they sit 2.5
        /// MHz each side of the carrier.
        /// </summary>
        public double ChpIntegBandStartFrequency
        {
            get
            {
                return CarrierFrequency - (ChpIntegBw / 2.0);
            }
        }

        public double ChpIntegBandStopFrequency
        {
            get
            {
                return CarrierFrequency + (ChpIntegBw / 2.0);
            }
        }

        /// <summary>
        /// Returns the display name stored in the active parameter set. The None format gives an
        /// empty string, while a missing dictionary or name entry gives null. Callers can therefore
        /// see either value.
        /// </summary>
        public string ParamSetName
        {
            get
            {
                string psetName = null;
                string[] paramSetKeys;
                int index = ParameterSetIndex(_radioFormatAndParameterSet);
                switch (RadioFormat)
                {
                    case MsrRadioFormat.LteFdd:
                        paramSetKeys = MsrKeyStrings.LteFddParamSet;
                        break;
                    case MsrRadioFormat.WCDMA:
                        paramSetKeys = MsrKeyStrings.WcdmaParamSet;
                        break;
                    case MsrRadioFormat.GSM:
                        paramSetKeys = MsrKeyStrings.GsmParamSet;
                        break;
                    case MsrRadioFormat.Cdma2k:
                        paramSetKeys = MsrKeyStrings.Cdma2kParamSet;
                        break;
                    case MsrRadioFormat.Evdo:
                        paramSetKeys = MsrKeyStrings.EvdoParamSet;
                        break;
                    case MsrRadioFormat.LteTdd:
                        paramSetKeys = MsrKeyStrings.LteTddParamSet;
                        break;
                    case MsrRadioFormat.TDSCDMA:
                        paramSetKeys = MsrKeyStrings.TdscdmaParamSet;
                        break;
                    default:
                        return "";
                }
                // Unlike GetRadioFormatParamSet, this path checks the looked-up dictionary and
                // name parameter for null instead of using them straight away.
                IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(paramSetKeys[index]);
                if (data != null)
                {
                    var psetNameDO = data.SafeGet<IStringParameter>(@"ParamSetName");
                    if (psetNameDO != null)
                        psetName = psetNameDO.Value;
                }
                return psetName;
            }
        }

        /// <summary>
        /// Narrow carriers are GSM, and LTE FDD at 3 MHz spacing or less (G1_4M and G3M). LTE FDD
        /// uses CalcChannelSpacingForLTE directly, and every other format is reported as not
        /// narrow.
        /// </summary>
        public bool NarrowBwCarrier
        {
            get
            {
                bool narrowBW = false;
                switch (RadioFormat)
                {
                    case MsrRadioFormat.LteFdd:
                        double chanSpacing = CalcChannelSpacingForLTE();
                        if (chanSpacing <= 3e6)
                            narrowBW = true;
                        break;
                    case MsrRadioFormat.GSM:
                        narrowBW = true;
                        break;
                }
                return narrowBW;
            }
        }

        /// <summary>
        /// Gives G5M for any format other than LTE FDD, so the result is only meaningful when
        /// RadioFormat is LteFdd. Otherwise the value is read from the chosen LTE FDD parameter
        /// set.
        /// </summary>
        public LteBWType LteBw
        {
            get
            {
                LteBWType retval = LteBWType.G5M;
                if (RadioFormat != MsrRadioFormat.LteFdd)
                    return retval;
                int index = ParameterSetIndex(_radioFormatAndParameterSet);
                IDataDictionary data = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteFddParamSet[index]);
                retval = (LteBWType)data.SafeGet<IEnumParameter>(@"DemodLTEBW").Value;
                return retval;
            }
        }

        /// <summary>
        /// Follows SEM_ACP_Method, so the RRC text and the 1.22 ACP scaling always agree.
        /// </summary>
        public string RRCFilterStateText
        {
            get
            {
                string rrcFilterText = OFF_STRING;
                if (SEM_ACP_Method)
                {
                    rrcFilterText = RRC_STRING;
                }
                return rrcFilterText;
            }
        }

        /// <summary>
        /// Maps MeasureOn to the On/Off display strings. It depends on
        /// SetMeasureCarrierOnDataObject having been called.
        /// </summary>
        public string MeasureCarrierText
        {
            get
            { 
                if (!MeasureOn)
                {
                    return MEAS_CARR_OFF_STRING;
                }
                return MEAS_CARR_ON_STRING;
            }
        }

    
        #endregion
    }
}
