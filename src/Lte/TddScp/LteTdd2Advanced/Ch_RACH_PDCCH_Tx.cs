/*
 * Per-transmission values for a RACH DCI entry: preamble and PRACH mask index, plus the
 * aggregation level, candidate and CCE offset that every *_PDCCH_Tx class uses for PDCCH
 * placement.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.UI;
using Agilent.Physics;
using BriroDor.Vsa.Assets;
using BriroDor.Dsp;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_RACH_PDCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public int PreambleIndex { get; set; }
		public int PrachMaskIndex { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}
