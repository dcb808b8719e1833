using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// ExtGainPreampDepInfo
	/// 
	/// This class attaches ExtGainPreampDb data to ExtGainPreampDb Dependency Object.
	/// 
	/// </summary>
	public class ExtGainPreampDepInfo : DataObjDepInfo
	{
		
		/// <summary>
		/// This has no superiors, so it acts only as a node that ExtGainAbortAndRestartDepInfo
		/// watches.
		/// </summary>
		public ExtGainPreampDepInfo(IDataDictionary info)
			: base(info["ExtGainPreampDb"], info, null, null)
		{
			
		}
	} 
}
