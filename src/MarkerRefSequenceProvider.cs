using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Limit the marker index range when setting the marker's reference value.
    /// </summary>
    public class MarkerRefSequenceProvider : LinearSequenceProvider
    {
        int m_thisMarker;
        IIntParameter m_param;

        /// <param name="maxMarkerNum">max marker index</param>
        /// <param name="thisMarker">the index of the marker who is using this provider; this is so that when someone tries setting the marker relative to itself, it will be set as the current value instead.</param>
        /// <param name="param">the param whose values we monitor</param>
        public MarkerRefSequenceProvider(int maxMarkerNum, int thisMarker, IIntParameter param)
            : base(1)
        {
            m_thisMarker = thisMarker;
            m_param = param;
        }

        /// <summary>
        /// Override default 1-2-5 to +/- 1.
        /// </summary>
        /// <param name="currentValue"></param>
        /// <param name="stepCount">1 to increment, -1 to decrement (but it can encounter other values, 
        /// such as -8 if using the phone keypad up/down arrow assignment)</param>
        /// <returns></returns>
        public override double GetNextValue(double currentValue, int stepCount)
        {
            // Steps by stepCount with a step of 1 before range limiting; stepCount may be larger
            // than 1 in magnitude.
            double nextValue = base.GetNextValue(currentValue, stepCount);
            //see if we want to do some range limiting
            if (nextValue < m_param.MinValue || nextValue > m_param.MaxValue)
            {
                // Out-of-range results keep the parameter's current value and post a SCPI
                // data-out-of-range error.
                nextValue = m_param.Value;

                //throw a -222 error on scpi values beyond range.
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgService != null)
                {
                    msgService.PostErrorMsg(ScpiStatusNumber.DataOutOfRange, "");
                }
            }
            // A marker may not reference itself. When the step lands on this marker, the current
            // value is kept and a settings-conflict error is posted.
            if (nextValue == m_thisMarker)
            {
                //get back to the unchanged value, since this operation is illegal
                nextValue = m_param.Value;

                //throw -221 error for illogical settings
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgService != null)
                {
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Marker cannot be relative to itself");
                }
            }
            return nextValue;
        }

    }
}
