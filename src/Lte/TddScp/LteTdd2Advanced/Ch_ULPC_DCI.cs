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
	/// Uplink power-control DCI. Each TxParam entry carries its TPC bits as a string.
	/// </summary>
	public class Ch_ULPC_DCI
	{
		#region Public Properties

		/// <summary>
		/// This property controls whether the DCI is generated for the PDCCH channel.
		/// </summary>
		public bool State { get; set; }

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
		/// A null or empty array leaves this DCI with no transmissions.
		/// </summary>
		public Ch_ULPC_PDCCH_Tx[] TxParam { get; set; }

		#endregion 
	}
}
