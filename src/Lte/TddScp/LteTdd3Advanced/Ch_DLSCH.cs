/*
 * Settings for one DL-SCH in the LteTdd3Advanced model: power with P_A, logical channel type,
 * RNTI, scrambling, transmission mode, UE-specific reference signal state, power, port and
 * weights, layer, codeword, codebook and precoding choices, RV index handling, data strings and
 * resource allocation types. Per-allocation values live in TxParam, whose Ch_PDSCH is this
 * namespace's class, the one that adds N_1A_PRB.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using BriroDor.Dsp;
using BriroDor.UI;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using Keysight.Ccl;
using Keysight.SA.Data;
using Keysight.SA.Graph;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_DLSCH : IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public DlschP_AType P_A { get; set; }
		public decimal Power { get; set; }
		public LogicChannelType LogicChannelType { get; set; }
		public int RNTI { get; set; }
		public bool Scrambling { get; set; }
		public TransmissionMode TransmissionMode { get; set; }
		public bool UESpecificRefSigState { get; set; }
		public decimal UESpecificRefSigPower { get; set; }
		public UESpecificRefSigPort UESpecificRefSigPort { get; set; }
		/// <summary>
		/// Both weight values are plain strings, which this class neither parses nor checks.
		/// </summary>
		public string UESpecificRefSigWeight { get; set; }
		public string UESpecificRefSigWeightPort8 { get; set; }
		public DiversityMethod DiversityMethod { get; set; }
		public PrecodingMethod PrecodingMethod { get; set; }
		public NumberOfLayers NumberOfLayers { get; set; }
		public NumberOfCodewords NumberOfCodewords { get; set; }
		public int CodebookIndex { get; set; }
		public UECategory UECategory { get; set; }
		public DlschRVIndexConfiguration RVIndexConfig { get; set; }
		public string RVIndexSequence { get; set; }
		public string Data { get; set; }
		public string Data1 { get; set; }
		public TxSettingMode TxSettingMode { get; set; }
		public bool CodingState { get; set; }
		public VRBType VirtualResourceBlockType { get; set; }
		public RAType ResourceAllocationType { get; set; }
		public Ch_PDSCH[] TxParam { get; set; }
		#endregion
	}
}
