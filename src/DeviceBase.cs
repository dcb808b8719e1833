using System;
using BriroDor.Application;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.NoiseFigure;
using BriroDor.SAApplicationInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Generic functionality used by any device.
    /// </summary>
    public abstract class DeviceBase : IDevice
    {
        #region Protected Members

        /// <summary>
        /// Used to control device.
        /// </summary>
        protected DirectIO _directIO;

        /// <summary>
        /// Whether currently connected.
        /// </summary>
        protected bool _isConnected;

        /// <summary>
        /// Whether this device is initialized or not
        /// </summary>
        protected bool _initialized;

        /// <summary>
        /// Whether Connect is identifying the device
        /// </summary>
        protected bool _isConnecting;

        /// <summary>
        /// Message to display if not responding
        /// </summary>
        protected string _deviceNotRespondingMsg;

        /// <summary>
        /// Message to display after clicking connect button
        /// </summary>
        protected string _connectingToDeviceMsg;

        /// <summary>
        /// A message service object
        /// </summary>
        protected IMessageService _messageService;

        /// <summary>
        /// Stored address.
        /// </summary>
        protected IStringParameter _address;

        /// <summary>
        /// Stored name.
        /// </summary>
        protected IStringParameter _name;

        /// <summary>
        /// Stored manufacturer.
        /// </summary>
        protected IStringParameter _manufacturer;

        /// <summary>
        /// Stored model.
        /// </summary>
        protected IStringParameter _model;

        /// <summary>
        /// Stored serial number.
        /// </summary>
        protected IStringParameter _serialNumber;

        #endregion

        /// <inheritdoc />
        public event EventHandler ConnectCompleted;

        /// <inheritdoc />
        public event EventHandler DisconnectCompleted;

        #region Abstract Methods

        /// <summary>
        /// Connecting to device message
        /// </summary>
        /// <returns>Message for connecting to device</returns>
        protected abstract string GetConnectingToDeviceMsg();

        /// <summary>
        /// Gets device not responding message
        /// </summary>
        /// <returns>Message for device not responding</returns>
        protected abstract string GetDeviceNotRespondingMsg();

        /// <summary>
        /// Initialize data object parameters
        /// </summary>
        /// <param name="dic">The shared data dictionary</param>
        protected abstract void InitParam(IDataDictionary dic);

        /// <summary>
        /// Initialize params registered in data dictionary with index
        /// </summary>
        /// <param name="dic">The shared data dictionary</param>
        /// <param name="index">Index of the param to be set</param>
        public abstract void InitIndexedParams(IDataDictionary dic, int index);

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the DeviceBase class.
        /// </summary>
        public DeviceBase()
        {
            // Both messages are fetched here through virtual calls, so derived overrides run
            // before the derived constructor body.
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _deviceNotRespondingMsg = GetDeviceNotRespondingMsg();
            _connectingToDeviceMsg = GetConnectingToDeviceMsg();
        }

        /// <summary>
        /// Initializes a new instance of the DeviceBase class.
        /// </summary>
        /// <param name="io">Connection to remote.</param>
        public DeviceBase(DirectIO io)
            : this()
        {
            _directIO = io;
        }

        /// <inheritdoc />
        public string SerialNumber
        {
            get
            {
                // Empty result when the device does not respond; AddDevice then matches it against
                // any stored empty serial number.
                string serialNumber = string.Empty;
                if (_initialized)
                {
                    serialNumber = _serialNumber.Value;
                }
                else
                {
                    // Uninitialized devices, such as a freshly scanned one, are queried directly
                    // over I/O.
                    try
                    {
                        WriteCommond("*IDN?");
                        string rstr = Read();

                        string[] idn = rstr.Split(new char[] { ',' });
                        // Split never yields null entries, so this branch always reads field 2 and
                        // throws IndexOutOfRange for replies with fewer than three comma-separated
                        // fields.
                        if (idn[1] != null)
                        {
                            serialNumber = idn[2].Trim();
                        }
                        else if (idn[0] != null)
                        {
                            serialNumber = idn[0].Trim();
                        }
                    }
                    catch (VisaException)
                    {
                        _messageService.PostWarningMsg(SAScpiStatusNumber.ENOSENS, _deviceNotRespondingMsg);
                    }
                }

                return serialNumber;
            }
        }

        /// <inheritdoc />
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
        }

        #endregion

        /// <inheritdoc />
        public void Initialize(IDataDictionary dic, int index)
        {
            // Initialize only once; later calls keep the original index binding.
            if (_initialized)
            {
                return;
            }

            InitParam(dic);
            InitIndexedParams(dic, index);

            _initialized = true;
        }

        /// <inheritdoc />
        public virtual void UpdateIdnInfo()
        {
            // Parameters must be bound before *IDN? results can be stored.
            if (!_initialized)
            {
                return;
            }

            try
            {
                WriteCommond("*IDN?");
                string rstr = Read();
                UpdateDeviceInfoFromIdn(rstr);
            }
            catch (VisaException)
            {
                _messageService.PostWarningMsg(SAScpiStatusNumber.ENOSENS, _deviceNotRespondingMsg);

                // While connecting, let Connect see the failure so the device is not marked connected.
                if (_isConnecting)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Updates device info using IDN info
        /// </summary>
        /// <param name="idn">IDN info to configure the info</param>
        protected virtual void UpdateDeviceInfoFromIdn(string idn)
        {
            string[] idnInfo = idn.Split(new char[] { ',' });

            #region Update name info

            if (_name != null)
            {
                if (idnInfo[1] != null)
                {
                    string nameInfo = idnInfo[1].Trim();
                    // Name keeps at most six characters of the model field, e.g. "N1914A extra"
                    // becomes "N1914A".
                    _name.Value = nameInfo.Substring(0, Math.Min(6, nameInfo.Length));
                }
                else if (idnInfo[0] != null)
                {
                    string nameInfo = idnInfo[0].Trim();
                    _name.Value = nameInfo.Substring(0, Math.Min(6, nameInfo.Length));
                }
            }

            #endregion

            #region Update manufacturer info

            if (idnInfo[0] != null)
            {
                _manufacturer.Value = idnInfo[0].Trim();
            }

            #endregion

            #region Update model info

            if (idnInfo[1] != null)
            {
                _model.Value = idnInfo[1].Trim();
            }
            else if (idnInfo[0] != null)
            {
                _model.Value = idnInfo[0].Trim();
            }

            #endregion

            #region Update serial number info

            if (idnInfo[1] != null)
            {
                _serialNumber.Value = idnInfo[2].Trim();
            }
            else if (idnInfo[0] != null)
            {
                _serialNumber.Value = idnInfo[0].Trim();
            }

            #endregion
        }

        #region Connect / Disconnect

        /// <inheritdoc />
        public virtual void Connect()
        {
            // Holds the same lock used by WriteCommond and Disconnect, so other I/O waits until
            // connect finishes.
            lock (_syncRoot)
            {
                // An empty stored address is treated as a request to disconnect.
                if (string.IsNullOrEmpty(_address.Value))
                {
                    Disconnect();
                    return;
                }

                string addr;
                addr = NoiseFigureExtLOUtil.InterpretAddress(_address.Value);

                try
                {
                    _messageService.PostAdvisoryMsg(_connectingToDeviceMsg);

                    // Closes any earlier session before a new DirectIO is opened on the same
                    // resource.
                    Disconnect();

                    _directIO = new DirectIO(addr);

                    #region Set target device

                    // Identification and settings sync must both succeed before the device is
                    // marked connected.
                    _isConnecting = true;
                    try
                    {
                        UpdateIdnInfo();
                    }
                    finally
                    {
                        _isConnecting = false;
                    }

                    // Sync all device settings
                    SyncDeviceSettings();

                    _isConnected = true;

                    #endregion Set target device

                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.IOError);
                    _messageService.ClearMsgLine();

                    InvokeConnected(EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    // VISA and address errors are reported and swallowed; anything else is wrapped
                    // and rethrown, skipping the notification below.
                    if (ex is VisaException)
                    {
                        _messageService.PostAdvisoryMsg(_deviceNotRespondingMsg);
                    }
                    else if (ex is ArgumentException)
                    {
                        _messageService.PostErrorMsg(SAScpiStatusNumber.EEXTLOADDR, NoiseFigureResources.InvalidExtLOAddress);
                    }
                    else
                    {
                        throw new InstrumentException(SAScpiStatusNumber.ESELF, ex);
                    }

                    // In OnConnectCompleted, the status bit will be changed by checking _isConnected
                    InvokeConnected(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sync up device's all settings
        /// </summary>
        protected virtual void SyncDeviceSettings()
        {
            // Do nothing in base implementation
        }

        /// <inheritdoc />
        public virtual void Disconnect()
        {
            // Cleared first so the device reads as disconnected even if Close throws.
            _isConnected = false;

            if (_directIO != null)
            {
                lock (_syncRoot)
                {
                    _directIO.Close();
                    _directIO.Dispose();
                    _directIO = null;
                }
            }

            // Raised even when there was no open session.
            InvokeDisconnected(EventArgs.Empty);
        }

        /// <summary>
        /// Send scpi command to the device
        /// </summary>
        /// <param name="commond">commond to write</param>
        protected void WriteCommond(string commond)
        {
            // Silently drops the command when not connected.
            lock (_syncRoot)
            {
                if (_directIO != null)
                {
                    _directIO.WriteLine(commond);
                }
            }
        }

        /// <summary>
        /// Read data from device
        /// </summary>
        /// <returns>read string back</returns>
        protected string Read()
        {
            // Not locked and not null-checked; throws NullReferenceException when not connected.
            return _directIO.Read();
        }

        /// <summary>
        /// Invokes the connected notification
        /// </summary>
        /// <param name="e">The arguments.</param>
        protected void InvokeConnected(EventArgs e)
        {
            // Handler copied to a local so an unsubscribe on another thread cannot null it between
            // the check and the call.
            var handler = ConnectCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes the disconnected notification
        /// </summary>
        /// <param name="e">The arguments.</param>
        protected void InvokeDisconnected(EventArgs e)
        {
            var handler = DisconnectCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Lock object guarding device I/O.
        /// </summary>
        protected object _syncRoot = new object();

        #endregion
    }
}
