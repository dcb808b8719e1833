/*
 * Adds the sweep time auto rule value as a node with no adjusting logic.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class SweepTimeAutoRuleDepInfo : DataObjDepInfo
	{
		public SweepTimeAutoRuleDepInfo(IEnumParameter sweepTimeAutoRule)
			: base(sweepTimeAutoRule)
		{
		}
	}
}
