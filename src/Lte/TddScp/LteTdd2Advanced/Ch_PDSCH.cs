/*
 * Per-allocation PDSCH settings in which every transport value is duplicated for two codewords by
 * the 0 and 1 suffixes: retransmit flag, MCS, TBS index, block size, modulation and RV index.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_PDSCH
	{
		#region Public Properties
		public bool State { get; set; }
		public bool Retransmit0 { get; set; }
		public bool Retransmit1 { get; set; }
		public int McsIndex0 { get; set; }
		public int McsIndex1 { get; set; }
		public int TbsIndex0 { get; set; }
		public int TbsIndex1 { get; set; }
		public int TrBlockSize0 { get; set; }
		public int TrBlockSize1 { get; set; }
		public ModulationType ModType0 { get; set; }
		public ModulationType ModType1 { get; set; }
		public int RvIndex0 { get; set; }
		public int RvIndex1 { get; set; }
		public int Subset { get; set; }
		public bool DeltaShift { get; set; }
		/// <summary>
		/// RbgBitmap is a free string and RbOffset and RbSize are plain ints; this class checks
		/// none of them against each other or the bandwidth.
		/// </summary>
		public string RbgBitmap { get; set; }
		public DlschRBGap RBGap { get; set; }
		public int RbOffset { get; set; }
		public int RbSize { get; set; }
		#endregion
	}
}
