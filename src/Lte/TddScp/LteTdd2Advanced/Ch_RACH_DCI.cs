using System.Xml.Serialization;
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
	/// RACH DCI for the older model. Its shape matches the newer Ch_RACH_DCI, but the two types are
	/// separate.
	/// </summary>
	public class Ch_RACH_DCI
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

		public Ch_RACH_PDCCH_Tx[] TxParam { get; set; }

		#endregion

	}
}
