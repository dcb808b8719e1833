/*
 * Uplink power control DCI entry with format, information and padding sizes, RNTI, UE antenna and
 * search space, and its TPC transmissions in this namespace's Ch_ULPC_PDCCH_Tx array.
 */
using System.Xml.Serialization;
using BriroDor.Vsa;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_ULPC_DCI
	{
		#region Public Properties
		public bool State { get; set; }
		public DciFormat Format { get; set; }
		public int DataInfoSize { get; set; }
		public int DataPaddingSize { get; set; }
		public int RNTI { get; set; }
		public PdcchUETxAntenna UETxAntenna { get; set; }
		public PdcchSearchSpace SearchSpace { get; set; }
		public Ch_ULPC_PDCCH_Tx[] TxParam { get; set; }
		#endregion
	}
}
