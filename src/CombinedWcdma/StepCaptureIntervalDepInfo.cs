/*
 * Keeps the Step Capture Interval time parameter at least as long as the longest calculation
 * window of any enabled measurement, where a window is its calc length plus its calc offset.
 * FirstChange and Adjust run the same check.
 */
using System;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    /// <summary>
    /// Listed superiors are the enable, length, offset and acquisition method parameters read
    /// below, so this is re-checked whenever any of them changes.
    /// </summary>
    internal class StepCaptureIntervalDepInfo : DataObjDepInfo
    {
        public StepCaptureIntervalDepInfo(IDataDictionary data) : base(
            data.SafeGet<Keysight.SA.Data.ITimeParameter>("Step Capture Interval"),
            data,
            new Type[]
            {
                typeof(RhoEnableDepInfo), typeof(RhoCalcLengthDepInfo), typeof(RhoCalcOffsetDepInfo),
                typeof(EvmqEnableDepInfo), typeof(EvmqCalcLengthDepInfo), typeof(EvmqCalcOffsetDepInfo),
                typeof(AcpEnableDepInfo), typeof(AcpCalcLengthDepInfo), typeof(AcpCalcOffsetDepInfo),
                typeof(AcquisitionMethodDepInfo)
            })
        { }

        public override void FirstChange()
        {
            CheckConsistency();
        }

        public override void Adjust()
        {
            CheckConsistency();
        }

        private void CheckConsistency()
        {
            Keysight.SA.Data.ITimeParameter isp = (Keysight.SA.Data.ITimeParameter)_externalObj;
            // Starting at 0 means that with nothing enabled the floor is 0, and any non-negative
            // interval stays as it is.
            double minSCI = 0;
            if (DDUtil.ExtractBoolVal(_data, "Rho Measurement State"))
            {
                double subSCI = DDUtil.ExtractDoubleVal(_data, "Rho Calc Length") + DDUtil.ExtractDoubleVal(_data, "Rho Calc Offset");
                if (minSCI < subSCI) { minSCI = subSCI; }
            }
            if (DDUtil.ExtractBoolVal(_data, "QPSK EVM Measurement State")) {
                double subSCI = DDUtil.ExtractDoubleVal(_data, "QPSK EVM Calc Length") + DDUtil.ExtractDoubleVal(_data, "QPSK EVM Calc Offset");
                if (minSCI < subSCI) { minSCI = subSCI; }
            }
            // ACP counts only when the acquisition method is not Range; with Range, its window is
            // ignored even when ACP is on.
            if (DDUtil.ExtractBoolVal(_data, "ACP Measurement State") && (BriroDor.MAC.CombinedWcdma.AcqMethod)DDUtil.ExtractEnumVal(_data, "AcquisitionMethod") != BriroDor.MAC.CombinedWcdma.AcqMethod.Range) {
                double subSCI = DDUtil.ExtractDoubleVal(_data, "ACP Calc Length") + DDUtil.ExtractDoubleVal(_data, "ACP Calc Offset");
                if (minSCI < subSCI) { minSCI = subSCI; }
            }
            // The interval is only ever raised. For example, Rho 0.010 + 0.002 and ACP with Speed
            // 0.005 + 0.001 give a floor of 0.012, so 0.010 becomes 0.012 while 0.020 is kept.
            if (isp.Value < minSCI) {
                isp.Value = minSCI;
            }
        }
    }
}
