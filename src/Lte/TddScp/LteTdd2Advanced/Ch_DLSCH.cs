using System;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using BriroDor.Dsp;
using BriroDor.UI;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using BriroDor.Hooks;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	/// <summary>
	/// Downlink shared channel settings for the older model. This type has no P_A, transmission
	/// mode or UE-specific reference-signal power or port fields.
	/// </summary>
	public class Ch_DLSCH : IParam
	{
		/// <summary>
		/// Highest redundancy version index, so valid RV values are 0 to 3.
		/// </summary>
		public const int MaxRvIndex = 3;

		#region Public Properties

		public bool State { get; set; }

		/// <summary>
		/// PDSCH Power
		/// </summary>
		public decimal Power { get; set; }

		/// <summary>
		/// RNTI
		/// </summary>
		public int RNTI { get; set; }

		public bool Scrambling { get; set; }

		/// <summary>
		/// UE Specific Reference Signal State
		/// </summary>
		public bool UESpecificRefSigState { get; set; }

		public DiversityMethod DiversityMethod { get; set; }

		public PrecodingMethod PrecodingMethod { get; set; }

		public NumberOfLayers NumberOfLayers { get; set; }

		public NumberOfCodewords NumberOfCodewords { get; set; }

		/// <summary>
		/// Codebook Index
		/// </summary>
		public int CodebookIndex { get; set; }

		public UECategory UECategory { get; set; }

		/// <summary>
		/// RV Index Configuration
		/// </summary>
		public DlschRVIndexConfiguration RVIndexConfig { get; set; }

		/// <summary>
		/// RV Index Sequence
		/// </summary>
		public string RVIndexSequence { get; set; }

		/// <summary>
		/// Data for the first codeword. Data1 is used when a second codeword is configured.
		/// </summary>
		public string Data { get; set; }

		public string Data1 { get; set; }

		/// <summary>
		/// ModCoding set by Manual/Automatic Configuration
		/// </summary>
		public TxSettingMode TxSettingMode { get; set; }

		/// <summary>
		/// Coding State
		/// </summary>
		public bool CodingState { get; set; }

		/// <summary>
		/// Virtual Resource Block(VRB) type
		/// </summary>
		public VRBType VirtualResourceBlockType { get; set; }

		/// <summary>
		/// Resource Allocation(RA) Type
		/// </summary>
		public RAType ResourceAllocationType { get; set; }

		/// <summary>
		/// PDSCH parameters per Allocation
		/// </summary>
		public Ch_PDSCH[] TxParam { get; set; }
		#endregion
	}
}
