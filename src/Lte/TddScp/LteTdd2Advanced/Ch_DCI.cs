/*
 * Groups the downlink control settings into one IDci object: a PDCCH allocation array, an array of
 * DL-SCH DCI entries, and single UL-SCH, RACH, uplink power control and user-defined DCI entries,
 * each with its own State switch and TxParam array.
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

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_DCI : IDci, IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public bool Scrambling { get; set; }
		public int[] PdcchAllocation { get; set; }
		public Ch_DLSCH_DCI[] DlschDciParam { get; set; }
		public Ch_ULSCH_DCI UlschDciParam { get; set; }
		public Ch_RACH_DCI RachDciParam{ get; set; }
		public Ch_ULPC_DCI UlpcDciParam{ get; set; }
		public Ch_USERDEF_DCI UserDefDciParam { get; set; }
		#endregion
	}
}
