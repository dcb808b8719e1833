/*
 * Registers "SweepGateRecoveryTimeArray" as an array dependency with no superiors or added
 * behavior, holding it as a time array.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class ListSweepGateRecoveryTimeDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		ITimeParameterArray m_ListSweepGateRecoveryTimeArray;
		
		public ListSweepGateRecoveryTimeDepInfo( IDataDictionary data )
			: base( data.SafeGet<IParameterArray>("SweepGateRecoveryTimeArray"), data )
		{
			m_ListSweepGateRecoveryTimeArray = (ITimeParameterArray)this._externalObj;
		}
	}
}
