/*
 * Wraps the LISNPEarth dictionary entry as a dependency node with no superiors and no behaviour of
 * its own.
 */
using System;
using IO = BriroDor.InstInterfaces;
using C = Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
	public class LISNPEarthDepInfo : C.DataObjDepInfo
	{
		#region Constructors
		public LISNPEarthDepInfo(IO.IDataDictionary info)
			: base(info["LISNPEarth"], info, new Type[] { })		
		{}
		#endregion
	}
}
