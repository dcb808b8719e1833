/*
 * Sets the per-step power result flags so that only the first NumOfStep steps are enabled.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class StepPowerResultEnableDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		IIntParameter m_NumOfStep;

		public StepPowerResultEnableDepInfo( IDataDictionary dictionary, IIntParameter numOfStep, string paramArrayKeyName, string[] superiors,
			string DepInfoName )
			: base( dictionary, paramArrayKeyName, superiors, DepInfoName )
		{
			m_NumOfStep = numOfStep;
		}

		public override void Adjust()
		{
			IBooleanParameterArray StepPowerMeasStateArray = (IBooleanParameterArray)this._externalObj;

			// Writes all 100 entries, so the array must hold at least 100. Example: NumOfStep 3
			// sets entries 0 to 2 true and the rest false. A count of zero or less clears every
			// entry.
			for ( int i = 0; i < 100; i++ )
			{
				if ( i < m_NumOfStep.Value )
				{
					StepPowerMeasStateArray[i].Value = true;
				}
				else
				{
					StepPowerMeasStateArray[i].Value = false;
				}
			}
		}
	}
}
