using System;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Utils;
using Agilent.SAPhysics;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Keeps WAV_ChannelFilterBwRatio equal to ChannelBw / (InfoBw × oversample ratio), which is
    /// the inverse of the derivation in ChannelFilterBwDepInfo.Adjust.
    /// </summary>
    public class ChannelFilterBwRatioDepInfo : DataObjDepInfo
    {
        #region Private member variables
        private Keysight.SA.Data.IDoubleParameter m_ChannelBwRatio;
        private Keysight.SA.Data.IFrequencyParameter m_ChannelBw;
        private Keysight.SA.Data.IFrequencyParameter m_DIFBw;
        private ActiveIFDatabase m_ActiveIFDB;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ChannelFilterBwRatioDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public ChannelFilterBwRatioDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>("WAV_ChannelFilterBwRatio"), data, m_superiors)
        {
            m_ChannelBwRatio = _externalObj as Keysight.SA.Data.IDoubleParameter;
            m_ChannelBw = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("WAV_ChannelFilterBw");
            m_DIFBw = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("WAV_InfoBw");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // Subscribe to the Presetting event
            ((ISaveRecallable)data).Presetting += new EventHandler(OnData_Presetting);
            ((ISaveRecallable)data).Presetted += new EventHandler(OnData_Presetted);
        }
        #endregion

        #region Private methods
        private void OnData_Presetting(object sender, System.EventArgs e)
        {
            _externalObj.Enabled = true;
        }
        private void OnData_Presetted(object sender, System.EventArgs e)
        {
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The Adjust method for the WAV_ChannelFilterBwRatio data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The ratio is only recomputed when a state change instigates.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Enable the ChannelFilterBwRatio data object.
            m_ChannelBwRatio.Enabled = true;

            // Compute the ratio.
                double os = m_ActiveIFDB.GetOverSampleRatio(m_DIFBw.Value, false, false);  //By rule, the ChFilter BW Relative will only change via a mode change or Swept SA operation (Sweep -> SpecAn).  The other Adjust() checks assume that the relative will not change, so we need to use the maintained Relative, not a newly calculated relative, to not have their relationship affected.

                // For example, 8 MHz / (10 MHz × 2) = 0.4. An InfoBw or os of zero would give
                // infinity or NaN.
                m_ChannelBwRatio.Value = m_ChannelBw.Value / (m_DIFBw.Value * os);

            // Disable the ChannelFilterBwRatio data object.
            m_ChannelBwRatio.Enabled = false;
            // After this method the ratio stays disabled until the enabled check re-enables it
            // when the channel filter applies.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }
        #endregion

        #region Static member variables
        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(ChannelFilterBwDepInfo)
        };
        #endregion
    }
}
