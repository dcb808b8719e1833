/*
 * Governs the SEM reference-channel acquisition span. A direct span change is refused when more
 * than one component carrier is configured: an advisory is posted and the span is rolled back.
 * With a single carrier, the change switches the span to manual and raises it to at least the
 * total integration bandwidth from LteAdvEntireCarrierInfo. During Adjust, the span follows the RF
 * bandwidth while the auto flag is on.
 */
namespace BriroDor.Measurements.Sem
{
    using System;

    using BriroDor.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.LteAdvCommon;

    using global::Common.DR;

    public class LteAdvRefAcquisitionSpanDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _RFBW;

        private IBooleanParameter _spanAutoMan;

        private IFrequencyParameter _span;

        private IIntParameter _numCC;

        public LteAdvRefAcquisitionSpanDepInfo(IFrequencyParameter span, IBooleanParameter autoSpan, IFrequencyParameter rfbw, IIntParameter numCC, string[] superiors, String name)
            : base(span, superiors, name)
        {
            this._RFBW = rfbw;
            this._spanAutoMan = autoSpan;
            this._span = this._externalObj as IFrequencyParameter;
            this._numCC = numCC;
        }

        public override void FirstChange()
        {
            if (this._numCC.Value > 1)
            {
                IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                message.PostAdvisoryMsg(SoftpanelResources.LteMsgNoManualMcSpan);
                // Restores the value the span had before this change, so the user's edit does not
                // stick.
                this._span.Value = this._span.PreviousValue;
            }
            else
            {
                if (this._spanAutoMan != null && this._spanAutoMan.Value)
                {
                    this._spanAutoMan.Value = false;
                }

                double totalIntegBW = LteAdvEntireCarrierInfo.SEMTotalIntegBW;

                // The clamp only raises the span. For example, span 5 with total integration
                // bandwidth 8 becomes 8, while span 12 stays 12.
                if (this._span.Value < totalIntegBW)
                {
                    this._span.Value = totalIntegBW;
                }
            }
        }

        public override void Adjust()
        {
            if (this._spanAutoMan.Value)
            {
                this._span.Value = this._RFBW.Value;
            }
        }
    }
}
