#region Using Declarations

using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the PowerMeterAddress and the power meter connection.
    /// </summary>
    public class PowerMeterAddressDepInfo : DataObjDepInfo
    {
       
        #region Private members

        /// <summary>
        /// Maintains a pointer to IStringParameter, which stores power meter address value
        /// </summary>
        private IStringParameter _powerMeterAddress;
        /// <summary>
        /// Maintains a pointer to power meter controller
        /// </summary>
        private IPowerMeterController _powerMeterController;
        /// <summary>
        /// Maintains a pointer to power metre pool
        /// </summary>
        private IPowerMeterPool _pwrMtrPool;

        #endregion


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic"> The data dictionary to use.</param>
        /// <param name="theMeas">The measurement to use it on.</param>
        public PowerMeterAddressDepInfo(IDataDictionary dic, IMeasurementEx theMeas)
            : base((IParameter)dic.SafeGet<StringParameter>("PowerMeterAddress"), dic)
        {
            // Typed access to the same address parameter that the base receives.
            _powerMeterAddress = dic.SafeGet<IStringParameter>("PowerMeterAddress");
            _powerMeterController = theMeas.GetInterface<IPowerMeterController>();
            _pwrMtrPool = theMeas.GetInterface<IPowerMeterPool>();
            // The touched event is connected so that setting the same address again still runs
            // FirstChange and reconnects.
            base.ConnectDataTouchedEvent();
        }
        /// <summary>
        /// It will change the power meter address.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // An empty address means disconnect; any other string is passed to Connect as given.
            if (_powerMeterAddress.Value == string.Empty)
            {
                _powerMeterController.Disconnect();
            }
            else
            {
                _powerMeterController.Connect(_powerMeterAddress.Value);
            }
        }
    }
}
