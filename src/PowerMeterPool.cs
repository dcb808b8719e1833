/*
 * Binds the base pool's list, count and selection fields to power-meter entries in the shared data
 * dictionary, and rebuilds the fixed-size device array from the stored count. ConfigureParam runs
 * once from Initialize, and InitDeviceList runs on the first device lookup and again after a state
 * recall.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.SAApplicationInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Pool to keep track of power meters.
    /// </summary>
    public class PowerMeterPool : DevicePoolBase, IPowerMeterPool
    {
        /// <summary>
        /// Initializes a new instance of the PowerMeterPool class.
        /// </summary>
        public PowerMeterPool()
        {
            // There are DeviceListCount (100) slots, and any slot at or beyond the stored count
            // stays null.
            m_deviceList = new PowerMeter[DeviceListCount];
        }

        /// <summary>
        /// Gets or sets Index of current power meter
        /// </summary>
        public int CurrentPwrMtrIndex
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

        #region Protected Methods

        /// <inheritdoc />
        protected override void ConfigureParam(IDataDictionary dic)
        {
            _manufacturerList = dic.SafeGet<StringParameterArray>("PowerMeterManufacturerList");
            _modelList = dic.SafeGet<StringParameterArray>("PowerMeterModelList");
            _serialNumberList = dic.SafeGet<StringParameterArray>("PowerMeterSerialNumberList");
            _visaAddressList = dic.SafeGet<StringParameterArray>("PowerMeterAddressList");
            // Initialize subscribes to this count's ValueChanged right after ConfigureParam
            // returns, so this lookup has to resolve here.
            _count = dic.SafeGet<IntParameter>("PowerMeterCount");
            _selectedDeviceIndex = dic.SafeGet<IntParameter>("SelectedPowerMeterIndex");
        }

        /// <inheritdoc />
        protected override void InitDeviceList()
        {
            // Clearing first drops stale entries: after a recall that leaves the count at 2, slots
            // 2 through 99 end up null.
            ClearDeviceList();

            for (int i = 0; i < _count.Value; ++i)
            {
                m_deviceList[i] = new PowerMeter();
                // Passing index i ties each new meter to its own entry in the pool's
                // dictionary-backed lists.
                m_deviceList[i].Initialize(_data, i);
            }
        }

        #endregion
    }
}
