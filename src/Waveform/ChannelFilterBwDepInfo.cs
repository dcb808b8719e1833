using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Dependency rules for WAV_ChannelFilterBw: the channel filter bandwidth is kept no wider than
    /// WAV_InfoBw, follows it when auto is on, and is recomputed from the ratio when the ratio
    /// instigates.
    /// </summary>
    public class ChannelFilterBwDepInfo : DataObjDepInfo
    {
        #region Private member variables
        private Keysight.SA.Data.IFrequencyParameter m_ChannelBw;
        private Keysight.SA.Data.IBooleanParameter m_ChannelBwAuto;
        private Keysight.SA.Data.IDoubleParameter m_ChannelBwRatio;
        private Keysight.SA.Data.IFrequencyParameter m_IFBw;
        private ActiveIFDatabase m_ActiveIFDB;
        #endregion

        #region Constructor
        /// <summary>
        /// The superiors passed to the base constructor decide which changes cause Adjust to run;
        /// the lookups below assume every named object is present in the dictionary.
        /// </summary>
        public ChannelFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("WAV_ChannelFilterBw"), data, m_superiors)
        {
            m_ChannelBw = _externalObj as Keysight.SA.Data.IFrequencyParameter;
            m_ChannelBwAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("WAV_ChannelFilterBwAuto");
            m_ChannelBwRatio = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("WAV_ChannelFilterBwRatio");
            m_IFBw = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("WAV_InfoBw");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            ConnectDataTouchedEvent();

            // Subscribe to the Presetting event
            ((ISaveRecallable)data).Presetting += new EventHandler(OnData_Presetting);
            ((ISaveRecallable)data).Presetted += new EventHandler(OnData_Presetted);


            // This handler only writes the new default to the console; it does not change any
            // state.
            m_ChannelBw.DefaultValueChanged += M_ChannelBw_DefaultValueChanged;
        }

        private void M_ChannelBw_DefaultValueChanged(object sender, EventArgs e)
        {
            Console.WriteLine(m_ChannelBw.DefaultValue);
        }
        #endregion

        #region Private methods
        private void OnData_Presetting(object sender, System.EventArgs e)
        {
            // The object is enabled before preset so the preset values can be written to it;
            // ChannelFilterCheckEnabled sets the final enabled state once presetting is done.
            _externalObj.Enabled = true;
        }

        private void OnData_Presetted(object sender, System.EventArgs e)
        {
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The FirstChange method for the WAV_ChannelFilterBw data object.
        /// </summary>

        public override void FirstChange()
        {
            base.FirstChange();

            //FirstChange is called for every SCPI command (e.g. SENS:FREQ:CHAN:SPAN 0.0M).  Only validate when the state
            //is changing...
            if (_dependencyResolver.Instigator == null)
            {
                // A null instigator means no state is changing, so no validation or clamp happens.
                return;
            }
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                // Without the channel filter option the value is sent back to its default, but the
                // clamp below still runs.
                _externalObj.Value = _externalObj.DefaultValue;
            }
            // The warning is only posted when the requested value is over the limit; the clamp
            // that follows runs either way.
            if (m_ChannelBw.Value > m_IFBw.Value)
            {
                IMessageService amsg = InstrumentServiceProvider.GetService<IMessageService>();
                amsg.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPI_ERR_221, BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Common_QueueFull));
            }
            // Caps the bandwidth at WAV_InfoBw, for example 30 MHz with an InfoBw of 25 MHz
            // becomes 25 MHz.
            m_ChannelBw.Value = Math.Min(m_ChannelBw.Value, m_IFBw.Value);
        }

        /// <summary>
        /// The Adjust method for the WAV_ChannelFilterBw data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            bool enabled;
            // If the dependency resolver's instigator is the WAV_ChannelFilterBwRatio, apply it.
            if ((_dependencyResolver.Instigator != null) && (_dependencyResolver.Instigator.Name == typeof(ChannelFilterBwRatioDepInfo).Name))
            {
                // Enable it.
                enabled = m_ChannelBw.Enabled;
                // The object may be disabled, so it is enabled for the write and the saved state
                // is put back afterwards.
                m_ChannelBw.Enabled = true;


                    // The bandwidth is ratio times InfoBw times the oversample ratio. For example,
                    // a ratio of 0.4 with os 2 and InfoBw 10 MHz gives 8 MHz, and a product over 1
                    // is capped at InfoBw.
                    double os = m_ActiveIFDB.GetOverSampleRatio(m_IFBw.Value, false, false);
                    double newChBw = m_IFBw.Value * (m_ChannelBwRatio.Value * os);
                    if(newChBw > m_IFBw.Value)
                    {
                        //Channel Filter will not be set higher than DIF BW which is the OS rate
                        m_ChannelBw.Value = m_IFBw.Value;
                    }
                    else
                    {
                        // Set ChannelBw Value without the change reset the Ratio
                        m_ChannelBw.Value = newChBw;
                    }
                    // Restore the enabled status.
                    m_ChannelBw.Enabled = enabled;
                
                // Returns early so the auto and clamp logic below does not override the value
                // derived from the ratio.
                return;
            }

            // Save the WAV_ChannelFilterBw enabled status and set
            // the enabled status to True.
            enabled = m_ChannelBw.Enabled;
            m_ChannelBw.Enabled = true;

            if (m_ChannelBwAuto.Value)
            {
                // In auto the channel filter simply tracks WAV_InfoBw.
                m_ChannelBw.Value = m_IFBw.Value;
            }
            else
            {
                //Chanel filter relative is limited to 80% of DIF transition bandwidth
                if(m_ActiveIFDB.IsDualDIF())
                {
                    // On a dual DIF path the limit is the smaller of InfoBw and the DIF transition
                    // bandwidth.
                    double ifTransitionBW = m_ActiveIFDB.GetDualDIFTransitionBW();
                    double channelMaxBW = Math.Min(m_IFBw.Value, ifTransitionBW);
                    m_ChannelBw.Value = Math.Min(m_ChannelBw.Value, channelMaxBW);
                }
                else
                {
                    // On a single DIF path the manual value is always capped at InfoBw.
                    m_ChannelBw.Value = Math.Min(m_ChannelBw.Value, m_IFBw.Value);                // Apply restriction always
                }
                

            }
            // Restore the enabled status.
            m_ChannelBw.Enabled = enabled;
            // Refreshes the enabled state after the restore above, since the filter shape or
            // InfoBw may have changed.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj as IScpiFactoryObject, _data, "WAV_IFFilterShape", "WAV_InfoBw");    // IFFilterShape and InfoBw are passed for dependency checking.
        }

        #endregion

        #region Static member variables
        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(ChannelFilterBwAutoDepInfo), 
            typeof(ChannelFilterBwRatioDepInfo), 
            typeof(SignalInputPortDepInfo),
        };
        #endregion
    }
}
