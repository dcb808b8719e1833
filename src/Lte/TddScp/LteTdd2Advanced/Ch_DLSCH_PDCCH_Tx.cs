/*
 * Per-transmission values for one DL-SCH DCI entry: PUCCH TPC, DAI, PMI confirmation, power offset
 * and codeword swap, plus the aggregation level, candidate and CCE offset that place it on the
 * PDCCH.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using BriroDor.Dsp;
using BriroDor.UI;
using BriroDor.Vsa.Assets;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_DLSCH_PDCCH_Tx
	{
		#region Public Properties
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
