/*
 * One user-defined PDCCH transmission: a raw Data string, plus the aggregation level, candidate
 * and CCE offset that place it on the PDCCH; Data is not parsed or validated here.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using BriroDor.UI;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using Agilent.Physics;
using BriroDor.Vsa.Assets;
using BriroDor.Dsp;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_USERDEF_PDCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public string Data { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}
