/*
 * Keeps a channel integration bandwidth equal to a channel span by copying the span's value into
 * the frequency parameter given to the base class, both on a direct change and on each adjustment.
 */
namespace BriroDor.Measurements.Sem
{
    using Keysight.SA.Data;

    using global::Common.DR;

    public class LteAdvChanIntegBWDepInfo : DataObjDepInfo
    {
        public LteAdvChanIntegBWDepInfo(IFrequencyParameter ChanIntegBW, IFrequencyParameter ChanSpan, string[] superiorNames, string DepInfoName)
            : base(ChanIntegBW, superiorNames, DepInfoName)
        {
            this.m_ChanSpan = ChanSpan;
        }

        public override void FirstChange()
        {
            this.adjustIntegBW();
        }

        public override void Adjust()
        {
            this.adjustIntegBW();
        }

        private void adjustIntegBW()
        {
            // The base class holds the integration bandwidth as _externalObj, so it is cast back
            // to the type the constructor passed in.
            IFrequencyParameter tempObj = this._externalObj as IFrequencyParameter;
            tempObj.Value = this.m_ChanSpan.Value;
        }

        private IFrequencyParameter m_ChanSpan;
    }
}
