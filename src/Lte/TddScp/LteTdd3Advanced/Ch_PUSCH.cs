/*
 * Per-allocation PUSCH settings for one UL-SCH transmission: retransmit flag, MCS, TBS index,
 * block size, modulation and RV index, DMRS power and N2, and three optional uplink control
 * blocks.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_PUSCH
	{
		#region Public Properties
		public bool State { get; set; }
		public bool Retransmit { get; set; }
		public int McsIndex { get; set; }
		public int TbsIndex { get; set; }
		public int TrBlockSize { get; set; }
		public ModulationType ModType { get; set; }
		public int RvIndex { get; set; }
		/// <summary>
		/// RbOffset and RbSize are arrays, unlike the single values in Ch_ULSCH_PDCCH_Tx, and this
		/// class does not tie their lengths together.
		/// </summary>
		public int[] RbOffset { get; set; }
		public int[] RbSize { get; set; }
		public decimal DmrsPower { get; set; }
		public int DmrsN2 { get; set; }
		/// <summary>
		/// HARQ-ACK, RI and CQI/PMI each have a bool switch, an info value, a size and an offset
		/// index; nothing here derives a size from its info.
		/// </summary>
		public bool HarqAck { get; set; }
		public FeedbackMode HarqAckFeedbackMode { get; set; }
		public int HarqAckNbundled { get; set; }
		public string HarqAckInfo { get; set; }
		public int HarqAckInfoSize { get; set; }
		public int HarqAckOffsetIndex { get; set; }
		public bool Ri { get; set; }
		public RiInfoDataType RiInfo { get; set; }
		public RiInfoType RiInfoSize { get; set; }
		public int RiOffsetIndex { get; set; }
		public bool CqiPmi { get; set; }
		public string CqiPmiInfo { get; set; }
		public int CqiPmiInfoSize { get; set; }
		public int CqiPmiOffsetIndex { get; set; }
		#endregion
	}
}
