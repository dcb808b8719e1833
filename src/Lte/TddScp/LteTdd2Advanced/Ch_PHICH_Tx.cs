/*
 * One PHICH entry: on/off, group and sequence index, and an array of HI values; [Serializable]
 * allows binary serialization.
 */
using System;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	[Serializable]
	public class Ch_PHICH_Tx
	{
		public bool PhichState { get; set; }
		public int PhichGrpIndex { get; set; }
		public int PhichSeqIndex { get; set; }
		public PhichHiType[] PhichHI { get; set; }
	}
}
