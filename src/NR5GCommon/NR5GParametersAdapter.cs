/*
 * Maps the shared multi-carrier parameter interface onto the NR5G data dictionary and reads the
 * dictionary on each access, with nothing cached. Only the link direction and the allocation type
 * come from the dictionary. Every other member throws NotSupportedException whenever it is called,
 * so a measurement that reaches one fails at that point instead of receiving a default value.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    /// <summary>
    /// Adapter that exposes the NR5G mode's carrier settings to the shared multi-carrier
    /// measurements, as LteAdvParametersAdapter does for LTE-Advanced. It holds the members the
    /// NR5G measurements read; the others are not supported.
    /// </summary>
    public class NR5GParametersAdapter : ICommonParametersAdapter
    {
        /// <summary>
        /// Assigned only by the constructor and read only by the two supported members.
        /// </summary>
        IDataDictionary _data;

        public NR5GParametersAdapter(IDataDictionary dataDic)
        {
            // Stored as given, with no check; keys are looked up only when a member is read.
            _data = dataDic;
        }

        #region ICommonParametersAdapter
        /// <summary>
        /// Returns the parameter object rather than its value, so a caller holding it sees whatever
        /// the link type is set to later.
        /// </summary>
        public IEnumParameter LinkDirection { get { return _data.SafeGet<IEnumParameter>("DemodLinkType"); } }

        public bool IsAllocationContiguous
        {
            // Reads the same CarrierAllocation key that NR5GEntireCarrierInfo reads, so the two
            // agree; any allocation value other than Contiguous gives false.
            get { return (NR5GCarrierAllocType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value == NR5GCarrierAllocType.Contiguous; }
        }

        /// <summary>
        /// Each unsupported property throws from its getter, so even a read whose value is never
        /// used raises the exception.
        /// </summary>
        public IFrequencyParameter CenterFreqOffset { get { throw new NotSupportedException(); } }
        public IFrequencyParameter CarrierRefFreq { get { throw new NotSupportedException(); } }
        public IIntParameter NumOfCarriers { get { throw new NotSupportedException(); } }
        public int NumOfActiveCarriers { get { throw new NotSupportedException(); } }
        public object SelectedCarrier { get { throw new NotSupportedException(); } }
        public IFrequencyParameterArray CarrierFreqOffsetArray { get { throw new NotSupportedException(); } }
        public IBooleanParameterArray CarrierStateArray { get { throw new NotSupportedException(); } }
        /// <summary>
        /// The measurement dictionary argument is never examined; the call throws for any argument,
        /// null included.
        /// </summary>
        public IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary MeasDataDic) { throw new NotSupportedException(); }
        public bool InterferencePresent { get { throw new NotSupportedException(); } }
        public double InterferenceStartFrequency { get { throw new NotSupportedException(); } }
        public double InterferenceStopFrequency { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Per-carrier members throw for every index, valid or not, before any index could be
        /// checked.
        /// </summary>
        public double CarrierFreq(int index) { throw new NotSupportedException(); }
        public string CarrierAbsFreqFormattedValue(int index) { throw new NotSupportedException(); }
        public double CarrierChpIntegBw(int index) { throw new NotSupportedException(); }
        public string CarrierChpIntegBwText(int index) { throw new NotSupportedException(); }
        public bool CarrierState(int index) { throw new NotSupportedException(); }
        public double CarrierBW(int index) { throw new NotSupportedException(); }
        public string CarrierBWText(int index) { throw new NotSupportedException(); }
        public string CarrierParamSetName(int index) { throw new NotSupportedException(); }
        public string CarrierRadioFormat(int index) { throw new NotSupportedException(); }
        public string CarrierAttributeAnnotation(int index) { throw new NotSupportedException(); }
        public string CarrierName(int index) { throw new NotSupportedException(); }
        public int CarrierSubblockIndex(int index) { throw new NotSupportedException(); }
        public double CarrierACPMeasNoiseBW(int index) { throw new NotSupportedException(); }
        public string CarrierACPMeasNoiseBWText(int index) { throw new NotSupportedException(); }
        public string CarrierSEMIntegBWText(int index) { throw new NotSupportedException(); }
        public double CarrierSEMIntegBW(int index) { throw new NotSupportedException(); }
        public string CarrierRRCFilterStateText(int index) { throw new NotSupportedException(); }
        /// <summary>
        /// Sub-block geometry is not served here; NR5GEntireCarrierInfo computes its own
        /// SubBlockGap, SubBlockBw and SubBlockCenterFreq from the carrier arrays.
        /// </summary>
        public double SubblockGap(int lowerSubblockIndex) { throw new NotSupportedException(); }
        public double SubblockBw(int subblockIndex) { throw new NotSupportedException(); }
        public double SubblockCenterFreq(int subblockIndex) { throw new NotSupportedException(); }
        public bool IsSubblockGapExists { get { throw new NotSupportedException(); } }
        public List<int?> LowerSubblockCarrierIndicies { get { throw new NotSupportedException(); } }
        public List<int?> UpperSubblockCarrierIndicies { get { throw new NotSupportedException(); } }
        /// <summary>
        /// The sub-block index lookups throw as well, whether the allocation is contiguous or not.
        /// </summary>
        public int LowestCarrierIndexInLowerSB { get { throw new NotSupportedException(); } }
        public int HighestCarrierIndexInLowerSB { get { throw new NotSupportedException(); } }
        public int LowestCarrierIndexInUpperSB { get { throw new NotSupportedException(); } }
        public int HighestCarrierIndexInUpperSB { get { throw new NotSupportedException(); } }
        public int NumParameterSets { get { throw new NotSupportedException(); } }
        public IEnumParameter DemodLteBw(int paramSetIndex) { throw new NotSupportedException(); }
        public double UpperSideBoundaryFreq(OffsetFreqDefineType offsetType) { throw new NotSupportedException(); }
        public double LowerSideBoundaryFreq(OffsetFreqDefineType offsetType) { throw new NotSupportedException(); }
        /// <summary>
        /// Span and spacing values throw too, while NR5GEntireCarrierInfo derives ChpSpan, RFBW and
        /// AcpCarriersSpan itself.
        /// </summary>
        public double ChanPowerSpan { get { throw new NotSupportedException(); } }
        public double ChanPowerCenterFreq { get { throw new NotSupportedException(); } }
        public double McRFBW { get { throw new NotSupportedException(); } }
        public double McRFBWCenterFreq { get { throw new NotSupportedException(); } }
        public double AcpCarriersSpan { get { throw new NotSupportedException(); } }
        public double UpperCarrierChanSpacing { get { throw new NotSupportedException(); } }
        public double LowerCarrierChanSpacing { get { throw new NotSupportedException(); } }
        /// <summary>
        /// The display flags also throw, so they cannot stand in for a plain false.
        /// </summary>
        public bool PsdVisible { get { throw new NotSupportedException(); } }
        public bool PowerSummaryVisible { get { throw new NotSupportedException(); } }
        public bool AggregatedChanBwSupported { get { throw new NotSupportedException(); } }
        #endregion
    }
}
