using BriroDor.InstInterfaces;
using Common.DR;

using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    ///    Dependency Info class to control constraint on Reference Level.
    /// </summary>
	public class RefLevelDepInfo : DataObjDepInfo
	{
		#region Methods.
		
		/// <see cref="Common.DR.DependencyInfo"/>.
		public RefLevelDepInfo(IDataDictionary info)
            : base(info["ReferenceLevel"], info, new Type[] { })
		{
		}
		
		#endregion
	}
}
