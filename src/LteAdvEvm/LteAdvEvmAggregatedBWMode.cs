/*
 * Keeps the aggregated analysis bandwidth within what the active IF hardware can capture.
 * LteAdvEvmAggregatedBWModeDepInfo exposes the mode flag as a node. LteAdvEvmAggregatedBWDepInfo
 * names that node and the carrier, bandwidth, input and acquisition-mode nodes as superiors. In
 * Adjust it picks the wanted bandwidth, refreshes the parameter's maximum from the IF database,
 * and then stores the value, clips it, or leaves it as it was.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class LteAdvEvmAggregatedBWModeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public LteAdvEvmAggregatedBWModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("LteAdvEvmAggregatedBWMode"), data)
        {
        }
    }

    public class LteAdvEvmAggregatedBWDepInfo : global::Common.DR.DataObjDepInfo
    {
        public LteAdvEvmAggregatedBWDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("LteAdvEvmAggregatedBW"), dict, _superiors)
        {
            // These lookups run once, in the constructor. m_MaxIFBW is recomputed on each Adjust.
            m_ActiveIFDB = _data.SafeGet<Utils.ActiveIFDatabase>("ActiveIFDB");
            m_infoBw = _data.SafeGet<IFrequencyParameter>("LteAdvEvmAggregatedBW");
            m_Platform = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            // AcquisitionMode
            m_AcquisitionMode = _data.SafeGet<IEnumParameter>("LteAdvAcquisitionMode");
        }

        /// <summary>
        /// Static, so it exists before the instance constructor hands it to the base as this node's
        /// superiors. Unlike the other nodes here, these are given as types rather than names.
        /// </summary>
        private static Type[] _superiors = { 
            typeof(Measurements.LteAdvCommon.CarrierRefFrequencyDepInfo), 
            typeof(Measurements.LteAdvCommon.DemodLteBWDepInfo),
            typeof(Measurements.LteAdvEvmCommon.ComponentCarrierFreqOffsetArrayDepInfo), 
            typeof(Measurements.LteAdvCommon.NumberOfComponentCarriersDepInfo),
            typeof(LteAdvEvmAggregatedBWModeDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo),
            typeof(AcquisitionModeDepInfo)
        };

        private System.Collections.Hashtable m_Platform;
        IFrequencyParameter m_infoBw;
        double m_MaxIFBW;
        Utils.ActiveIFDatabase m_ActiveIFDB;
        IEnumParameter m_AcquisitionMode;
        public override void Adjust()
        {
            // AGG mode on?
            bool aggIsOn = _data.SafeGetValue<bool>("LteAdvEvmAggregatedBWMode");
            // With aggregation on, the target is
            // LteAdvEntireCarrierInfo.RFBWCenteredAtReferenceFrequency. With aggregation off, the
            // parameter's own current value is the target.
            double newBW = Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.RFBWCenteredAtReferenceFrequency;
            if (aggIsOn == false)
            {
                newBW = _data.SafeGet<IFrequencyParameter>("LteAdvEvmAggregatedBW").Value; // need get yourself because EXT trigged FirstChange
            }

            // The parameter's limit and m_MaxIFBW are refreshed on every Adjust, so the comparison
            // uses the current IF maximum rather than the one read in the constructor.
            InfoBwUtils.AdjustMaxValue(m_infoBw, m_ActiveIFDB);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            if (newBW <= m_MaxIFBW)
            {
                m_infoBw.Value = newBW;
            }
            else
            {
                // In ExactBW acquisition mode, clip to the hardware maximum and warn.
                LteAdvAcquisitionMode mode = (LteAdvAcquisitionMode)m_AcquisitionMode.Value;
                // Example: a wanted 200 MHz against a 160 MHz maximum in ExactBW sets 160 MHz and
                // posts a settings-conflict warning. In any other acquisition mode the parameter
                // keeps its previous value and no message is posted.
                if (mode == LteAdvAcquisitionMode.ExactBW)
                {
                    m_infoBw.Value = m_MaxIFBW;
                    BriroDor.InstInterfaces.IMessageService service = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
                    service.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Required Bandwidth is beyond hardware capability");
                }
            }
        }
    }
}
