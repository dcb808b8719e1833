/*
 * Keeps the CDMA1xEVDO ACP measurement method limited to IBWR or Power, and derives RBW, hardware
 * RBW, VBW, gate delay and sweep time from it. The RBW parameter is the data object this node is
 * registered on, with AcpMethodDepInfo as its superior. Each Adjust first corrects the method,
 * then lets the base run, then writes the dependent settings, and all of those read the corrected
 * method.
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

    public class CDMA1xEVDO_AcpRbwMeasMeathodDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_rbw;

        private IFrequencyParameter m_rbwHW;

        private IFrequencyParameter m_vbw;

        private IEnumParameter m_measMethod;

        private ITimeParameter gateDelay;

        private IEnumParameter _preDefinedIntervalOffset;

        private AcprMeasurement m_theMeas;

        private ITimeParameter sweepTime;

        /// <summary>
        /// Rows are indexed by the Pre-Defined Interval/Offset enum value, so the valid values are
        /// 0 to 10. Column 0 supplies the gate delay.
        /// </summary>
        public double[,] SLOT_DELAY_LENGTH =
            {
                { 0.00199219, 0.00018229 }, { 0.00115885, 0.00018229 }, { 0.00166667, 0.00083333 }, 
                { 0.00083333, 0.00083333 }, { 0.00204427, 0.00007813 }, { 0.00121094, 0.00007813 }, 
                { 0.00199219, 0.00005208 }, { 0.00212240, 0.00005208 }, { 0.00115885, 0.00005208 }, 
                { 0.00128906, 0.00005208 }, { 0.00166667, 0.00166667 }
            };

        public CDMA1xEVDO_AcpRbwMeasMeathodDepInfo(
            IDataDictionary data,
            IFrequencyParameter rbw,
            IFrequencyParameter rbwHW,
            IFrequencyParameter vbw,
            IEnumParameter measMethod,
            AcprMeasurement theMeas)
            : base(rbw, typeof(AcpMethodDepInfo))
        {
            this.m_rbw = rbw;
            this.m_measMethod = measMethod;
            this.m_rbwHW = rbwHW;
            this.m_vbw = vbw;
            this.gateDelay = (ITimeParameter)DDUtil.NullCheck(data, "GateDelay");
            this._preDefinedIntervalOffset = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
            this.sweepTime = (ITimeParameter)DDUtil.NullCheck(data, "Sweep Time");
            this.m_theMeas = theMeas;
        }

        public override void FirstChange()
        {
            this.ChangeMeasMethodValue();
            base.FirstChange();
        }

        public override void Adjust()
        {
            this.ChangeMeasMethodValue();
            base.Adjust();
            this.ChangeRbwVbwValue();
            this.ChangeGateDelayValue();
            this.ChangeSweepTimeValue();
        }

        private void ChangeRbwVbwValue()
        {
            // After ChangeMeasMethodValue only Power and IBWR remain, so the else branch is the
            // IBWR setting. That gives 30 kHz RBW and 300 kHz VBW, against 1.3 MHz and 6.5 MHz for
            // Power.
            if ((AclrEnum.MeasurementMethod)this.m_measMethod.Value == AclrEnum.MeasurementMethod.Power)
            {
                this.m_rbw.Value = 1.3e6;
                this.m_vbw.Value = 6.5e6;
            }
            else
            {
                this.m_rbw.Value = 30e3;
                this.m_vbw.Value = 300e3;
            }

            // The hardware RBW always mirrors the RBW chosen above.
            this.m_rbwHW.Value = this.m_rbw.Value;
        }

        private void ChangeGateDelayValue()
        {
            // A Pre-Defined Interval/Offset value of 3 selects row 3, column 0. A value outside 0
            // to 10 throws IndexOutOfRangeException.
            this.gateDelay.Value = this.SLOT_DELAY_LENGTH[(int)this._preDefinedIntervalOffset.Value, 0];
        }

        private void ChangeMeasMethodValue()
        {
            // An unsupported choice such as Both is first rolled back to the previous value, and
            // if that value is unsupported too, the second check forces IBWR. For example, going
            // from Power to Both restores Power, while a previous value of Both ends at IBWR.
            if ((AclrEnum.MeasurementMethod)this.m_measMethod.Value != AclrEnum.MeasurementMethod.IBWR
                && (AclrEnum.MeasurementMethod)this.m_measMethod.Value
                != AclrEnum.MeasurementMethod.Power)
            {
                this.m_measMethod.Value = this.m_measMethod.PreviousValue;
            }

            if ((AclrEnum.MeasurementMethod)this.m_measMethod.Value != AclrEnum.MeasurementMethod.IBWR
                && (AclrEnum.MeasurementMethod)this.m_measMethod.Value
                != AclrEnum.MeasurementMethod.Power)
            {
                this.m_measMethod.Value = AclrEnum.MeasurementMethod.IBWR;
            }
        }

        private void ChangeSweepTimeValue()
        {
            this.sweepTime.Value = (AclrEnum.MeasurementMethod)this.m_measMethod.Value == AclrEnum.MeasurementMethod.Power
                                       ? 3.4e-3
                                       : 33.4e-3;
        }
    }
}
