using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// ExtGainBtsDepInfo
	/// 
	/// This class attaches ExtGainBtsDb data to ExtGainBtsDb Dependency Object.
	/// 
	/// </summary>
	public class ExtGainBtsDepInfo : DataObjDepInfo
	{ 
		/// <summary>
		/// This has no superiors; ExtGainAbortAndRestartDepInfo uses it as a base-station gain
		/// instigator.
		/// </summary>
		public ExtGainBtsDepInfo(IDataDictionary info)
			: base(info["ExtGainBtsDb"], info, null, null)
		{	
		}
	}
}
