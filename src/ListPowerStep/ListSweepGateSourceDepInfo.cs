/*
 * Registers "SweepGateSourceArray" as an array dependency with no superiors or added behavior,
 * holding it as an enum array.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class ListSweepGateSourceDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		IEnumParameterArray m_ListSweepGateSourceArray;

		public ListSweepGateSourceDepInfo( IDataDictionary data )
			: base( data.SafeGet<IParameterArray>("SweepGateSourceArray"), data )
		{
			m_ListSweepGateSourceArray = (IEnumParameterArray)this._externalObj;
		}
	}
}
