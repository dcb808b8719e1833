namespace BriroDor.Measurements.ChannelPower
{
    using System;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// This defines and implements the business logic that ensures that 
    /// span >= integBW for CHP measurement
    /// </summary>
    public class IntegBWDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Construction
        /// <summary>
        /// Construct a DependencyLogic for CHP that prevent IntBW > Span
        /// </summary>
        /// <param name="dict">DataDictionary containing the measurements data</param>
        public IntegBWDepInfo(IDataDictionary dict)
            : base(GetExternalObject(dict), dict)
        {
        }
        #endregion

        /// <summary>
        /// Utility function that gets the External instigator for us in the base-class constructor
        /// </summary>
        /// <param name="dict">DataDictionary</param>
        /// <returns>Frequency parameter object associated with the measurements Integ BW parameter</returns>
        private static IFrequencyParameter GetExternalObject(IDataDictionary dict)
        {
            return dict.SafeGet("Integ BW") as IFrequencyParameter;
        }

        /// <summary>
        /// Manage the Integ BW when a change has occurred on the Span and may affect the IntegBW
        /// </summary>
        public override void FirstChange()
        {
            // The instigator is the Integ BW parameter fetched in the base constructor; the cast
            // fails to null if the dictionary held something else.
            IFrequencyParameter integ_BW = _externalObj as IFrequencyParameter;

            // return if _externalObj is not a frequency parameter or is null
            if (integ_BW == null)
            {
                return;
            }

            IFrequencyParameter spanParameter = _data.SafeGet("Span") as IFrequencyParameter;

            // return if spanParameter is null
            if (spanParameter == null)
            {
                return;
            }

            // Span is scaled by the ratio of new to previous Integ BW so the span-to-bandwidth
            // ratio is kept; e.g. span 10 MHz with Integ BW going from 2 MHz to 4 MHz gives span
            // 20 MHz.
            double newValue = spanParameter.Value;
            newValue /= integ_BW.PreviousValue;
            spanParameter.Value = newValue * integ_BW.Value;

            // Scaling alone cannot leave span below Integ BW unless the prior ratio was below one,
            // so this clamp restores span >= Integ BW in that case.
            if (spanParameter.Value < integ_BW.Value)
            {
                spanParameter.Value = integ_BW.Value;
            }
        }
    }
}
