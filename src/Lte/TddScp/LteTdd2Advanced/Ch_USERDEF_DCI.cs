/*
 * User-defined DCI entry: format, information and padding sizes, RNTI, UE antenna and search
 * space, with raw per-transmission Data strings in the Ch_USERDEF_PDCCH_Tx array; the sizes are
 * not checked against the data.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_USERDEF_DCI
	{
		#region Public Properties
		public bool State { get; set; }
		public DciFormat Format { get; set; }
		public int DataInfoSize { get; set; }
		public int DataPaddingSize { get; set; }
		public int RNTI { get; set; }
		public PdcchUETxAntenna UETxAntenna { get; set; }
		public PdcchSearchSpace SearchSpace { get; set; }
		public Ch_USERDEF_PDCCH_Tx[] TxParam { get; set; }
		#endregion
	}
}
