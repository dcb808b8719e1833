/*
 * Keeps a per-mode model of a carrier-aggregation setup: a fixed pool of single-carrier records
 * bound to array parameters in a data dictionary, plus frequency geometry derived from them on
 * demand. Setting Mode picks which slot of the per-mode arrays every other member reads and
 * writes, so Mode must be set, and CreateLteAdvEntireCarrierInfo run for that mode, before any
 * other member is used. Most queries look only at the first NumberOfCarriers records and read the
 * live parameter value on each call, so results follow parameter changes without caching. The
 * ascending-order index list is the one piece of state shared across modes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Every member is static, so one selected mode is in effect for all callers at a time.
    /// </summary>
    public static class LteAdvEntireCarrierInfo
    {
        // component carriers a mode can hold, one parameter set each
        public const int MaxCarrierNum = 5;

        public enum LteAdvMode
        {
            TDD,
            FDD
        };
        
        /// <summary>
        /// Sizes the per-mode arrays below, one slot per enum value, so adding a mode to LteAdvMode
        /// grows them automatically.
        /// </summary>
        private static int _numMode = Enum.GetNames(typeof(LteAdvMode)).Length;

        /// <summary>
        /// Slot index into the per-mode arrays, written only by the Mode setter; it defaults to 0,
        /// which is TDD.
        /// </summary>
        private static int _indexMode;

        /// <summary>
        /// The four arrays hold one slot per mode and are read through the wrapper properties
        /// below, which index them with _indexMode.
        /// </summary>
        private static IApplication[] _modeApp = new IApplication[_numMode];

        private static IDataDictionary[] _modeDataDictionary = new IDataDictionary[_numMode];

        private static IIntParameter[] _modeNumOfCarrier = new IntParameter[_numMode];

        private static IList<LteAdvSingleCarrierInfo>[] _modeLteAdvCarrierInfoList = new IList<LteAdvSingleCarrierInfo>[_numMode];

        /// <summary>
        /// Not stored per mode: CreateLteAdvAscendingOrderEntireCarrierInfo rebuilds it for
        /// whichever mode is current, so it reflects the last mode it was run for.
        /// </summary>
        public static List<int> LteAdvAscendingOrderCarrierIndexList = new List<int>();

        /// <summary>
        /// Write-only; changing it switches the list, application, dictionary and carrier-count
        /// parameter that every other member sees.
        /// </summary>
        public static LteAdvMode Mode { set { _indexMode = (int) value; } }
        public static IList < LteAdvSingleCarrierInfo > LteAdvCarrierInfoList
        {
            get { return _modeLteAdvCarrierInfoList[_indexMode]; }
            private set { _modeLteAdvCarrierInfoList[_indexMode] = value; }
        }

        /// <summary>
        /// Each wrapper forwards to the current mode's slot, so reading one before that mode was
        /// initialised yields null.
        /// </summary>
        private static IApplication _application { get { return _modeApp[_indexMode]; } set { _modeApp[_indexMode] = value; } }

        private static IDataDictionary _dataDictionary { get { return _modeDataDictionary[_indexMode]; } set { _modeDataDictionary[_indexMode] = value; } }

        private static IIntParameter _numOfCarrier { get { return _modeNumOfCarrier[_indexMode]; } set { _modeNumOfCarrier[_indexMode] = value; } }

        /// <summary>
        /// Public access to the current mode's dictionary; assigning it replaces the one set by
        /// CreateLteAdvEntireCarrierInfo for that mode only.
        /// </summary>
        public static IDataDictionary DataDictionary { get { return _dataDictionary; } set { _dataDictionary = value; } }

        #region Multi-sub-block support methods
        /// <summary>
        /// Returns all carrier infos for the given sub-block index
        /// </summary>
        /// <param name="subblockIndex">Sub-block index</param>
        /// <returns>List of carrier infos</returns>
        public static IList<LteAdvSingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex)
        {
            // Only the first numCarriers records count as configured; later pool entries are
            // ignored even if their sub-block index matches. The result is a new list in pool
            // order.
            int numCarriers = _numOfCarrier.Value;
            return LteAdvCarrierInfoList.Take(numCarriers).Where(c => c.SubBlockIndex == subblockIndex).ToList();
        }

        /// <summary>
        /// Returns the lowest frequency carrier for the given subblock.
        /// </summary>
        /// <param name="subblockIndex">Sub-block index</param>
        /// <returns>Carrier info</returns>
        public static LteAdvSingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex)
        {
            IList<LteAdvSingleCarrierInfo> carrierInfos = GetSubblockCarrierInfos(subblockIndex);
            if (carrierInfos.Count == 0)
                return null;
            // The 1e-10 tolerance matches the minimum found above; when several carriers share it,
            // the first one in pool order is returned.
            double minFreq = carrierInfos.Min(c => c.CarrierFrequency);
            var c1 = carrierInfos.First(c => Math.Abs(c.CarrierFrequency - minFreq) < 1e-10);
            return c1;
        }

        /// <summary>
        /// Returns the highest frequency carrier for the given subblock.
        /// </summary>
        /// <param name="subblockIndex">Sub-block index</param>
        /// <returns>Carrier info</returns>
        public static LteAdvSingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex)
        {
            IList<LteAdvSingleCarrierInfo> carrierInfos = GetSubblockCarrierInfos(subblockIndex);
            if (carrierInfos.Count == 0)
                return null;
            double maxFreq = carrierInfos.Max(c => c.CarrierFrequency);
            var c1 = carrierInfos.First(c => Math.Abs(c.CarrierFrequency - maxFreq) < 1e-10);
            return c1;
        }

        /// <summary>
        /// Builds the current mode's pool of maxNumCarriers records and binds record i to element i
        /// of the measure-on and frequency-offset arrays. The arrays must hold at least
        /// maxNumCarriers elements, and NumComponentCarriers must never exceed maxNumCarriers, or
        /// the index loops in other members run past the pool.
        /// </summary>
        public static void CreateLteAdvEntireCarrierInfo(IApplication app, int maxNumCarriers)
        {
            _application = app;
            _dataDictionary = app.DataDictionary;

            // Replaces any earlier pool for this mode; records from a previous call are dropped
            // along with their bindings.
            LteAdvCarrierInfoList = new List<LteAdvSingleCarrierInfo>(maxNumCarriers);
            for (int i = 0; i < maxNumCarriers; ++i)
            {
                LteAdvCarrierInfoList.Add(new LteAdvSingleCarrierInfo(_dataDictionary));
                LteAdvCarrierInfoList[i].Index = i;
            }
            // Kept as the parameter object, not its value, so NumberOfCarriers reflects later
            // edits to the carrier count.
            _numOfCarrier = _dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
            var measureCarrerArray = _dataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            var freqOffsetArray = _dataDictionary.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            // Binding runs after every record exists, so record i and array element i always share
            // the same index.
            for (int i = 0; i < maxNumCarriers; ++i)
            {
                LteAdvCarrierInfoList[i].SetMeasureCarrierOnDataObject(measureCarrerArray[i]);
                LteAdvCarrierInfoList[i].SetCarrierOffsetDataObject(freqOffsetArray[i]);
            }
        }

        /// <summary>
        /// Fills LteAdvAscendingOrderCarrierIndexList with pool indices sorted by carrier
        /// frequency, for example frequencies [2.02, 1.98, 2.00] GHz give [1, 2, 0]. It must be
        /// rerun after offsets or the carrier count change.
        /// </summary>
        public static void CreateLteAdvAscendingOrderEntireCarrierInfo()
        {
            List<IndexAndFreqOffset> IndexAndFreqOffsetLists = new List<IndexAndFreqOffset>();

            int NumberOfCompCarriers = NumberOfCarriers;

            for (int i = 0; i < NumberOfCompCarriers; i++)
            {
                IndexAndFreqOffsetLists.Add(new IndexAndFreqOffset());
                IndexAndFreqOffsetLists[i].index = i;
                IndexAndFreqOffsetLists[i].carrierFreq = LteAdvCarrierInfoList[i].CarrierFrequency;

            }
            // List.Sort is not stable, so carriers with equal frequency may come out in either
            // order.
            IndexAndFreqOffsetLists.Sort((x, y) => x.carrierFreq.CompareTo(y.carrierFreq));

            // Cleared, not replaced, so callers holding a reference to the list see the new order.
            LteAdvAscendingOrderCarrierIndexList.Clear();
            for (int i = 0; i < NumberOfCompCarriers; i++)
            {
                LteAdvAscendingOrderCarrierIndexList.Add(IndexAndFreqOffsetLists[i].index);
            }
            IndexAndFreqOffsetLists.Clear();
        }

        public static int NumberOfCarriers { get { return _numOfCarrier.Value; } }
        /// <summary>
        /// Counts MeasureOn records among the configured carriers only; returns 0 when the carrier
        /// count is 0.
        /// </summary>
        public static int NumberOfActiveCarriers {
            get
            {
                int numActiveCarriers=0;
                for (int index = 0; index < NumberOfCarriers; index++)
                {
                    LteAdvSingleCarrierInfo c = LteAdvCarrierInfoList[index];
                    if (c.MeasureOn == true)
                    {
                        numActiveCarriers ++;
                    }
                }
                return numActiveCarriers;
            }
        }

        /// <summary>
        /// Unlike most members, this scans the whole pool, including records beyond
        /// NumberOfCarriers, and returns the first measured one by position, or null if none.
        /// </summary>
        public static LteAdvSingleCarrierInfo FirstActiveCarrier
        {
            get
            {
                foreach(LteAdvSingleCarrierInfo c in LteAdvCarrierInfoList)
                {
                    if (c.MeasureOn == true)
                    {
                        return c;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the pool index of the highest carrier frequency; the strict comparison keeps the
        /// first index on ties, e.g. [1.0, 2.0, 2.0] GHz gives 1. With no configured carriers it
        /// falls back to 0.
        /// </summary>
        public static int UpperCarrierIndex
        {
            get
            {
                double maxFreq = Double.MinValue;
                int maxIndex = 0;
                for (int carrierIndex = 0; carrierIndex <NumberOfCarriers; carrierIndex++)
                {
                    if (LteAdvCarrierInfoList[carrierIndex].CarrierFrequency > maxFreq)
                    {
                        maxFreq = LteAdvCarrierInfoList[carrierIndex].CarrierFrequency;
                        maxIndex = carrierIndex;
                    }
                }
                return maxIndex;
            }
        }
        /// <summary>
        /// Same search restricted to measured carriers; if none is measured it returns 0, which may
        /// point to an unmeasured carrier.
        /// </summary>
        public static int UpperActiveCarrierIndex
        {
            get
            {
                double maxFreq = Double.MinValue;
                int maxIndex = 0;
                for (int carrierIndex = 0; carrierIndex <NumberOfCarriers; carrierIndex++)
                {
                    if ((LteAdvCarrierInfoList[carrierIndex].MeasureOn )&& (LteAdvCarrierInfoList[carrierIndex].CarrierFrequency > maxFreq))
                    {
                        maxFreq = LteAdvCarrierInfoList[carrierIndex].CarrierFrequency;
                        maxIndex = carrierIndex;
                    }
                }
                return maxIndex;
            }
        }

        /// <summary>
        /// Lowest-frequency counterpart of UpperCarrierIndex with the same first-wins tie rule and
        /// fallback to 0.
        /// </summary>
        public static int LowerCarrierIndex
        {
            get
            {
                double minFreq = Double.MaxValue;
                int minIndex = 0;
                for (int carrierIndex = 0; carrierIndex <NumberOfCarriers; carrierIndex++)
                {
                    if (LteAdvCarrierInfoList[carrierIndex].CarrierFrequency < minFreq)
                    {
                        minFreq = LteAdvCarrierInfoList[carrierIndex].CarrierFrequency;
                        minIndex = carrierIndex;
                    }
                }
                return minIndex;
            }
        }

        /// <summary>
        /// Lowest measured carrier by frequency; returns 0 when no configured carrier is measured.
        /// </summary>
        public static int LowerActiveCarrierIndex
        {
            get
            {
                double minFreq = Double.MaxValue;
                int minIndex = 0;
                for (int carrierIndex = 0; carrierIndex < NumberOfCarriers; carrierIndex++)
                {
                    if ((LteAdvCarrierInfoList[carrierIndex].MeasureOn) && (LteAdvCarrierInfoList[carrierIndex].CarrierFrequency < minFreq))
                    {
                        minFreq = LteAdvCarrierInfoList[carrierIndex].CarrierFrequency;
                        minIndex = carrierIndex;
                    }
                }
                return minIndex;
            }
        }

        public static bool InterferencePresent
        {
            get
            {
                bool interferencePresent = _dataDictionary.SafeGet<IBooleanParameter>("InterferencePwrPresent").Value;
                return interferencePresent;
            }
        }
        /// <summary>
        /// The interference band is centred on CalcInterferenceFrequency, e.g. a centre of 2.000
        /// GHz with a 10 MHz span starts at 1.995 GHz and stops at 2.005 GHz.
        /// </summary>
        public static double InterferenceStartFrequency
        {
            get
            {
                double interferenceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("InterferenceSpan").Value;
                double interferenceFrequency = CalcInterferenceFrequency();
                double interferenceFreqStart = interferenceFrequency - interferenceSpan / 2.0;
                return interferenceFreqStart;
            }
        }
        public static double InterferenceStopFrequency
        {
            get
            {
                double interferenceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("InterferenceSpan").Value;
                double interferenceFrequency = CalcInterferenceFrequency();
                double interferenceFreqStop = interferenceFrequency + interferenceSpan / 2.0;
                return interferenceFreqStop;
            }
        }
        /// <summary>
        /// Looks up CarrierRefFreq first in the current measurement's own dictionary, then in the
        /// application-level one, and returns 1e9 Hz when neither holds it.
        /// </summary>
        public static double CarrierRefFrequency
        {
            get
            {
                double carrierRefFreq = 1e9;
                if ((_application != null) && (_application.CurrentMeasurement != null))
                {
                    var measurementName = _application.CurrentMeasurement.Name;
                    var measurementData = _dataDictionary.SafeGet<IDataDictionary>(measurementName);
                    if (measurementData.Contains("CarrierRefFreq"))
                    {
                        carrierRefFreq = measurementData.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                    }
                    else if (_dataDictionary.Contains("CarrierRefFreq"))
                    {
                        carrierRefFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                    }
                }
                else if (_dataDictionary.Contains("CarrierRefFreq"))
                {
                    carrierRefFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                }
                return carrierRefFreq;
            }
        }

        /// <summary>
        /// Absolute centre is the reference frequency plus the CenterFreqOffset parameter, e.g. 1
        /// GHz plus 5 MHz gives 1.005 GHz.
        /// </summary>
        public static double CenterFrequency
        {
            get
            {
                double centerFreqOffset = _dataDictionary.SafeGet<IFrequencyParameter>("CenterFreqOffset").Value;

                double carrierRefFreq = CarrierRefFrequency;
                double centerFreq = carrierRefFreq + centerFreqOffset;
                return centerFreq;
            }
        }

        /// <summary>
        /// Spans from the start edge of the lowest carrier to the stop edge of the highest, e.g.
        /// 1.990 GHz to 2.030 GHz gives 40 MHz.
        /// </summary>
        public static double RFBW
        {
            get
            {
                double stopFreq = LteAdvCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                double startFreq = LteAdvCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;

                double bw = startFreq - stopFreq;
                return bw;
            }
        }

        /// <summary>
        /// Midpoint of the RFBW span, measured from the lowest carrier's start edge; with the
        /// example above it is 2.010 GHz.
        /// </summary>
        public static double RFBWCenterFrequency
        {
            get
            {
                double stopFreq = LteAdvCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                double centerFreq = stopFreq + RFBW / 2.0;
                return centerFreq;
            }
        }

        /// <summary>
        /// Formats a frequency in Hz with the largest fitting unit, dropping trailing zeros of the
        /// fraction: 1.5e9 gives "1.5 GHz", 2e9 gives "2.0 GHz", 12345 gives "12.345 kHz", 999.7
        /// gives "999 Hz". NaN gives "---", and negatives get a leading minus.
        /// </summary>
        public static string  FrequencyFormattedValue(double dbVal)
        {
            if (Double.IsNaN(dbVal))
                return "---";
            String sign = "";
            if (dbVal < 0)
            {
                sign = "-";
                dbVal = -dbVal;
            }

            int f1 = 0;
            int f2 = 0;
            // f1 is the whole-unit part and f2 the remainder in Hz below it; any fraction of a
            // hertz is dropped by the floor.
            if (dbVal >= 1000000000.0)
            {
                f1 = (int)Math.Floor(dbVal / 1000000000.0);
                f2 = (int)(Math.Floor(dbVal) - f1 * 1000000000.0);
                // Padding to nine digits restores leading zeros, so a 5 MHz remainder becomes
                // "005" after trimming and 2.005e9 prints as "2.005 GHz".
                return (f2 == 0) ? sign + f1.ToString() + ".0 GHz" : sign + f1.ToString() + "." + f2.ToString().PadLeft(9, '0').TrimEnd('0') + " GHz";
            }
            else if (dbVal >= 1000000.0)
            {
                f1 = (int)Math.Floor(dbVal / 1000000.0);
                f2 = (int)(Math.Floor(dbVal)  - f1 * 1000000.0);
                return (f2 == 0) ? sign + f1.ToString() + ".0 MHz" : sign + f1.ToString() + "." + f2.ToString().PadLeft(6,'0').TrimEnd('0') + " MHz";
            }
            else if (dbVal >= 1000.0)
            {
                f1 = (int)Math.Floor(dbVal / 1000.0);
                f2 = (int)(Math.Floor(dbVal) - f1 * 1000.0);
                return (f2 == 0) ? sign + f1.ToString() + ".0 kHz" : sign + f1.ToString() + "." + f2.ToString().PadLeft(3,'0').TrimEnd('0') + " kHz";
            }
            f1 = (int)Math.Floor(dbVal);
            return sign + f1.ToString() + " Hz";
        }

        /// <summary>
        /// Builds a compact label from RFBW: 20e6 gives "20MHz", and 20.5e6 gives a 500000 Hz
        /// remainder that Trim('0') cuts to "5", giving "20M5Hz". Trim removes zeros from both ends
        /// of the remainder.
        /// </summary>
        public static string  RFBWMHz
        {
            get
            {
                double freqinHz = RFBW;
                int mhzVal = (int)Math.Floor(freqinHz / 1000000.0);
                int khzVal = (int)Math.Floor(freqinHz) - mhzVal * 1000000;
                return mhzVal.ToString() + "M" + (((khzVal == 0)? "" : khzVal.ToString().Trim('0')))+ "Hz";
            }
        }

        /// <summary>
        /// Width of a band centred on the reference frequency that still covers every carrier:
        /// twice the larger edge distance. With reference 2.00 GHz and edges 1.99 and 2.03 GHz, the
        /// distances are 10 and 30 MHz, so it returns 60 MHz.
        /// </summary>
        public static double RFBWCenteredAtReferenceFrequency
        {
            get
            {
                double centerFreq = CarrierRefFrequency;
                double startFreq = LteAdvCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                double stopFreq = LteAdvCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;

                double lowerDeltaFreq = Math.Abs(centerFreq - startFreq);
                double higherDeltaFreq = Math.Abs(stopFreq - centerFreq);

                double bw = 2.0 * Math.Max(lowerDeltaFreq, higherDeltaFreq);
                return bw;
            }
        }

        /// <summary>
        /// Sum of channel-power integration bandwidths of the measured configured carriers, e.g.
        /// two measured 18 MHz carriers give 36 MHz; 0 when none is measured.
        /// </summary>
        public static double ActiveCarriersChanBW
        {
            get
            {
                double chanBW = 0;
                for (int index = 0; index < NumberOfCarriers; index++)
                {
                    LteAdvSingleCarrierInfo c = LteAdvCarrierInfoList[index];
                    if (c.MeasureOn == true)
                    {
                        chanBW += c.ChpIntegBw;
                    }
                }
                return chanBW;
            }
        }

        /// <summary>
        /// Covers from the lowest integration-band start to the highest integration-band stop over
        /// the configured carriers; Min and Max throw InvalidOperationException when the carrier
        /// count is 0.
        /// </summary>
        public static double ChpSpan
        {
            get
            {
                IEnumerable<LteAdvSingleCarrierInfo> listofComponents = LteAdvCarrierInfoList.Take(NumberOfCarriers);
                double startFreqeuncy = listofComponents.Select(c => c.ChpIntegBandStartFrequency).Min();
                double endFreqeuncy = listofComponents.Select(c => c.ChpIntegBandStopFrequency).Max();
                double ChpSpanVal = endFreqeuncy - startFreqeuncy;
                return ChpSpanVal;
            }
        }

        /// <summary>
        /// Same approach with channel-spacing edges, so it spans each carrier's full spacing
        /// instead of its integration band, and throws in the same way on an empty list.
        /// </summary>
        public static double AcpCarriersSpan
        {
            get
            {
                IEnumerable<LteAdvSingleCarrierInfo> listofComponents = LteAdvCarrierInfoList.Take(NumberOfCarriers);
                double acpMeasStartFreq = listofComponents.Select(c => c.ChSpacingStartFrequency).Min();
                double acpMeasStopFreq = listofComponents.Select(c => c.ChSpacingStopFrequency).Max();
                double SpanVal = acpMeasStopFreq - acpMeasStartFreq;
                return SpanVal;
            }
        }

        /// <summary>
        /// Adds half of ChpSpan to the integration-band start of the lowest-frequency carrier
        /// chosen by LowerCarrierIndex.
        /// </summary>
        public static double ChpCenterFrequency
        {
            get
            {
                double startFreq = LteAdvCarrierInfoList[LowerCarrierIndex].ChpIntegBandStartFrequency;
                double centerFreq = startFreq + ChpSpan / 2.0;
                return centerFreq;
            }
        }
        /// <summary>
        /// True if any configured carrier is narrow-bandwidth; the loop keeps running after a
        /// match, and the result is the same.
        /// </summary>
        public static bool NarrowCarriersIncluded
        {
            get
            {
                bool carriersIncluded = false;
                for (int index = 0; index < NumberOfCarriers; index++)
                {
                    LteAdvSingleCarrierInfo c = LteAdvCarrierInfoList[index];
                    if (c.NarrowBwCarrier == true)
                    {
                        carriersIncluded = true;
                    }
                }
                return carriersIncluded;
            }
        }
        /// <summary>
        /// Both edge checks use the frequency-based indices, so they test the carriers at the
        /// aggregate's edges, not at the ends of the pool.
        /// </summary>
        public static bool NarrowCarrierUppermost
        {
            get
            {
                return (LteAdvCarrierInfoList[UpperCarrierIndex].NarrowBwCarrier);
            }
        }
        public static bool NarrowCarrierLowermost
        {
            get
            {
                return (LteAdvCarrierInfoList[LowerCarrierIndex].NarrowBwCarrier);
            }
        }
        /// <summary>
        /// Picks by pool position, not frequency: the last measured record among the configured
        /// ones, or null. GetLowestActiveCarrierInfo below picks the first.
        /// </summary>
        public static LteAdvSingleCarrierInfo GetHighestActiveCarrierInfo()
        {
            for (int index = NumberOfCarriers - 1; index >= 0; index--)
            {
                LteAdvSingleCarrierInfo c = LteAdvCarrierInfoList[index];
                if (c.MeasureOn == true)
                {
                    return c;
                }
            }
            return null;
        }
        public static LteAdvSingleCarrierInfo GetLowestActiveCarrierInfo()
        {
            for (int index = 0; index < NumberOfCarriers; index++)
            {
                LteAdvSingleCarrierInfo c = LteAdvCarrierInfoList[index];
                if (c.MeasureOn == true)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Restricts the sub-block's configured carriers to measured ones and returns the first at
        /// the minimum frequency, or null if none is measured.
        /// </summary>
        public static LteAdvSingleCarrierInfo GetSubblockLowestActiveCarrierInfo(int subblockIndex)
        {
            IEnumerable<LteAdvSingleCarrierInfo> carrierInfos = GetSubblockCarrierInfos(subblockIndex).Where(c => c.MeasureOn);
            if (carrierInfos.Count() == 0)
                return null;
            double minFreq = carrierInfos.Min(c => c.CarrierFrequency);
            return carrierInfos.First(c => Math.Abs(c.CarrierFrequency - minFreq) < 1e-10);
        }

        /// <summary>
        /// Counterpart returning the first measured carrier at the maximum frequency in the
        /// sub-block, or null.
        /// </summary>
        public static LteAdvSingleCarrierInfo GetSubblockHighestActiveCarrierInfo(int subblockIndex)
        {
            IEnumerable<LteAdvSingleCarrierInfo> carrierInfos = GetSubblockCarrierInfos(subblockIndex).Where(c => c.MeasureOn);
            if (carrierInfos.Count() == 0)
                return null;
            double maxFreq = carrierInfos.Max(c => c.CarrierFrequency);
            return carrierInfos.First(c => Math.Abs(c.CarrierFrequency - maxFreq) < 1e-10);
        }

        /// <summary>
        /// Also returns true when the carrier count is 0, since the filtered sequence is then
        /// empty.
        /// </summary>
        public static bool CheckAllCarriersDisable()
        {
            bool allCarriersDisable = false;
            {
                IEnumerable<LteAdvSingleCarrierInfo> enabled = LteAdvCarrierInfoList.Take(NumberOfCarriers).Where(c => c.MeasureOn);
                if (enabled.Count() == 0)
                    allCarriersDisable = true;
            }

            return allCarriersDisable;
        }

        /// <summary>
        /// True when the sub-block has no measured carrier, which includes a sub-block index with
        /// no carriers.
        /// </summary>
        public static bool CheckSubblockAllCarriersDisable(int subblockIndex)
        {
            bool allCarriersDisable = false;
            {
                IEnumerable<LteAdvSingleCarrierInfo> enabled = GetSubblockCarrierInfos(subblockIndex).Where(c => c.MeasureOn);
                if (enabled.Count() == 0)
                    allCarriersDisable = true;
            }

            return allCarriersDisable;
        }
        #endregion Multi-sub-block support methods

        #region SubblockProperties
        /// <summary>
        /// Returns lower frequency edge of the sub-block, 
        /// determined by the lowest frequency starting offset across all carriers belonging to the given sub-block.
        /// </summary>
        /// <param name="subBlockIndex">Sub-block index</param>
        /// <returns>Lower frequency edge</returns>
        public static double SubBlockLowerEdge(int subBlockIndex)
        {
            double subBlockLowerEdge = Double.MaxValue;
            var list = LteAdvCarrierInfoList.Take(NumberOfCarriers).Where(c => c.SubBlockIndex == subBlockIndex).Select(c => c.StartFrequencyDefinedByFoffsetRAT);
            // NaN rather than the sentinel marks an empty sub-block, and it passes through
            // SubBlockBw, SubBlockCenterFreq and SubBlockGap.
            if (list.Count() == 0)
                return Double.NaN;
            subBlockLowerEdge = list.Min();
            return subBlockLowerEdge;
        }
        /// <summary>
        /// Returns highest frequency edge of the sub-block, 
        /// determined by the highest frequency stopping offset across all carriers belonging to the given sub-block.
        /// </summary>
        /// <param name="subBlockIndex">Sub-block index</param>
        /// <returns>Highest frequency edge</returns>
        public static double SubBlockUpperEdge(int subBlockIndex)
        {
            double subBlockUpperEdge = Double.MinValue;
            var list = LteAdvCarrierInfoList.Take(NumberOfCarriers).Where(c => c.SubBlockIndex == subBlockIndex).Select(c => c.StopFrequencyDefinedByFoffsetRAT);
            if (list.Count() == 0)
                return Double.NaN;
            subBlockUpperEdge = list.Max();
            return subBlockUpperEdge;
        }

        /// <summary>
        /// Returns width of the sub-block, 
        /// determined by the difference between highest frequency stopping offset and lowest frequency starting offset across all carriers belonging to the given sub-block.
        /// </summary>
        /// <param name="subBlockIndex">Sub-block index</param>
        /// <returns>Sub-block bandwidth</returns>
        public static double SubBlockBw(int subBlockIndex)
        {
            // Upper edge minus lower edge, e.g. 2.01 GHz minus 1.99 GHz gives 20 MHz; NaN if the
            // sub-block is empty.
            return SubBlockUpperEdge(subBlockIndex) - SubBlockLowerEdge(subBlockIndex);
        }

        /// <summary>
        /// Returns center frequency of the sub-block, 
        /// determined by the upper and lower edges of the sub-block.
        /// </summary>
        /// <param name="subBlockIndex">Sub-block index</param>
        /// <returns>Sub-block center frequency</returns>
        public static double SubBlockCenterFreq(int subBlockIndex)
        {
            // The edges are recomputed on each call through SubBlockBw, so the result is the
            // midpoint of the two edges.
            return SubBlockLowerEdge(subBlockIndex) + SubBlockBw(subBlockIndex) / 2;
        }

        /// <summary>
        /// Returns the gap between the given sub-block index and the next one.
        /// This is defined as the difference between upper frequency edge of the lower sub-block and the lower frequency edge of the higher sub-block.
        /// </summary>
        /// <param name="lowerSubBlockIndex">Lower sub-block index, for which to calculate the gap</param>
        /// <returns>Gap between this and the next sub-block</returns>
        public static double SubBlockGap(int lowerSubBlockIndex)
        {
            // Assumes sub-blocks are numbered so that index + 1 is the next block up. For example,
            // an upper edge of 2.02 GHz for sub-block 1 and a lower edge of 2.05 GHz for sub-block
            // 2 give 30 MHz; the result is negative if the blocks overlap and NaN if either is
            // empty.
            int higherSubBlockIndex = lowerSubBlockIndex + 1;
            double SubBlockGap = 0;
            double higherSubblockLowerEdge = SubBlockLowerEdge(higherSubBlockIndex);
            double lowerSubblockUpperEdge = SubBlockUpperEdge(lowerSubBlockIndex);
            SubBlockGap = higherSubblockLowerEdge - lowerSubblockUpperEdge;
            return SubBlockGap;
        }
        #endregion SubblockProperties
        /// <summary>
        /// Guard band of each edge carrier is taken as half of channel spacing minus ACP noise
        /// bandwidth, e.g. (20 MHz − 18 MHz) / 2 = 1 MHz, and the larger edge value is returned.
        /// With no measured carrier both indices fall back to 0.
        /// </summary>
        public static double MaxNominalGB
        {
            get
            {
                double lowEdgeGB = LteAdvCarrierInfoList[LowerActiveCarrierIndex].ChannelSpacing - LteAdvCarrierInfoList[LowerActiveCarrierIndex].ACPMeasNoiseBW;
                double highEdgeGB = LteAdvCarrierInfoList[UpperActiveCarrierIndex].ChannelSpacing - LteAdvCarrierInfoList[UpperActiveCarrierIndex].ACPMeasNoiseBW;

                return Math.Max(lowEdgeGB/ 2.0, highEdgeGB / 2.0);
            }
        }

        /// <summary>
        /// From the SEM integration start of the lowest-frequency carrier to the SEM integration
        /// stop of the highest one.
        /// </summary>
        public static double SEMTotalIntegBW
        {
            get
            {
                double startFreq = LteAdvCarrierInfoList[LowerCarrierIndex].SEMIntegBandStartFrequency;
                double stopFreq = LteAdvCarrierInfoList[UpperCarrierIndex].SEMIntegBandStopFrequency;
                double bw = stopFreq - startFreq;
                return bw;
            }
        }

        /// <summary>
        /// Places the interference centre by allocation and region settings; a side value matching
        /// neither case leaves 0.0.
        /// </summary>
        private static double CalcInterferenceFrequency()
        {
            double interferencefreq = 0.0;

            LteAdvCarrierAllocType carrierAllocation = (LteAdvCarrierAllocType) _dataDictionary.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            LteAdvInterferenceRegionType interferenceRegion = (LteAdvInterferenceRegionType)_dataDictionary.SafeGet<IEnumParameter>("InterferenceRegion").Value;
            LteAdvInterferenceOffsetSide interferenceSide = (LteAdvInterferenceOffsetSide)_dataDictionary.SafeGet<IEnumParameter>("InterferenceOffsetSide").Value;
            double interferenceFreqOffset = _dataDictionary.SafeGet<IFrequencyParameter>("InterferenceFreqOffset").Value;

            // For contiguous allocation, or interference in the guard region, the offset is
            // applied outward from the aggregate's outer edges: above the top edge for Positive
            // and below the bottom edge for Negative.
            if ((carrierAllocation == LteAdvCarrierAllocType.Contiguous) || (interferenceRegion == LteAdvInterferenceRegionType.InGuard))
            {
                switch (interferenceSide)
                {
                    case LteAdvInterferenceOffsetSide.Positive:
                        interferencefreq = LteAdvCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT + interferenceFreqOffset;
                        break;
                    case LteAdvInterferenceOffsetSide.Negative:
                        interferencefreq = LteAdvCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT - interferenceFreqOffset;
                        break;
                }
            }
            else
            {
                // Otherwise the offset is taken inside the gap between sub-blocks 1 and 2: up from
                // sub-block 1's upper edge, or down from sub-block 2's lower edge. An empty
                // sub-block makes the result NaN.
                switch (interferenceSide)
                {
                    case LteAdvInterferenceOffsetSide.Positive:
                        interferencefreq = SubBlockUpperEdge(1) + interferenceFreqOffset;
                        break;
                    case LteAdvInterferenceOffsetSide.Negative:
                        interferencefreq = SubBlockLowerEdge(2) - interferenceFreqOffset;
                        break;
                }
            }

            return interferencefreq;
        }
    }

    /// <summary>
    /// Pairs a pool index with its carrier frequency so the sort in
    /// CreateLteAdvAscendingOrderEntireCarrierInfo can reorder frequencies and still recover the
    /// original indices.
    /// </summary>
    public class IndexAndFreqOffset
    {
        public int index = 0;
        public double carrierFreq = 0.0;
    }

}

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Dependency node that aborts and restarts the measurement when any of the listed settings
    /// changes.
    /// </summary>
    public class TddLteAdvIQRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Types whose changes this node depends on; they are handed to the base constructor, so
        /// adding a setting that needs a restart means adding its type here.
        /// </summary>
        static Type[] superiors = new Type[]
        {
            typeof (LinkTypeDepInfo),
            typeof (NumberOfComponentCarriersDepInfo),
            typeof (EMTCAnalysisDepInfo),
            typeof (SelectedComponentCarrierDepInfo),
            typeof (CarrierRefFrequencyDepInfo),
            typeof (ComponentCarrierFreqOffsetDepInfo),
            typeof (CarrierAllocationDepInfo),
            typeof (AllocationBreakPointDepInfo),
            typeof (DemodLteBWDepInfo),
            typeof (MultiCarrierArrayDepInfo),
            typeof (TddConfigRelativeToComponentCarrierDepInfo),
            typeof (TddLteAdvUlDlAllocationDepInfo),
            typeof (TddLteAdvPredefCpLengthDepInfo),
            typeof (TddLteAdvDwGPUpConfigDepInfo),
            typeof (InfoBwDepInfo)
        };

        private IMeasurement _meas;
        private IDataDictionary _data;

        public TddLteAdvIQRestartDepInfo(IMeasurement meas, IDataDictionary data)
            : base(superiors)
        {
            _meas = meas;
            _data = data;
        }

        /// <summary>
        /// Runs the base adjustment first, then sets the measurement's DirtyMarker, then calls
        /// AbortAndRestart, so the marker is already set when the restart begins.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            _meas.DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker").Value = true;
            _meas.AbortAndRestart();
        }
    }
}
