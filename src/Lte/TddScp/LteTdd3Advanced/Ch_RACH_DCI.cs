/*
 * RACH DCI entry: format, information and padding sizes, RNTI, UE antenna and search space, with
 * per-transmission preamble settings in this namespace's Ch_RACH_PDCCH_Tx array.
 */
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_RACH_DCI
	{
		#region Public Properties
		public bool State { get; set; }
		public DciFormat Format { get; set; }
		public int DataInfoSize { get; set; }
		public int DataPaddingSize { get; set; }
		public int RNTI { get; set; }
		public PdcchUETxAntenna UETxAntenna { get; set; }
		public PdcchSearchSpace SearchSpace { get; set; }
		public Ch_RACH_PDCCH_Tx[] TxParam { get; set; }
		#endregion
	}
}
