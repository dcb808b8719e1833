/*
 * User-defined DCI entry: format, information and padding sizes, RNTI, UE antenna and search
 * space, with raw per-transmission payloads in this namespace's Ch_USERDEF_PDCCH_Tx array.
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
	public class Ch_USERDEF_DCI
	{
		#region Public Properties
		public bool State { get; set; }
		public DciFormat Format { get; set; }
		/// <summary>
		/// DataInfoSize and DataPaddingSize are set independently of each entry's Data string;
		/// nothing here derives one from the other.
		/// </summary>
		public int DataInfoSize { get; set; }
		public int DataPaddingSize { get; set; }
		public int RNTI { get; set; }
		public PdcchUETxAntenna UETxAntenna { get; set; }
		public PdcchSearchSpace SearchSpace { get; set; }
		public Ch_USERDEF_PDCCH_Tx[] TxParam { get; set; }
		#endregion
	}
}
