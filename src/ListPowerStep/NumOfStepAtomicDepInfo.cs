/*
 * Links a step count to a sweep time, using the measurement step, calc time and calc offset. The
 * caller supplies the parameters and the superiors by name. When the count changes first, the
 * sweep time grows to fit it. Otherwise the count shrinks to fit the sweep.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ListPowerStep
{
	public class NumOfStepAtomicDepInfo : global::Common.DR.DataObjDepInfo
	{
		ITimeParameter m_SweepTime;
		ITimeParameter m_MeasStepTime;
		ITimeParameter m_MeasCalcTime;
        ITimeParameter m_MeasCalcOffset;

		public NumOfStepAtomicDepInfo( IIntParameter numOfStep, IDataDictionary data, ITimeParameter sweepTime, ITimeParameter measCalcOffset,
			string[] superiors, string depInfoName )
			: base( numOfStep, data, superiors, depInfoName )
		{
			m_SweepTime = sweepTime;
            m_MeasCalcOffset = measCalcOffset;
			m_MeasStepTime = data.SafeGet<ITimeParameter>( "MeasStepTime" );
			m_MeasCalcTime = data.SafeGet<ITimeParameter>( "MeasCalcTime" );
		}

		public override void FirstChange()
		{
            // Example: offset 1 ms, step 2 ms, 5 steps and calc 1 ms need 1 + 2*4 + 1 = 10 ms. The
            // sweep time is only raised, never lowered.
            double requiredTime = m_MeasCalcOffset.Value 
                                + m_MeasStepTime.Value * (((IIntParameter)this._externalObj).Value - 1)
                                + m_MeasCalcTime.Value;

			if ( m_SweepTime.Value < (requiredTime) )
				m_SweepTime.Value = requiredTime;
		}

		public override void Adjust()
		{
            // The last step needs only the calc time, so its unused remainder (step - calc,
            // floored at 0) can be added back.
            double lastMeasStepTime = m_MeasStepTime.Value - m_MeasCalcTime.Value;

            if (lastMeasStepTime < 0)
                lastMeasStepTime = 0;
            // int返しなので、端数が切れる状態にしておかないとダメ
            int newNumOfStep = (int)((m_SweepTime.Value - m_MeasCalcOffset.Value + lastMeasStepTime) / m_MeasStepTime.Value);

            IIntParameter numOfStep = (IIntParameter)this._externalObj;

            // The count is only ever lowered, never raised.
            if (numOfStep.Value > newNumOfStep)
            {
                numOfStep.Value = newNumOfStep;
            }
		}
	}
}
