/*
 * Ties the ClockRateeState boolean to the radio bandwidth and segment-count dependencies. Each
 * Adjust sets the state true, undoing the clear done by ClockRateDefaultDepInfo.FirstChange, and
 * ClockRateDefaultDepInfo lists this class among its own superiors.
 */
using System;

using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
	public class ClockRateStateDepInfo : DataObjDepInfo
	{
        #region Constructors

        public ClockRateStateDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IBooleanParameter>("ClockRateeState"),
                data,
                m_superiors)
		{
            m_clockRateState = data.SafeGet<IBooleanParameter>("ClockRateeState");
		}

        public override void Adjust()
        {
             m_clockRateState.Value = true;
        }
        #endregion

		#region Variables
		private static readonly Type[] m_superiors = new Type[]
		{
			typeof(ISDBRadioBWDepInfo),
			typeof(SegNumDepInfo)
		};
		
		// Member variables
		private IBooleanParameter m_clockRateState;
		#endregion
	}
}
