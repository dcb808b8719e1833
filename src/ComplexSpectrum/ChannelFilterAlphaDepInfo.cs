using BriroDor.Application.ResourceCatalog.files;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using System;
namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle dependency of the ChannelFilterAlpha
    /// </summary>
    public class ChannelFilterAlphaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for FilterAlpha dependency info
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public ChannelFilterAlphaDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(CE.Traces.FilterAlpha), data, _superiors)
        {
            // Preset restores the default alpha; later changes are checked against IF path
            // availability.
            _IFFilterShape = data.SafeGet<IEnumParameter>(CE.Acq.IFFilterShapeTag);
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
            // Enabled first so the default can be written.
            _externalObj.Enabled = true;
            _externalObj.Value = _externalObj.DefaultValue;
        }
        /// <summary>
        /// check if the parameter is available
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Sender event</param>
        private void OnData_Presetted(object sender, EventArgs e)
        {
            // Enabled state is re-evaluated from filter shape and IF bandwidth once preset
            // completes.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }
        /// <summary>
        /// check the availability for current IF path
        /// if it is not available, set the parameter to default value
        /// </summary>
        public override void FirstChange()
        {
            //When this dependsency is changed by other objects' adjust ( use the function of instigator)
            if (_dependencyResolver.Instigator == null)
            { return; }
            // Without the channel-filter option the user's value is reverted to the default after
            // the error.
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                _externalObj.Value = _externalObj.DefaultValue;
            }
        }

        /// <summary>
        /// set value of channel filter bandwidth
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Only availability follows the superiors; the alpha value itself is left unchanged.
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }

        /// <summary>
        /// The enum parameter of IF filter shapea
        /// </summary>
        private IEnumParameter _IFFilterShape;

        /// <summary>
        /// Depending IFPathSelectionDepInfo,IFBWTypeDepInfo,SignalInputPortDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(IFPathSelectionDepInfo), typeof(IFBWTypeDepInfo), typeof(SignalInputPortDepInfo) };
    }
}
