using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// PhaseNoiseOptAutoDepInfo
	/// attaches PhaseNoiseOptAuto Storage parameter to PhaseNoiseOptAuto Dependency Object
	/// </summary>
	public class PhaseNoiseOptAutoDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// This has no superiors and no Adjust, so it only exposes the auto flag as a dependency
		/// node that PhaseNoiseOptDepInfo depends on.
		/// </summary>
		public PhaseNoiseOptAutoDepInfo(IDataDictionary data) 
			: base(GetExternalObject(data), data)
		{
		}

		/// <summary>
		/// Gets the external object from the _data instance variable and returns it.
		/// </summary>
		/// <param name="data">Passed in instead of using a member variable _data since this is a static method.</param>
		/// <returns>the extrenalObject</returns>
		static private IBooleanParameter GetExternalObject(IDataDictionary data)
		{
			// The two spellings of the key are tried in the same order as in PhaseNoiseOptDepInfo.
			IBooleanParameter externalObject = data["PhaseNoiseOptAuto"] as IBooleanParameter;
			if(externalObject == null)
			{
				externalObject =  data["Phase Noise Opt Auto"] as IBooleanParameter;
			}
			return externalObject;
		}
	}
}
