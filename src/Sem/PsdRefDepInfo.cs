/*
 * Keeps the SEM PSD reference and total power reference consistent, clears automatic channel power
 * reference when a reference is edited, and derives the radio device index. The two references are
 * linked by the ChanIntegBW element at RadioDeviceIndex: power = PSD + 10·log10(bandwidth). Each
 * FirstChange pushes its own value to the partner. Each Adjust recomputes whichever reference is
 * not the master for the current MeasType: total power makes the power reference the master, and
 * every other type makes the PSD reference the master.
 */
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using static BriroDor.MAC.Sem;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Used to Update PSD Reference
    /// </summary>
    public class PsdRefDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps PSDReference and lists as superiors the dep infos for every input Adjust reads:
        /// measurement type, auto reference, radio device index and both integration bandwidth
        /// arrays.
        /// </summary>
        public PsdRefDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IAmplitudeParameter>("PSDReference"), dic, 
            new string[] { "MeasTypeDepInfo", "ChanPwrRefAutoDepInfo", "RadioDeviceIndexDepInfo", "ChanIntegBWBTSDepInfo", "ChanIntegBWMSDepInfo" })
        {
            PreventResolve = false;
        }

        /// <summary>
        /// Static, so one flag is shared by every PsdRefDepInfo instance. While it is true,
        /// FirstChange does nothing, and each construction resets it to false.
        /// </summary>
        public static bool PreventResolve { get; set; }


        public override void FirstChange()
        {
            if (PreventResolve)
                return;
            IBooleanParameter chanPwrRefAuto = _data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            // Editing the PSD reference directly switches automatic channel power reference off
            // before the converted value is written.
            chanPwrRefAuto.Value = false;
            IFrequencyParameterArray chanIntegBW = _data.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
            IAmplitudeParameter powerRef = _data.SafeGet<IAmplitudeParameter>("PowerReference");
            IIntParameter radioDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex");
            // Example: a PSD reference of −50 with a bandwidth of 1e6 gives 10·log10(1e6) = 60, so
            // the power reference becomes 10.
            powerRef.Value = ((IAmplitudeParameter)_externalObj).Value + 10 * Math.Log10(chanIntegBW[radioDeviceIndex.Value].Value);
        }

        public override void Adjust()
        {
            IEnumParameter measType = _data.SafeGet<IEnumParameter>("MeasType");
            IBooleanParameter chanPwrRefAuto = _data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            // The PSD reference follows the power reference only when total power is the
            // measurement type and auto is off.
            if ((RefType)measType.Value == RefType.TotalPower && !chanPwrRefAuto.Value)
            {
                IAmplitudeParameter depInfoPowerRef = (IAmplitudeParameter)this.ExternalObject;
                IAmplitudeParameter powerRef = _data.SafeGet<IAmplitudeParameter>("PowerReference");
                IFrequencyParameterArray chanIntegBW = _data.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
                IIntParameter radioDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex");
                // This is the inverse of FirstChange: a power reference of 10 with a bandwidth of
                // 1e6 gives a PSD reference of −50.
                depInfoPowerRef.Value = powerRef.Value - 10 * Math.Log10(chanIntegBW[radioDeviceIndex.Value].Value);
            }
        }
    }

    /// <summary>
    /// Used to Update Total Power Reference
    /// </summary>
    public class TpRefDepInfo : DataObjDepInfo
    {
        public TpRefDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IAmplitudeParameter>("PowerReference"), dic,
            new string[] { "MeasTypeDepInfo", "ChanPwrRefAutoDepInfo", "RadioDeviceIndexDepInfo", "ChanIntegBWBTSDepInfo", "ChanIntegBWMSDepInfo" })
        {
            PreventResolve = false;
        }

        /// <summary>
        /// This flag is separate from PsdRefDepInfo.PreventResolve and gates only this class's
        /// FirstChange.
        /// </summary>
        public static bool PreventResolve { get; set; }

        public override void FirstChange()
        {
            if (PreventResolve)
                return;
            IBooleanParameter chanPwrRefAuto = _data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            chanPwrRefAuto.Value = false;
            IFrequencyParameterArray chanIntegBW = _data.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
            IAmplitudeParameter psdRef = _data.SafeGet<IAmplitudeParameter>("PSDReference");
            IIntParameter radioDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex");
            psdRef.Value = ((IAmplitudeParameter)_externalObj).Value - 10 * Math.Log10(chanIntegBW[radioDeviceIndex.Value].Value);
        }

        public override void Adjust()
        {
            IEnumParameter measType = _data.SafeGet<IEnumParameter>("MeasType");
            IBooleanParameter chanPwrRefAuto = _data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            // This is the complement of PsdRefDepInfo.Adjust: with auto off, exactly one of the
            // two classes recomputes for any measurement type.
            if ((RefType)measType.Value != RefType.TotalPower && !chanPwrRefAuto.Value)
            {
                IAmplitudeParameter depInfoPsdRef = (IAmplitudeParameter)this.ExternalObject;
                IAmplitudeParameter psdRef = _data.SafeGet<IAmplitudeParameter>("PSDReference");
                IFrequencyParameterArray chanIntegBW = _data.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
                IIntParameter radioDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex");
                // A PSD reference of −50 with a bandwidth of 1e6 sets the power reference to 10.
                depInfoPsdRef.Value = psdRef.Value + 10 * Math.Log10(chanIntegBW[radioDeviceIndex.Value].Value);
            }
        }
    }

    /// <summary>
    /// Used to Update Peak Reference
    /// </summary>
    public class SpectrumPeakDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes no superior names and overrides only FirstChange, whose sole effect is clearing
        /// ChanPwrRefAuto.
        /// </summary>
        public SpectrumPeakDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IAmplitudeParameter>("PeakReference"), dic)
        {
            PreventResolve = false;
        }

        public static bool PreventResolve { get; set; }

        public override void FirstChange()
        {
            if (PreventResolve)
                return;
            IBooleanParameter chanPwrRefAuto = _data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            chanPwrRefAuto.Value = false;
        }
    }

    // for downlink Neighbor carrier interferece mode, use radio device index, for uplink only MS.
    public class RadioDeviceIndexDepInfo : DataObjDepInfo
    {
        IEnumParameter _radioDevice;
        private readonly bool _isRadioDeviceBtsOnly;
        /// <summary>
        /// When isRadioDeviceBtsOnly is true the index stays at 0 whatever the radio device is.
        /// Otherwise it is the RadioDevice enum value cast to int, which is then used to index
        /// ChanIntegBW above.
        /// </summary>
        public RadioDeviceIndexDepInfo(IIntParameter radioDeviceIndex, IEnumParameter radioDevice, bool isRadioDeviceBtsOnly)
            : base(radioDeviceIndex, new string[] { "RadioDeviceDepInfo" }, "RadioDeviceIndexDepInfo")
        {
            _radioDevice = radioDevice;
            _isRadioDeviceBtsOnly = isRadioDeviceBtsOnly;
        }
        public override void Adjust()
        {
            int index = 0;
            if (!_isRadioDeviceBtsOnly)
            {
                index = (int)_radioDevice.Value;
            }

            IIntParameter dependency = (IIntParameter)this._externalObj;
            dependency.Value = index;
        }
    }
}
