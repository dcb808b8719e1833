/*
 * Converts measurement-layer enum values into their MAC-layer or sibling enum equivalents, with
 * one switch per method. It covers channel filter shapes in both directions between
 * ChannelFilterType and its Bwcc variant, filter type to RBW type, gate method, two detector
 * enums, and the preamp on/off plus band pair. The methods are static, share no state and may be
 * called in any order. Values without a case fall back to a fixed default (Square, SA, None,
 * Normal or Off) instead of throwing. Only the gate-method mapper also raises a debug assertion.
 */
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;
using GateMethod = Agilent.Physics.GateMethod;

namespace BriroDor.Measurements
{
	/// <summary>
	/// EnumMappingUtils is a utility class that allows users to convert measurement enums to MAC enums.
	/// </summary>
	///
	/// This is done to allow measurement level enums to handle ranges.
	public class EnumMappingUtils 
	{
        /// <summary>
        /// This function converts a MeasSAApp ChannelFilterType to a MAC ChannelFilterShape type.
        /// </summary>
        /// <param name="channelFilterType">ChannelFilterType </param>
        /// <returns>ChannelFilterShapeEnum</returns>
        public static ChannelFilterShapeEnum MapChannelFilterTypeToMacChannelFilterShape(ChannelFilterType channelFilterType)
		{
            // Five named shapes map to the like-named MAC shape. ChannelFilterType.Square and any
            // value without a case reach the default and become Square, so a newly added filter
            // type yields Square until it gets its own case.
            ChannelFilterShapeEnum channelFilterShapeEnum;
            switch (channelFilterType)
            {
                case ChannelFilterType.Square10:
                    channelFilterShapeEnum = ChannelFilterShapeEnum.Square10;
                    break;
                case ChannelFilterType.Gaussian:
                    channelFilterShapeEnum = ChannelFilterShapeEnum.Gaussian;
                    break;
                case ChannelFilterType.FlattopGaussian:
                    channelFilterShapeEnum = ChannelFilterShapeEnum.FlatTopGaussian;
                    break;
                case ChannelFilterType.RootNyquist:
                    channelFilterShapeEnum = ChannelFilterShapeEnum.RootNyquist;
                    break;
                case ChannelFilterType.Nyquist:
                    channelFilterShapeEnum = ChannelFilterShapeEnum.Nyquist;
                    break;
                default:
                    channelFilterShapeEnum = ChannelFilterShapeEnum.Square;
                    break;
            }
            return channelFilterShapeEnum;
		}

        /// <summary>
        /// This method converts a ChannelFilterTypeBwcc to a ChannelFilterType.
        /// </summary>
        /// <param name="channelFilterTypeBwcc">ChannelFilterTypeBwcc</param>
        /// <returns>ChannelFilterType</returns>
	    public static ChannelFilterType MapChannelFilterTypeBwccToChannelFilterType(ChannelFilterTypeBwcc channelFilterTypeBwcc)
		{
            // Pairs with MapChannelFilterTypeToChannelFilterTypeBwcc: Square10, Gaussian,
            // FlattopGaussian, RootNyquist, Nyquist and Square convert back and forth unchanged,
            // while any other Bwcc value collapses to Square and does not survive a round trip.
            ChannelFilterType channelFilterType;
            switch (channelFilterTypeBwcc)
            {
                case ChannelFilterTypeBwcc.Square10:
                    channelFilterType = ChannelFilterType.Square10;
                    break;
                case ChannelFilterTypeBwcc.Gaussian:
                    channelFilterType = ChannelFilterType.Gaussian;
                    break;
                case ChannelFilterTypeBwcc.FlattopGaussian:
                    channelFilterType = ChannelFilterType.FlattopGaussian;
                    break;
                case ChannelFilterTypeBwcc.RootNyquist:
                    channelFilterType = ChannelFilterType.RootNyquist;
                    break;
                case ChannelFilterTypeBwcc.Nyquist:
                    channelFilterType = ChannelFilterType.Nyquist;
                    break;
                default:
                    channelFilterType = ChannelFilterType.Square;
                    break;
            }
            return channelFilterType;
		}

        /// <summary>
        /// This method converts a ChannelFilterType to a ChannelFilterTypeBwcc.
        /// </summary>
        /// <param name="channelFilterType">ChannelFilterType</param>
        /// <returns>ChannelFilterTypeBcwwc</returns>
	    public static ChannelFilterTypeBwcc MapChannelFilterTypeToChannelFilterTypeBwcc(ChannelFilterType channelFilterType)
        {
            // Inverse of the Bwcc-to-type mapping; keep both switches in step when a shape is
            // added, since a value missing from either one falls to Square.
            ChannelFilterTypeBwcc channelFilterTypeBwcc;
            switch (channelFilterType)
            {
                case ChannelFilterType.Square10:
                    channelFilterTypeBwcc = ChannelFilterTypeBwcc.Square10;
                    break;
                case ChannelFilterType.Gaussian:
                    channelFilterTypeBwcc = ChannelFilterTypeBwcc.Gaussian;
                    break;
                case ChannelFilterType.FlattopGaussian:
                    channelFilterTypeBwcc = ChannelFilterTypeBwcc.FlattopGaussian;
                    break;
                case ChannelFilterType.RootNyquist:
                    channelFilterTypeBwcc = ChannelFilterTypeBwcc.RootNyquist;
                    break;
                case ChannelFilterType.Nyquist:
                    channelFilterTypeBwcc = ChannelFilterTypeBwcc.Nyquist;
                    break;
                default:
                    channelFilterTypeBwcc = ChannelFilterTypeBwcc.Square;
                    break;
            }
            return channelFilterTypeBwcc;
        }


        /// <summary>
        /// Mapping from MAC ChannelFilterTyes enum to MAC RBWType
        /// </summary>
        /// <param name="channelFilterType">Channel Filter Type in Measurement layer</param>
        /// <returns>RBWType in MAC layer</returns>
        public static RBWType MapChannelFilterTypeToMacRBWType(ChannelFilterType channelFilterType)
        {
            // SA is the starting value, so only Gaussian yields RBWType.Gaussian. Square10,
            // FlattopGaussian, RootNyquist, Nyquist and Square all return SA, and the Square
            // branch leaves the value as it was.
            RBWType rbwMode = RBWType.SA;
            if (channelFilterType == ChannelFilterType.Gaussian)
            {
                rbwMode = RBWType.Gaussian;
            }
            else if(channelFilterType == ChannelFilterType.Square)
            {
                rbwMode = RBWType.SA;
            }

            return rbwMode;
        }
      

		/// <summary>
		/// Mapper from Measurement to MAC GateMethod.
		/// </summary>
		public static GateMethod ToMac(Agilent.Physics.GateMethod gateMethod)
		{
			// The using alias makes GateMethod and Agilent.Physics.GateMethod the same enum, so
			// None, FFT and Span come back as the value passed in.
			GateMethod macGateMethod;

			switch (gateMethod)
			{
				case Agilent.Physics.GateMethod.None:    
					macGateMethod = GateMethod.None;
					break;
				case Agilent.Physics.GateMethod.FFT:
					macGateMethod = GateMethod.FFT;
					break;
				case Agilent.Physics.GateMethod.Span:
					macGateMethod = GateMethod.Span;
					break;
				default:
					// Any other value fires a debug assertion naming this method and the value,
					// then the method still returns None so the caller gets a usable result.
					AssertUtil.DebugAssert(System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
					                       false,
					                       gateMethod + " is not supported.");
					macGateMethod = GateMethod.None;
					break;
			}
			return macGateMethod;
		}

		/// <summary>
		/// converts a Measurement detector type to a MAC layer type. Make sure these maps are the same
		/// as those in dataprocessor::setdetectortype and DataProcessor::IsGain
		/// getPresettings is in DesignOnly.cpp
		/// </summary>
		public static DetectorMode SetDetectorType(Detector detector)
		{
		    // Each listed detector maps to the like-named DetectorMode, except Detector.RmsMIL,
		    // which becomes QpRmsMIL; any detector without a case returns Normal.
		    switch (detector)
		    {
		        case Detector.Normal:
		            return DetectorMode.Normal;
		        case Detector.PeakFast:
                    return DetectorMode.PeakFast;
		        case Detector.Sample:
		            return DetectorMode.Sample;
		        case Detector.Negative:
		            return DetectorMode.Negative;
		        case Detector.RmsMIL:
		            return DetectorMode.QpRmsMIL;
		        case Detector.QpRmsCISPR:
		            return DetectorMode.QpRmsCISPR;
		        case Detector.QpAvgCISPR:
		            return DetectorMode.QpAvgCISPR;
                case Detector.QpPkCISPR:
                    return DetectorMode.QpPkCISPR;
		        default:
		            return DetectorMode.Normal;
		    }
		}

		/// <summary>
		/// converts a Measurement detector type to a MAC layer type. Some detector modes have been renamed
		/// the numbers may not be that same
		/// </summary>
		public static DetectorMode SetDetectorType(DetectorMAM detector)
		{
            // Chosen when the caller passes a DetectorMAM. Its QpRmsMIL member reaches the same
            // mode that Detector.RmsMIL reaches in the other overload, and unlisted values
            // likewise return Normal.
            switch (detector)
            {
                case DetectorMAM.Normal:
                    return DetectorMode.Normal;
                case DetectorMAM.PeakFast:
                    return DetectorMode.PeakFast;
                case DetectorMAM.Sample:
                    return DetectorMode.Sample;
                case DetectorMAM.Negative:
                    return DetectorMode.Negative;
                case DetectorMAM.QpRmsMIL:
                    return DetectorMode.QpRmsMIL;
                case DetectorMAM.QpRmsCISPR:
                    return DetectorMode.QpRmsCISPR;
                case DetectorMAM.QpAvgCISPR: 
                    return DetectorMode.QpAvgCISPR;
                case DetectorMAM.QpPkCISPR:
                    return DetectorMode.QpPkCISPR;
                default:
                    return DetectorMode.Normal;
            }
        }

        /// <summary>
        /// Off when the preamp is off, whatever the band; when on, LowNoise gives LowBand and
        /// HighBand gives HighBand.
        /// </summary>
        public static PreAmpMode SetPreampMode(bool state, PreampBand band)
        {
            // current defaults to Lownoise, highband
            if (state) // preamp is on
            {
                if (band == PreampBand.LowNoise)
                {
                    return PreAmpMode.LowBand;
                }
                else if (band == PreampBand.HighBand)
                {
                    return PreAmpMode.HighBand;
                }
            }
            else
            {
                return PreAmpMode.Off;
            }
            // Reached only when the preamp is on and the band is neither LowNoise nor HighBand;
            // that case also returns Off.
            return PreAmpMode.Off;
        }
	}

}
