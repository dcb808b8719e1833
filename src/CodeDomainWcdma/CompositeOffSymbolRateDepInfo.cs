using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.WcdmaDeps;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Keeps the symbol rate inside the range allowed for the selected device and HSDPA state;
    /// reruns after device selection or HSDPA enable changes.
    /// </summary>
    public class CompositeOffSymbolRateDepInfo : DataObjDepInfo
    {
        IEnumParameter _deviceSelection;
        IBooleanParameter _hsdpaEnable;
        IIntParameter _symbolRate;

        public CompositeOffSymbolRateDepInfo(IIntParameter symbolRate, IEnumParameter deviceSelection, IBooleanParameter hsdpaEnable)
            : base(symbolRate, typeof(DeviceSelectionDepInfo), typeof(HsdpaEnableDepInfo))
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
                // The value is clamped before the new maximum is set, so the current value never
                // sits outside the limits once they change.
                if (_symbolRate.Value > 960000)
                    _symbolRate.Value = 960000;
                _symbolRate.MaxValue = 960000;
                _symbolRate.MinValue = 7500;
            }
            else
            {
                // With HSDPA on, only the maximum is raised; the value is left alone, since
                // anything up to 960000 already fits under 1920000.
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

                // Mobile never allows 7500, so a value carried over from BTS (e.g. 7500) is raised
                // to 15000 here.
                if (_symbolRate.Value < 15000)
                    _symbolRate.Value = 15000;
                _symbolRate.MinValue = 15000;
            }
        }
    }
}
