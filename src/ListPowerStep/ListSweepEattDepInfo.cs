/*
 * Registers "SweepEAttArray" as an array dependency with no superiors and no added behavior,
 * keeping a typed reference to it.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class ListSweepEattDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		IDoubleParameterArray m_ListSweepEattArray;

		public ListSweepEattDepInfo( IDataDictionary data )
			: base( data.SafeGet<IParameterArray>("SweepEAttArray"), data )
		{
			m_ListSweepEattArray = (IDoubleParameterArray)this._externalObj;
		}
	}
}
