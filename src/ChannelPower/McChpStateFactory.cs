/*
 * Declares the multicarrier channel power parameters and, in the constructor, sets their keys,
 * limits, defaults and SCPI commands. These are the carrier result selector, the view enum and its
 * numeric selector, the carrier frequency type, center frequency, span and span auto flag. The
 * view enum and its numeric selector are kept in step by the two view switch dependencies.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements.Interfaces.MultiCarrier;

namespace BriroDor.Measurements.ChannelPower
{
    [DesignerCategoryAttribute("")]
    internal class McChpStateFactory : StateFactoryBase
    {
        private IIntParameter _carrierResult = new IntParameter();
        private IEnumParameter _McChpView = new EnumParameter<McView>(true, null);
        private IIntParameter _McChpViewNsel = new IntParameter();
        private IEnumParameter _carrierInfo = new EnumParameter<McCarrierFreqType>(true, null);
        private IFrequencyParameter _McChpCenterFrequency = new FrequencyParameter();
        private IFrequencyParameter _McChpSpan = new FrequencyParameter();
        private IBooleanParameter _spanAutoMan = new BooleanParameter();

        public McChpStateFactory()
            : base("McChpStateFactory")
        {
           _carrierResult.Key="CarrierResult";
            // Only the lower bound is set here; the upper bound comes from clipping against
            // NumComponentCarriers.
            _carrierResult.MinValue = 1;
            _carrierResult.DefaultValue = 1;
            _carrierResult.Value = 1;

            _McChpView.Key = "McView";
            _McChpView.DefaultValue = McView.PowerResults;
            _McChpView.Value = McView.PowerResults;
            SetScpiCommand(_McChpView, ":DISPlay:CHPower:VIEW1[:SELect]");

            _McChpViewNsel.Key = "McViewNsel";
            _McChpViewNsel.MinValue = 1;
            _McChpViewNsel.MaxValue = 2;
            // 1 selects the power results view and 2 the carrier info view, as McViewSwitchDepInfo
            // maps them.
            _McChpViewNsel.DefaultValue = 1;//Results
            _McChpViewNsel.Value = 1;
            SetScpiCommand(_McChpViewNsel, ":DISPlay:CHPower:VIEW1:NSELect");

            _carrierInfo.Key = "CarrierFreqType";
            _carrierInfo.DefaultValue = McCarrierFreqType.Offset;
            _carrierInfo.Value = McCarrierFreqType.Offset;
            SetScpiCommand(_carrierInfo, ":DISPlay:CHPower:VIEW1:WINDow:CINFormation:FREQuency");

            _McChpCenterFrequency.Key = "McChpCenterFrequency";
            // The center frequency is never saved or recalled; McChp.Initialize sets it from the
            // common adapter.
            _McChpCenterFrequency.SaveRecallType = SaveRecallType.Never;
            
            _spanAutoMan.Key = "ChpSpanAutoMan";
            // Span auto starts on; LteAdvChpSpanDepInfo turns it off when the span is edited.
            _spanAutoMan.DefaultValue = true;
            _spanAutoMan.Value = true;
            SetScpiCommand(_spanAutoMan, "[:SENSe]:CHPower:FREQuency:SPAN:AUTO");
        }
    }
}
