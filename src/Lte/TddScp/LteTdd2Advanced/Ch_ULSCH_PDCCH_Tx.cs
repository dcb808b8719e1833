/*
 * Per-transmission uplink grant values in a UL-SCH DCI entry: MCS, resource block offset and size,
 * NDI, PUSCH TPC, DMRS cyclic shift, DAI, UL index and CQI request, plus PDCCH placement by
 * aggregation level, candidate and CCE offset.
 */
using System.Xml.Serialization;
using BriroDor.UI;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using Agilent.Physics;
using BriroDor.Vsa.Assets;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_ULSCH_PDCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public int McsIndex { get; set; }
		public int RbOffset { get; set; }
		public int RbSize { get; set; }
		public bool NDI { get; set; }
		public PuschTpc PuschTpc { get; set; }
		public int DmrsCyclicShift { get; set; }
		public int DAI { get; set; }
		public int ULIndex { get; set; }
		public bool CqiRequest { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}
