using System;
using BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
/// <summary>
/// ExtGainMsDepInfo 
/// 
///  * This class attaches ExtGainMsDb data to ExtGainMsDb Dependency Object.
/// 
/// </summary>
	public class ExtGainMsDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// This has no superiors; ExtGainAbortAndRestartDepInfo uses it as a mobile-station gain
		/// instigator.
		/// </summary>
		public ExtGainMsDepInfo(IDataDictionary info)
			: base(info["ExtGainMsDb"], info, null, null)
		{	
		}
	}
}
