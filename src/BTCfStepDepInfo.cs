#region Using Directives

using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using System;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the radio standard, the current measurement and CfStep.
    /// </summary>
    /// <remarks>
    /// Whenever the radio standard or the measurement changes and CfStep auto is on,
    /// this class updates CfStep.
    /// </remarks>
    public class BTCfStepDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Properties

        /// <summary>
        /// Parameter for CfStep
        /// </summary>
        private IFrequencyParameter m_centerFrequencyStep;

        /// <summary>
        /// Parameter for Radio Standard
        /// </summary>
        private IEnumParameter m_radioStd;

        /// <summary>
        /// Reference for IMeasurement interface.
        /// </summary>
        private IMeasurement _meas;

        /// <summary>
        /// Boolean parameter that represents the CFStep auto state.
        /// </summary>
        private IBooleanParameter _cfStepAuto;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Updates the properties.
        /// </remarks>
        /// <param name="dd">Reference to IDataDictionary interface.</param>
        /// <param name="meas">Reference to IMeasurement interface.</param>
        public BTCfStepDepInfo(IDataDictionary dd, IMeasurement meas)
            : base(
               (IParameter)(IFrequencyParameter)dd["Center Frequency Step"],
                dd,
                sups)
        {
            // The step value, the radio standard and the auto flag are looked up once here and
            // held for the life of this object.
            m_centerFrequencyStep = _data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_radioStd = _data["RadioMode"] as IEnumParameter;
            _cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            _meas = meas;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// This method is called when the value of CfStep is changed directly.
        /// The CfStep auto state is then turned off.
        /// </summary>
        public override void FirstChange()
        {
            // The base call runs first, and then auto is cleared so that a step the user typed is
            // not overwritten on the next Adjust.
            base.FirstChange();
            // Turning the CfStep auto state off when CfStep is set directly
            _cfStepAuto.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();            
            // With auto off, a step the user set is left exactly as it is.
            if (_cfStepAuto.Value == false) //Auto is not selected.
                return;
            else if (_meas.ScpiName != _meas.ParentApplication.CurrentMeasurement.ScpiName)
                return;
            else if (_meas.ScpiName == "IBEMissions")
            {
                // In-band emissions always uses a 2 MHz step, whatever the radio standard.
                m_centerFrequencyStep.Value = 2e6;
            }
            else if (_meas.ScpiName == "IBSPurious" || _meas.ScpiName == "ACPower")
            {
                // Spurious and adjacent channel power use a 1 MHz step.
                m_centerFrequencyStep.Value = 1e6;
            }
            else
            {                
                // For any other measurement the step follows the radio standard: 2 MHz for Low
                // Energy and 1 MHz otherwise.
                if ((Measurements.BtModeStateFactory.RadioStd)m_radioStd.Value == Measurements.BtModeStateFactory.RadioStd.LowEnergy)
                    m_centerFrequencyStep.Value = 2e6;
                else
                    m_centerFrequencyStep.Value = 1e6;
            }
        }
        #endregion

        #region Private Constants

        /// <summary>
        /// Array constains the superiors
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BTRadioStdDepInfo), typeof(BTMeasSwappedEventDepInfo),
            typeof(BTCfStepAutoDepInfo)};
        #endregion
    }
}
