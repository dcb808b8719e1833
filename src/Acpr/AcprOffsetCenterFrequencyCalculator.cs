/*
 * Computes the center frequency of one offset band on the negative or positive side of a carrier.
 * Assigning a carrier info copies its center frequency, spacing and center-to-block-edge distance
 * into protected properties. CalculateOffsetCenterFrequency reads the define mode and the selected
 * offset's frequency and integration bandwidth, then hands everything to static methods. Those
 * methods pick the negative or positive formula and pick the term that the define mode says to add
 * or subtract. The three public parameters must be assigned before a calculation, since it reads
 * them without checks.
 */
using System;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utils;
using OffsetFreqDefineType = BriroDor.Types.OffsetFreqDefineType;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Keeps its inputs as settable state rather than arguments, so one instance can be reused for
    /// many offsets once the carriers and parameters are set.
    /// </summary>
    public class AcprOffsetCenterFrequencyCalculator
    {
        /// <summary>
        /// Read and cast to OffsetFreqDefineType on every calculation, so a change to this
        /// parameter takes effect on the next call without reassigning it.
        /// </summary>
        public IEnumParameter OffsetFreqDefine { get; set; }
        /// <summary>
        /// Indexed by the Offset value cast to int. It must line up with OffsetIntegBwArray,
        /// because one index picks both the offset frequency and the bandwidth.
        /// </summary>
        public IFrequencyParameterArray OffsetFreqArray { get; set; }
        public IFrequencyParameterArray OffsetIntegBwArray { get; set; }

        /// <summary>
        /// These hold copies taken by the carrier info setters. Until a setter runs they stay at 0,
        /// so a calculation made earlier measures from a carrier at 0.
        /// </summary>
        protected double CarrierFreqForNegative   { get; set; }
        protected double CarrierFreqForPositive   { get; set; }
        protected double CarrierSpacingForNegative { get; set; }
        protected double CarrierSpacingForPositive { get; set; }
        protected double FreqFromCarrierToBlockEdgeForNegative { get; set; }
        protected double FreqFromCarrierToBlockEdgeForPositive { get; set; }
        private AcpCarrierInfo _carrierInfoForNegative;
        private AcpCarrierInfo _carrierInfoForPositive;
        public AcpCarrierInfo CarrierInfoForNegative
        {
            set
            {
                // Stores the object and copies three doubles from it at assignment. A later change
                // to the object's fields does not reach the calculation until the property is
                // assigned again.
                _carrierInfoForNegative = value;
                CarrierFreqForNegative = value.CenterFrequency;
                CarrierSpacingForNegative = value.Spacing;
                FreqFromCarrierToBlockEdgeForNegative = value.FreqFromCenterToBlockEdge;
            }
            get { return _carrierInfoForNegative; }
        }
        public AcpCarrierInfo CarrierInfoForPositive
        {
            set
            {
                // Mirrors the negative setter; the two sides may hold different carriers, so each
                // side's offset is measured from its own carrier.
                _carrierInfoForPositive = value;
                CarrierFreqForPositive = value.CenterFrequency;
                CarrierSpacingForPositive = value.Spacing;
                FreqFromCarrierToBlockEdgeForPositive = value.FreqFromCenterToBlockEdge;
            }
            get { return _carrierInfoForPositive; }
        }

        /// <summary>
        /// Pure function of its arguments. Each define mode adds to the carrier frequency the
        /// offset plus a mode-specific term. Example with carrier 1000, spacing 5, offset 10 and
        /// bandwidth 4, taken through the cases in order: 1010, 1012, 1012.5 and 1014.5.
        /// </summary>
        protected static double DoCalculateOffsetCenterFrequencyPositive(double carrierFreq,
                                                               double carrierSpacing,
                                                               double offsetFreq, double offsetBw,
                                                               OffsetFreqDefineType offsetFreqDefine, double freqFromCarrierToBlockEdge)
        {
            switch (offsetFreqDefine)
            {
                case OffsetFreqDefineType.AbsoluteFromCarrier:
                    return carrierFreq + offsetFreq;
                case OffsetFreqDefineType.BandEdgesAreAtOffsetFrequencyTimesTwo:
                    // Adds half the bandwidth so the band's near edge, not its center, sits at the
                    // offset: 1000 + 10 + 4/2 = 1012.
                    return carrierFreq + offsetFreq + offsetBw/2;
                case OffsetFreqDefineType.CenterToBlockCenter:
                    // Starts from half the carrier spacing above the carrier: (1000 + 5/2) + 10 =
                    // 1012.5.
                    return (carrierFreq + carrierSpacing/2) + offsetFreq;
                case OffsetFreqDefineType.CenterToBlockEdge:
                    return (carrierFreq + carrierSpacing/2) + offsetFreq + offsetBw/2;
                case OffsetFreqDefineType.CenterToChannelCenter:
                    // The channel modes use the carrier-to-block-edge distance instead of half the
                    // spacing. With that distance at 7.5, the result is 1000 + 7.5 + 10 = 1017.5,
                    // and the edge form below gives 1019.5.
                    return carrierFreq + freqFromCarrierToBlockEdge + offsetFreq;
                case OffsetFreqDefineType.CenterToChannelEdge:
                    return carrierFreq + freqFromCarrierToBlockEdge + offsetFreq + offsetBw / 2;
                default:
                    // Reached by any integer cast to OffsetFreqDefineType that matches no case.
                    // The exception is thrown whatever the assert does.
                    AssertUtil.DebugAssert("AcprMeasurement.CalculateOffsetCenterFrequency", false, "Unknown OffsetFreqDefineType", "Unknown OffsetFreqDefineType : " + offsetFreqDefine);
                    throw new InvalidOperationException("Unknown OffsetFreqDefineType : " + offsetFreqDefine);
            }
        }

        /// <summary>
        /// Subtracts exactly what the positive form adds, so with equal carrier values both sides
        /// lie symmetric about the carrier.
        /// </summary>
        protected static double DoCalculateOffsetCenterFrequencyNegative(double carrierFreq,
                                               double carrierSpacing,
                                               double offsetFreq, double offsetBw,
                                               OffsetFreqDefineType offsetFreqDefine, double freqFromCarrierToBlockEdge)
        {
            switch (offsetFreqDefine)
            {
                case OffsetFreqDefineType.AbsoluteFromCarrier:
                    return carrierFreq - offsetFreq;
                case OffsetFreqDefineType.BandEdgesAreAtOffsetFrequencyTimesTwo:
                    // The parentheses subtract both terms: 1000 - (10 + 4/2) = 988, the mirror of
                    // 1012 on the positive side.
                    return carrierFreq - (offsetFreq + offsetBw/2);
                case OffsetFreqDefineType.CenterToBlockCenter:
                    return (carrierFreq - carrierSpacing / 2) - offsetFreq;
                case OffsetFreqDefineType.CenterToBlockEdge:
                    return (carrierFreq - carrierSpacing / 2) - (offsetFreq + offsetBw / 2);
                case OffsetFreqDefineType.CenterToChannelCenter:
                    return carrierFreq - freqFromCarrierToBlockEdge - offsetFreq;
                case OffsetFreqDefineType.CenterToChannelEdge:
                    return carrierFreq - freqFromCarrierToBlockEdge - (offsetFreq + offsetBw/2);
                default:
                    AssertUtil.DebugAssert("AcprMeasurement.CalculateOffsetCenterFrequency", false, "Unknown OffsetFreqDefineType", "Unknown OffsetFreqDefineType : " + offsetFreqDefine);
                    throw new InvalidOperationException("Unknown OffsetFreqDefineType : " + offsetFreqDefine);
            }
        }
        /// <summary>
        /// Static and free of instance state; all carrier values for both sides are passed in, and
        /// only the ones for the chosen side are used.
        /// </summary>
        protected static double DoCalculateOffsetCenterFrequency(Offset offsetSelection,
                                                                 OffsetSideSelection offsetSide,
                                                                 OffsetFreqDefineType offsetFreqDefineValue,
                                                                 IFrequencyParameterArray offsetFrequencies,
                                                                 IFrequencyParameterArray integBws,
                                                                 double carrierFreqForNegative,
                                                                 double carrierFreqForPositive,
                                                                 double carrierSpacingForNegative,
                                                                 double carrierSpacingForPositive,
                                                                 double freqFromCarrierToBlockEdgeForNegative,
                                                                 double freqFromCarrierToBlockEdgeForPositive
                                                                 )
        {
            // Casts the Offset enum to int and uses it as the array position, so the enum's
            // numeric values must match the array order.
            int index = (int)offsetSelection;
            double offsetFreq = offsetFrequencies[index].Value;
            double offsetBw = integBws[index].Value;

            switch (offsetSide)
            {
                case OffsetSideSelection.Neg:
                    return DoCalculateOffsetCenterFrequencyNegative(carrierFreqForNegative, carrierSpacingForNegative, offsetFreq, offsetBw, offsetFreqDefineValue, freqFromCarrierToBlockEdgeForNegative);
                    
                case OffsetSideSelection.Pos:
                    return DoCalculateOffsetCenterFrequencyPositive(carrierFreqForPositive, carrierSpacingForPositive, offsetFreq, offsetBw, offsetFreqDefineValue, freqFromCarrierToBlockEdgeForPositive);
                // Both falls through to default and throws an ArgumentException. A caller that
                // needs both sides calls this once for Neg and once for Pos.
                case OffsetSideSelection.Both:
                default:
                    AssertUtil.DebugAssert("AcprMeasurement.CalculateOffsetCenterFrequency", false, "Invalid Argument", "offsetSide must be Neg or Pos. But actual value was : " + offsetSide);
                    throw new ArgumentException("Invalid Argument: offsetSide = " + offsetSide);
            }
        }
        /// <summary>
        /// Public entry point: it feeds the current parameters and cached carrier values into the
        /// static calculation, which throws for Both or for an unknown define mode.
        /// </summary>
        public  double CalculateOffsetCenterFrequency(Offset offset, OffsetSideSelection offsetSide)
        {
            return DoCalculateOffsetCenterFrequency(offset, offsetSide, (OffsetFreqDefineType)OffsetFreqDefine.Value,
                OffsetFreqArray, OffsetIntegBwArray,
                CarrierFreqForNegative, CarrierFreqForPositive, CarrierSpacingForNegative, CarrierSpacingForPositive, FreqFromCarrierToBlockEdgeForNegative, FreqFromCarrierToBlockEdgeForPositive);
        }
    }
}
