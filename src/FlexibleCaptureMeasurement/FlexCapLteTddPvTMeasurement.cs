/*
 * Transfers ramp timing, ramp level, off-power limit, bandwidth and slot settings from the
 * parameter dictionary to the sequencer interface. Initialize looks up each setting's parameter
 * object once, by key, through SafeGet and keeps the object rather than its value. SetupToMac then
 * reads the current Value of every bound parameter and writes it to the matching property of the
 * LteTddPvtInterface given to the constructor. Initialize must run before SetupToMac, because
 * SetupToMac dereferences the bound fields. Since only parameter objects are cached, edits made
 * after Initialize are picked up on the next SetupToMac call.
 */
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapLteTddPvTMeasurement : FlexCapLeasedMeasurementBase
    {
        private const double SUBFRAME_LENGTH = 0.005;
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_AnalysisSlot;
        private int m_StartSlot;
        private IIntParameter m_SlotNum;
        private IDoubleParameter m_RampTimeLength;
        private IDoubleParameter m_UEOffPowerLimit;
        private IDoubleParameter m_BTSOffPowerLimit;
        private IDoubleParameter m_MaxRampDownTime;
        private IDoubleParameter m_MaxRampUpTime;
        private IDoubleParameter m_RampUpStartLevel;
        private IDoubleParameter m_RampUpEndLevel;
        private IDoubleParameter m_RampDownStartLevel;
        private IDoubleParameter m_RampDownEndLevel;

        /// <summary>
        /// Passes the "PVT" name and the interface to the base class; SetupToMac later reads the
        /// interface back through m_MacInterface and casts it to LteTddPvtInterface.
        /// </summary>
        public FlexCapLteTddPvTMeasurement(LteTddPvtInterface LteTddPvtInterface)
            : base("PVT", LteTddPvtInterface)
        {
        }

        protected override void Initialize()
        {
            m_InfoBw = m_Dict.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_AnalysisSlot = m_Dict.SafeGet<IEnumParameter>("AnalysisSlot");
            // The start slot is read as a plain value here and read again from AnalysisSlot in
            // SetupToMac on every run.
            m_StartSlot = (int)(TddLteAnalysisSlotSelection)m_AnalysisSlot.Value;
            m_SlotNum = m_Dict.SafeGet<IIntParameter>("LTEPowerMeasureInterval");
            m_RampTimeLength = m_Dict.SafeGet<IDoubleParameter>("PvT_RampTimeLength");
            m_UEOffPowerLimit = m_Dict.SafeGet<IDoubleParameter>("PvT_UEOffPower");
            m_BTSOffPowerLimit = m_Dict.SafeGet<IDoubleParameter>("PvT_BTSOffPower");
            m_MaxRampDownTime = m_Dict.SafeGet<IDoubleParameter>("PvT_MaxRampDownTime");
            m_MaxRampUpTime = m_Dict.SafeGet<IDoubleParameter>("PvT_MaxRampUpTime");
            m_RampUpStartLevel = m_Dict.SafeGet<IDoubleParameter>("PvT_UpStartLevel");
            m_RampUpEndLevel = m_Dict.SafeGet<IDoubleParameter>("PvT_UpEndLevel");
            m_RampDownStartLevel = m_Dict.SafeGet<IDoubleParameter>("PvT_DownStartLevel");
            m_RampDownEndLevel = m_Dict.SafeGet<IDoubleParameter>("PvT_DownEndLevel");
        }

        public override void SetupToMac()
        {
            // The as cast yields null if m_MacInterface is some other interface type, and the
            // first property write below would then throw a NullReferenceException.
            LteTddPvtInterface macInterface = m_MacInterface as LteTddPvtInterface;
            macInterface.InfoBW = m_InfoBw.Value;
            m_StartSlot = (int)(TddLteAnalysisSlotSelection)m_AnalysisSlot.Value;
            macInterface.StartSlot = m_StartSlot;
            // The slot count sent comes from the "LTEPowerMeasureInterval" key, so SlotNum carries
            // that interval setting.
            macInterface.SlotNum = m_SlotNum.Value;
            // The remaining properties are plain one-to-one copies of the bound parameter values,
            // with no conversion or range check here.
            macInterface.RampTimeLength = m_RampTimeLength.Value;
            macInterface.UEOffPowerLimit = m_UEOffPowerLimit.Value;
            macInterface.BTSOffPowerLimit = m_BTSOffPowerLimit.Value;
            macInterface.MaxRampDownTime = m_MaxRampDownTime.Value;
            macInterface.MaxRampUpTime = m_MaxRampUpTime.Value;
            macInterface.RampUpStartLevel = m_RampUpStartLevel.Value;
            macInterface.RampUpEndLevel = m_RampUpEndLevel.Value;
            macInterface.RampDownStartLevel = m_RampDownStartLevel.Value;
            macInterface.RampDownEndLevel = m_RampDownEndLevel.Value;
        }
    }
}
