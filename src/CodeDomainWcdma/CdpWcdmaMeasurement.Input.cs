using BriroDor.Application;
namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Main class for the WCDMA Code Domain Power (CDP) measurement, Code Domain
    /// 
    /// This partial file contains link event handlers. 
    /// </summary>
    public partial class CdpWcdmaMeasurement
    {
        #region Input Event Handlers

        /// <summary>
        /// Event handler for any change in the Device Selection parameter
        /// </summary>
        private void DeviceSelection_ValueChanged(object sender, System.EventArgs e)
        {
            // The device-dependent settings are adjusted before the restart so the new run uses
            // them.
            AdjustSettingForDeviceSelection();
            AbortAndRestart();
        }

        /// <summary>
        /// Event handler for any change in the Enhanced HSDPA enable.
        /// </summary>
        private void HsdpaEnable_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Event handler for any change in the center frequency.
        /// </summary>
        private void CenterFrequency_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }
        
        /// <summary>
        /// Event handler for any change in the view switch used to select which
        /// of the top graph display modes is selected.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, System.EventArgs e)
        {
            // A view change only refreshes the status and does not restart the measurement.
            SetStatusForUpdate();
        }

        /// <summary>
        /// Event handler for changes in the switch point
        /// </summary>
        private void ViewSwitchNum_ValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Event handler for changes in the BsSyncType parameter
        /// </summary>
        private void syncTypeBs_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }
        
        /// <summary>
        /// Event handler for changes in the MsSyncType parameter
        /// </summary>
        private void syncTypeMs_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Event handler for changes in the SyncSymbolRate Parameter.
        /// </summary>
        private void syncSymbolRate_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }
        #endregion
    }
}
