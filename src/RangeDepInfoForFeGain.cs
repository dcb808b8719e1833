using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// RangeDepInfoForFeGain
	/// This class attaches Amplitude Range to Range Dependency Object.
	/// </summary>
	public class RangeDepInfoForFeGain : DataObjDepInfo
	{
		/// <summary>
		/// This has no superiors; it only exposes "RangeInDbm" to the dependents.
		/// </summary>
		public RangeDepInfoForFeGain(IDataDictionary info) 
			: base(info["RangeInDbm"], info, null, null)
		{
			
		}
	}
}
