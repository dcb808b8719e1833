/*
 * Configures a BtAcpInterface from m_Dict: a span rounded to whole channels, the channel count,
 * the FFT method, the trace averaging and the near and far limits. Initialize caches the "Trace
 * Type" parameter, and SetupToMac dereferences it, so Initialize must run before SetupToMac.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Interop;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BTAcpEnums = BriroDor.MAC.BTAcpEnums;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using TraceType = BriroDor.Types.TraceType;
    class FlexCapBtAcpMeasurement: FlexCapLeasedMeasurementBase
    {
        BtAcpInterface m_btAcpInterface;
        /// <summary>
        /// Null until Initialize runs. SetupToMac reads its value to choose the trace averaging.
        /// </summary>
        protected IEnumParameter m_TraceType;

        public FlexCapBtAcpMeasurement(MeasInterfaceBase macInterface)
            : base("ACP", macInterface)
        {
            m_btAcpInterface = (BtAcpInterface)macInterface;
        }

        protected override void Initialize()
        {
            m_TraceType = (IEnumParameter)m_Dict.SafeGet("Trace Type");
        }

        public override void SetupToMac()
        {
            double span_ = DDUtil.ExtractDoubleVal(m_Dict, "Span");
            double infoBw_ = DDUtil.ExtractDoubleMaxVal(m_Dict, "InfoBw");
            // The span is capped at the smaller of the requested span and the largest allowed
            // InfoBw value.
            double maxspan_ = Math.Min(span_, infoBw_);

            // The span is rounded down to a 1 MHz centre plus whole 2 MHz channels on each side.
            // For example, 10e6 gives (9e6 / 2e6) = 4.5, truncated to 4. That yields a span of 9e6
            // and 2 * 4 + 1 = 9 channels. A cap below 1e6 truncates to 0, which gives a 1e6 span
            // and 1 channel.
            int totalNumberOfChannels_ = (int)((maxspan_ - 1.0e6) / 2.0e6);
            maxspan_ = totalNumberOfChannels_ * 2.0e6 + 1.0e6;
            m_btAcpInterface.Span = maxspan_;
            totalNumberOfChannels_ = 2 * totalNumberOfChannels_ + 1;
            m_btAcpInterface.TotalChannel = totalNumberOfChannels_;
            m_btAcpInterface.FftMeasMethod = (BTAcpEnums.FftMeasureMethod)DDUtil.ExtractEnumVal(m_Dict, "FftMeasMethod");

            // If the trace type matches none of the four values, TraceAverageType is not assigned
            // and keeps its previous setting.
            if (m_TraceType.Value.Equals(TraceType.Live))
                m_btAcpInterface.TraceAverageType = AveragingMethod.Off;
            else if (m_TraceType.Value.Equals(TraceType.Max))
                m_btAcpInterface.TraceAverageType = AveragingMethod.Maximum;
            else if (m_TraceType.Value.Equals(TraceType.Min))
                m_btAcpInterface.TraceAverageType = AveragingMethod.Minimum;
            else if (m_TraceType.Value.Equals(TraceType.Average))
                m_btAcpInterface.TraceAverageType = AveragingMethod.LinearRms;

            m_btAcpInterface.LimitTestState = DDUtil.ExtractBoolVal(m_Dict, "LimitTestState");
            m_btAcpInterface.FarLimit = DDUtil.ExtractDoubleVal(m_Dict, "FarLimit");
            m_btAcpInterface.NearLimit = DDUtil.ExtractDoubleVal(m_Dict, "NearLimit");
        }
    }
}
