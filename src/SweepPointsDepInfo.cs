/*
 * Adds the sweep points value as a node with no superiors or rules of its own.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class SweepPointsDepInfo : DataObjDepInfo
	{
		public SweepPointsDepInfo(IIntParameter sweepPoints)
			: base(sweepPoints)
		{
		}
	}
}
