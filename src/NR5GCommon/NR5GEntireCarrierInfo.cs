/*
 * Computes the carrier layout of the NR5G set-up afresh on every read. Each member looks up the
 * carrier arrays and allocation settings again in the mode's data dictionary, turns each carrier
 * index into an absolute frequency and a bandwidth, and aggregates over all carriers, over the
 * measured ones or over one sub-block. Span, sub-block and interference values all build on the
 * same per-index helpers, and the interference frequency in turn builds on the sub-block edges.
 * Members that would return a SingleCarrierInfo throw NotSupportedException, so callers must work
 * with indices. The only state kept between calls is the ascending index list, which stays empty
 * until CreateLteAdvAscendingOrderEntireCarrierInfo runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.NR5G;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    /// <summary>
    /// The carriers of the NR5G mode's set-up, as the measurements read them under "EntireCarrierInfo":
    /// each component carrier lies at the carrier reference frequency plus its offset, with the channel
    /// bandwidth of its demodulation bandwidth. The carriers up to the allocation break point form the
    /// lower sub-block of a non-contiguous allocation, the rest the upper one.
    /// </summary>
    public class NR5GEntireCarrierInfo : EntireCarrierInfo
    {
        /// <summary>
        /// Used only for CurrentMeasurement, whose dictionary CarrierRefFrequency checks before the
        /// mode's.
        /// </summary>
        private readonly IApplication _application;
        /// <summary>
        /// The mode's dictionary, read again by every member, so results follow the current
        /// settings without any refresh step.
        /// </summary>
        private readonly IDataDictionary _data;
        /// <summary>
        /// A snapshot of carrier indices sorted by frequency. It is not updated when offsets
        /// change, only when CreateLteAdvAscendingOrderEntireCarrierInfo runs again.
        /// </summary>
        private List<int> _ascendingOrder = new List<int>();

        public NR5GEntireCarrierInfo(IApplication application)
        {
            _application = application;
            _data = application.DataDictionary;
        }

        /// <summary>
        /// Every per-index helper reads its array again by index, so an index must lie below
        /// NumberOfCarriers and within each array.
        /// </summary>
        private double Offset(int index) { return _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[index].Value; }
        /// <summary>
        /// A reference of 3.5 GHz and an offset of -20 MHz place the carrier at 3.48 GHz.
        /// </summary>
        private double Frequency(int index) { return CarrierRefFrequency + Offset(index); }
        /// <summary>
        /// ChannelBw and TransmissionBw both derive from this one bandwidth setting; their
        /// difference gives the guard band that MaxNominalGB uses.
        /// </summary>
        private IEnumParameter Bandwidth(int index) { return _data.SafeGet<IEnumParameterArray>("MccMeasCcBWArray")[index] as IEnumParameter; }
        private double ChannelBw(int index) { return NR5GUtils.GetChannelSpacing(Bandwidth(index)); }
        private double TransmissionBw(int index) { return NR5GUtils.GetBsTransmissionBandwidth(Bandwidth(index)); }
        private bool MeasureOn(int index) { return _data.SafeGet<IBooleanParameterArray>("MeasureCarrier")[index].Value; }
        /// <summary>
        /// Indices 0 to NumberOfCarriers - 1, in index order rather than frequency order.
        /// </summary>
        private IEnumerable<int> All { get { return Enumerable.Range(0, NumberOfCarriers); } }
        /// <summary>
        /// The carriers whose MeasureCarrier flag is set.
        /// </summary>
        private IEnumerable<int> Active { get { return All.Where(MeasureOn); } }
        private bool Contiguous { get { return (NR5GCarrierAllocType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value == NR5GCarrierAllocType.Contiguous; } }

        // Sub-block 1 holds the carriers up to the allocation break point, sub-block 2 the others.
        private IEnumerable<int> SubBlock(int subBlockIndex)
        {
            // With a contiguous allocation, all carriers form sub-block 1 and sub-block 2 is
            // empty, which the NaN edges below rely on.
            if (Contiguous) return subBlockIndex == 1 ? All : Enumerable.Empty<int>();
            int breakPoint = Convert.ToInt32(_data.SafeGet<IEnumParameter>("AllocationBreakPoint").Value);
            // The split is by index, not by frequency: with four carriers and break point 1,
            // sub-block 1 holds 0 and 1 and sub-block 2 holds 2 and 3. Any index other than 1
            // selects the upper group.
            return All.Where(i => subBlockIndex == 1 ? i <= breakPoint : i > breakPoint);
        }

        private int IndexOf(IEnumerable<int> indices, Func<int, double> key, bool highest)
        {
            // Materialized once, so the empty check and the sort see the same carriers.
            var list = indices.ToList();
            // An empty set gives 0, the index of the first carrier.
            if (list.Count == 0) return 0;
            // Both sorts are stable, so among carriers at the same frequency the lowest index is
            // returned.
            return highest ? list.OrderByDescending(key).First() : list.OrderBy(key).First();
        }

        /// <summary>
        /// Every SingleCarrierInfo member throws; callers must use the index and frequency members
        /// instead.
        /// </summary>
        public override IList<SingleCarrierInfo> Carriers { get { throw new NotSupportedException("NR5G carriers have no single carrier info"); } }
        /// <summary>
        /// Returns the stored list itself, which is empty until the ascending order is created.
        /// </summary>
        public override List<int> LteAdvAscendingOrderCarrierIndexList { get { return _ascendingOrder; } }
        public override IList<SingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex) { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        public override SingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex) { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        public override SingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex) { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        /// <summary>
        /// Replaces the list with indices sorted by absolute frequency; offsets of 0, -40 and 40
        /// MHz for carriers 0, 1 and 2 give the list 1, 0, 2.
        /// </summary>
        public override void CreateLteAdvAscendingOrderEntireCarrierInfo() { _ascendingOrder = All.OrderBy(Frequency).ToList(); }

        /// <summary>
        /// All, Active and every aggregate range over this count; the span members need at least
        /// one carrier, because Max and Min throw InvalidOperationException on an empty set.
        /// </summary>
        public override int NumberOfCarriers { get { return _data.SafeGet<IIntParameter>("NumComponentCarriers").Value; } }
        public override int NumberOfActiveCarriers { get { return Active.Count(); } }
        public override SingleCarrierInfo FirstActiveCarrier { get { throw new NotSupportedException("NR5G carriers have no single carrier info"); } }
        /// <summary>
        /// Chooses by centre frequency only; bandwidths play no part.
        /// </summary>
        public override int UpperCarrierIndex { get { return IndexOf(All, Frequency, true); } }
        public override int UpperActiveCarrierIndex { get { return IndexOf(Active, Frequency, true); } }
        public override int LowerCarrierIndex { get { return IndexOf(All, Frequency, false); } }
        public override int LowerActiveCarrierIndex { get { return IndexOf(Active, Frequency, false); } }

        public override bool InterferencePresent { get { return _data.SafeGet<IBooleanParameter>("InterferencePwrPresent").Value; } }
        /// <summary>
        /// Centred on InterferenceFrequency, so a frequency of 3.6 GHz with a 10 MHz span gives
        /// 3.595 to 3.605 GHz.
        /// </summary>
        public override double InterferenceStartFrequency { get { return InterferenceFrequency() - _data.SafeGet<IFrequencyParameter>("InterferenceSpan").Value / 2.0; } }
        public override double InterferenceStopFrequency { get { return InterferenceFrequency() + _data.SafeGet<IFrequencyParameter>("InterferenceSpan").Value / 2.0; } }

        // Outside the carriers (a contiguous allocation or the outer region), else between the sub-blocks,
        // offset from the edge on the chosen side.
        private double InterferenceFrequency()
        {
            // Any side other than Positive counts as negative.
            bool positive = (NR5GInterferenceOffsetSide)_data.SafeGet<IEnumParameter>("InterferenceOffsetSide").Value == NR5GInterferenceOffsetSide.Positive;
            double offset = _data.SafeGet<IFrequencyParameter>("InterferenceFreqOffset").Value;
            if (Contiguous || (NR5GInterferenceRegionType)_data.SafeGet<IEnumParameter>("InterferenceRegion").Value == NR5GInterferenceRegionType.Outer)
                return positive ? RFBWCenterFrequency + RFBW / 2.0 + offset : RFBWCenterFrequency - RFBW / 2.0 - offset;
            // Between the sub-blocks, either above the top of sub-block 1 or below the bottom of
            // sub-block 2; with an offset smaller than the gap, both land inside the gap.
            return positive ? SubBlockUpperEdge(1) + offset : SubBlockLowerEdge(2) - offset;
        }

        // The measurement's own carrier reference frequency where it has one, else the mode's, else 1 GHz.
        public override double CarrierRefFrequency
        {
            get
            {
                var measurement = _application.CurrentMeasurement;
                if (measurement != null && measurement.DataDictionary.Contains("CarrierRefFreq"))
                    return measurement.DataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                return _data.Contains("CarrierRefFreq") ? _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value : 1.0e9;
            }
        }

        /// <summary>
        /// Independent of the carrier layout; only the reference and CenterFreqOffset count.
        /// </summary>
        public override double CenterFrequency { get { return CarrierRefFrequency + _data.SafeGet<IFrequencyParameter>("CenterFreqOffset").Value; } }
        /// <summary>
        /// Runs from the lowest channel lower edge to the highest channel upper edge over all
        /// carriers, measured or not. Carriers at +0 and +100 MHz, each 100 MHz wide, have edges at
        /// -50 and +150 MHz, so RFBW is 200 MHz, centred at +50 MHz.
        /// </summary>
        public override double RFBW { get { return All.Max(i => Frequency(i) + ChannelBw(i) / 2.0) - All.Min(i => Frequency(i) - ChannelBw(i) / 2.0); } }
        public override double RFBWCenterFrequency { get { return (All.Max(i => Frequency(i) + ChannelBw(i) / 2.0) + All.Min(i => Frequency(i) - ChannelBw(i) / 2.0)) / 2.0; } }
        /// <summary>
        /// Megahertz with up to six decimals and no trailing zeros: 12345678 Hz gives "12.345678
        /// MHz" and 100e6 gives "100 MHz". The decimal separator follows the current culture.
        /// </summary>
        public override string FrequencyFormattedValue(double value) { return (value / 1e6).ToString("0.######") + " MHz"; }
        public override string RFBWMHz { get { return FrequencyFormattedValue(RFBW); } }
        /// <summary>
        /// Positive when the RF bandwidth centre lies above the reference; it is +50 MHz in the
        /// example at RFBW.
        /// </summary>
        public override double RFBWCenteredAtReferenceFrequency { get { return RFBWCenterFrequency - CarrierRefFrequency; } }
        /// <summary>
        /// Sums widths only, so gaps and overlaps between carriers are not counted.
        /// </summary>
        public override double ActiveCarriersChanBW { get { return Active.Sum(ChannelBw); } }
        /// <summary>
        /// Same shape as RFBW but uses the transmission bandwidth, so it is narrower by the guard
        /// bands of the outermost carriers.
        /// </summary>
        public override double ChpSpan { get { return All.Max(i => Frequency(i) + TransmissionBw(i) / 2.0) - All.Min(i => Frequency(i) - TransmissionBw(i) / 2.0); } }
        public override double AcpCarriersSpan { get { return RFBW; } }
        public override double ChpCenterFrequency { get { return (All.Max(i => Frequency(i) + TransmissionBw(i) / 2.0) + All.Min(i => Frequency(i) - TransmissionBw(i) / 2.0)) / 2.0; } }

        // NR5G has no narrowband carriers.
        public override bool NarrowCarriersIncluded { get { return false; } }
        public override bool NarrowCarrierUppermost { get { return false; } }
        public override bool NarrowCarrierLowermost { get { return false; } }

        public override SingleCarrierInfo GetHighestActiveCarrierInfo() { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        public override SingleCarrierInfo GetLowestActiveCarrierInfo() { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        public override SingleCarrierInfo GetSubblockLowestActiveCarrierInfo(int subblockIndex) { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        public override SingleCarrierInfo GetSubblockHighestActiveCarrierInfo(int subblockIndex) { throw new NotSupportedException("NR5G carriers have no single carrier info"); }
        /// <summary>
        /// Also true when there are zero carriers.
        /// </summary>
        public override bool CheckAllCarriersDisable() { return !Active.Any(); }
        /// <summary>
        /// True for sub-block 2 of a contiguous allocation, since that sub-block is empty.
        /// </summary>
        public override bool CheckSubblockAllCarriersDisable(int subblockIndex) { return !SubBlock(subblockIndex).Any(MeasureOn); }

        /// <summary>
        /// NaN for an empty sub-block; SubBlockBw, SubBlockCenterFreq and SubBlockGap carry that
        /// NaN on.
        /// </summary>
        public override double SubBlockLowerEdge(int subBlockIndex) { var c = SubBlock(subBlockIndex).ToList(); return c.Count == 0 ? double.NaN : c.Min(i => Frequency(i) - ChannelBw(i) / 2.0); }
        public override double SubBlockUpperEdge(int subBlockIndex) { var c = SubBlock(subBlockIndex).ToList(); return c.Count == 0 ? double.NaN : c.Max(i => Frequency(i) + ChannelBw(i) / 2.0); }
        public override double SubBlockBw(int subBlockIndex) { return SubBlockUpperEdge(subBlockIndex) - SubBlockLowerEdge(subBlockIndex); }
        public override double SubBlockCenterFreq(int subBlockIndex) { return (SubBlockUpperEdge(subBlockIndex) + SubBlockLowerEdge(subBlockIndex)) / 2.0; }
        /// <summary>
        /// Sub-block 1 ending at 3.55 GHz and sub-block 2 starting at 3.6 GHz give 50 MHz;
        /// overlapping sub-blocks give a negative gap.
        /// </summary>
        public override double SubBlockGap(int lowerSubBlockIndex) { return SubBlockLowerEdge(lowerSubBlockIndex + 1) - SubBlockUpperEdge(lowerSubBlockIndex); }

        // The widest guard band of the carriers: the channel bandwidth less the transmission bandwidth, halved.
        public override double MaxNominalGB { get { return All.Max(i => (ChannelBw(i) - TransmissionBw(i)) / 2.0); } }
        /// <summary>
        /// Sums only the carriers whose measure flag is set.
        /// </summary>
        public override double SEMTotalIntegBW { get { return Active.Sum(TransmissionBw); } }
    }
}
