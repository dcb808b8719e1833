using System;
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

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	/// <summary>
	/// Downlink assignment DCI for the older model. Unlike the other DCI types, it has a
	/// MappingIndex and a DciTxCouple setting.
	/// </summary>
	public class Ch_DLSCH_DCI
	{
		#region Public Properties

		/// <summary>
		/// This property controls whether the DCI DL Resource Alloc Config is generated for the PDCCH channel.
		/// </summary>
		public bool State { get; set; }

		/// <summary>
		/// DCI Mapping Index
		/// </summary>
		public int MappingIndex { get; set; }

		/// <summary>
		/// DCI Format
		/// </summary>
		public DciFormat Format { get; set; }

		/// <summary>
		/// DCI Information Data size
		/// </summary>
		public int DataInfoSize { get; set; }

		/// <summary>
		/// DCI Information Data Padding size
		/// </summary>
		public int DataPaddingSize { get; set; }

		/// <summary>
		/// RNTI
		/// </summary>
		public int RNTI { get; set; }

		/// <summary>
		/// UE TX Antenna
		/// </summary>
		public PdcchUETxAntenna UETxAntenna { get; set; }

		public PdcchSearchSpace SearchSpace { get; set; }

		/// <summary>
		/// Coupling mode between this DCI and its transmissions, as given by the DciTxCouple enum.
		/// </summary>
		public DciTxCouple DciTxCouple { get; set; }

		/// <summary>
		/// Per-transmission PDCCH fields, such as TPC, DAI, PMI confirmation and CCE placement.
		/// </summary>
		public Ch_DLSCH_PDCCH_Tx[] TxParam { get; set; }

		#endregion 
	}
}
