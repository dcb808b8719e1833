/*
 * Per-transmission values for an uplink power control DCI entry: TPC bits kept as a string, plus
 * the aggregation level, candidate and CCE offset that place it on the PDCCH.
 */
using System.Xml.Serialization;
using BriroDor.UI;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using Agilent.Physics;
using BriroDor.Vsa.Assets;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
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
