/*
 * Describes one carrier of a multi-carrier LTE-Advanced setup. It turns per-carrier parameters
 * from a shared data dictionary into absolute frequencies, band edges, bandwidths, RBWs and
 * display strings. The carrier's centre is the reference frequency held by LteAdvEntireCarrierInfo
 * plus this carrier's own offset parameter. Its bandwidth comes from the ModeDemodLTEBW enum array
 * entry at Index. Every derived value is recomputed on each read, so it follows parameter changes.
 * Both setter methods must run before MeasureOn, CarrierFreqOffset or any frequency-based property
 * is read, because those properties dereference the stored parameter objects.
 */
using System;
using System.Globalization;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Set Index to this carrier's position in the per-carrier arrays before reading any
    /// bandwidth-based member, since it defaults to 0 and would otherwise read the first carrier's
    /// entries.
    /// </summary>
    public class LteAdvSingleCarrierInfo
    {
        /// <summary>
        /// The dictionary is kept by reference and queried on every property read, so changes to
        /// its parameters are seen at once.
        /// </summary>
        public LteAdvSingleCarrierInfo(IDataDictionary dic)
        {
            _dataDictionary = dic;
        }

        /// <summary>
        /// Only the parameter object is stored; its Value is read each time MeasureOn or
        /// MeasureCarrierText is evaluated.
        /// </summary>
        public void SetMeasureCarrierOnDataObject(Keysight.SA.Data.IBooleanParameter param)
        {
            _measureCarrierOn = param;
        }

        /// <summary>
        /// Only the parameter object is stored; CarrierFrequency and every band edge read its
        /// current Value when they are evaluated.
        /// </summary>
        public void SetCarrierOffsetDataObject(Keysight.SA.Data.IFrequencyParameter param)
        {
            _carrierFreqOffset = param;
        }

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

        public double CarrierFrequency
        {
            get
            {
                // The centre is the shared reference plus this carrier's offset, e.g. a 2.14e9
                // reference with a -10e6 offset gives 2.13e9.
                var freq = LteAdvEntireCarrierInfo.CarrierRefFrequency +
                    _carrierFreqOffset.Value;
                return freq;
            }
        }

        public double CarrierFreqStart
        {
            get
            {
                // Edges use the nominal LTE bandwidth, e.g. a 10 MHz carrier centred at 2.13 GHz
                // spans 2.125 GHz to 2.135 GHz.
                return CarrierFrequency - (LteBwValue / 2);
            }
        }

        public double CarrierFreqStop
        {
            get
            {
                return CarrierFrequency + (LteBwValue / 2);
            }
        }

        public string CarrierAbsFreqFormattedValue
        {
            get
            {
                // The formatter is a single parameter shared through the dictionary. Its Value is
                // overwritten here and its text is read straight back, so the returned string
                // reflects the value just set.
                var freqParam = FrequencyValueFormatter;
                freqParam.Value = CarrierFrequency;
                return freqParam.FormattedValue;
            }
        }


        
        /// <summary>
        /// Foffset_RAT is half-width in hertz used to place RAT band edges around the carrier
        /// centre. Bandwidths the switch does not list keep the initial 0.
        /// </summary>
        public double Foffset_RAT
        {
            get
            {
                var val = 0.0;
                var arr = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
                LteBWType type = (LteBWType)arr[Index].Value;
                // frequency defined by Foffset(as defined in the sub functionality)ACLR measurement RAT
                int _device = 2;
                switch (type)
                {
                    case LteBWType.Ch1P4Mhz:
                        if (_device == 1 || _device >= 3)
                            val = 900e3;// 900 kHz
                        else if (_device == 2)
                            val = 700e3;// 700 kHz
                        break;
                    case LteBWType.Ch3MHz:
                        if (_device == 1 || _device >= 3)
                            val = 1.7e6;
                        else if (_device == 2)
                            val = 1.5e6;
                        break;
                    // From 5 MHz upward the offset is half the channel bandwidth, e.g. 10 MHz
                    // gives 5 MHz.
                    case LteBWType.Ch5MHz:
                        val = 25e5;  //2500 kHz;
                        break;
                    case LteBWType.Ch10MHz:
                        val = 5e6;// 5000 kHz
                        break;
                    case LteBWType.Ch15MHz:
                        val = 75e5;// 7500 kHz
                        break;
                    case LteBWType.Ch20MHz:
                        val = 1e7;// 10000 kHz
                        break;
                    case LteBWType.Ch200kHz:
                        val = 100e3;  //100 kHz;
                        break;
                }
                return val;
            }
        }

        public double ChpIntegBw
        {
            get
            {
                // The per-carrier power-measurement sub-dictionary is named by
                // LteAdvPowerMeasParamSet[Index]. When it is absent, a 5 MHz default is returned.
                var data = _dataDictionary.SafeGet<IDataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[Index]);
                return data != null ? data.SafeGet<IFrequencyParameter>(@"CHP Integration BW").Value : 5e6;
            }
        }

        public string ChpIntegBWText
        {
            get
            {
                var freqParam = FrequencyValueFormatter;
                freqParam.Value = ChpIntegBw;
                return freqParam.FormattedValue;
            }
        }
        public double SEM_IntegBW
        {
            get
            {
                var data = _dataDictionary.SafeGet<IDataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[Index]);
                // The SEM integration bandwidth array holds one entry per device column, picked by
                // GetDeviceArrayIndex. A missing sub-dictionary gives 4.515 MHz.
                return data != null ? data.SafeGet<IFrequencyParameterArray>(@"SEM Integration BW")[GetDeviceArrayIndex(_dataDictionary)].Value : 4.515e6;
            }
        }

        /// <summary>
        /// Returns 0 for the single RadioDevice value tested here and 1 for every other value. The
        /// result selects the column in the device-dependent arrays.
        /// </summary>
        private static int GetDeviceArrayIndex(IDataDictionary data)
        {
            var radioDevice = data.SafeGet<IEnumParameter>(@"Radio Device");
            return (RadioDevice)radioDevice.Value == RadioDevice.E2011A ? 0 : 1;
        }

        public double ACPMeasNoiseBW
        {
            get
            {
                var data = _dataDictionary.SafeGet<IDataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[Index]);
                // Reads the same sub-dictionary and device column scheme as SEM_IntegBW, with the
                // same 4.515 MHz fallback.
                return data != null ? data.SafeGet<IFrequencyParameterArray>(@"ACP Measurement Noise BW")[GetDeviceArrayIndex(_dataDictionary)].Value : 4.515e6;
            }
        }

        public string ACPMeasNoiseBWText
        {
            get
            {
                var freqParam = FrequencyValueFormatter;
                freqParam.Value = ACPMeasNoiseBW;
                return freqParam.FormattedValue;
            }
        }

        /// <summary>
        /// Each width in this table is a fixed value per bandwidth, e.g. 10 MHz maps to 9.015 MHz.
        /// Any bandwidth the switch does not list throws instead of guessing.
        /// </summary>
        private double CalculateLteSemIntegBW()
        {
            var paramArray = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
            var ch_bandwidth = (LteBWType)paramArray[Index].Value;
            switch (ch_bandwidth)
            {
                case LteBWType.Ch1P4Mhz:
                    return 1.095e6;
                case LteBWType.Ch3MHz:
                    return 2.715e6;
                case LteBWType.Ch5MHz:
                    return 4.515e6;
                case LteBWType.Ch10MHz:
                    return 9.015e6;
                case LteBWType.Ch15MHz:
                    return 13.515e6;
                case LteBWType.Ch20MHz: // 20MHz
                    return 18.015e6;
                case LteBWType.Ch200kHz:
                    return 180e3;
                default:
                    throw new InvalidOperationException("LteAdvSingleCarrierInfo.CalculateLteSemIntegBW detected unknown LteBWType: " + ch_bandwidth);
            }
        }


        /// <summary>
        /// Formats ChannelSpacing, the nominal channel bandwidth, not any integration band.
        /// </summary>
        public string CarrierBWText
        {
            get
            {
                var freqParam = FrequencyValueFormatter;
                freqParam.Value = ChannelSpacing;
                return freqParam.FormattedValue;
            }
        }
        public string SEM_IntegBWText
        {
            get
            {
                var freqParam = FrequencyValueFormatter;
                freqParam.Value = SEM_IntegBW;
                return freqParam.FormattedValue;
            }
        }
        
        private IFrequencyParameter FrequencyValueFormatter
        {
            get
            {
                var freqParam = _dataDictionary.SafeGet<IFrequencyParameter>(@"FrequencyValueFormatter");
                return freqParam;
            }
        }
        
        /// <summary>
        /// SEM_Method always reports false.
        /// </summary>
        public bool SEM_Method
        {
            get
            {

                return false;
            }
        }
        /// <summary>
        /// SEM RBW per channel bandwidth, e.g. 10 MHz gives 91 kHz. An unlisted bandwidth throws.
        /// </summary>
        public double SEM_rbw
        {
            get
            {
                var paramArray = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
                var ch_bandwidth = (LteBWType)paramArray[Index].Value;
                switch (ch_bandwidth)
                {
                    case LteBWType.Ch1P4Mhz: return 13.000e3;
                    case LteBWType.Ch3MHz: return 27.000e3;
                    case LteBWType.Ch5MHz: return 47.000e3;
                    case LteBWType.Ch10MHz: return 91.000e3;
                    case LteBWType.Ch15MHz: return 150.0e3;
                    case LteBWType.Ch20MHz: return 180.0e3;
                    case LteBWType.Ch200kHz: return 10000;
                    default:
                        throw new InvalidOperationException("LteAdvSingleCarrierInfo.CalculateLteSemRbw detected unknown LteBWType: " + ch_bandwidth);
                }
            }
        }

        /// <summary>
        /// Unlike SEM_rbw, an unlisted bandwidth here falls back to 100 kHz instead of throwing.
        /// </summary>
        public double CHP_rbw
        {
            get
            {
                var paramArray = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
                var ch_bandwidth = (LteBWType)paramArray[Index].Value;
                switch (ch_bandwidth)
                {
                    case LteBWType.Ch1P4Mhz: return 20.000e3;
                    case LteBWType.Ch3MHz: return 43.000e3;
                    case LteBWType.Ch5MHz: return 68.000e3;
                    case LteBWType.Ch10MHz: return 150.0e3;
                    case LteBWType.Ch15MHz: return 220.0e3;
                    case LteBWType.Ch20MHz: return 270.0e3;
                    case LteBWType.Ch200kHz: return 10000;
                    default:
                        return 100e3;
                }
            }
        }
        public int Index { get; set; }

        /// <summary>
        /// Returns the same value as LteBwValue, because both go through ConvertLteBwValue for the
        /// bandwidth at Index.
        /// </summary>
        public double ChannelSpacing
        {
            get
            {
                var val = 0.0;
                // Measurement channel bandwidth
                var arr = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
                LteBWType type = (LteBWType)arr[Index].Value;
                val = ConvertLteBwValue(type);
                return val;
            }
        }

        /// <summary>
        /// Offset is 5 MHz for every bandwidth up to 5 MHz and equals the channel bandwidth above
        /// that, e.g. 15 MHz gives 15 MHz. An unmatched bandwidth returns 0.
        /// </summary>
        public double Foffset_OBW
        {
            get
            {
                var val = 0.0;
                var arr = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
                switch ((LteBWType)arr[Index].Value)
                {
                    case LteBWType.Ch1P4Mhz:

                        val = 5e6; //5 MHz
                        break;
                    case LteBWType.Ch3MHz:
                        val = 5e6; //5 MHz
                        break;
                    case LteBWType.Ch5MHz:
                        val = 5e6;//5 MHz
                        break;
                    case LteBWType.Ch10MHz:
                        val = 1e7;//10 MHz
                        break;
                    case LteBWType.Ch15MHz:
                        val = 15e6;//15 MHz;
                        break;
                    case LteBWType.Ch20MHz:
                        val = 20e6;//20 MHz;
                        break;
                    case LteBWType.Ch200kHz:
                        val = 200e3;
                        break;
                }
                return val;
            }
        }

        /// <summary>
        /// SubBlockIndex is 1 or 2, telling which of two sub-blocks this carrier belongs to.
        /// </summary>
        public int SubBlockIndex
        {
            get
            {
                LteAdvCarrierAllocType carrierAllocType = (LteAdvCarrierAllocType) _dataDictionary.SafeGet<IEnumParameter>(@"CarrierAllocation").Value;

                // A contiguous allocation has a single sub-block.
                if(carrierAllocType == LteAdvCarrierAllocType.Intraband_Contiguous)
                    return 1;

                // AllocationBreakPoint is used as an index into the carrier list. The carrier at
                // that index is the last one in sub-block 1.
                var boundry = Convert.ToInt32(_dataDictionary.SafeGet<IEnumParameter>(@"AllocationBreakPoint").Value,
                    CultureInfo.InvariantCulture);
                var numCarriers = LteAdvEntireCarrierInfo.NumberOfCarriers;
                // A breakpoint at or beyond the carrier count has no carrier to index, so
                // everything stays in sub-block 1.
                if (boundry >= numCarriers)
                    return 1;
                var referenceFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[boundry].CarrierFrequency;
                // Carriers at or below the boundary carrier's frequency are sub-block 1. For
                // example, with breakpoint 1 and carriers at 2.11, 2.13 and 2.16 GHz, the boundary
                // is 2.13 GHz, so the first two return 1 and the third returns 2.
                if (CarrierFrequency <= referenceFreq)
                    return 1;
                return 2;
            }
        }

        public double StartFrequencyDefinedByFoffsetRAT
        {
            get
            {
                // For example, a 10 MHz carrier at 2.13 GHz with a 5 MHz offset gives a RAT band
                // from 2.125 GHz to 2.135 GHz.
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

        public double ChSpacingStartFrequency
        {
            get
            {
                return CarrierFrequency - ChannelSpacing / 2;
            }
        }

        public double ChSpacingStopFrequency
        {
            get
            {
                return CarrierFrequency + ChannelSpacing / 2;
            }
        }

        public double ChpIntegBandStartFrequency
        {
            get
            {
                // Centres the CHP integration band on the carrier, so the 5 MHz fallback gives
                // ±2.5 MHz around the centre.
                return CarrierFrequency - ChpIntegBw / 2;
            }
        }
        public double ChpIntegBandStopFrequency
        {
            get
            {
                return CarrierFrequency + ChpIntegBw / 2;
            }
        }
        public double SEMIntegBandStartFrequency
        {
            get
            {
                // Centres the SEM integration band on the carrier, e.g. 4.515 MHz gives edges
                // about 2.2575 MHz on each side.
                return CarrierFrequency - SEM_IntegBW/ 2;
            }
        }
        public double SEMIntegBandStopFrequency
        {
            get
            {
                return CarrierFrequency + SEM_IntegBW / 2;
            }
        }

        public bool NarrowBwCarrier
        {
            get
            {
                // True for the 1.4 MHz, 3 MHz and 200 kHz bandwidths, since their spacing is at
                // most 3e6.
                if (ChannelSpacing <= 3e6) return true;
                return false;
            }
        }

        public LteBWType LteBw
        {
            get
            {
                var paramArray = _dataDictionary.SafeGet<IEnumParameterArray>(@"ModeDemodLTEBW");
                return (LteBWType)paramArray[Index].Value;
            }
        }

        public double LteBwValue
        {
            get
            {
                return ConvertLteBwValue(LteBw);
            }
        }

        /// <summary>
        /// Bandwidth types not listed fall through to 5 MHz rather than throwing.
        /// </summary>
        public static double ConvertLteBwValue(LteBWType bwType)
        {
            switch (bwType)
            {
                case LteBWType.Ch1P4Mhz:
                    return 1.4e6;
                case LteBWType.Ch3MHz:
                    return 3e6;
                case LteBWType.Ch5MHz:
                    return 5e6;
                case LteBWType.Ch10MHz:
                    return 10e6;
                case LteBWType.Ch15MHz:
                    return 15e6;
                case LteBWType.Ch20MHz:
                    return 20e6;
                case LteBWType.Ch200kHz:
                    return 200e3;
            }

            return 5e6;
        }

        /// <summary>
        /// Mask label for a bandwidth. Ch200kHz and any unlisted type get the "5MHz" label.
        /// </summary>
        public static string ConvertLteBwValue4Mask(LteBWType bwType)
        {
            switch (bwType)
            {
                case LteBWType.Ch1P4Mhz:
                    return "1M4Hz";
                case LteBWType.Ch3MHz:
                    return "3MHz";
                case LteBWType.Ch5MHz:
                    return "5MHz";
                case LteBWType.Ch10MHz:
                    return "10MHz";
                case LteBWType.Ch15MHz:
                    return "15MHz";
                case LteBWType.Ch20MHz:
                    return "20MHz";
            }

            return "5MHz";
        }


        public string RRCFilterStateText
        {
            get
            {
                return "OFF";
            }
        }

        public string MeasureCarrierText
        {
            get
            {
                if (!MeasureOn)
                    return MEAS_CARR_OFF_STRING;
                return MEAS_CARR_ON_STRING;
            }
        }

        private const string MEAS_CARR_ON_STRING = @"On";
        /// <summary>
        /// Only the off string is public, so callers can compare MeasureCarrierText against it.
        /// </summary>
        public const string MEAS_CARR_OFF_STRING = @"Off";
        private IDataDictionary _dataDictionary;
        private IBooleanParameter _measureCarrierOn;
        private IFrequencyParameter _carrierFreqOffset;
    }
}
