/*
 * Reapplies RBW, hardware RBW, VBW and gate delay from the ACP measurement method whenever the
 * AcpResetMeasMethod boolean changes or is adjusted; that boolean is this node's data object.
 * Unlike CDMA1xEVDO_AcpRbwMeasMeathodDepInfo, it neither corrects the method nor sets sweep time.
 * It also applies its settings after the base handling rather than before.
 */
using AclrEnum = BriroDor.MAC.AclrEnum;
namespace BriroDor.Measurements.Acpr
{
    using BriroDor.Application;
    using BriroDor.Application.CDMA1XEVDO;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class CDMA1xEVDO_Mode_AcpResetMeasMeathodDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_ResetMeasMethod;

        private IEnumParameter m_measMethod;

        private IFrequencyParameter m_rbw;

        private IFrequencyParameter m_rbwHW;

        private IFrequencyParameter m_vbw;

        private ITimeParameter gateDelay;

        private IEnumParameter _preDefinedIntervalOffset;

        /// <summary>
        /// Holds the same rows as the table in CDMA1xEVDO_AcpRbwMeasMeathodDepInfo. The row index
        /// is the Pre-Defined Interval/Offset enum value, and column 0 is the gate delay.
        /// </summary>
        public double[,] SLOT_DELAY_LENGTH =
            {
                { 0.00199219, 0.00018229 }, { 0.00115885, 0.00018229 }, { 0.00166667, 0.00083333 }, 
                { 0.00083333, 0.00083333 }, { 0.00204427, 0.00007813 }, { 0.00121094, 0.00007813 }, 
                { 0.00199219, 0.00005208 }, { 0.00212240, 0.00005208 }, { 0.00115885, 0.00005208 }, 
                { 0.00128906, 0.00005208 }, { 0.00166667, 0.00166667 }
            };

        public CDMA1xEVDO_Mode_AcpResetMeasMeathodDepInfo(
            IDataDictionary data,
            IFrequencyParameter rbw,
            IFrequencyParameter rbwHW,
            IFrequencyParameter vbw)
            : base(data.SafeGet<IBooleanParameter>("AcpResetMeasMethod"), data)
        {
            this.m_ResetMeasMethod = data.SafeGet<IBooleanParameter>("AcpResetMeasMethod");
            this.m_measMethod = data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            this.m_rbw = rbw;
            this.m_rbwHW = rbwHW;
            this.m_vbw = vbw;
            this.gateDelay = (ITimeParameter)DDUtil.NullCheck(data, "GateDelay");
            this._preDefinedIntervalOffset = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            this.ChangeMeasMethodValue();
        }

        public override void Adjust()
        {
            base.Adjust();
            this.ChangeMeasMethodValue();
        }

        private void ChangeMeasMethodValue()
        {
            // Both and Power share the wide setting, with RBW and VBW each at 1.3 MHz. IBWR and
            // any other method get 30 kHz RBW and 300 kHz VBW.
            if ((AclrEnum.MeasurementMethod)this.m_measMethod.Value == AclrEnum.MeasurementMethod.Both
                || (AclrEnum.MeasurementMethod)this.m_measMethod.Value
                == AclrEnum.MeasurementMethod.Power)
            {
                this.m_rbw.Value = 1.3e6;
                this.m_vbw.Value = 1.3e6;
                // An enum value outside 0 to 10 indexes past the 11 rows and throws
                // IndexOutOfRangeException, in either branch.
                this.gateDelay.Value = this.SLOT_DELAY_LENGTH[(int)this._preDefinedIntervalOffset.Value, 0];
            }
            else
            {
                this.m_rbw.Value = 30e3;
                this.m_vbw.Value = 300e3;
                this.gateDelay.Value = this.SLOT_DELAY_LENGTH[(int)this._preDefinedIntervalOffset.Value, 0];
            }

            // The hardware RBW follows the RBW just set, so it ends at either 1.3 MHz or 30 kHz.
            this.m_rbwHW.Value = this.m_rbw.Value;
        }
    }
}
