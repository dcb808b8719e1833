using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Holds the known power meter devices and tracks which one is selected. Updated and
    /// DeviceSelected report changes.
    /// </summary>
    public interface IPowerMeterPool
    {
        event EventHandler Updated;
        event EventHandler DeviceSelected;
        void AddDevice(IDevice device, string address);
        IDevice GetSelectedDevice();
        bool Contains(IDevice device);
        /// <summary>
        /// Index of the current device in the pool. SelectDevice and DeleteCurrentDevice act on the
        /// device it points to.
        /// </summary>
        int CurrentDeviceIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Called to set a power meter device as the one being used.
        /// </summary>
        /// <remarks>
        /// Call this method after successfully scanning and connecting to a device.
        /// </remarks>
        void SelectDevice();

        /// <summary>
        /// Called to set a power meter device as the one being used.
        /// </summary>
        /// <remarks>
        /// Call this method after successfully scanning and connecting to a device.
        /// </remarks>
        void SelectDevice(string address);

        /// <summary>
        /// Must run before the pool is used, so that it is bound to the measurement's data
        /// dictionary.
        /// </summary>
        void Initialize(IDataDictionary data);
        void DeleteCurrentDevice();
    }
}
