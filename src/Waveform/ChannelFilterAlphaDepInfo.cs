using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements.Waveform
{
/// <summary>
/// This data object dependency object represents the dependency that the
/// ChannelFilterAlpha data object has on other data objects.
/// </summary>
    public class ChannelFilterAlphaDepInfo : DataObjDepInfo
    {
        #region Private member variables
        /// <summary>
        /// Dependency rules for FilterAlpha, the filter shape factor; the IFFilterShape field is
        /// read only through the enabled check.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_IFFilterShape;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ChannelFilterAlphaDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the traces view.</param>
        public ChannelFilterAlphaDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>("FilterAlpha"), data, m_superiors)
        {
            m_IFFilterShape = data.SafeGet<Keysight.SA.Data.IEnumParameter>("WAV_IFFilterShape");
            // Subscribe to the Presetting event
            ((ISaveRecallable)data).Presetting += new EventHandler(OnData_Presetting);
            ((ISaveRecallable)data).Presetted += new EventHandler(OnData_Presetted);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The OnData_Presetting method to handle the Presetting event for the data object.
        /// </summary>
        private void OnData_Presetting(object sender, System.EventArgs e)
        {
            _externalObj.Enabled = true;
            // Preset sends alpha back to its default.
            _externalObj.Value = _externalObj.DefaultValue;
        }
        private void OnData_Presetted(object sender, System.EventArgs e)
        {
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }
        #endregion

        #region Public methods

        /// <summary>
        /// The FirstChange method for the FilterAlpha data object.
        /// </summary>
        public override void FirstChange()
        {
            //FirstChange is called for every SCPI command (e.g. SENS:FREQ:CHAN:SPAN 0.0M).  Only validate when the state
            //is changing...
            if(_dependencyResolver.Instigator == null)
            {
                // Validation happens only when a state change instigates.
                return;
            }
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                // Without the channel filter option, any alpha the user sets is sent back to its
                // default.
                _externalObj.Value = _externalObj.DefaultValue;
            }
        }
        /// <summary>
        /// The Adjust method for the FilterAlpha data object.
        /// </summary>

        public override void Adjust()
        {
            base.Adjust();
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }

        #endregion

        #region Static member variables

        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(IFPathSelectionDepInfo), 
            typeof(InfoBWTypeDepInfo), 
            typeof(SignalInputPortDepInfo)
        };
        #endregion
    }
}
