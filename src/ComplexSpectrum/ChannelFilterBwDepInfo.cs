using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Common;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle ChannelFilterBw dependency
    /// </summary>
    public class ChannelFilterBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for channel filter bandwidth dependency info
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public ChannelFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(CE.Acq.ChannelFilterBw), data, _superiors)
        {
            // Keeps the channel filter bandwidth no wider than the IF bandwidth and in step with
            // the ratio and auto settings.
            _ChannelBw = _externalObj as IFrequencyParameter;
            _ChannelBwAuto = data.SafeGet<IBooleanParameter>(CE.Acq.ChannelFilterBwAuto);
            _ChannelBwRatio = data.SafeGet<IDoubleParameter>(CE.Acq.ChannelFilterBwRatio);
            _ifBw = data.SafeGet<IFrequencyParameter>(CE.Acq.InternalBW);
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>(IOCE.ActiveIFDB);
            // Registers for touches so FirstChange runs when the user sets this value directly.
            ConnectDataTouchedEvent();
            ((ISaveRecallable)data).Presetting += OnData_Presetting;
            ((ISaveRecallable)data).Presetted += OnData_Presetted;
        }

        /// <summary>
        /// when data set presetting ,set enabled to true
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Sender event</param>
        private void OnData_Presetting(object sender, EventArgs e)
        {
            // Enabled before preset so the preset value can be written even if the path had
            // disabled it.
            _externalObj.Enabled = true;
        }

        /// <summary>
        /// check if the parameter is available
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Sender event</param>
        private void OnData_Presetted(object sender, EventArgs e)
        {
            // After preset, availability is decided again from the filter shape and IF bandwidth.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }

        /// <summary>
        /// check the availability for current IF path
        /// if it is not available, set the parameter to default value
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            //When this dependsency is changed by other objects' adjust ( use the function of instigator)
            if (_dependencyResolver.Instigator == null)
            {
                // With no instigator the change came from another adjust, so no user-facing checks
                // or warnings.
                return;
            }
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                // Without the channel-filter option the value falls back to its default after the
                // error is posted.
                _externalObj.Value = _externalObj.DefaultValue;
            }
            // The warning is posted before the clip below, so the user learns the bandwidth was
            // reduced.
            if (_ChannelBw.Value > _ifBw.Value)
            {
                IMessageService messageservice = InstrumentServiceProvider.GetService<IMessageService>();
                messageservice.PostWarningMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.ChannelFilterBandwidthClippedToNewIFBandwidth));
            }
            //clip it to the IF bandwidth
            _ChannelBw.Value = Math.Min(_ChannelBw.Value, _ifBw.Value);
        }

        /// <summary>
        /// set value of channel filter bandwidth
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            bool isEnabled;
            // A ratio change rebuilds the bandwidth as IF BW × ratio × oversample, e.g. 10 MHz ×
            // 0.4 × 1.25 = 5 MHz, capped at the IF bandwidth.
            if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == typeof(ChannelFilterBwRatioDepInfo).Name)
            {
                isEnabled = _ChannelBw.Enabled;
                // Temporarily enabled so the write is accepted, then the saved state is restored.
                _ChannelBw.Enabled = true;
                double oversample = _ActiveIFDB.GetOverSampleRatio(_ifBw.Value, false, false);
                double chBw = _ifBw.Value * (_ChannelBwRatio.Value * oversample);

                if (chBw > _ifBw.Value)
                {
                    _ChannelBw.Value = _ifBw.Value;
                }
                else
                {
                    _ChannelBw.Value = chBw;
                }
                _ChannelBw.Enabled = isEnabled;

                return;
            }
            isEnabled = _ChannelBw.Enabled;
            _ChannelBw.Enabled = true;
            if (_ChannelBwAuto.Value)
            {
                // In auto the channel filter simply tracks the IF bandwidth.
                _ChannelBw.Value = _ifBw.Value;
            }
            else if (_ActiveIFDB.IsDualDIF())
            {
                // With dual digital IF the bandwidth is also capped at the transition bandwidth.
                double maxBw = _ActiveIFDB.GetDualDIFTransitionBW();
                double bw = Math.Min(_ifBw.Value, maxBw);
                _ChannelBw.Value = Math.Min(_ChannelBw.Value, bw);
            }
            else
            {
                _ChannelBw.Value = Math.Min(_ChannelBw.Value, _ifBw.Value);
            }
            _ChannelBw.Enabled = isEnabled;
            // Enabled state is re-evaluated last, after the value is settled.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }

        /// <summary>
        /// channel filter bandwidth
        /// </summary>
        private IFrequencyParameter _ChannelBw;
        /// <summary>
        /// channel filter bandwidth auto state
        /// </summary>
        private IBooleanParameter _ChannelBwAuto;
        /// <summary>
        /// channel filter bandwidth ratio
        /// </summary>
        private IDoubleParameter _ChannelBwRatio;
        /// <summary>
        /// IF bandwidth
        /// </summary>
        private IFrequencyParameter _ifBw;
        /// <summary>
        /// The active IF database
        /// </summary>
        private ActiveIFDatabase _ActiveIFDB;
        /// <summary>
        /// Depending on the IFBwDepInfo, IFBWTypeDepInfo, ChannelFilterBwAutoDepInfo, ChannelFilterBwRatioDepInfo, IFPathSelectionDepInfo, SignalInputPortDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(IFBwDepInfo), typeof(IFBWTypeDepInfo), typeof(ChannelFilterBwAutoDepInfo), typeof(ChannelFilterBwRatioDepInfo), typeof(IFPathSelectionDepInfo), typeof(SignalInputPortDepInfo) };
    }
}
