using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;
using Agilent.SAPhysics;

namespace BriroDor.Measurements.Waveform
{
/// <summary>
/// This data object dependency object represents the dependency that the
/// ChannelFilterBwAuto data object has on other data objects.
/// </summary>
    public class ChannelFilterBwAutoDepInfo : DataObjDepInfo
    {
        #region Private member variables
        /// <summary>
        /// Auto is forced off whenever the bandwidth or the ratio is the instigator.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_ChannelFilterBwAuto;
        private Keysight.SA.Data.IFrequencyParameter m_ChannelFilterBw;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ChannelFilterBwAutoDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the traces view.</param>
        public ChannelFilterBwAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("WAV_ChannelFilterBwAuto"), data, m_superiors)
        {
            // This is the same object as _externalObj.
            m_ChannelFilterBwAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("WAV_ChannelFilterBwAuto");
            m_ChannelFilterBw = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("WAV_ChannelFilterBw");

            // Subscribe to the Presetting event
            ((ISaveRecallable)data).Presetting += new EventHandler(OnData_Presetting);
            ((ISaveRecallable)data).Presetted += new EventHandler(OnData_Presetted);
        }
        #endregion

        #region Private methods
        private void OnData_Presetting(object sender, System.EventArgs e)
        {
            // The object is enabled before preset so the value can be written.
            _externalObj.Enabled = true;

            // Set auto to be TRUE after PRESET so users see it when they turn it ON
            _externalObj.Value = true;
        }
        private void OnData_Presetted(object sender, System.EventArgs e)
        {
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The Adjust method for the WAV_ChannelFilterBwAuto data object.
        /// </summary>
        public override void Adjust()
        {
            // If the dependency resolver's instigator is null, there is nothing to do.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            // If the dependency resolver's instigator is the WAV_ChannelFilterBw or WAV_ChannelFilterBwRatio:
            if ((_dependencyResolver.Instigator.Name == typeof(ChannelFilterBwDepInfo).Name)
                || (_dependencyResolver.Instigator.Name == typeof(ChannelFilterBwRatioDepInfo).Name))
            {
                // Save the WAV_ChannelFilterBwAuto enabled status and set
                // the enabled status to True.
                bool enabled = m_ChannelFilterBwAuto.Enabled;
                // Enabled long enough to clear auto, then the saved state is restored.
                m_ChannelFilterBwAuto.Enabled = true;

                // Turn the Channel Filter BW Auto off
                m_ChannelFilterBwAuto.Value = false;

                // Restore the enabled status.
                m_ChannelFilterBwAuto.Enabled = enabled;
            }

            // Runs for every instigator that is not null, including the ones not handled above.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }
        #endregion

        #region Static member variables

        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(ChannelFilterBwDepInfo), 
            typeof(ChannelFilterBwRatioDepInfo), 
            typeof(InfoBWTypeDepInfo) };
        #endregion
    }
}
