using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Depencency information for ChannelFilterBwAuto
    /// </summary>
    public class ChannelFilterBwAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructure
        /// </summary>
        /// <param name="data">Data dictionary</param>
        public ChannelFilterBwAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(CE.Acq.ChannelFilterBwAuto), data, _superiors)
        {
            // Same object as _externalObj, kept as a typed field.
            _ChannelFilterBwAuto = data.SafeGet<IBooleanParameter>(CE.Acq.ChannelFilterBwAuto);
            _ChannelFilterBw = data.SafeGet<IFrequencyParameter>(CE.Acq.ChannelFilterBw);
            ((ISaveRecallable)data).Presetting += OnData_Presetting;
            ((ISaveRecallable)data).Presetted += OnData_Presetted;
        }

        /// <summary>
        /// when data set presetting ,set enabled to true
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Sender event</param>
        private void OnData_Presetting(object sender, System.EventArgs e)
        {
            _externalObj.Enabled = true;
            // Preset returns auto to on, so the bandwidth tracks the IF bandwidth again.
            _externalObj.Value = true;
        }

        /// <summary>
        /// check if the parameter is available
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Sender event</param>
        private void OnData_Presetted(object sender, System.EventArgs e)
        {
            // Enabled state is re-evaluated from filter shape and IF bandwidth once preset
            // completes.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }

        /// <summary>
        /// set value of channel filter bandwidth auto
        /// </summary>
        public override void Adjust()
        {
            //When this dependsency is changed by other objects' adjust (use the function of instigator)
            if (_dependencyResolver.Instigator == null)
                return;

            // Setting the bandwidth or ratio by hand turns auto off so the manual value is not
            // replaced by the IF bandwidth.
            if (_dependencyResolver.Instigator.Name == typeof(ChannelFilterBwDepInfo).Name
               || _dependencyResolver.Instigator.Name == typeof(ChannelFilterBwRatioDepInfo).Name)
            {
                // The saved Enabled state is restored so that forcing auto off does not change
                // whether the user can edit it.
                var isEnabled = _ChannelFilterBwAuto.Enabled;
                _ChannelFilterBwAuto.Enabled = true;
                _ChannelFilterBwAuto.Value = false;
                _ChannelFilterBwAuto.Enabled = isEnabled;
            }
            // Runs for every instigated adjust, whether or not auto was changed.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }
        /// <summary>
        /// channel filter bandwidth
        /// </summary>
        private IFrequencyParameter _ChannelFilterBw;
        /// <summary>
        /// channel filter bandwidth auto state
        /// </summary>
        private IBooleanParameter _ChannelFilterBwAuto;

        /// <summary>
        /// Depending ChannelFilterBwDepInfo and ChannelFilterBwRatioDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(ChannelFilterBwDepInfo), typeof(ChannelFilterBwRatioDepInfo) };
    }
}
