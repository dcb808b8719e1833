/*
 * Binds the shared reference-channel RBW dependency logic to device index 0. The base gets that
 * index, the fixed list of superior entry names below and its own name "RbwDepInfo_BtsRefCh".
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Sem
{
	public class LteAdvSemRefChannelBtsRbwDepInfo : LteAdvSemRefChannelRbwDepInfo
	{
		/// <summary>
		/// Index 0 picks the BTS element of every per-device array the base class reads, such as
		/// ChanResBW, ChanResBWAuto, SemChanSpanAutoMan and ChanSpan.
		/// </summary>
		private const int deviceIndexForBts = 0;

		public LteAdvSemRefChannelBtsRbwDepInfo(IDataDictionary dictionary) :
			base(dictionary, deviceIndexForBts, superiors, "RbwDepInfo_BtsRefCh")
		{
		}

		/// <summary>
		/// Static initializers run before any instance constructor, so this array is ready when the
		/// constructor hands it to the base even though it is declared below. It differs from the
		/// MS list only in the three _BtsRefCh entries.
		/// </summary>
		private static string[] superiors = new[]
		                                        {
		                                            "RbwAutoDepInfo_BtsRefCh",
													"NonContiguousMeasRegionDepInfo",
													"PowerReferenceType",
													"CarrierRefFreq",
													"ComponentCarrierFreqOffsetArray",
													"NumComponentCarriers",
													"CarrierAllocation",
													"AllocationBreakPoint",
													"CarrierIndex",
													"MeasureCarrier",
													"SemIntegBwDepInfo0",
                                                    "SemIntegBwDepInfo1",
                                                    "SemIntegBwDepInfo2",
                                                    "SemIntegBwDepInfo3",
                                                    "SemIntegBwDepInfo4",
													"ChanSpanAutoDepInfo_BtsRefCh",
													"AcquisitionSpanDepInfo_BtsRefCh"
		                                        };
	}
}
