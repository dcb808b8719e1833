/*
 * Wraps the UserPortLine dictionary entry as a dependency node with no superiors and no behaviour
 * of its own.
 */
using System;
using IO = BriroDor.InstInterfaces;
using C = Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
	public class UserPortLineDepInfo : C.DataObjDepInfo
	{
		#region Constructors
        public UserPortLineDepInfo(IO.IDataDictionary info)
			: base(info["UserPortLine"], info, new Type[] { })		
		{}
		#endregion
    }
}
