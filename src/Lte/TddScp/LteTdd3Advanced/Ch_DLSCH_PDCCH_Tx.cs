/*
 * Per-transmission values for a DL-SCH DCI entry: PUCCH TPC, DAI, PMI confirmation, power offset,
 * codeword swap, and the PDCCH aggregation level, candidate and CCE offset, plus SCID, which the
 * LteTdd2Advanced version does not have.
 */
using System.Xml.Serialization;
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
	public class Ch_DLSCH_PDCCH_Tx
	{
		/// <summary>
		/// SCID is a public field, not a property: XmlSerializer still writes it, but code that
		/// reflects only over properties will skip it.
		/// </summary>
		public int SCID;

		#region Public Properties

		/// <summary>
		/// This property controls whether the PDCCH is generated.
		/// </summary>
		public bool State { get; set; }
		public PucchTpc PucchTpc { get; set; }
		public int DAI { get; set; }
		public PMIConfirm PMIConfirm { get; set; }
		public DLPowerOffset DLPowerOffset { get; set; }
		public bool CodewordSwap { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}
