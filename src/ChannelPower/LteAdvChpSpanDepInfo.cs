/*
 * Dependency objects tie the LTE-Advanced channel power span, span auto flag, total integration
 * bandwidth and carrier reference frequency to the component carrier setup. The span dependency
 * sizes the span from the entire-carrier span in LteAdvEntireCarrierInfo, unless a state is being
 * recalled. It then re-fits the carrier reference frequency and may move the center frequency. The
 * span auto dependency turns auto back on after carrier offset or count changes, and resets the
 * integration bandwidth limits of the five carrier parameter sets whenever the flag changes. The
 * remaining two copy the active carriers' bandwidth into Integ BW and re-fit the reference
 * frequency around the span.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System;
using System.Collections;
using Common.DR;


namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// This class modifies SpanDepInfo to support LteAdvChp.
    /// </summary>
    public class LteAdvChpSpanDepInfo : SpanDepInfo
    {
        private LteAdvChp _chpMeas;
        private const double BW_SPAN_RATIO = 1.5;
        private IBooleanParameter _spanAutoMan;
        private IFrequencyParameter _span;
        /// <summary>
        /// These are the dependencies this one runs after: carrier offsets, carrier count,
        /// reference frequency, the five per-carrier integration bandwidths and the span auto flag.
        /// </summary>
        private static string[] Superiors = new string[] {
							typeof(LteAdvCommon.ComponentCarrierFreqOffsetDepInfo).Name,
                            typeof(BriroDor.Measurements.LteAdvCommon.NumberOfComponentCarriersDepInfo).Name,
                            typeof(BriroDor.Measurements.LteAdvCommon.CarrierRefFrequencyDepInfo).Name,
                            "ChpIntegBwDepInfo0", "ChpIntegBwDepInfo1",
                            "ChpIntegBwDepInfo2", "ChpIntegBwDepInfo3",
                            "ChpIntegBwDepInfo4",
                            typeof(LteAdvChpSpanAutoDepInfo).Name
        };
        public LteAdvChpSpanDepInfo(IDataDictionary dict, LteAdvChp meas)
            : base(dict, Superiors)
        {
            // This object registers under the base SpanDepInfo name rather than its own class
            // name; LteAdvRefFreqDepInfo lists typeof(SpanDepInfo) as its default superior.
            _name = typeof(SpanDepInfo).Name;
            _spanAutoMan = _data.SafeGet<IBooleanParameter>("ChpSpanAutoMan");
            // The span parameter comes from the base constructor; the as-cast yields null for any
            // other parameter type, and Adjust checks for that.
            _span = _externalObj as IFrequencyParameter;
            _chpMeas = meas;
        }
        /// <summary>
        /// If modified, Span becomes manual. In that case instigator becomes null and BaseClass returns.
        /// </summary>
        public override void FirstChange()
        {
            // A direct edit of the span switches span auto to manual and raises a value below the
            // current minimum back up to that minimum.
            if (_spanAutoMan != null && _spanAutoMan.Value)
            {
                _spanAutoMan.Value = false;
            }
            if (_span.Value < _span.MinValue)
            {
                _span.Value = _span.MinValue;
            }
        }

        public override void Adjust()
        {
            IFrequencyParameter chpCenterFreqP = _data.SafeGet<IFrequencyParameter>("McChpCenterFrequency");
            IFrequencyParameter carrierRefFreqP = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            Hashtable plat = _data.SafeGet<Hashtable>("PlatformDatabase");
            if ((_span != null) && (chpCenterFreqP != null) && (carrierRefFreqP != null) && (plat != null))
            {
                // During a state recall the recalled span and its minimum are kept, and only the
                // frequency fitting below runs.
                if (!_chpMeas.ParentApplication.IsStateRecalling)
                {
                    double maxSpan = (double)plat["SpanMax"];
                    // For an entire-carrier span of 40e6 this gives 60e6. If that is below
                    // SpanMax, the minimum becomes 40e6 and the span 60e6; otherwise both become
                    // SpanMax.
                    double span = LteAdvCommon.LteAdvEntireCarrierInfo.ChpSpan * BW_SPAN_RATIO;
                    if (span < maxSpan)
                    {
                        _span.MinValue = LteAdvCommon.LteAdvEntireCarrierInfo.ChpSpan;// can't go less than the total carriers span.
                        _span.Value = _span.MinValue * BW_SPAN_RATIO;
                    }
                    else
                    {
                        _span.MinValue = maxSpan;
                        _span.Value = maxSpan;
                    }
                }
                // The reference frequency is fitted to the entire-carrier center and the current
                // span. If it then still equals the stored carrier reference frequency, the
                // measurement center follows the carriers' center.
                FreqAdjUtilitiesMc.AdjustCarrierRefFreq(carrierRefFreqP, LteAdvCommon.LteAdvEntireCarrierInfo.ChpCenterFrequency, _span, plat);
                if (carrierRefFreqP.Value == LteAdvCommon.LteAdvEntireCarrierInfo.CarrierRefFrequency)//move Center freq if Ref is fixed.
                {
                    chpCenterFreqP.Value = LteAdvCommon.LteAdvEntireCarrierInfo.ChpCenterFrequency;
                }
            }
        }
    }

    /// <summary>
    /// If one of upper dependencies is triggered, reset span auto to true for auto sweeptime
    /// </summary>
    public class LteAdvChpSpanAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only carrier offset and carrier count changes re-enable span auto.
        /// </summary>
        private static string[] Superiors = new string[] {
							                typeof(LteAdvCommon.ComponentCarrierFreqOffsetDepInfo).Name,
                                     typeof(BriroDor.Measurements.LteAdvCommon.NumberOfComponentCarriersDepInfo).Name,

        };
        public LteAdvChpSpanAutoDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("ChpSpanAutoMan"), dict, Superiors, null)
        { }
        /// <summary>
        /// Updates the integration bandwidth limits of the carriers according to the span auto state.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            IBooleanParameter spanAutoP = (IBooleanParameter)_externalObj;
            // With auto on, each carrier's integration bandwidth is set to the channel spacing of
            // its LTE bandwidth and capped at 20e6. With manual, only the cap is restored to the
            // platform SpanMax and the value is left alone.
            if (spanAutoP.Value)
            {

                IEnumParameterArray modeDemodLTEBWP = _data.Parent.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");



                // There are five carrier parameter sets, indexed in step with the ModeDemodLTEBW
                // array.
                for (int i = 0; i < 5; i++)
                {
                    DataDictionary dict = _data.Parent[BriroDor.Measurements.LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                    IFrequencyParameter xdBBWP = dict.SafeGet<IFrequencyParameter>("CHP Integration BW");

                    double spanMaxHw = 20.0e6;// can't be greater than hardware max.

                    xdBBWP.Value = BriroDor.LteAdv.LteAdvUtils.GetChannelSpacing(modeDemodLTEBWP[i]); //set bw to required max.
                    xdBBWP.MaxValue = spanMaxHw;// set SCPI max.
                }
            }
            else
            { 
                Hashtable plat = _data.SafeGet<Hashtable>("PlatformDatabase");
                double spanMaxPlat = (double)plat["SpanMax"]; //reset parameter max to platform max.

                IEnumParameterArray modeDemodLTEBWP = _data.Parent.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");



                for (int i = 0; i < 5; i++)
                {
                    DataDictionary dict = _data.Parent[BriroDor.Measurements.LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                    IFrequencyParameter xdBBWP = dict.SafeGet<IFrequencyParameter>("CHP Integration BW");

                    xdBBWP.MaxValue = spanMaxPlat; 
                }
            }
        }

        public override void Adjust()
        {
            // With no instigator the flag is left as it is; a triggering superior, such as a
            // carrier count change, forces it back to true.
            if (Instigator == null)
                return;

            IBooleanParameter spanAutoP = (IBooleanParameter)_externalObj;
            spanAutoP.Value = true;
        }
    }
    
    

    /// <summary>
    /// This copies ActiveCarriersChanBW from LteAdvEntireCarrierInfo into Integ BW after the
    /// carrier count, any per-carrier integration bandwidth or MeasureCarrier changes.
    /// </summary>
    public class LteAdvTotalIntegBwDepInfo : DataObjDepInfo
    {
        private static string[] Superiors = new string[] {
					      typeof(LteAdvCommon.NumberOfComponentCarriersDepInfo).Name,
                          "ChpIntegBwDepInfo0", "ChpIntegBwDepInfo1",
                          "ChpIntegBwDepInfo2", "ChpIntegBwDepInfo3",
                          "ChpIntegBwDepInfo4",
                          "MeasureCarrier"
        };
        public LteAdvTotalIntegBwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Integ BW"), dict, Superiors, typeof(LteAdvTotalIntegBwDepInfo).Name)
        { }
        
        public override void Adjust()
        {
            ExternalObject.Value = LteAdvCommon.LteAdvEntireCarrierInfo.ActiveCarriersChanBW; 
        }
    }

    public class LteAdvRefFreqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// By default this runs after the span dependency; the second constructor lets a caller
        /// supply other superiors.
        /// </summary>
        public LteAdvRefFreqDepInfo(IDataDictionary dic) : this(dic, new Type[] { typeof(SpanDepInfo) }) { }
        
        public LteAdvRefFreqDepInfo(IDataDictionary dic, Type[] superiors)
            : base(dic.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dic, superiors)
        { }

        public override void Adjust()
        {
            // CarrierRefFreq is re-fitted against the current span and platform limits by the
            // shared center-frequency helper.
            FreqAdjUtilities.AdjustCenterFreq(
                           _data.SafeGet<IFrequencyParameter>("CarrierRefFreq"),
                           _data.SafeGet<IFrequencyParameter>("Span"), _data.SafeGet<Hashtable>("PlatformDatabase"));

        }
    }
}
