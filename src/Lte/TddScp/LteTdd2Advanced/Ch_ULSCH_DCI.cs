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
	/// Uplink grant DCI. On top of the fields shared with the other DCI types, it carries the PUSCH
	/// hopping settings that the grant signals.
	/// </summary>
	public class Ch_ULSCH_DCI
	{
		#region Public Properties

		/// <summary>
		/// This property controls whether the DCI UL Resource Alloc Config is generated for the PDCCH channel.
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
		/// These hopping fields mirror those on Ch_ULSCH and are stored separately, so the two sets
		/// can hold different values.
		/// </summary>
		public FrequencyHoppingMode PuschHoppingMode { get; set; }

		public FrequencyHoppingType PuschHoppingType { get; set; }

		public int PuschHoppingOffset { get; set; }

		public int PuschHoppingSubbands { get; set; }


		/// <summary>
		/// Per-transmission grant contents, such as MCS, resource blocks, TPC and PDCCH placement.
		/// </summary>
		public Ch_ULSCH_PDCCH_Tx[] TxParam { get; set; }

		#endregion 
	}
}
