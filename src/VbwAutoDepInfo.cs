/*
 * Wraps the VBW auto flag as a node; the second constructor passes a null superior list and an
 * explicit name.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class VbwAutoDepInfo : DataObjDepInfo
	{
        public VbwAutoDepInfo(IBooleanParameter vbwAuto)
			: base(vbwAuto)
		{
		}
        public VbwAutoDepInfo(IBooleanParameter vbwAuto,string name)
            : base(vbwAuto, null, name)
		{
		}

	}
}
