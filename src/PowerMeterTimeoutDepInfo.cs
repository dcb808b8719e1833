#region Using Declarations

using System;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the PowerMeterTimeout and the power meter controller.
    /// </summary>
    public class PowerMeterTimeoutDepInfo : DataObjDepInfo
    {
       
        #region Private members

        /// <summary>
        /// Maintains a pointer to power meter controller
        /// </summary>
        private IPowerMeterController _powerMeterController;
        /// <summary>
        /// Maintains a pointer to TimeParameter, which stores timeout value
        /// </summary>
        private TimeParameter _timeout;
        #endregion


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic"> The data dictionary to use.</param>
        /// <param name="theMeas">The measurement to use it on.</param>
        public PowerMeterTimeoutDepInfo(IDataDictionary dic, IMeasurementEx theMeas)
            : base((IParameter)dic.SafeGet<TimeParameter>("PowerMeterTimeout"), dic)
        {

            // The controller is resolved once from the measurement and kept for every timeout
            // change.
            _powerMeterController = theMeas.GetInterface<IPowerMeterController>();
            _timeout = dic.SafeGet<TimeParameter>("PowerMeterTimeout");
        }
      

        public override void OnChanged(object sender, EventArgs e)
        {
            base.OnChanged(sender, e);
            // No value is passed; the controller reads the timeout from its own key, so the
            // parameter must already hold the new value here.
            _powerMeterController.SetTimeout(); //Get the value from timeout key
        }
    }
}
