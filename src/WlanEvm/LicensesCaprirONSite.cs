namespace BriroDor.Measurements.WlanEvm
{
	using System;
	using System.ComponentModel;

	using BriroDor.Vsa;

	using Keysight.Ccl.Api.UI;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;

	//---------------------------------------------------------------------
	/// <summary>
	/// RPG business object for the Scale/div wheel on the display.
	/// </summary> 
	[DesignerCategory("")]
	public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
      /// <summary>
		/// Constructor
		/// </summary>
      public ScalePdivRpgProvider()
      {
      }

		#region INumericStepProvider Members

		/// <summary>
      /// Get the next Value for increment/decrement for the RPG. 
		/// </summary>
		/// <param name="curVal">The current value; each tick moves it by a tenth of it.</param>
      /// <param name="numTicks">The number of ticks from the RPG.</param>
		/// <returns>A value that is either greater or lesser than the parm curVal</returns>
      public double GetNextValue(double curVal, int numTicks)
      {
        // Each tick moves the value by a tenth of its current value, so the step scales with
        // magnitude. For example, 2.0 with 3 ticks gives 2.0 + 3 * 0.2 = 2.6. A current value of
        // zero stays at zero whatever the tick count.
        double increment = curVal / 10.0;
        // Negative tick counts step downward by the same amount per tick. For example, 2.0 with -1
        // tick gives 1.8.
        double coefficient = (double)numTicks * increment;
			return curVal + coefficient;
      }
      #endregion
	}


	//---------------------------------------------------------------------
	/// <summary>
	/// RPG business object for the Periodic Timer Offset.
	/// </summary> 
	[DesignerCategory("")]
	public class PTimerOffsetRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
      private IDataDictionary m_data;

      /// <summary>
		/// Constructor
		/// </summary>
      public PTimerOffsetRpgProvider(IDataDictionary state)
      {
        // The state dictionary is kept so that each call can look up the current timer period.
        m_data = state;
      }

      /// <summary>
      /// Get the next Value for increment/decrement for the RPG. 
		/// </summary>
		/// <param name="curVal">The current value.</param>
      /// <param name="numTicks">The number of ticks from the RPG.</param>
		/// <returns>A value that is either greater or lesser than the parm curVal</returns>
      public double GetNextValue(double curVal, int numTicks)
      {
        double varArb;

        // The period is read on every call rather than cached, so the step follows any change to
        // it made after construction.
        ITimeParameter ptper = m_data.SafeGet<ITimeParameter>("Periodic Timer Period");
        // The step is a two-thousandth of the timer period, floored at 1e-07 so a zero or tiny
        // period still lets the wheel move. For example, a period of 0.01 gives a step of 5e-06
        // per tick.
        varArb = Math.Max(ptper.Value / 2000.0, 1e-07);
        
        // This step is fixed for the call. Unlike the scale wheel, it does not depend on the
        // current value, so a value of zero can still move.
        double coefficient = (double)numTicks * varArb;
        return curVal + coefficient;
      }
	}
}
