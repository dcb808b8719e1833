/*
 * IHiParam settings holder for PHICH: duration, allocation and mi definition, a per-group maximum
 * array, and a jagged PhichTxParam array whose inner rows may differ in length or be null.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_HI : IHiParam, IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public PhichDuration PhichDuration { get; set; }
		public int[] PhichMaxGrpNums { get; set; }
		public PhichAllocation PhichAllocation { get; set; }
		public PhichMiDefinition PhichMiDefinition { get; set; }
		public bool Scrambling { get; set; }
		public Ch_PHICH_Tx[][] PhichTxParam { get; set; }
		#endregion
	}
}
