#region Using Directives

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
#endregion
namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInfo for the LE Phy enum parameter
    /// The parameter LEPhy is enabled for the in-band emissions measurement
    /// or when the LE radio standard is selected.
    /// </summary>
    public class LEPhyDepInfo : DataObjDepInfo
    {
        #region Private members
        /// <summary>
        /// Radio standard parameter, read when a measurement swap or radio change arrives.
        /// </summary>
        private IEnumParameter _radio;
        private IMeasurement _meas;

        /// <summary>
        /// An array of Superior DependencyInfo objects.
        /// When any of the superior DependencyInfo objects represented in the array changes, it causes an update of the class.
        /// </summary>
        private static string[] sups = new string[] { typeof(BTMeasSwappedEventDepInfo).Name,
            typeof(BTRadioStdDepInfo).Name,
            "TXRadioStdDepInfo"};

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the LE Phy DependencyInfo class.
        /// </summary>        
        /// <param name="dd">Reference to IDataDictionary interface.</param>
        /// <param name="meas">Reference to IMeasurement interface.</param>
        public LEPhyDepInfo(IDataDictionary dd, IMeasurement meas):base((IParameter)dd["LEPhy"],dd,sups)
        {
            _radio = dd.SafeGet<IEnumParameter>("RadioMode");
            _meas = meas;
        }
       
        #endregion

        #region Overrides

        /// <summary>
        /// Enables or disables the parameter after a measurement or radio standard change.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Only the active measurement may change the enable state; instances that are not in
            // front ignore the event.
            if (_meas.ScpiName != _meas.ParentApplication.CurrentMeasurement.ScpiName)
                return;
            // An Adjust with no instigator does nothing, so an unrelated resolve keeps the current
            // state.
            if (Instigator == null)
                return;
            // Only a measurement swap or a BT radio change reaches this branch; a change from the
            // third superior, the TX radio standard, leaves the state unchanged.
            if (Instigator.Name == sups[0] || Instigator.Name == sups[1])
            {
                // In-band emissions always allows LE Phy, whatever the radio standard.
                if (_meas.ScpiName == "IBEMissions")
                {
                    _externalObj.Enabled = true;
                }
                else
                {
                    // Otherwise LE Phy is enabled only under Low Energy.
                    BtModeStateFactory.RadioStd radiostd = (BtModeStateFactory.RadioStd)_radio.Value;
                    if (radiostd == BtModeStateFactory.RadioStd.LowEnergy)
                    {
                        _externalObj.Enabled = true;
                    }
                    else
                    {
                        _externalObj.Enabled = false;
                    }
                }

            }
        }        
        #endregion
    }
}
