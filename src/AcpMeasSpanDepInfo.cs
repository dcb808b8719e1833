/*
 * Derives the measured center frequency and measured span from the user's Center Frequency and
 * Span. When PartialSweep is on, it widens the window to cover the upper and lower extents that
 * the span calculation reports. In the Advanced measurement method it then warns when that span
 * exceeds the instrument's IF bandwidth limit. The constructor binds the object to the MeasSpan
 * parameter and a list of superior names. Adjust reads the shared data dictionary and writes
 * MeasCenterFrequency and MeasSpan; a span over the limit only raises a warning and is not
 * clamped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using System.Collections;
using BriroDor.Measurements.Acpr;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Utils;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements
{
    public class AcpMeasSpanDepInfo : DataObjDepInfo
    {
        protected IAcprSpanCalculation _acprSpanCalculation;
        /// <summary>
        /// Names of the dependency objects this one follows; most are built from typeof(...).Name,
        /// so renaming one of those types changes its key, while PartialSweepDepInfo is written as
        /// a literal string.
        /// </summary>
        private static string[] ConstructSuperiors()
        {
            List<string> superiors = new List<string>(
                new string[] { 
                    typeof(CenterFreqDepInfo).Name,
                    typeof(SpanDepInfo).Name,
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
                    typeof(OffsetSideArrayDepInfo_BS).Name, typeof(OffsetSideArrayDepInfo_MS).Name,
                    "PartialSweepDepInfo", 
                    typeof(AcpMethodDepInfo).Name,
                });
            return superiors.ToArray();
        }
        /// <summary>
        /// Convenience overload that supplies the default superior list from ConstructSuperiors.
        /// </summary>
        public AcpMeasSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation)
            : this(data, acprSpanCalculation, ConstructSuperiors())
        {
        }

        // Note: Superiors passed in should contain a call to construct superiors
        public AcpMeasSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation, string[] superiors)
            : base(data.SafeGet<IFrequencyParameter>("MeasSpan"), data, superiors, typeof(AcpMeasSpanDepInfo).Name)
        {
            _acprSpanCalculation = acprSpanCalculation;
        }

        public override void Adjust()
        {
            bool partialSweep = this._data.SafeGet<IBooleanParameter>("PartialSweep").Value;
            IFrequencyParameter centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter spanParam = _data.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter measCenterFreqParam = _data.SafeGet<IFrequencyParameter>("MeasCenterFrequency");
            IFrequencyParameter measSpanParam = _data.SafeGet<IFrequencyParameter>("MeasSpan");

            // if partial sweep
            if (partialSweep)
            {
                // get lower and upper meas spans
                double lowerOffset, upperOffset;
                // The callee fills upperOffset first and lowerOffset second, the reverse of the
                // declaration order; swapping the arguments would mirror the window around the
                // center.
                _acprSpanCalculation.CalcUpperAndLowerSpan(out upperOffset, out lowerOffset);
                // The measured span covers both sides: an upper extent of 15 MHz and a lower
                // extent of 5 MHz give a 20 MHz span.
                double maxOffset = lowerOffset + upperOffset;
                measSpanParam.Value = maxOffset;
                // The center moves by half the difference so the window sits asymmetrically: with
                // 15 MHz up and 5 MHz down it shifts up by 5 MHz, giving edges at center - 5 MHz
                // and center + 15 MHz.
                measCenterFreqParam.Value = centerFreqParam.Value + ((upperOffset - lowerOffset) * 0.5);
            }
            else
            {
                // Without partial sweep, the measured window is the user's window unchanged.
                measCenterFreqParam.Value = centerFreqParam.Value;
                measSpanParam.Value = spanParam.Value;
            }

            IEnumParameter acpMeasMethodParam = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            if ((AclrEnum.MeasurementMethod)acpMeasMethodParam.Value == AclrEnum.MeasurementMethod.Advanced)
            {
                // Verify the measspan does not exceed the model's ifbw
                Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
                // The entry is unboxed directly as a double, so it has to be stored as a boxed
                // double.
                double maxIFBW = (double)platformDatabase["MaxIFBW"];
                string mode = InstrumentServiceProvider.GetService<ISystemApplication>().Model;
                // The 40 MHz cap is skipped only when both conditions hold: the model name begins
                // with M90XA (compared case-insensitively through ToUpper) and
                // SteppedBucketsAvailable is set. For example, a stored MaxIFBW of 160e6 on any
                // other model becomes 40e6.
                if (!mode.ToUpper().StartsWith("M90XA") || !platformDatabase.SafeGet<bool>("SteppedBucketsAvailable"))
                {
                    // These models have 2 IF paths, hence the MaxIFBW is smaller for advanced MM than the fast and standard MM.
                    // Setting maxIFBW back to the correct limit.
                    // For model that has 4 IF paths, MaxIFBW is exactly the same for fast and advanced MM, so no need to change here.
                    if (maxIFBW > 40e6)
                    {
                        maxIFBW = 40e6;
                    }
                }
                // Only a warning is posted and MeasSpan keeps its value, so a 50 MHz span against
                // a 40 MHz limit still proceeds, with DataOutOfRange reported.
                if (maxIFBW < measSpanParam.Value)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, "Span exceeds the IFBW limit");
                }
            }
        }
    }
}
