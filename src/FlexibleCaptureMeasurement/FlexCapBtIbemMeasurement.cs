/*
 * Configures a BtIbemInterface from m_Dict. It uses the same steps as the ACP setup, writing every
 * setting through the interface's BtAcpInterface type. Initialize caches the "Trace Type"
 * parameter, which SetupToMac dereferences, so Initialize must run first.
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
    class FlexCapBtIbemMeasurement: FlexCapLeasedMeasurementBase
    {
        BtIbemInterface m_btIbemInterface;
        /// <summary>
        /// Null until Initialize runs. SetupToMac reads its value to pick the trace averaging.
        /// </summary>
        protected IEnumParameter m_TraceType;

        public FlexCapBtIbemMeasurement(MeasInterfaceBase macInterface)
            : base("IBEM", macInterface)
        {
            m_btIbemInterface = (BtIbemInterface)macInterface;
        }

        protected override void Initialize()
        {
            m_TraceType = (IEnumParameter)m_Dict.SafeGet("Trace Type");
        }

        public override void SetupToMac()
        {
            // All settings below are written through this BtAcpInterface-typed reference to the
            // same IBEM object.
            BtAcpInterface acpInterface = m_btIbemInterface;
            double span_ = DDUtil.ExtractDoubleVal(m_Dict, "Span");
            double infoBw_ = DDUtil.ExtractDoubleMaxVal(m_Dict, "InfoBw");
            // The span is capped at the smaller of the requested span and the largest allowed
            // InfoBw value.
            double maxspan_ = Math.Min(span_, infoBw_);

            // The span is rounded down to a 1 MHz centre plus whole 2 MHz channels per side. For
            // example, 6e6 gives (5e6 / 2e6) = 2.5, truncated to 2. That yields a span of 5e6 and
            // 5 channels.
            int totalNumberOfChannels_ = (int)((maxspan_ - 1.0e6) / 2.0e6);
            maxspan_ = totalNumberOfChannels_ * 2.0e6 + 1.0e6;
            acpInterface.Span = maxspan_;
            totalNumberOfChannels_ = 2 * totalNumberOfChannels_ + 1;
            acpInterface.TotalChannel = totalNumberOfChannels_;
            acpInterface.FftMeasMethod = (BTAcpEnums.FftMeasureMethod)DDUtil.ExtractEnumVal(m_Dict, "FftMeasMethod");

            // A trace type outside these four leaves TraceAverageType at its previous value.
            if (m_TraceType.Value.Equals(TraceType.Live))
                acpInterface.TraceAverageType = AveragingMethod.Off;
            else if (m_TraceType.Value.Equals(TraceType.Max))
                acpInterface.TraceAverageType = AveragingMethod.Maximum;
            else if (m_TraceType.Value.Equals(TraceType.Min))
                acpInterface.TraceAverageType = AveragingMethod.Minimum;
            else if (m_TraceType.Value.Equals(TraceType.Average))
                acpInterface.TraceAverageType = AveragingMethod.LinearRms;

            acpInterface.LimitTestState = DDUtil.ExtractBoolVal(m_Dict, "LimitTestState");
            acpInterface.FarLimit = DDUtil.ExtractDoubleVal(m_Dict, "FarLimit");
            acpInterface.NearLimit = DDUtil.ExtractDoubleVal(m_Dict, "NearLimit");
        }
    }
}
