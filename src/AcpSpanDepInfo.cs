using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Utils;
using BriroDor.Measurements.Acpr;
using System.Collections;
using BriroDor.Types;
using BriroDor.InternalSource;
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Keeps the analyzer span at or above the span the ACP setup requires, and pins it to exactly
    /// that span under the Advanced method. It registers under the SpanDepInfo name, so dependents
    /// that list SpanDepInfo as a superior are ordered after this object.
    /// </summary>
    public class AcpSpanDepInfo : DataObjDepInfo
    {
        protected IAcprSpanCalculation _acprSpanCalculation;
        public AcpSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation)
            : this(data, acprSpanCalculation, ConstructSuperiors())
        {
        }

        // Note: Superiors passed in should contain a call to construct superiors
        public AcpSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation, string[] superiors)
            : base(data.SafeGet<IFrequencyParameter>("Span"), data, superiors, typeof(SpanDepInfo).Name)
        {
            // The SpanDepInfo name is set again here, so lookups by that name find this object
            // rather than a separate span dependency.
            _name = typeof(SpanDepInfo).Name;
            _acprSpanCalculation = acprSpanCalculation;
        }

        /// <summary>
        /// Any change to one of these, or to the XAutoScaling parameter named by string, makes the
        /// span adjust again. Both BS and MS variants are listed, so either device selection
        /// triggers it.
        /// </summary>
        private static string[] ConstructSuperiors()
        {
            List<string> superiors = new List<string>(
                new string[] { 
                    typeof(CenterFreqDepInfo).Name,
                    typeof(DeviceSelectionDepInfo).Name, 
                    typeof(NumberOfCarriersDepInfo_BS).Name, typeof(NumberOfCarriersDepInfo_MS).Name,
                    typeof(CarrierSpacingArrayDepInfo_BS).Name, typeof(CarrierSpacingArrayDepInfo_MS).Name,
                    typeof(CarrierMeasurementNoiseBandwidthArrayDepInfo_BS).Name, typeof(CarrierMeasurementNoiseBandwidthArrayDepInfo_MS).Name,
                    typeof(CarrierMethodArrayDepInfo_BS).Name, typeof(CarrierMethodArrayDepInfo_MS).Name,
                    typeof(CarrierFilterAlphaArrayDepInfo_BS).Name, typeof(CarrierFilterAlphaArrayDepInfo_MS).Name,
                    typeof(OffsetFrequencyStateArrayDepInfo_BS).Name, typeof(OffsetFrequencyStateArrayDepInfo_MS).Name,
                    typeof(OffsetFrequencyArrayDepInfo_BS).Name, typeof(OffsetFrequencyArrayDepInfo_MS).Name,
                    typeof(OffsetMethodArrayDepInfo_BS).Name, typeof(OffsetMethodArrayDepInfo_MS).Name,
                    typeof(OffsetFilterAlphaArrayDepInfo_BS).Name, typeof(OffsetFilterAlphaArrayDepInfo_MS).Name,
                    typeof(OffsetTypeDepInfo).Name,
                    typeof(OffsetIntegrationBandwidthArrayDepInfo_BS).Name, typeof(OffsetIntegrationBandwidthArrayDepInfo_MS).Name,
                    typeof(OffsetFreqDefineListArrayDepInfo).Name,
                    typeof(AcpMethodDepInfo).Name,
                    "XAutoScaling",
                });
            return superiors.ToArray();
        }

        /// <summary>
        /// On the first change the span is raised to the required minimum but never lowered. X auto
        /// scaling is then turned off so a later auto scale cannot overwrite the span.
        /// </summary>
        public override void FirstChange()
        {
            // Force the x scaling to manual so that the user's requested 
            // span does not get changed.
            double reqSpan = _acprSpanCalculation.RequiredSpan();
            if (this.Span.Value < reqSpan)
                this.Span.Value = reqSpan;
            this.XAutoScaling.Value = false;
        }

        public override void Adjust()
        {
            IFrequencyParameter centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            // The span is clamped to platform limits before it is compared with the required span,
            // so the checks below see the clamped value.
            FreqAdjUtilities.AdjustSpan(this.Span, centerFreqParam, this.PlatformDatabase);

            // The Advanced method measures each carrier with its own partial span, so the overall
            // span must equal the required span exactly, not merely be at least as large.
            bool isAdvancedMM = (this.MeasMethodValue == AclrEnum.MeasurementMethod.Advanced);
            if (isAdvancedMM)
            {
                // If the input span changes due to some other parameter changing
                // then update the center freq since that's a different MM limitation
                if (Span.Value != _acprSpanCalculation.RequiredSpan())
                {
                    this.Span.Enabled = true;
                    // The span is enabled before it is written, because the block below disables
                    // it again whenever it is enabled. The next Adjust therefore always finds it
                    // disabled.
                    this.Span.Value = _acprSpanCalculation.RequiredSpan();

                    // A changed span can push the edges past the frequency range, so the centre is
                    // corrected against the new span.
                    FreqAdjUtilities.AdjustCenterFreq(centerFreqParam, this.Span, this.PlatformDatabase);
                }

                // Since individual carrier measurements are done with partial spans (calculated for each carrier)
                // set the overall span to disabled so we don't disallow the user to setup
                // combinations of carrier and offsets that force us to increase the span
                // Initial Span check against MM limitations (MaxIFBW/2) in HandleAdvUIChange should still apply
                if (this.Span.Enabled)
                {
                    // The user cannot edit the span under Advanced, so carrier and offset
                    // combinations that need a larger span are not rejected. The MaxIFBW check in
                    // AcpMeasSpanDepInfo still warns.
                    this.Span.Enabled = false;
                }
            }
            else // Other non advanced MM
            {
                // don't change enabled state so spans measurement page span box can stay grayed out for swept spans.
                if (!Span.Enabled)
                {
                    // Leaving Advanced re-enables the span that the Advanced branch disabled.
                    Span.Enabled = true;
                }
                // When not in advanced MM, prevent the measurement user's span from being set
                // less than the required span (AMM, etc)
                if ((Span.Value < this._acprSpanCalculation.RequiredSpan()) || (this.XAutoScaling.Value))
                {
                    // With auto scaling on, the span follows the required span in both directions.
                    // With it off, the span is only raised, so a larger user span is kept.
                    Span.Value = _acprSpanCalculation.RequiredSpan();

                    FreqAdjUtilities.AdjustCenterFreq(centerFreqParam, this.Span, this.PlatformDatabase);
                }
            }
        }

        private IFrequencyParameter Span
        {
            get
            {
                IFrequencyParameter span = ExternalObject as IFrequencyParameter;
                // In release builds this assertion does not stop a null span, and the callers
                // above would then dereference it.
                AssertUtil.DebugAssert("AcpSpanDepInfo", span != null, "ExternalObject (Span) cannot be null.");
                return span;
            }
        }

        private IBooleanParameter XAutoScaling
        {
            get
            {
                return this._data.SafeGet<IBooleanParameter>("XAutoScaling");
            }
        }
        private Hashtable PlatformDatabase
        {
            get
            {
                return _data.SafeGet<Hashtable>("PlatformDatabase");
            }
        }
        private AclrEnum.MeasurementMethod MeasMethodValue
        {
            get
            {
                IEnumParameter mmParam = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
                return (AclrEnum.MeasurementMethod)mmParam.Value;
            }
        }
    }
}
