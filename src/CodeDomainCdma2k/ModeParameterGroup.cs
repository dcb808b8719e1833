/*
 * Holds one parameter, the device selection, created once in the constructor over the RadioDevice
 * enum and handed out unchanged through a read-only property.
 */
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// CDPower ModeParameterGroup class
    /// </summary>
    public class ModeParameterGroup
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ModeParameterGroup()
        {
            // Unlike the other enum parameters in this namespace, this one is constructed with
            // false as its first argument.
            _deviceSelection = new EnumParameter<RadioDevice>(false, null);
        }
	
        #endregion

        #region Properties
        /// <summary>
        /// DeviceSelection
        /// </summary>
        public IEnumParameter DeviceSelection
        {
            // The generic field is exposed through the non-generic IEnumParameter interface.
            get { return _deviceSelection; }
        }
        #endregion

        #region Data
        private IEnumParameter<RadioDevice> _deviceSelection;
        #endregion
    }
}
