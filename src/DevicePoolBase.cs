using System;
using System.Collections.Generic;
using BriroDor.SAApplicationInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Base class meant for device databases. These
    /// databases contain general information extracted from
    /// the instrument such as model name and serial number.
    /// </summary>
    public abstract class DevicePoolBase
    {
        /// <summary>
        /// Max known device count
        /// </summary>
        protected static readonly int DeviceListCount = 100;

        /// <summary>
        /// Used to get/set data
        /// </summary>
        protected IDataDictionary _data;

        /// <summary>
        /// Manufacturer Array
        /// </summary>
        protected StringParameterArray _manufacturerList;

        /// <summary>
        /// Model Array
        /// </summary>
        protected StringParameterArray _modelList;

        /// <summary>
        /// Serial Number Array
        /// </summary>
        protected StringParameterArray _serialNumberList;

        /// <summary>
        /// Visa address Array
        /// </summary>
        protected StringParameterArray _visaAddressList;

        /// <summary>
        /// Count of Known Devices
        /// </summary>
        protected IntParameter _count;

        /// <summary>
        /// Selected Device Index
        /// </summary>
        protected IntParameter _selectedDeviceIndex;

        /// <summary>
        /// Whether initialized or not.
        /// </summary> 
        protected bool _initialized;

        /// <summary>
        /// Whether the device list has been initialized.
        /// </summary>
        protected bool _deviceListInitialized;

        /// <summary>
        /// Index of device that will be added if user determines
        /// that this unknown device is indeed a device of the given type.
        /// </summary>
        protected int _currentDeviceIndex;

        /// <summary>
        /// List of devices associated with this pool.
        /// </summary>
        protected IDevice[] m_deviceList;


        /// <summary>
        /// Device pool initialized.
        /// </summary>
        public event EventHandler Updated;

        /// <summary>
        /// When the device selected has changed
        /// </summary>
        public event EventHandler DeviceSelected;

        /// <summary>
        /// Initializes a new instance of the DevicePoolBase class.
        /// </summary>
        public DevicePoolBase()
        {
            // -1 means no device is staged for adding or selection.
            _currentDeviceIndex = -1;
        }

        /// <summary>
        /// Gets count of known devices
        /// </summary>
        public int Count
        {
            get
            {
                return _count.Value;
            }
        }

        /// <summary>
        /// Gets or Sets current device index
        /// </summary>
        public int CurrentDeviceIndex
        {
            get
            {
                return _currentDeviceIndex;
            }
            set
            {
                _currentDeviceIndex = value;
            }
        }

        /// <summary>
        /// Gets current (selected) device address
        /// </summary>
        public string CurrentDeviceAddress
        {
            get
            {
                // Throws when nothing is selected, because index -1 is out of range.
                return _visaAddressList[_selectedDeviceIndex.Value].Value;
            }
        }

        #region Public Methods

        /// <summary>
        /// Used to retrieve lists and counts from the application database.
        /// Should only be invoked ONCE by the pool.
        /// </summary>
        /// <param name="data">All driver data is contained in this bucket.</param>
        public void Initialize(IDataDictionary data)
        {
            // Only the first dictionary is kept; later calls are ignored.
            if (_initialized)
            {
                return;
            }

            _data = data;
            ConfigureParam(data);

            // The subscription keeps CurrentDeviceIndex at 0 once the first device appears.
            _count.ValueChanged += OnCountChanged;

            _initialized = true;
        }

        /// <summary>
        /// Clear  device list
        /// </summary>
        protected void ClearDeviceList()
        {
            for (int i = 0; i < DeviceListCount; i++)
            {
                m_deviceList[i] = null;
            }
        }

        /// <summary>
        /// Delete the current device from visa address list
        /// </summary>
        public void DeleteCurrentDevice()
        {
            int oldIndex = _currentDeviceIndex;
            IDevice deviceToDelete = GetDevice(oldIndex);

            // Shifts every entry after the deleted one down one slot, then clears the last slot
            // and decrements the count; an index of -1 skips the loop entirely.
            for (int i = oldIndex; i < _count.Value && i >= 0; i++)
            {
                if (i == _count.Value - 1)
                {
                    _manufacturerList[i].Value = string.Empty;
                    _modelList[i].Value = string.Empty;
                    _serialNumberList[i].Value = string.Empty;
                    _visaAddressList[i].Value = string.Empty;
                    _count.Value--;
                    m_deviceList[i] = null;

                    // Keeps the selection on the same device after the shift, e.g. with count 3,
                    // deleting 0 while 2 is selected moves the selection to 1.
                    if ((_selectedDeviceIndex.Value > oldIndex && _selectedDeviceIndex.Value > -1) ||
                        (_selectedDeviceIndex.Value == _count.Value && _selectedDeviceIndex.Value > -1))
                    {
                        --_selectedDeviceIndex.Value;
                    }

                    // Disconnected only after the lists are updated, so its events see the new
                    // pool state.
                    deviceToDelete.Disconnect();

                    InvokeUpdatedEvent();

                    break;
                }

                _manufacturerList[i].Value = _manufacturerList[i + 1].Value;
                _modelList[i].Value = _modelList[i + 1].Value;
                _serialNumberList[i].Value = _serialNumberList[i + 1].Value;
                _visaAddressList[i].Value = _visaAddressList[i + 1].Value;

                m_deviceList[i] = m_deviceList[i + 1];
                // Each moved device is rebound to its new slot index in the dictionary.
                m_deviceList[i].InitIndexedParams(_data, i);
            }
        }

        /// <summary>
        /// Add a new device to the pool
        /// </summary>
        /// <param name="device">The device object</param>
        /// <param name="address">The visa address of an instrument</param>
        public void AddDevice(IDevice device, string address)
        {
            // A device already known by serial number only gets its address updated; no duplicate
            // entry is added.
            string serNum = device.SerialNumber;
            for (int i = 0; i < _count.Value; i++)
            {
                if (serNum.Equals(_serialNumberList[i].Value))
                {
                    _visaAddressList[i].Value = address;
                    InvokeUpdatedEvent();
                    return;
                }
            }

            m_deviceList[_count.Value] = device;
            // Bound to slot Count before UpdateIdnInfo so identification values land in that
            // slot's parameters.
            device.Initialize(_data, _count.Value);

            device.UpdateIdnInfo();

            _visaAddressList[_count.Value].Value = address;

            // The count rises after the address is written, so listeners of the count change see a
            // complete entry.
            _count.Value++;

            InvokeUpdatedEvent();
        }

        /// <summary>
        /// Selects a device given an address
        /// </summary>
        /// <param name="address">The visa address of an instrument</param>
        public void SelectDevice(string address)
        {
            bool foundAddress = false;
            if (string.IsNullOrEmpty(address) || _count.Value == 0)
            {
                return;
            }

            for (int i = 0; i < _count.Value; ++i)
            {
                if (address.Equals(_visaAddressList[i].Value))
                {
                    _selectedDeviceIndex.Value = i;
                    foundAddress = true;
                    break;
                }
                else
                {
                    // For GPIB or TCPIP addresses, the second colon-separated token, such as the
                    // host, is matched as a substring of stored addresses.
                    string[] tokens = address.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length >= 2)
                    {
                        string type = tokens[0].ToUpper();
                        if (type.StartsWith("TCPIP") || type.StartsWith("GPIB"))
                        {
                            string serialNumber = tokens[1];
                            if (_visaAddressList[i].Value.Contains(serialNumber))
                            {
                                _selectedDeviceIndex.Value = i;
                                foundAddress = true;
                                break;
                            }
                        }
                        else if (type.StartsWith("USB"))
                        {
                            // USB addresses match when a stored address contains the whole given
                            // address.
                            if (_visaAddressList[i].Value.Contains(address))
                            {
                                _selectedDeviceIndex.Value = i;
                                foundAddress = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (!foundAddress)
            {
                // An unmatched address clears the selection, and DeviceSelected is still raised.
                _selectedDeviceIndex.Value = -1;
            }

            InvokeDeviceSelectedEvent();
        }

        /// <summary>
        /// Select a device which selected to be added from devices scanned
        /// </summary>
        public void SelectDevice()
        {
            if (CurrentDeviceIndex == -1)
            {
                return;
            }

            _selectedDeviceIndex.Value = CurrentDeviceIndex;
            InvokeDeviceSelectedEvent();
        }

        /// <summary>
        /// Gets the selected device
        /// </summary>
        /// <returns>The device corresponding to the currently selected device.</returns>
        public IDevice GetSelectedDevice()
        {
            return GetDevice(_selectedDeviceIndex.Value);
        }

        /// <summary>
        /// Check if a specific device contained in the device pool
        /// </summary>
        /// <param name="device">a device to be checked</param>
        /// <returns>True if contained in pool otherwise false</returns>
        public bool Contains(IDevice device)
        {
            bool contained = false;

            for (int i = 0; i < Count; i++)
            {
                // Assumes slots up to Count are filled, which holds only after the device list has
                // been built.
                if (m_deviceList[i].Equals(device))
                {
                    contained = true;
                    break;
                }
            }

            return contained;
        }

        #endregion
        #region Private Methods

        private IDevice GetDevice(int index)
        {
            // The device list is built lazily on first access, after the stored count is
            // available.
            if (!_deviceListInitialized)
            {
                InitDeviceList();
                _deviceListInitialized = true;
            }

            // -1 yields null; other out-of-range values throw.
            return index == -1 ? null : m_deviceList[index];
        }

        private void InvokeDeviceSelectedEvent()
        {
            if (DeviceSelected != null)
            {
                DeviceSelected(this, null);
            }
        }

        private void InvokeUpdatedEvent()
        {
            if (Updated != null)
            {
                Updated(this, null);
            }
        }

        #endregion

        private void OnCountChanged(object sender, EventArgs eventArgs)
        {
            if (_currentDeviceIndex == -1 && _count.Value > 0)
            {
                _currentDeviceIndex = 0;
            }
        }

        /// <summary>
        /// When a state is recalled we need to rebuild the device list as it might be different
        /// from what we have currently.
        /// </summary>
        /// <param name="sender">The object sending the event notification.</param>
        /// <param name="e">The arguments of the event.</param>
        public void OnRecalled(object sender, EventArgs e)
        {
            // Rebuilt now because recalled state may hold a different device list.
            _deviceListInitialized = false;
            InitDeviceList();
            _deviceListInitialized = true;

            // Resets staging to the first device, or -1 when the pool is empty.
            _currentDeviceIndex = -1;
            if (_currentDeviceIndex == -1 && _count.Value > 0)
            {
                _currentDeviceIndex = 0;
            }
        }

        /// <summary>
        /// Derived class needs to implement this function to initialize
        /// the parameters used by pool.
        /// </summary>
        /// <param name="dic">The data dictionary.</param>
        protected abstract void ConfigureParam(IDataDictionary dic);

        /// <summary>
        /// Derived class needs to implement this function to initialize
        /// the device list used by pool.
        /// </summary>
        protected abstract void InitDeviceList();
    }
}
