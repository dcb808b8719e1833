/*
 * Wraps the sweep time auto flag as a node; the second constructor passes a null superior list and
 * an explicit name.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class SweepTimeAutoDepInfo : DataObjDepInfo
	{
		public SweepTimeAutoDepInfo(IBooleanParameter sweepTimeAuto)
			: base(sweepTimeAuto)
		{
		}

        public SweepTimeAutoDepInfo(IBooleanParameter sweepTimeAuto, string name)
            : base(sweepTimeAuto, null, name)
		{
		}
	}
}
