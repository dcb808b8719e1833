/*
 * Wraps the RBW auto flag as a node; the second constructor passes a null superior list along with
 * an explicit name.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class RbwAutoDepInfo : DataObjDepInfo
	{
        public RbwAutoDepInfo(IBooleanParameter rbwAuto)
			: base(rbwAuto)
		{
		}

        public RbwAutoDepInfo(IBooleanParameter rbwAuto, string name)
            : base(rbwAuto, null, name) { 
        }
	}
}
