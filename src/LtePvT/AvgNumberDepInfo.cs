/*
 * Holds three plain dependency nodes for "Average Number", "Average Mode" and "Average Type PvT".
 * None of them adds behavior, and all three are superiors of PvTRestartDepInfo, so changing any of
 * these averaging settings passes through its restart logic.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
	public class AvgNumberDepInfo : DataObjDepInfo
	{
		#region Constructors

		public AvgNumberDepInfo(IDataDictionary data) 
			: base(data.SafeGet<IIntParameter>("Average Number"), data) { }
		#endregion
	}

	public class AvgModeDepInfo : DataObjDepInfo
	{
		#region Constructors

		public AvgModeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Average Mode"), data) { }
		#endregion
	}

	public class AvgTypeDepInfo : DataObjDepInfo
	{
		#region Constructors

		public AvgTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Average Type PvT"), data)
		{
		}
		#endregion
	}
}
