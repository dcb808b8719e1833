using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Agilent.TMFrameworkInternal.InstrumentIO.Discovery;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using System;

using BriroDor.Application;

namespace BriroDor.Measurements
{
    using BriroDor.Application.ResourceCatalog.files.Common;

    /// <summary>
    /// Controller for a power meter.
    /// </summary>
    public class PowerMeterController : DeviceControllerBase, IPowerMeterController
    {
        /// <summary>
        /// The meter whose events this controller is subscribed to; null until a pool selection
        /// arrives and again after the pool drops it.
        /// </summary>
        private PowerMeter _selectedPowerMeter;
        private IMeasurementEx _meas;
        private IPowerMeterPool _devicePool;
        /// <summary>
        /// Set only for the duration of VerifyConnection.
        /// </summary>
        private bool _isVerifyConnection;

        /// <summary>
        /// Initializes a new instance of the PowerMeterController class.
        /// </summary>
        /// <param name="theMeas">The parent measurement.</param>
        public PowerMeterController(IMeasurementEx theMeas)
        {
            // The device pool is not fetched here; InitializeDataObjects must run before Connect,
            // ConnectEvents or any scan that adds devices.
            _meas = theMeas;
        }

        /// <inheritdoc />
        protected override string GetDeviceNotRespondingMsg()
        {
            return ApplicationResourceHelper.GetMessage(CommonResources.DeviceNotFound);
        }

        /// <inheritdoc />
        protected override IDevice CreateDevice(DirectIO directIO)
        {
            return new PowerMeter(directIO);
        }

        /// <inheritdoc />
        protected override void AddDeviceToDevicePool(IDevice device, string address)
        {
            _devicePool.AddDevice(device, address);
        }

        /// <inheritdoc />
        protected override bool IsValidDeviceModel(string model)
        {
            // Exact, case-sensitive match on the trimmed second *IDN? field; any other model is
            // skipped during a scan.
            return (model == "N1911A") || (model == "N1912A")
                || (model == "E4416A") || (model == "E4417A") || (model == "E4418A") || (model == "E4418B") || (model == "E4419A") || (model == "E4419B")
                || (model == "N1913A") || (model == "N1914A");
        }

        #region public

        /// <summary>
        /// Used to establish data items within the shared data dictionary.
        /// </summary>
        /// <param name="dic">The dictionary to use.</param>
        public void InitializeDataObjects(IDataDictionary dic)
        {
            // Must precede ConnectEvents, which subscribes to this pool.
            _devicePool = _meas.GetInterface<IPowerMeterPool>();
            _devicePool.Initialize(dic);
        }

        /// <summary>
        /// Scan device.
        /// </summary>
        /// <param name="obj">The parameter of object.</param>
        public void Scan(object obj)
        {
            ScanDevice(obj);
        }

        /// <summary>
        /// Connect to a specific power meter
        /// </summary>
        /// <param name="address">The instrument address</param>
        public void Connect(string address)
        {
            // A null or empty address leaves the pool selection unchanged and posts no message.
            if (string.IsNullOrEmpty(address))
            {
                return;
            }

            // Selection happens only when the scan found at least one supported model; a failed
            // scan leaves the previous selection in place.
            if (ScanDevice(address))
            {
                _devicePool.SelectDevice(address);
            }
        }

        /// <summary>
        /// Disconnect the current powermeter
        /// </summary>
        public void Disconnect()
        {
            // Only closes the I/O; the meter stays selected, so IsConnected still returns true
            // afterwards.
            if (_selectedPowerMeter != null)
            {
                _selectedPowerMeter.Disconnect();
            }
        }

        /// <summary>
        /// Setup event handlers
        /// </summary>
        public void ConnectEvents()
        {
            // Calling this twice subscribes twice, so each selection would then connect twice.
            _devicePool.DeviceSelected += OnPowerMeterSelected;
            _devicePool.Updated += OnDeviceUpdated;
        }

        #endregion

        #region private

        /// <summary>
        /// Runs on every pool selection change; unsubscribes the old meter before subscribing the
        /// new one so a stale meter cannot raise ConnectCompleted here.
        /// </summary>
        private void OnPowerMeterSelected(object sender, EventArgs e)
        {
            // If we are currently connected to an instrument, disconnect
            var oldPowerMeter = _selectedPowerMeter;
            if (oldPowerMeter != null)
            {
                oldPowerMeter.ConnectCompleted -= OnPowerMeterConnected;
                oldPowerMeter.DisconnectCompleted -= OnPowerMeterDisconnected;
                // A meter that is already disconnected is not disconnected again, which avoids a
                // second DisconnectCompleted.
                if (oldPowerMeter.IsConnected)
                {
                    oldPowerMeter.Disconnect();
                }
            }

            // Connect 
            var newPowerMeter = (PowerMeter)_devicePool.GetSelectedDevice();
            // GetSelectedDevice returns null when the selection index is -1, and the subscriptions
            // below then throw.
            _selectedPowerMeter = newPowerMeter;
            newPowerMeter.ConnectCompleted += OnPowerMeterConnected;
            newPowerMeter.DisconnectCompleted += OnPowerMeterDisconnected;

            // Lets connect to the power meter
            TryConnect(newPowerMeter, true);
        }

        /// <summary>
        /// The pool raises Updated after add and delete; dropping a removed meter keeps Zero, Cal
        /// and Read from using a device no longer in the list.
        /// </summary>
        private void OnDeviceUpdated(object sender, EventArgs e)
        {
            // Check if the current device is removed from device pool or not
            if (_selectedPowerMeter != null && !_devicePool.Contains(_selectedPowerMeter))
            {
                // Current device is removed, clear it
                _selectedPowerMeter = null;
            }
        }

        #endregion

        #region IPowerMeterController

        /// <summary>
        /// Opens the connection with the power meter
        /// </summary>
        public void VerifyConnection(object unused)
        {
            // Returns without raising VerifyConnectionCompleted when nothing is selected.
            if (_selectedPowerMeter == null)
            {
                return;
            }

            _isVerifyConnection = true;

            // Check the connection status of the power meter
            if (_selectedPowerMeter != null)
            {
                // Passing false leaves _tryConnecting unset, so the reconnect does not raise
                // ConnectCompleted.
                TryConnect(_selectedPowerMeter, false);
            }

            // Raised after the synchronous Connect returns, whether or not it succeeded.
            InvokeVerifyConnectCompleted(EventArgs.Empty);

            _isVerifyConnection = false;
        }

        /// <summary>
        /// Sets the timeout in the driver
        /// </summary>
        public void SetTimeout()
        {
            if (_selectedPowerMeter != null)
            {
                _selectedPowerMeter.SetTimeout();
            }
        }

        /// <summary>
        /// Zeros the power meter
        /// </summary>
        /// <returns>Success value</returns>
        public int Zero()
        {
            // Posts an error and returns 0 rather than throwing when no meter is selected.
            if (_selectedPowerMeter == null)
            {
                PostNoPwrMtrError();
                return 0;
            }


            return _selectedPowerMeter.Zero();
        }

        /// <summary>
        /// Calibrates the power meter
        /// </summary>
        /// <returns>Success value</returns>
        public int Cal()
        {
            if (_selectedPowerMeter == null)
            {
                PostNoPwrMtrError();
                return 0;
            }

            return _selectedPowerMeter.Cal();
        }

        /// <summary>
        /// Zero and Cal the power meter based on the result of IsAutoZeroEnabled.
        /// If IsAutoZeroEnabled is false, only Cal is being executed.
        /// If IsAutoZeroEnabled is true, both Zero and Cal are being executed.
        /// </summary>
        /// <returns>The number of successfully executed parts</returns>
        ///<remarks>
        /// If both zero and cal were successful, the return value is 2. If zero failed but cal succeeded, the return value would be 1.
        /// ZERO-part: 2nd bit, CAL-part: 1st bit. if there was an error in zero the second bit would be 0 instead 1
        /// Possible return values:
        /// 0...Zero and Cal failed
        /// 1...Zero failed, Cal succeeded or 
        ///     Cal failed, Zero succeeded (both on- and off)
        /// 2...Zero and Cal succeeded (both on- and off)
        /// </remarks>
        public ListValue ZeroAndCal()
        {
            if (_selectedPowerMeter == null)
            {
                PostNoPwrMtrError();
                // 0 means neither zero nor cal succeeded, matching the remarks above.
                return (ListValue)0;
            }

           // Performs Zero and Cal based on the result of IsAutoZeroEnabled.
            return _selectedPowerMeter.ZeroAndCal();
        }

        /// <summary>
        /// Read power from the power meter and return bool to determine is power is out of range or not 
        /// </summary>
        /// <param name="reading">power value in watts</param>
        /// <returns>bool for measurement is in range of instrument or not</returns>
        public bool Read(out double reading)
        {
            if (_selectedPowerMeter == null)
            {
                PostNoPwrMtrError();

                // NaN marks the reading as invalid so it cannot be mistaken for a measured power.
                reading = double.NaN;
                return false;
            }

            return _selectedPowerMeter.Read(out reading);
        }

        /// <summary>
        /// Checks to see if connected to a powermeter
        /// </summary>
        /// <returns>True or false</returns>
        public bool IsConnected()
        {
            // True whenever a meter is selected, even if its I/O is closed or the last connect
            // failed.
            return _selectedPowerMeter != null;
        }

        #endregion

        private void OnPowerMeterConnected(object sender, EventArgs e)
        {
            // Only a connect started from a selection is reported; the flag is cleared so each
            // such connect is reported once.
            if (_tryConnecting)
            {
                _tryConnecting = false;
                InvokeConnectComplete(EventArgs.Empty);
            }

            // Do nothing after verify power meter connection
        }

        private void OnPowerMeterDisconnected(object sender, EventArgs e)
        {
            // Do nothing after power meter is disconnected
        }

        private void PostNoPwrMtrError()
        {
            // Uses the no-sensor SCPI error number so remote clients see a status error.
            _messageService.PostErrorMsg(SAScpiStatusNumber.ENOSENS, CommonResources.PwrMtrNotRespond);
        }
    }
}
