/*
 * IPucchParam holder for the PUCCH settings common to all transmissions (power, RNTI, N_RB, N_CS,
 * N2, delta shift, hopping), with one Ch_PUCCH_Tx per transmission in TxParam.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_PUCCH : IPucchParam, IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public int RNTI { get; set; }
		public bool Scrambling { get; set; }
		public bool CodingState { get; set; }
		public int N_RB { get; set; }
		public int N_CS { get; set; }
		public int N2 { get; set; }
		public int DeltaShift { get; set; }
		public HoppingType Hopping { get; set; }
		public Ch_PUCCH_Tx[] TxParam { get; set; }
		#endregion
	}
}
