/*
 * Wraps the "Average Type Auto" data object as a dependency node registered with no superior
 * types.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.GPSA.Deps
{
	public class AverageTypeAutoDepInfo : DataObjDepInfo
	{
		private static Type[] _sups = new Type[0];

		public AverageTypeAutoDepInfo(IDataDictionary info)
		  : base((object)info["Average Type Auto"], info, _sups)
		{
		}
	}
}
