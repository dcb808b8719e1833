using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle ChannelFilterBw dependency
    /// </summary>
    public class ChannelFilterBwRatioDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for channel filter bandwidth ratio dependency info
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public ChannelFilterBwRatioDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(CE.Acq.ChannelFilterBwRatio), data, _superiors)
        {
            // Ratio is derived from bandwidth, so it is kept as a read-only result rather than an
            // input.
            _ChannelBwRatio = (IDoubleParameter)_externalObj;
            _ChannelBw = data.SafeGet<IFrequencyParameter>(CE.Acq.ChannelFilterBw);
            _DIFBw = data.SafeGet<IFrequencyParameter>(CE.Acq.InternalBW);
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>(IOCE.ActiveIFDB);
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
            // Enabled before preset so the preset value can be written.
            _externalObj.Enabled = true;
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
        /// set value of channel filter bandwidth ratio
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            //When this dependsency is changed by other objects' adjust (use the function of instigator)
            if (_dependencyResolver.Instigator == null)
                return;

            // Enabled only for the write and disabled straight after, then re-checked below.
            _ChannelBwRatio.Enabled = true;
            double oversample = _ActiveIFDB.GetOverSampleRatio(_DIFBw.Value, false, false);
            // Inverse of the bandwidth formula, e.g. 5 MHz / (10 MHz × 1.25) = 0.4. A zero IF
            // bandwidth or oversample would divide by zero.
            _ChannelBwRatio.Value = _ChannelBw.Value / (_DIFBw.Value * oversample);
            _ChannelBwRatio.Enabled = false;
            IFPathStateHelpers.ChannelFilterCheckEnabled(_externalObj, _data, CE.Acq.IFFilterShapeTag, CE.Acq.IFBwTag);
        }

        /// <summary>
        /// channel filter bandwidth ratio
        /// </summary>
        private IDoubleParameter _ChannelBwRatio;
        /// <summary>
        /// channel filter bandwidth 
        /// </summary>
        private IFrequencyParameter _ChannelBw;
        /// <summary>
        /// Pre-FFT bandwidth
        /// </summary>
        private IFrequencyParameter _DIFBw;
        /// <summary>
        /// The active IF database
        /// </summary>
        private ActiveIFDatabase _ActiveIFDB;
        /// <summary>
        /// Depending on the IFPathModeDepInfo and ChannelFilterBwDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(ChannelFilterBwDepInfo), typeof(IFPathModeDepInfo) };
    }
}
