/*
 * Plain IParam settings holder for one broadcast channel: state, power, master-information-block
 * and coding switches, a Data string, PayloadSize, scrambling and a start SFN number, none of them
 * checked against each other.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_BCH : IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public bool AutoMasterInformationBlock { get; set; }
		public bool CodingState { get; set; }
		public string Data { get; set; }
		public int PayloadSize { get; set; }
		public bool Scrambling { get; set; }
		public int SFNStartNumber { get; set; }
		#endregion
	}
}
