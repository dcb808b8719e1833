using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Dependency info class that keeps the Bt Monitor Spec Span in sync with the Radio Config Span
    /// when in LE 2M mode.
    /// </summary>
    public class BluetoothMonSpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This rule re-runs whenever radio standard or LE PHY changes, so span follows either
        /// selection.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(BTRadioStdDepInfo), typeof(LEPhyDepInfo) };
        
        /// <summary>
        /// this dep info class keeps the Monitor Spec Span value same as Radio Config Span
        /// value when user selects LE 2M option. Otherwise, it is 1 MHz.
        /// </summary>
        /// <param name="data">data dictionary</param>

        private IEnumParameter _radioStd;
        private IEnumParameter _LEPhy;

        public BluetoothMonSpanDepInfo(IDataDictionary data)
            : base((IParameter)data["Span"], m_superiors)
        {
            _radioStd = data.SafeGet<IEnumParameter>("RadioMode");
            _LEPhy = data.SafeGet<IEnumParameter>("LEPhy");
        }
        
        /// <summary>
        /// DataObjDepInfo Adjust.
        /// </summary>
        public override void Adjust()
        {
            // The base adjustment runs first, and its span value is then overwritten.
            base.Adjust();

            // Only LowEnergy together with LE2M gives 2 MHz. Every other combination, including
            // Basic Rate, gives 1 MHz.
            if (((BtModeStateFactory.RadioStd)_radioStd.Value == BtModeStateFactory.RadioStd.LowEnergy) &&
                    ((BtModeStateFactory.LEPhyEnum)_LEPhy.Value == BtModeStateFactory.LEPhyEnum.LE2M))
            {
                _externalObj.Value = 2e6;
            }
            else
            {
                _externalObj.Value = 1e6;
            }
        }
    }
}
