/*
 * Static helpers for the noise-figure uncertainty calculation. They turn a selected measurement
 * frequency into the noise source, instrument and noise-source calibration frequencies, look spec
 * values up in frequency or band tables, and read smart noise source data from the instrument
 * service. The frequency helpers read the frequency mode, DUT type and frequency lists from the
 * data dictionary. They pick a fixed value, the first list entry when the user list holds one
 * point, or a value mapped through CalculateSelectedFreq. A current frequency list with two equal
 * neighbouring entries makes them return NaN.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
namespace BriroDor.Measurements.NoiseFigure
{
    public static class UncertCalcUtils
    {
        /// <summary>
        /// Picks the noise source frequency according to the frequency mode. Fixed mode reads an LO
        /// or RF fixed value, and List mode with one user point takes the first LO or RF list
        /// entry. Every other case maps selectedFreq onto the LO or RF list, except that an LO in
        /// SingleFixed mode is used directly. UseLOFreqForNSFreq decides between LO and RF.
        /// </summary>
        public static double GetNSFreq(double selectedFreq, IDataDictionary dic)
        {
            if (IsStartStopFreqEqual(dic))
            {
                return double.NaN;
            }

            object noiseSourceFreqMode = dic.SafeGet<IEnumParameter>(NameStrings.FrequencyMode).Value;
            double freq;

            bool useLOFreqForNSFreq = UseLOFreqForNSFreq(dic);

            IListParameter loListParam = dic.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
            IListParameter rfListParam = dic.SafeGet<IListParameter>(NameStrings.RFFrequencyList);

            // CalculateSelectedFreq indexes these lists with the same indices as the current
            // frequency list, so they must be at least as long.
            double[] loFreqList = (double[])loListParam.Value.ToArray();
            double[] rfFreqList = (double[])rfListParam.Value.ToArray();

            
            if ((NoiseFigureEnums.FreqMode)noiseSourceFreqMode == NoiseFigureEnums.FreqMode.Fixed)
            {
                if (useLOFreqForNSFreq)
                {
                    if (NoiseFigureFunctions.IsSystemDownConvertor(dic))
                    {
                        freq = dic.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv").Value;
                    }
                    else
                    {
                        freq = NoiseFigureFunctions.GetCurrentLOFixedFreq(dic).Value;
                    }                
                }
                else
                {
                    double rfFreq = NoiseFigureFunctions.GetRFFixedFrequency(dic);
                    freq = rfFreq;

                }

            }
            else if ((NoiseFigureEnums.FreqMode)noiseSourceFreqMode == NoiseFigureEnums.FreqMode.List && NoiseFigureFunctions.GetCurrentUserFreqList(dic).Value.Length == 1)
            {
                if(useLOFreqForNSFreq)
                {
                    freq = loFreqList[0];                   
                }
                else
                {
                    freq = rfFreqList[0];
                }
            }
            else
            {
                if (useLOFreqForNSFreq)
                {
                    IEnumParameter dutDataObj = dic.SafeGet<IEnumParameter>("DUT");

                    // For an Accessory DUT the LO mode comes from the system LO mode parameter,
                    // and otherwise from LOFreqMode.
                    ExtLOMode LOFreqModeValue = dic.SafeGetValue<ExtLOMode>(
                        (DUTTypes)dutDataObj.Value == DUTTypes.Accessory ? Names.NFSysLOFreqMode : "LOFreqMode");
                    if (LOFreqModeValue == ExtLOMode.SingleFixed)
                    {
                        freq = NoiseFigureFunctions.GetCurrentLOFixedFreq(dic).Value;
                    }
                    else
                    {
                        freq = CalculateSelectedFreq(selectedFreq, loFreqList, dic);
                    }                    
                }                
                else
                {
                    freq = CalculateSelectedFreq(selectedFreq, rfFreqList, dic);
                }
            }

            return freq;
        }

        /// <summary>
        /// Returns the first measured-frequency entry for Fixed mode or a one-point user list.
        /// Otherwise it maps freq onto the measured list through CalculateSelectedFreq.
        /// </summary>
        public static double GetInstFreq(double freq, IDataDictionary dic)
        {
            if (IsStartStopFreqEqual(dic))
            {
                return double.NaN;
            }

            
            object instFreqMode = dic.SafeGet<IEnumParameter>(NameStrings.FrequencyMode).Value;
            IListParameter iffListObj = dic.SafeGet<IListParameter>(NameStrings.MeasFreqList);

            double instFreq;
            if ((NoiseFigureEnums.FreqMode)instFreqMode == NoiseFigureEnums.FreqMode.Fixed ||
                ((NoiseFigureEnums.FreqMode)instFreqMode == NoiseFigureEnums.FreqMode.List && NoiseFigureFunctions.GetCurrentUserFreqList(dic).Value.Length == 1))
            {
                instFreq = (double)iffListObj.Value[0];
            }
            else
            {
                instFreq = CalculateSelectedFreq(freq, (double[])iffListObj.Value.ToArray(), dic);
            }

            return instFreq;
        }

        /// <summary>
        /// Without the system down-converter path the stored instrument frequency is returned, and
        /// for an Accessory DUT the stored noise source frequency is returned. Only a
        /// down-converter with another DUT type derives an IF frequency from the frequency mode,
        /// using the same fixed, one-point-list or mapped rules as GetNSFreq.
        /// </summary>
        public static double GetNSCalFreq(double freq, IDataDictionary dic)
        {
            bool useDownConvPath = dic.SafeGetValue<bool>("SysDownConv");
            if (useDownConvPath == false)
            {
                double instFreq = dic.SafeGetValue<double>(NameStrings.UncertaintyCalcInstrumentFreq);
                return instFreq;
            }

            IEnumParameter dut = dic.SafeGet<IEnumParameter>("DUT");
            DUTTypes DUT = (DUTTypes)dut.Value;

            if (DUT == DUTTypes.Accessory)
            {
                double NSFreq = dic.SafeGetValue<double>(NameStrings.UncertaintyCalcNoiseSourceFreq);
                return NSFreq;
            }

            double IFFreq = double.NaN;

            NoiseFigureEnums.FreqMode IFFFreqModeValue = dic.SafeGetValue<NoiseFigureEnums.FreqMode>(NameStrings.FrequencyMode);
            if (IFFFreqModeValue == NoiseFigureEnums.FreqMode.Fixed)
            {
                IFFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(dic).Value;
            }
            else if (IFFFreqModeValue == NoiseFigureEnums.FreqMode.List && NoiseFigureFunctions.GetCurrentUserFreqList(dic).Value.Length == 1)
            {
                IListParameter iffListObj = dic.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                double[] iffFreqArray = (double[])iffListObj.Value.ToArray();
                IFFreq = iffFreqArray[0];
            }
            else
            {
                IListParameter iffListObj = dic.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                double[] iffFreqArray = (double[])iffListObj.Value.ToArray();
                IFFreq = CalculateSelectedFreq(freq, iffFreqArray, dic);
            }
            return IFFreq;
            
        }

        /// <summary>
        /// Finds the two neighbouring points of the current frequency list around selectedFreq and
        /// passes them, with the same-index entries of targetFreqList, to
        /// NoiseFigureFunctions.Interpolate. Below the first point the first pair is used, and
        /// above the last point the last pair. For example, list 1, 2, 3 GHz with selectedFreq 2.5
        /// GHz stops the loop at index 2, so indices 1 and 2 are used. Lists with fewer than two
        /// points, or with equal neighbours, give NaN.
        /// </summary>
        private static double CalculateSelectedFreq(double selectedFreq, double[] targetFreqList, IDataDictionary dic)
        {
            IListParameter currentFrequencyList = NoiseFigureFunctions.GetCurrentFrequencyList(dic);

            double[] freqList = (double[])currentFrequencyList.Value.ToArray();
            if (IsStartStopFreqEqual(dic))
            {
                return double.NaN;
            }

            double freq = double.NaN;

            if (freqList.Length > 1)
            {
                int lower = 0;
                int upper = 0;

                if (selectedFreq <= freqList[0])
                {
                    lower = 0;
                    upper = 1;
                }
                else if (selectedFreq >= freqList[freqList.Length - 1])
                {
                    lower = freqList.Length - 2;
                    upper = freqList.Length - 1;
                }
                else
                {
                    // Takes the first entry strictly greater than selectedFreq, so a value equal
                    // to an inner point pairs that point with the next one. The loop always
                    // breaks, because in this branch the last entry is greater than selectedFreq.
                    for (int i = 0; i < freqList.Length; i++)
                    {                        
                        if (freqList[i] > selectedFreq)
                        {
                            lower = i - 1;
                            upper = i;
                            break;
                        }
                    }
                }

                freq = NoiseFigureFunctions.Interpolate(freqList[lower], targetFreqList[lower], freqList[upper], targetFreqList[upper], selectedFreq);

            }
            else
            {
                return double.NaN;
            }

            return freq;
        }

        /// <summary>
        /// Returns true when any two neighbouring entries of the current frequency list are equal,
        /// not only the first and last; for example, 1, 2, 2 GHz gives true. An empty or one-point
        /// list gives false.
        /// </summary>
        private static bool IsStartStopFreqEqual(IDataDictionary dic)
        {
            IListParameter currentFrequencyList = NoiseFigureFunctions.GetCurrentFrequencyList(dic);

            double[] freqList = (double[])currentFrequencyList.Value.ToArray();

            for (int i = 1; i < freqList.Length; i++)
            {
                if (freqList[i] == freqList[i - 1])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The LO frequency is used only for an upper sideband. For an Accessory DUT the system
        /// down-converter sideband must also be enabled, and for a Preamplifier the DUT sideband is
        /// read directly. Any other DUT type uses RF.
        /// </summary>
        private static bool UseLOFreqForNSFreq(IDataDictionary dic)
        {
            bool useLOFreqForNSFreq = false;
            DUTTypes dut = dic.SafeGetValue<DUTTypes>("DUT");
            if (dut == DUTTypes.Accessory)
            {
                IEnumParameter NFExtSystemDownConvSideband = NoiseFigureFunctions.GetSysDownconvSideband(dic);
                if (NFExtSystemDownConvSideband.Enabled && (SideBandTypes)(NFExtSystemDownConvSideband.Value) == SideBandTypes.Upper)
                {
                    useLOFreqForNSFreq = true;
                }
            }
            else if (dut == DUTTypes.Preamplifier)
            {
                IEnumParameter DUTSideband = NoiseFigureFunctions.GetDUTSideband(dic);
                if ((SideBandTypes)(DUTSideband.Value) == SideBandTypes.Upper)
                {
                    useLOFreqForNSFreq = true;
                }
            }

            return useLOFreqForNSFreq;
        }

        /// <summary>
        /// Builds a match table as the element-wise larger of the SNS on and off RefMag tables,
        /// trimmed to the shorter one. For example, on 0.1, 0.3 and off 0.2, 0.1, 0.5 give 0.2,
        /// 0.3.
        /// </summary>
        public static float[] GenerateRefMagTableFromSnsData()
        {
            ISNSData snsData = InstrumentServiceProvider.GetService<ISNSServices>().Data;
            float[] onMags = snsData.OnRefMagTable;
            float[] offMags = snsData.OffRefMagTable;

            int minLength = (onMags.Length <= offMags.Length) ? onMags.Length : offMags.Length;

            float[] refMags = new float[minLength];
            for (int i = 0; i < refMags.Length; i++)
            {
                refMags[i] = (onMags[i] >= offMags[i]) ? onMags[i] : offMags[i];
            }
            return refMags;
        }

        /// <summary>
        /// A frequency at or below the first band's start gives Band0, and one inside a band's
        /// start-stop range gives that band. A frequency matching no band falls through to the last
        /// band in the table. A Band0 match at or above 3.5e9 becomes Band1 when RF input power
        /// ranging is not available.
        /// </summary>
        public static NoiseFigureEnums.Band GetBand(double freq, IBandTable bandTable)
        {
            BandInfo[] bandData = bandTable.Table;
            if (bandData[0].StartFreq >= freq)
            {
                return NoiseFigureEnums.Band.Band0;
            }

            NoiseFigureEnums.Band band = NoiseFigureEnums.Band.Band0;
            int i = 0;
            for (i = 0; i < bandData.Length; i++)
            {
                if (freq >= bandData[i].StartFreq && freq <= bandData[i].StopFreq)
                {
                    band = bandData[i].Band;
                    if (IoUtils.RFInputPowerRangingAvailable == true || freq < 3.5e9 || band != NoiseFigureEnums.Band.Band0)
                    {
                        break;
                    }
                    band = NoiseFigureEnums.Band.Band1;
                    break;                    
                }
            }
            // i equals the length only when no band matched, since every match breaks out of the
            // loop.
            if (i == bandData.Length)
            {
                band = bandData[bandData.Length - 1].Band;
            }

            return band;
        }

        public static T GetSpecValueFromTable<T>(double freq, double[] freqList, T[] table)
        {
            return GetSpecValueFromTable<T>(freq, freqList, table, true);
        }

        /// <summary>
        /// freqList and table are parallel, and freqList must be non-empty and ascending for the
        /// scan to work. A frequency at or below the first point gives table[0], and an exact match
        /// gives that entry. A point in between gives the interpolated value converted back to T,
        /// or the upper entry without interpolation, and a point beyond the last gives the last
        /// entry. For example, points 1 and 2 GHz with values 0.1 and 0.3 at 1.5 GHz give the
        /// interpolated value, or 0.3 when interpolate is false.
        /// </summary>
        public static T GetSpecValueFromTable<T>(double freq, double[] freqList, T[] table, bool interpolate)
        {
            if (freq <= freqList[0])
            {
                return table[0];
            }

            for (int i = 1; i < freqList.Length; i++)
            {
                if (freq == freqList[i])
                {
                    return table[i];
                }
                if (freq <= freqList[i])
                {
                    if (interpolate)
                    {
                        double specValLower = Convert.ToDouble(table[i - 1]);
                        double specValUpper = Convert.ToDouble(table[i]);
                        double specValInterpolated = NoiseFigureFunctions.Interpolate(freqList[i - 1], specValLower, freqList[i], specValUpper, freq);
                        return (T)Convert.ChangeType(specValInterpolated, typeof(T));
                    }
                    else
                    {
                        return table[i];
                    }
                }
            }

            return table[table.Length - 1];
        }

        /// <summary>
        /// Looks band up in bandList and returns the table entry at that index. If band appears
        /// more than once, the last index wins. NaN is returned when band is absent or its index is
        /// past the end of table.
        /// </summary>
        public static float GetSpecValueFromTable(NoiseFigureEnums.Band band, NoiseFigureEnums.Band[] bandList, float[] table)
        {
            int bandInTable = -1; // invalid index

            for (int i = 0; i < bandList.Length; i++)
            {
                if (band == bandList[i])
                {
                    bandInTable = i;
                }
            }

            if (bandInTable < 0 || bandInTable >= table.Length)
            {
                return float.NaN;
            }

            return table[bandInTable];
        }

        /// <summary>
        /// True only when the SNS is attached and the noise source preference is Smart.
        /// NoiseSourceSpecContainer uses it to decide whether Auto may become the current spec.
        /// </summary>
        public static bool IsSnsConnectedAndInUse(IDataDictionary data)
        {
            bool snsAttached = data.SafeGetValue<bool>("SNS Attached");
            NoiseFigureEnums.NFNoiseSourceType nsSource = data.SafeGetValue<NoiseFigureEnums.NFNoiseSourceType>(NameStrings.NoiseSourcePreference);

            return snsAttached && nsSource == NoiseFigureEnums.NFNoiseSourceType.Smart;
        }

        public static bool IsSelectedFreqValid(double freq, IDataDictionary data)
        {
            IListParameter curFreqList = NoiseFigureFunctions.GetCurrentFrequencyList(data);
            double[] list = (double[])curFreqList.Value.ToArray();
            if (list.Length == 0)
            {
                return false;
            }
            bool isFreqValid = true;
            if (list.Length == 1) // in case of 'list' we have only 1 measured frequency - let's check if the difference between the measured frequency and source freq. is <1uHz
            {

                isFreqValid = Math.Abs(freq - list[0]) < 0.000001;
            }
            else  // if more then 1 freq exist, let's check that source frequency is within the measured frequency range 
            {
                // The first and last entries serve as the range bounds, inclusive at both ends.
                if (freq < list[0] || freq > list[list.Length - 1])
                {
                    isFreqValid = false;
                }
            }

            return isFreqValid;
        }
    }
}
