using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Same symbol rate limits as the composite-off variant, applied to the sync symbol rate
    /// parameter.
    /// </summary>
    public class SyncSymbolRateDepInfo : DataObjDepInfo
    {
        IEnumParameter _deviceSelection;
        IBooleanParameter _hsdpaEnable;
        IIntParameter _symbolRate;

        public SyncSymbolRateDepInfo(IIntParameter symbolRate, IEnumParameter deviceSelection, IBooleanParameter hsdpaEnable)
            : base(symbolRate, typeof(DeviceSelectionDepInfo), typeof(BriroDor.Measurements.WcdmaDeps.HsdpaEnableDepInfo))
        {
            _deviceSelection = deviceSelection;
            _hsdpaEnable = hsdpaEnable;
            _symbolRate = symbolRate;
        }

        /// <summary>
        /// Adjust the symbol rate value
        /// for BTS : 
        /// --Symbol Rate Min - 7500 Symbol/s
        /// --Symbol Rate Max - 960000 Symbol / s
        /// 
        /// for Mobile
        /// a. Channel type is DPCH, HSDPA OFF - 
        /// ---Symbol Rate Min - 15000 Symbol / s
        /// ---Symbol Rate Max - 960000 Symbol / s
        /// 
        /// b. Channel type is DPCH, HSDPA ON - 
        /// ---Symbol Rate Min - 15000 Symbol / s
        /// ---Symbol Rate Max - 1920000 Symbol / s
        /// </summary>
        public override void Adjust()
        {
            if (_deviceSelection.Value == RadioDevice.BTS)
            {
                // Clamp first, then narrow the limits, so the value is already in range when
                // MaxValue drops to 960000.
                if (_symbolRate.Value > 960000)
                    _symbolRate.Value = 960000;
                _symbolRate.MaxValue = 960000;
                _symbolRate.MinValue = 7500;
            }
            else
            {
                // HSDPA on only widens the maximum; no clamp is needed because the range grows.
                if (_hsdpaEnable.Value)
                {
                    _symbolRate.MaxValue = 1920000;
                }
                else
                {
                    if (_symbolRate.Value > 960000)
                        _symbolRate.Value = 960000;
                    _symbolRate.MaxValue = 960000;
                }

                // A BTS rate of 7500 is not allowed for mobile, so it is raised to the mobile
                // floor of 15000.
                if (_symbolRate.Value < 15000)
                    _symbolRate.Value = 15000;
                _symbolRate.MinValue = 15000;

            }
        }
    }
}
