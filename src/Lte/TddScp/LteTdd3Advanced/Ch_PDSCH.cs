using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	/// <summary>
	/// Per-allocation PDSCH parameters. Fields ending in 0 apply to codeword 0, and fields ending
	/// in 1 apply to codeword 1.
	/// </summary>
	public class Ch_PDSCH
	{
		#region Public Properties

		public bool State { get; set; }

		/// <summary>
		/// Is Retransmition indicator for codeword 0
		/// </summary>
		public bool Retransmit0 { get; set; }

		/// <summary>
		/// Is Retransmition indicator for codeword 1
		/// </summary>
		public bool Retransmit1 { get; set; }

		/// <summary>
		/// MCS Index for codeword 0
		/// </summary>
		public int McsIndex0 { get; set; }

		/// <summary>
		/// MCS Index for codeword 1
		/// </summary>
		public int McsIndex1 { get; set; }

		/// <summary>
		/// TBS Index for codeword 0
		/// </summary>
		public int TbsIndex0 { get; set; }

		/// <summary>
		/// TBS Index for codeword 1
		/// </summary>
		public int TbsIndex1 { get; set; }

		/// <summary>
		/// Transport Block Size for codeword 0
		/// </summary>
		public int TrBlockSize0 { get; set; }

		/// <summary>
		/// Transport Block Size for codeword 1
		/// </summary>
		public int TrBlockSize1 { get; set; }

		/// <summary>
		/// Modulation Type for codeword 0
		/// </summary>
		public ModulationType ModType0 { get; set; }

		/// <summary>
		/// Modulation Type for codeword 1
		/// </summary>
		public ModulationType ModType1 { get; set; }

		/// <summary>
		/// RV Index value for codeword 0
		/// </summary>
		public int RvIndex0 { get; set; }

		/// <summary>
		/// RV Index value for codeword 1
		/// </summary>
		public int RvIndex1 { get; set; }

		/// <summary>
		/// Subset
		/// </summary>
		public int Subset { get; set; }

		/// <summary>
		/// Newer model only. The older Ch_PDSCH has no N_1A_PRB field.
		/// </summary>
		public PdschN_1A_PRBType N_1A_PRB { get; set; }

		public bool DeltaShift { get; set; }

		/// <summary>
		/// RBG Bitmap for DL Resource Alloc Type 0
		/// </summary>
		public string RbgBitmap { get; set; }

		/// <summary>
		/// RB Gap
		/// </summary>
		public DlschRBGap RBGap { get; set; }

		/// <summary>
		/// Resource Block offset
		/// </summary>
		public int RbOffset { get; set; }

		/// <summary>
		/// Resource Block Size
		/// </summary>
		public int RbSize { get; set; }
		#endregion
	}
}
