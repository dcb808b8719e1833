/*
 * Builds the parameter set for a CMMB measurement mode. The constructor creates mode, bandwidth,
 * auto-detect and device-type parameters, sets each current value from its default and marks each
 * for state save and recall. Bandwidth and device type are also bound to SCPI commands, and a
 * peak-to-average ratio parameter is obtained from AttenParamFactory.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Platform;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class CMMBModeParamStateFactory : StateFactoryBase
    {

        public enum enumRadioStd
        {
            CMMB = 0
        };
        public enum enumMode 
        {
            car_num1k = 1024,
            car_num4k = 4096
        }
        /// <summary>
        /// Member values are in hertz, as the "2 MHz" and "8 MHz" names given in the constructor
        /// show; for example, BW_2 is 2000000.
        /// </summary>
        public enum enumRadioBW {
            BW_2 = 2000000,
            BW_8 = 8000000
        }

        public enum enumDeviceType
        {
            [Keysight.Ccl.Api.UI.ScpiName("TRANsmitter")]
            Transmitter = 0,
            [Keysight.Ccl.Api.UI.ScpiName("EXCiter")]
            Exciter = 1
        }; // as "EXCiter/TRANsmitter";

        private IEnumParameter m_RadioBW;
        private IBooleanParameter m_AutoDetect;
        private IEnumParameter m_Mode;
        private IEnumParameter m_DeviceType;
        private IRelativeAmplitudeParameter m_peakToMeanRatio;

        public CMMBModeParamStateFactory(IDataDictionary data)
            : base("CMMBModeParamStateFactory")
        {
            m_Mode = new EnumParameter<enumMode>();
            m_Mode.Key = "Mode";
            m_Mode.Members.Add(new EnumMemberInfo(enumMode.car_num1k, "1K", null, "N1K", 0, true, true));
            m_Mode.Members.Add(new EnumMemberInfo(enumMode.car_num4k, "4K", null, "N4K", 1, true, true));
            m_Mode.DefaultValue = enumMode.car_num4k;
            m_Mode.Value = m_Mode.DefaultValue;
            m_Mode.SaveRecallType = SaveRecallType.State;

            m_RadioBW = new EnumParameter<enumRadioBW>();
            m_RadioBW.Key = "Radio BW";
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_2, "2 MHz", null, "B2M", 0, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_8, "8 MHz", null, "B8M", 1, true, true));
            m_RadioBW.DefaultValue = enumRadioBW.BW_8;
            m_RadioBW.Value = m_RadioBW.DefaultValue;
            m_RadioBW.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_RadioBW, "[:SENSe]:RADio:STANdard:BANDwidth", true, true);
            // m_AutoDetect and m_Mode get no SetScpiCommand call in this constructor, unlike
            // bandwidth and device type.
            m_AutoDetect = new BooleanParameter();
            m_AutoDetect.Key = "AutoDetect";
            m_AutoDetect.DefaultValue = true;
            m_AutoDetect.Value = m_AutoDetect.DefaultValue;
            m_AutoDetect.SaveRecallType = SaveRecallType.State;

            // Unlike m_Mode and m_RadioBW, no members are added by hand here; the SCPI spellings
            // TRANsmitter and EXCiter are declared by the ScpiName attributes on enumDeviceType.
            m_DeviceType = new EnumParameter<enumDeviceType>(true);
            m_DeviceType.Key = "Device Type";
            m_DeviceType.DefaultValue = enumDeviceType.Transmitter;
            m_DeviceType.Value = m_DeviceType.DefaultValue;
            m_DeviceType.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_DeviceType, "[:SENSe]:RADio:STANdard:DEVice", true, true);
            // _scpiExtender is inherited from StateFactoryBase, whose constructor has already run
            // by this point.
            m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(this._scpiExtender,0,false);
        }

    }
}
