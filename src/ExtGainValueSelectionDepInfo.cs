using System;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
	/// <summary>
	/// ExtGainValueSelectionDepInfo
	/// 
	/// This class attaches ExternalGainValueSelection data to ExternalGainValueSelection Dependency Object.
	/// 
	/// </summary>
	public class ExtGainValueSelectionDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// This only attaches the selection parameter as a node, with no superiors and no adjust
		/// logic.
		/// </summary>
		public ExtGainValueSelectionDepInfo(IDataDictionary info)
			: base(info["ExternalGainValueSelection"], info, null, null)
		{	
		}

	}
}
