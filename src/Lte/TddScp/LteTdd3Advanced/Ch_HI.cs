/*
 * PHICH settings in the same shape as the LteTdd2Advanced Ch_HI, except that its jagged
 * PhichTxParam holds this namespace's Ch_PHICH_Tx, which declares an explicit parameterless
 * constructor.
 */
using System.Xml.Serialization;
using BriroDor.Vsa;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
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
