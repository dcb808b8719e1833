/*
 * Configures a BtIbspInterface from m_Dict. It reuses the shared span, channel-count,
 * trace-averaging and limit steps through the interface's BtAcpInterface type. It also sets a time
 * guard delay and a relative limit that exist only on the IBSP type. Initialize caches the "Trace
 * Type" parameter, which SetupToMac dereferences, so Initialize must run first.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Interop;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using TraceType = BriroDor.Types.TraceType;
    class FlexCapBtIbspMeasurement : FlexCapLeasedMeasurementBase
    {
        BtIbspInterface m_btIbspInterface;

        /// <summary>
        /// Null until Initialize runs. SetupToMac reads it to choose the trace averaging.
        /// </summary>
        protected IEnumParameter m_TraceType;

        public FlexCapBtIbspMeasurement(MeasInterfaceBase macInterface)
            : base("IBSP", macInterface)
        {
            m_btIbspInterface = (BtIbspInterface)macInterface;
        }


        protected override void Initialize()
        {
            m_TraceType = (IEnumParameter)m_Dict.SafeGet("Trace Type");
        }

        /// <summary>
        /// Looks up the typed "Span" parameter in DataDictionary on every get and caches nothing.
        /// </summary>
        public IDoubleParameter Span
        {
            get { return DataDictionary.SafeGet<IDoubleParameter>("Span"); }
        }

        /// <summary>
        /// Looks up the typed "InfoBw" parameter in DataDictionary on every get.
        /// </summary>
        public IDoubleParameter maxIfbw
        {
            get { return DataDictionary.SafeGet<IDoubleParameter>("InfoBw"); }
        }


        public override void SetupToMac()
        {
            BtAcpInterface acpInterface = m_btIbspInterface;
            // The time guard delay is set through the IBSP-specific reference because the
            // BtAcpInterface-typed one is used for the shared settings.
            m_btIbspInterface.TimeGuardDelay = DDUtil.ExtractDoubleVal(m_Dict, "TimeGuardDelay");
            double span_ = DDUtil.ExtractDoubleVal(m_Dict, "Span");
            double infoBw_ = DDUtil.ExtractDoubleMaxVal(m_Dict, "InfoBw");
            double maxspan_ = Math.Min(span_, infoBw_);

            // The same rounding to a 1 MHz centre plus 2 MHz channels applies. For example, 8e6
            // truncates (7e6 / 2e6) = 3.5 to 3, giving a span of 7e6 and 7 channels.
            int totalNumberOfChannels_ = (int)((maxspan_ - 1.0e6) / 2.0e6);
            maxspan_ = totalNumberOfChannels_ * 2.0e6 + 1.0e6;
            acpInterface.Span = maxspan_;
            totalNumberOfChannels_ = 2 * totalNumberOfChannels_ + 1;
            acpInterface.TotalChannel = totalNumberOfChannels_;

            // An unmatched trace type leaves TraceAverageType unchanged.
            if (m_TraceType.Value.Equals(TraceType.Live))
                acpInterface.TraceAverageType = AveragingMethod.Off;
            else if (m_TraceType.Value.Equals(TraceType.Max))
                acpInterface.TraceAverageType = AveragingMethod.Maximum;
            else if (m_TraceType.Value.Equals(TraceType.Min))
                acpInterface.TraceAverageType = AveragingMethod.Minimum;
            else if (m_TraceType.Value.Equals(TraceType.Average))
                acpInterface.TraceAverageType = AveragingMethod.LinearRms;

            acpInterface.LimitTestState = DDUtil.ExtractBoolVal(m_Dict, "LimitTestState");
            // The relative limit is set only on the IBSP type. The near and far limits go through
            // the shared ACP properties.
            m_btIbspInterface.RelativeLimit = DDUtil.ExtractDoubleVal(m_Dict, "RelativeLimit");
            acpInterface.FarLimit = DDUtil.ExtractDoubleVal(m_Dict, "FarLimit");
            acpInterface.NearLimit = DDUtil.ExtractDoubleVal(m_Dict, "NearLimit");
        }
    }
}
