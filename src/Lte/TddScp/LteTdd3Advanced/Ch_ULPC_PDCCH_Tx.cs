/*
 * One power control PDCCH transmission: TPC bits as a string, plus aggregation level, candidate
 * and CCE offset.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_ULPC_PDCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public string TpcBits { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}
