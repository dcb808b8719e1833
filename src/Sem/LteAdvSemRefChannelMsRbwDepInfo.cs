/*
 * Binds the shared reference-channel RBW dependency logic to device index 1. The base gets that
 * index, the fixed list of superior entry names below and its own name "RbwDepInfo_MsRefCh".
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Sem
{
	public class LteAdvSemRefChannelMsRbwDepInfo : LteAdvSemRefChannelRbwDepInfo
	{
		/// <summary>
		/// Index 1 picks the MS element of every per-device array the base class reads, such as
		/// ChanResBW, ChanResBWAuto, SemChanSpanAutoMan and ChanSpan.
		/// </summary>
		private const int deviceIndexForMs = 1;

		public LteAdvSemRefChannelMsRbwDepInfo(IDataDictionary dictionary) :
			base(dictionary, deviceIndexForMs, superiors, "RbwDepInfo_MsRefCh")
		{
		}

		/// <summary>
		/// Static initializers run before any instance constructor, so this array is ready when the
		/// constructor hands it to the base even though it is declared below. It differs from the
		/// BTS list only in the three _MsRefCh entries.
		/// </summary>
		private static string[] superiors = new[]
		                                        {
		                                            "RbwAutoDepInfo_MsRefCh",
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
													"ChanSpanAutoDepInfo_MsRefCh",
													"AcquisitionSpanDepInfo_MsRefCh"
		                                        };
	}
}
