/*
 * Keeps one process-wide table of multi-carrier settings and derives frequency layouts from it:
 * carrier edges, spans, subblock bounds, reference and interference frequencies.
 * CreateMsrEntireCarrierInfo must run first. It builds a list of maxNumCarriers carrier objects,
 * binds each one to its slot in the per-carrier parameter arrays, and caches the carrier-count
 * parameter. Every later query reads that count live and looks only at the first NumberOfCarriers
 * entries, so results follow parameter edits without a rebuild. MsrEntireCarrierInfoWrapper
 * exposes the same static state through an interface, so all wrapper instances see one shared
 * table.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using BriroDor.Licensing;
using System.Runtime.CompilerServices;

namespace BriroDor.Measurements.Msr
{
    public static class MsrEntireCarrierInfo
    {
        /// <summary>
        /// Set only by CreateMsrEntireCarrierInfo. CarrierRefFrequency reads it to find the current
        /// measurement, and uses the top-level dictionary when it or its CurrentMeasurement is
        /// null.
        /// </summary>
        private static IApplication _application;
        /// <summary>
        /// Holds maxNumCarriers entries whose Index equals their position. Queries consider only
        /// the leading NumberOfCarriers of them, so entries beyond the count keep their bindings
        /// but are ignored.
        /// </summary>
        public static IList<MsrSingleCarrierInfo> MsrCarrierInfoList { get; private set; }

        /// <summary>
        /// Assigned from app.DataDictionary at creation. The DataDictionary setter can swap it
        /// later, which changes where the interference, reference and offset parameters are read,
        /// without rebinding the carriers already created.
        /// </summary>
        private static IDataDictionary _dataDictionary;

        public static IDataDictionary DataDictionary
        {
            get { return _dataDictionary; }
            set { _dataDictionary = value; }
        }

        /// <summary>
        /// Parameter object cached once at creation. Reading its Value on each use is what keeps
        /// NumberOfCarriers current.
        /// </summary>
        private static IIntParameter _numOfCarrier;

        /// <summary>
        /// Carrier indexes ordered by CarrierFrequency, filled by
        /// CreateMsrAscendingOrderEntireCarrierInfo. It is a snapshot: it goes stale when
        /// frequencies or the carrier count change, until that method is called again.
        /// </summary>
        public static List<int> MsrAscendingOrderCarrierIndexList = new List<int>();

        #region for subblock
        /// <summary>
        /// Returns a new list of the counted carriers whose SubBlockIndex matches, in index order.
        /// Unmeasured carriers are included, and an unknown subblock yields an empty list rather
        /// than null.
        /// </summary>
        public static IList<MsrSingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex)
        {
            int numOfCarriers = _numOfCarrier.Value;
            var ret = MsrCarrierInfoList.Take(numOfCarriers).Where(c => c.SubBlockIndex == subblockIndex).ToList();

            return ret;
        }

        /// <summary>
        /// Finds the minimum frequency, then returns the first carrier in index order within 1e-10
        /// Hz of it. With two carriers at 1.8 GHz at indexes 2 and 5, it returns index 2. Returns
        /// null for an empty subblock.
        /// </summary>
        public static MsrSingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex)
        {
            var subblockInfoList = GetSubblockCarrierInfos(subblockIndex);
            if (subblockInfoList.Count == 0) return null;

            var minFreq = subblockInfoList.Min(c => c.CarrierFrequency);
            return subblockInfoList.First(c => Math.Abs(c.CarrierFrequency - minFreq) < 0.0000000001);
        }

        /// <summary>
        /// Mirror of the lowest lookup using the maximum frequency. Ties also go to the lowest
        /// index, and an empty subblock gives null.
        /// </summary>
        public static MsrSingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex)
        {
            var subblockInfoList = GetSubblockCarrierInfos(subblockIndex);
            if (subblockInfoList.Count == 0) return null;

            var maxFreq = subblockInfoList.Max(c => c.CarrierFrequency);
            return subblockInfoList.First(c => Math.Abs(c.CarrierFrequency - maxFreq) < 0.0000000001);
        }

        /// <summary>
        /// Same as the lowest lookup, but only over carriers with MeasureOn set. Returns null when
        /// the subblock has no measured carrier, even if it has carriers.
        /// </summary>
        public static MsrSingleCarrierInfo GetSubblockLowestActiveCarrierInfo(int subblockIndex)
        {
            var subblockInfoList = GetSubblockCarrierInfos(subblockIndex).Where(c => c.MeasureOn);
            if (subblockInfoList.Count() == 0) return null;

            var minFreq = subblockInfoList.Min(c => c.CarrierFrequency);
            return subblockInfoList.First(c => Math.Abs(c.CarrierFrequency - minFreq) < 0.0000000001);
        }

        /// <summary>
        /// Highest-frequency measured carrier in the subblock, taking the first index on ties, or
        /// null when none is measured.
        /// </summary>
        public static MsrSingleCarrierInfo GetSubblockHighestActiveCarrierInfo(int subblockIndex)
        {
            var subblockInfoList = GetSubblockCarrierInfos(subblockIndex).Where(c => c.MeasureOn);
            if (subblockInfoList.Count() == 0) return null;

            var maxFreq = subblockInfoList.Max(c => c.CarrierFrequency);
            return subblockInfoList.First(c => Math.Abs(c.CarrierFrequency - maxFreq) < 0.0000000001);
        }
        #endregion

        /// <summary>
        /// Must run before any other member, since it is the only place the list and the
        /// carrier-count parameter are assigned. Calling it again replaces the list, so references
        /// taken from MsrCarrierInfoList earlier keep pointing at the old carriers.
        /// </summary>
        public static void CreateMsrEntireCarrierInfo(IApplication app, int maxNumCarriers)
        {
            // Create Multi-carrier information list
            _application = app;
            _dataDictionary = app.DataDictionary;
            MsrCarrierInfoList = new List<MsrSingleCarrierInfo>(maxNumCarriers);
            // Index mirrors the list position, which is also the slot each carrier is bound to in
            // the parameter arrays below.
            for (int i = 0; i < maxNumCarriers; ++i) 
            {
                MsrCarrierInfoList.Add(new MsrSingleCarrierInfo(_dataDictionary));
                MsrCarrierInfoList[i].Index = i;
            }

            // initialize Multi-carrier information list
            _numOfCarrier = _dataDictionary.SafeGet<IIntParameter>("NumOfCarriers");

            var isCarrierActive = _dataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            var carrierFreqOffset = _dataDictionary.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
            var radioFormat = _dataDictionary.SafeGet<IEnumParameterArray<MsrRadioFormatAndPSet>>("CarrierRadioFormatAndSet");
            // Binds carrier i to element i of the measure-on, frequency-offset and radio-format
            // arrays, so later parameter edits show up through the carrier objects. Each array is
            // indexed up to maxNumCarriers - 1.
            for (int i = 0; i < maxNumCarriers; ++i)
            {
                MsrCarrierInfoList[i].SetMeasureCarrierOnDataObject(isCarrierActive[i]);
                MsrCarrierInfoList[i].SetCarrierOffsetDataObject(carrierFreqOffset[i]);
                MsrCarrierInfoList[i].SetRadioFormatAndParameterSetDataObject(radioFormat[i]);
            }
        }

        /// <summary>
        /// Pairs each counted carrier index with its frequency, sorts the pairs with a comparator
        /// built on the frequency difference, and copies the resulting index order into
        /// MsrAscendingOrderCarrierIndexList.
        /// </summary>
        public static void CreateMsrAscendingOrderEntireCarrierInfo()
        {
            List<IndexAndFreqOffset> forSortList = new List<IndexAndFreqOffset>();
            int numOfCarr = NumberOfCarriers;
            for (int i = 0; i < numOfCarr; i++)
            {
                forSortList.Add(new IndexAndFreqOffset());
                forSortList[i].index = i;
                forSortList[i].carrierFreq = MsrCarrierInfoList[i].CarrierFrequency;
            }

            forSortList.Sort((x, y) => (int)(x.carrierFreq - y.carrierFreq));

            // Cleared and refilled in place, so holders of the existing list instance see the new
            // order.
            MsrAscendingOrderCarrierIndexList.Clear();
            for (int i = 0; i < numOfCarr; i++)
            {
                MsrAscendingOrderCarrierIndexList.Add(forSortList[i].index);
            }
            forSortList.Clear();

        }

        //######################################################
        //## Interface of header sweep
        //######################################################

        public static int NumberOfCarriers
        {
            // Read from the parameter on each call, so it can differ between two consecutive
            // queries if the parameter is edited in between.
            get { return _numOfCarrier.Value; }
        }

        /// <summary>
        /// Index of Carrier with highest frequency
        /// </summary>
        public static int UpperCarrierIndex
        {
            // Scans the counted carriers and keeps the strictly largest frequency, so the lowest
            // index wins ties. With no carriers it returns 0 without touching the list.
            get
            {
                var maxCarrierFreq = double.MinValue;
                var uppermostCarrierIndex = 0;
                for (var i = 0; i < NumberOfCarriers; ++i)
                {
                    if (MsrCarrierInfoList[i].CarrierFrequency > maxCarrierFreq)
                    {
                        maxCarrierFreq = MsrCarrierInfoList[i].CarrierFrequency;
                        uppermostCarrierIndex = i;
                    }
                }

                return uppermostCarrierIndex;
            }
        }

        /// <summary>
        /// Index of Carrier with highest frequency and active
        /// </summary>
        public static int UpperActiveCarrierIndex
        {
            // Considers only carriers with MeasureOn. When none is measured the result is 0, the
            // same value as when carrier 0 is the answer, so CheckAllCarriersDisable is needed to
            // tell the two apart.
            get
            {
                var maxCarrierFreq = double.MinValue;
                var uppermostCarrierIndex = 0;
                for (var i = 0; i < NumberOfCarriers; ++i)
                {
                    if (MsrCarrierInfoList[i].MeasureOn) 
                    {
                        if (MsrCarrierInfoList[i].CarrierFrequency > maxCarrierFreq)
                        {
                            maxCarrierFreq = MsrCarrierInfoList[i].CarrierFrequency;
                            uppermostCarrierIndex = i;
                        }
                    }
                }

                return uppermostCarrierIndex;
            }
        }

        /// <summary>
        /// Carrier index with lowest frequency
        /// </summary>
        public static int LowerCarrierIndex
        {
            // Strict less-than keeps the first carrier among equal frequencies. Returns 0 when the
            // count is zero.
            get
            {
                var minCarrierFreq = double.MaxValue;
                var lowermostCarrierIndex = 0;
                for (var i = 0; i < NumberOfCarriers; ++i)
                {
                    if (MsrCarrierInfoList[i].CarrierFrequency < minCarrierFreq)
                    {
                        minCarrierFreq = MsrCarrierInfoList[i].CarrierFrequency;
                        lowermostCarrierIndex = i;
                    }
                }

                return lowermostCarrierIndex;
            }
        }

        /// <summary>
        /// Carrier index with lowest frequency and active
        /// </summary>
        public static int LowerActiveCarrierIndex
        {
            // Lowest-frequency measured carrier. Defaults to 0 when no carrier is measured, as in
            // UpperActiveCarrierIndex.
            get
            {
                var minCarrierFreq = double.MaxValue;
                var lowermostCarrierIndex = 0;
                for (var i = 0; i < NumberOfCarriers; ++i)
                {
                    if (MsrCarrierInfoList[i].MeasureOn) 
                    {
                        if (MsrCarrierInfoList[i].CarrierFrequency < minCarrierFreq)
                        {
                            minCarrierFreq = MsrCarrierInfoList[i].CarrierFrequency;
                            lowermostCarrierIndex = i;
                        }
                    }
                }

                return lowermostCarrierIndex;
            }
        }

        /// <summary>
        /// Interference is present at Acp
        /// </summary>
        public static bool InterferencePresent
        {
            // Looks up the flag on every read, so it reflects the current parameter value.
            get
            {
                var interferencePwrPresent = _dataDictionary.SafeGet<IBooleanParameter>("InterferencePwrPresent");
                return interferencePwrPresent.Value;
            }
        }

        /// <summary>
        /// Interference lower edge start frequency
        /// </summary>
        public static double InterferenceStartFrequency
        {            
            // The interference band is centred on CalcInterferenceFrequency with half the span on
            // each side. For example, a centre of 2.1 GHz and a span of 5 MHz give 2.0975 GHz.
            get
            {
                var interferenceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("InterferenceSpan").Value;
                var interferenceFrequency = CalcInterferenceFrequency();
                return interferenceFrequency - (interferenceSpan / 2.0);
            }
        }

        /// <summary>
        /// interference upper edge stop frequency
        /// </summary>
        public static double InterferenceStopFrequency
        {
            // Upper edge of the same band: with a 2.1 GHz centre and a 5 MHz span this is 2.1025
            // GHz.
            get
            {
                var interferenceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("InterferenceSpan").Value;
                var interferenceFrequency = CalcInterferenceFrequency();
                return interferenceFrequency + (interferenceSpan / 2.0);
            }
        }

        /// <summary>
        /// Carrier reference frequency in Hz
        /// </summary>
        public static double CarrierRefFrequency
        {
            // Looks for CarrierRefFreq first in the current measurement's own dictionary, then in
            // the top-level one, and returns 1 GHz when neither has it. Without an application or
            // a current measurement, it checks only the top level.
            get
            {
                var defaultRefFreq = 1000000000.0;
                var carrierRefFrequency = defaultRefFreq;

                if (_application != null && _application.CurrentMeasurement != null)
                {
                    var measurementName = _application.CurrentMeasurement.Name;
                    // The per-measurement dictionary is looked up by the measurement's Name.
                    var currentMeasDD = _dataDictionary.SafeGet<IDataDictionary>(measurementName);

                    if (currentMeasDD.Contains("CarrierRefFreq"))
                    {
                        carrierRefFrequency = currentMeasDD.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                    }
                    else
                    {
                        if (_dataDictionary.Contains("CarrierRefFreq"))
                        {
                            carrierRefFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                        }
                    }
                }
                else
                {
                    if (_dataDictionary.Contains("CarrierRefFreq"))
                    {
                        carrierRefFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                    }
                }

                return carrierRefFrequency;
            }
        }

        /// <summary>
        /// Center frequency in Hz
        /// </summary>
        public static double CenterFrequency
        {
            // Reference frequency plus CenterFreqOffset: 1 GHz with a 5 MHz offset gives 1.005
            // GHz.
            get
            {
                var fOffset = _dataDictionary.SafeGet<IFrequencyParameter>("CenterFreqOffset").Value;
                return CarrierRefFrequency + fOffset;
            }
        }

        /// <summary>
        /// Spans from the lower edge of the lowest-frequency carrier to the upper edge of the
        /// highest-frequency carrier, measured or not. Edges at 1.800 GHz and 1.820 GHz give 20
        /// MHz.
        /// </summary>
        public static double RFBW
        {
            get
            {
                var minCarrierFreqLowerEdge = MsrCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                var maxCarrierFreqUpperEdge = MsrCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;
                return maxCarrierFreqUpperEdge - minCarrierFreqLowerEdge;
            }
        }

        /// <summary>
        /// Midpoint of that range, counted from the lowest carrier's lower edge: 1.800 GHz + 20 MHz
        /// / 2 = 1.810 GHz.
        /// </summary>
        public static double RFBWCenterFrequency
        {
            get
            {
                var minCarrierFreqLowerEdge = MsrCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                return minCarrierFreqLowerEdge + RFBW / 2.0;
            }
        }

        /// <summary>
        /// Sized to the number of MsrRadioFormat values and indexed by each carrier's format
        /// converted to int.
        /// </summary>
        private static double[] _ChannelBWPerFormat = new double[(int)Enum.GetValues(typeof(MsrRadioFormat)).Length];
        public static double[] ChannelBWPerFormat
        {
            // Zeroes and refills the same array on each read, so a reference kept from an earlier
            // read changes when the property is read again. Only measured carriers add their
            // ChpIntegBw to their format's slot: two measured carriers of one format at 5 MHz each
            // give 10 MHz there.
            get
            {
                for (int i = 0; i < _ChannelBWPerFormat.Length; i++)
                {
                    _ChannelBWPerFormat[i] = 0.0;
                }

                for (int i = 0; i < NumberOfCarriers; i++)
                {
                    if (MsrCarrierInfoList[i].MeasureOn)
                    {
                        _ChannelBWPerFormat[Convert.ToInt32(MsrCarrierInfoList[i].RadioFormat, CultureInfo.InvariantCulture)] += MsrCarrierInfoList[i].ChpIntegBw;
                    }
                }

                return _ChannelBWPerFormat;
            }
        }

        public static double ChpSpan
        {
            // Distance from the lowest channel-power integration start to the highest stop, over
            // all counted carriers whether measured or not. Enumerable.Min throws
            // InvalidOperationException when the count is zero.
            get
            {
                var carrierInfos = MsrCarrierInfoList.Take(NumberOfCarriers);

                var chpIntegBandStartFrequencyMin = carrierInfos.Select(c => c.ChpIntegBandStartFrequency).Min();
                var chpIntegBandStopFrequencyMax = carrierInfos.Select(c => c.ChpIntegBandStopFrequency).Max();

                return chpIntegBandStopFrequencyMax - chpIntegBandStartFrequencyMin;
            } 
        }

        public static double AcpCarriersSpan
        {
             // Same min-start/max-stop rule applied to the channel-spacing edges. For example,
             // starts at 1.7975 and 1.8075 GHz with stops at 1.8025 and 1.8125 GHz give 15 MHz.
             get
            {
                var carrierInfos = MsrCarrierInfoList.Take(NumberOfCarriers);

                var chSpacingStartFrequencyMin = carrierInfos.Select(c => c.ChSpacingStartFrequency).Min();
                var chSpacingFrequencyMax = carrierInfos.Select(c => c.ChSpacingStopFrequency).Max();

                return chSpacingFrequencyMax - chSpacingStartFrequencyMin;
            }
        }

        public static double AcpCarriersIntegBw
        {
            // Same rule over the ACP integration bandwidth edges. Like the other span properties,
            // it throws on a zero carrier count.
            get
            {
                var carrierInfos = MsrCarrierInfoList.Take(NumberOfCarriers);

                var acpIntegBwStartFrequencyMin = carrierInfos.Select(c => c.AcpIntegBwStartFrequency).Min();
                var acpIntegBwStopFrequencyMax = carrierInfos.Select(c => c.AcpIntegBwStopFrequency).Max();

                return acpIntegBwStopFrequencyMax - acpIntegBwStartFrequencyMin;
            }
        }

        public static double ChpCenterFrequency
        {
            // Starts from the integration start of the carrier with the lowest frequency, rather
            // than the overall minimum start, then adds half of ChpSpan.
            get
            {
                var minCarrierChpIntegBandStartFrequency = MsrCarrierInfoList[LowerCarrierIndex].ChpIntegBandStartFrequency;
                return minCarrierChpIntegBandStartFrequency + ChpSpan / 2.0;
            }
        }

        public static bool NarrowCarriersIncluded
        {
            // True if any counted carrier, measured or not, is flagged as narrow bandwidth. False
            // when the count is zero.
            get
            {
                var narrow = false;
                for (var i = 0; i < NumberOfCarriers; ++i)
                {
                    var carrierInfo = MsrCarrierInfoList[i];
                    if (carrierInfo.NarrowBwCarrier)
                    {
                        narrow = true;
                    }
                }
                return narrow;
            }
        }

        public static bool GsmCarrierIncluded
        {
            // True if any counted carrier uses the GSM radio format, regardless of MeasureOn.
            get
            {
                var gsm = false;
                for (var i = 0; i < NumberOfCarriers; ++i)
                {
                    var carrierInfo = MsrCarrierInfoList[i];
                    if (carrierInfo.RadioFormat == MsrRadioFormat.GSM)
                    {
                        gsm = true;
                    }
                }
                return gsm;
            }
        }

        public static bool NarrowCarrierUppermost
        {
            // Checks the carrier with the highest frequency among all counted carriers, not only
            // measured ones. With zero carriers it reads carrier 0.
            get
            {
                return MsrCarrierInfoList[UpperCarrierIndex].NarrowBwCarrier;
            }
        }

        public static bool NarrowCarrierLowermost
        {
            // Same check for the lowest-frequency carrier, with the same fallback to carrier 0.
            get
            {
                return MsrCarrierInfoList[LowerCarrierIndex].NarrowBwCarrier;
            }
        }

        /// <summary>
        /// Returns true when none of the counted carriers has MeasureOn, which includes a carrier
        /// count of zero.
        /// </summary>
        public static bool CheckAllCarriersDisable()
        {
            var ret = false;
            var activeCarriersInfoList = MsrCarrierInfoList.Take(NumberOfCarriers).Where(c => c.MeasureOn);
            if (activeCarriersInfoList.Count() == 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Subblock form of the same test. A subblock with no carriers at all also reports true.
        /// </summary>
        public static bool CheckSubblockAllCarriersDisable(int subblockIndex)
        {
            var ret = false;
            var activeSubblockInfoList = GetSubblockCarrierInfos(subblockIndex).Where(c => c.MeasureOn);
            if (activeSubblockInfoList.Count() == 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Lowest start edge among the subblock's counted carriers, or NaN when it has none. That
        /// NaN flows through SubBlockBw, SubBlockCenterFreq and SubBlockGap.
        /// </summary>
        public static double SubBlockLowerEdge(int subBlockIndex)
        {
            var ret = double.MaxValue;
            var edges = MsrCarrierInfoList.Take(NumberOfCarriers).Where(c => c.SubBlockIndex == subBlockIndex).Select(c => c.StartFrequencyDefinedByFoffsetRAT);
            if (edges.Count() == 0) {
                return double.NaN;
            }
            ret = edges.Min();
            return ret;
        }

        /// <summary>
        /// Highest stop edge in the subblock, or NaN when it has no carriers.
        /// </summary>
        public static double SubBlockUpperEdge(int subBlockIndex)
        {
            var ret = double.MinValue;
            var edges = MsrCarrierInfoList.Take(NumberOfCarriers).Where(c => c.SubBlockIndex == subBlockIndex).Select(c => c.StopFrequencyDefinedByFoffsetRAT);
            if (edges.Count() == 0) {
                return double.NaN;
            }
            ret = edges.Max();
            return ret;
        }

        /// <summary>
        /// Upper edge minus lower edge: 1.820 GHz and 1.800 GHz give 20 MHz.
        /// </summary>
        public static double SubBlockBw(int subBlockIndex)
        {
            return SubBlockUpperEdge(subBlockIndex) - SubBlockLowerEdge(subBlockIndex);
        }

        /// <summary>
        /// Lower edge plus half the width; the lower edge is evaluated twice, once here and once
        /// inside SubBlockBw.
        /// </summary>
        public static double SubBlockCenterFreq(int subBlockIndex)
        {
            return SubBlockLowerEdge(subBlockIndex) + SubBlockBw(subBlockIndex) / 2.0;
        }

        /// <summary>
        /// Space between this subblock's upper edge and the lower edge of the subblock numbered one
        /// higher: 1.805 GHz to 1.815 GHz gives 10 MHz. If either subblock has no carriers, the
        /// result is NaN.
        /// </summary>
        public static double SubBlockGap(int lowerSubBlockIndex) 
        {
            var higherSubBlockIndex = lowerSubBlockIndex + 1;
            var higherEdge = SubBlockLowerEdge(higherSubBlockIndex);
            var lowerEdge = SubBlockUpperEdge(lowerSubBlockIndex);

            return higherEdge - lowerEdge;
        }
        #region private function

        /// <summary>
        /// For contiguous allocation or the outer region, the interference centre is offset from
        /// the outermost carrier edges. Otherwise it is offset from subblock 1's upper edge or
        /// subblock 2's lower edge. An offset side other than Positive or Negative leaves the
        /// result at 0.
        /// </summary>
        private static double CalcInterferenceFrequency()
        {
            var interferenceFrequency = 0.000;
            var carrierAllocation = (CarrierAllocationType)_dataDictionary.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            var interferenceRegion = (InterferenceRegionType)_dataDictionary.SafeGet<IEnumParameter>("InterferenceRegion").Value;
            var interferenceOffsetSide = (InterferenceOffsetSide)_dataDictionary.SafeGet<IEnumParameter>("InterferenceOffsetSide").Value;
            var interferenceOffset = _dataDictionary.SafeGet<IFrequencyParameter>("InterferenceFreqOffset").Value;

            if (carrierAllocation == CarrierAllocationType.Contiguous || interferenceRegion == InterferenceRegionType.Outer)
            {
                switch (interferenceOffsetSide)
                {
                    case InterferenceOffsetSide.Positive:
                        // Positive side: the offset is added above the upper edge of the
                        // highest-frequency carrier, e.g. 1.820 GHz + 2.5 MHz = 1.8225 GHz.
                        interferenceFrequency = MsrCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT + interferenceOffset;
                        break;

                    case InterferenceOffsetSide.Negative:
                        // Negative side: the offset is subtracted below the lower edge of the
                        // lowest-frequency carrier.
                        interferenceFrequency = MsrCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT - interferenceOffset;
                        break;
                }
                return interferenceFrequency;
            }

            // Non-contiguous inner region: the offset is taken from subblock 1's upper edge or
            // subblock 2's lower edge. The result is NaN if that subblock has no carriers.
            switch (interferenceOffsetSide)
            {
                case InterferenceOffsetSide.Positive:
                    interferenceFrequency = SubBlockUpperEdge(1) + interferenceOffset;
                    break;

                case InterferenceOffsetSide.Negative:
                    interferenceFrequency = SubBlockLowerEdge(2) - interferenceOffset;
                    break;
            }

            return interferenceFrequency;
        }

        #endregion
    }

    /// <summary>
    /// Instance face over the static class for code that takes IMsrEntireCarrierInfoWrapper. It
    /// holds no state, so every instance reads and writes the same static table.
    /// </summary>
    public class MsrEntireCarrierInfoWrapper : IMsrEntireCarrierInfoWrapper
    {
        public IList<MsrSingleCarrierInfo> MsrCarrierInfoList { get { return MsrEntireCarrierInfo.MsrCarrierInfoList; } }

        public List<int> MsrAscendingOrderCarrierIndexList
        {
            get { return MsrEntireCarrierInfo.MsrAscendingOrderCarrierIndexList; }
            // Replaces the static list itself, so later CreateMsrAscendingOrderEntireCarrierInfo
            // calls clear and fill the list assigned here.
            set { MsrEntireCarrierInfo.MsrAscendingOrderCarrierIndexList = value; }
        }

        public IDataDictionary DataDictionary
        {
            get { return MsrEntireCarrierInfo.DataDictionary;  }
            set { MsrEntireCarrierInfo.DataDictionary = value; }
        }

        public void CreateMsrEntireCarrierInfo(IApplication app, int maxNumCarriers)
        {
            MsrEntireCarrierInfo.CreateMsrEntireCarrierInfo(app, maxNumCarriers);
        }

        public void CreateMsrAscendingOrderEntireCarrierInfo()
        {
            MsrEntireCarrierInfo.CreateMsrAscendingOrderEntireCarrierInfo();
        }

        public int NumberOfCarriers
        {
            get { return MsrEntireCarrierInfo.NumberOfCarriers; }
        }

        public int UpperCarrierIndex
        {
            get { return MsrEntireCarrierInfo.UpperCarrierIndex; }
        }

        public int UpperActiveCarrierIndex
        {
            get { return MsrEntireCarrierInfo.UpperActiveCarrierIndex; }
        }

        public int LowerCarrierIndex
        {
            get { return MsrEntireCarrierInfo.LowerCarrierIndex; }
        }

        public int LowerActiveCarrierIndex
        {
            get { return MsrEntireCarrierInfo.LowerActiveCarrierIndex; }
        }

        public bool InterferencePresent
        {
            get { return MsrEntireCarrierInfo.InterferencePresent; }
        }

        public double InterferenceStartFrequency
        {
            get { return MsrEntireCarrierInfo.InterferenceStartFrequency; }
        }

        public double InterferenceStopFrequency
        {
            get { return MsrEntireCarrierInfo.InterferenceStopFrequency; }
        }

        public double CarrierRefFrequency
        {
            get { return MsrEntireCarrierInfo.CarrierRefFrequency; }
        }

        public double CenterFrequency
        {
            get { return MsrEntireCarrierInfo.CenterFrequency; }
        }

        public double RFBW
        {
            get { return MsrEntireCarrierInfo.RFBW; }
        }

        public double RFBWCenterFrequency
        {
            get { return MsrEntireCarrierInfo.RFBWCenterFrequency; }
        }

        public double[] ChannelBWPerFormat
        {
            get { return MsrEntireCarrierInfo.ChannelBWPerFormat; }
        }

        public double ChpSpan
        {
            get { return MsrEntireCarrierInfo.ChpSpan; }
        }

        public double ChpCenterFrequency
        {
            get { return MsrEntireCarrierInfo.ChpCenterFrequency; }
        }

        public bool NarrowCarriersIncluded
        {
            get { return MsrEntireCarrierInfo.NarrowCarriersIncluded; }
        }

        public bool GsmCarrierIncluded
        {
            get { return MsrEntireCarrierInfo.GsmCarrierIncluded; }
        }

        public bool NarrowCarrierUppermost
        {
            get { return MsrEntireCarrierInfo.NarrowCarrierUppermost; }
        }

        public bool NarrowCarrierLowermost
        {
            get { return MsrEntireCarrierInfo.NarrowCarrierLowermost; }
        }

        #region for subblock
        public IList<MsrSingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex)
        {
            return MsrEntireCarrierInfo.GetSubblockCarrierInfos(subblockIndex);
        }

        public MsrSingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex)
        {
            return MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(subblockIndex);
        }

        public MsrSingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex)
        {
            return MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(subblockIndex);
        }
        #endregion
    }

    /// <summary>
    /// Pairs a carrier index with its frequency, so the sort can reorder frequencies while keeping
    /// track of which carrier each one came from.
    /// </summary>
    public class IndexAndFreqOffset
    {
        public int index;
        public double carrierFreq;
    }
}
