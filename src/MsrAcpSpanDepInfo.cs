/*
 * Sets the sweep span for the multi-standard ACP measurement from the span that the carrier and
 * offset layout requires. Adjust first lets FreqAdjUtilities.AdjustSpan fit the span around the RF
 * bandwidth center. For the LTE 20 MHz method it then forces the required span and turns the
 * span's user-defined state off. For other methods it keeps the span user-defined and only raises
 * it to the required value, or resets it during X auto-scaling. Whenever the span is rewritten,
 * the carrier reference frequency is readjusted against it.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements
{
    public class MsrAcpSpanDepInfo : AcpSpanDepInfo
    {
        #region dep infos

        /// <summary>
        /// Implement your DepInfo calculation here
        /// 
        /// This function is called to let the DepInfo know that it is time to
        /// adjust the external/output object.  Subclasses must implement this method
        /// to set the state of the object based on the values of their superiors.
        /// </summary>
        public override void Adjust()
        {
            // A new parameter carries the RF bandwidth center so the utilities can take it as a
            // frequency parameter; it is local to this call.
            FrequencyParameter purSuperCenterFreq = new FrequencyParameter();
            purSuperCenterFreq.Value = BriroDor.Measurements.Msr.MsrEntireCarrierInfo.RFBWCenterFrequency;

            FreqAdjUtilities.AdjustSpan(Span, purSuperCenterFreq
								, PlatformDatabase);
			if (MeasMethodValue == BriroDor.MAC.AclrEnum.MeasurementMethod.LTESpan20MHz)
			{
				// set the required span if it differs
				if (Span.Value != _acprSpanCalculation.RequiredSpan())
				{
					// Span is enabled before the write and disabled again below, so with this
					// method it ends at the required value with user-defined off.
					Span.Enabled = true;
					Span.Value = _acprSpanCalculation.RequiredSpan();
					IFrequencyParameter carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
					// The carrier reference frequency is readjusted only when the span actually
					// changed.
					FreqAdjUtilitiesMc.AdjustCarrierRefFreq(
						carrierRefFreq,
						purSuperCenterFreq.Value,
						Span,
						PlatformDatabase);
				}

				// Turn off "user defined"
				if (Span.Enabled)
				{
					Span.Enabled = false;
				}
			}
			else
			{
				// Turn on "user defined" state
				if (!this.Span.Enabled)
				{
					this.Span.Enabled = true;
				}

				// update value when auto scaling or when the current span does not cover all carriers
				if (Span.Value < _acprSpanCalculation.RequiredSpan() || XAutoScaling.Value)
				{
					// Example: with a required span of 60 MHz, a user span of 50 MHz is raised to
					// 60, while 80 MHz stays unless XAutoScaling is on, which sets it back to 60.
					Span.Value = _acprSpanCalculation.RequiredSpan();
					IFrequencyParameter carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
					FreqAdjUtilitiesMc.AdjustCarrierRefFreq(
						carrierRefFreq,
						purSuperCenterFreq.Value,
						Span,
						PlatformDatabase);
				}
			}
        }

        #endregion

        #region properties

        private IFrequencyParameter Span
        {
            get
            {
                // The external object is the span parameter itself, and Adjust reads and writes it
                // through this property.
                IFrequencyParameter employer = this.ExternalObject as IFrequencyParameter;
                AssertUtil.DebugAssert("MsrAcpSpanDepInfo", employer != null, "ExternalObject (Span) cannot be null.");
                return employer;
            }
        }

		private IBooleanParameter XAutoScaling
		{
			get { return _data.SafeGet<IBooleanParameter>("XAutoScaling"); }
		}

		private System.Collections.Hashtable PlatformDatabase
		{
			// The as-cast turns a value of another type into null.
			get { return _data.SafeGet("PlatformDatabase") as System.Collections.Hashtable; }
		}

		private BriroDor.MAC.AclrEnum.MeasurementMethod MeasMethodValue
		{
			get
			{
				IEnumParameter measResultSelector = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
				return (BriroDor.MAC.AclrEnum.MeasurementMethod)measResultSelector.Value;
			}
		}
		#endregion

		#region static for construction
		/// <summary>
		/// Adds XAutoScaling and DeviceSelectionDepInfo to the inputs that Adjust is computed from.
		/// </summary>
		private static string[] ConstructSuperiors()
		{
			List<string> superiors = new List<string>();
			superiors.Add(typeof(PureSuperiorCenterFrequencyDepInfo).Name);
			superiors.Add("CarrierFreqOffset");
			superiors.Add("NumOfCarriers");
			superiors.Add("CarrierIndex");
			superiors.Add("CarrierRadioFormat");
			superiors.Add("PowerReferenceType");
			superiors.Add(typeof(MsrAcprNumOfCarriersDepInfos).Name);
			superiors.Add(typeof(AcprNumOfCarriersDepInfos).Name);
			superiors.Add(typeof(CarrierMethodArrayDepInfo_BS).Name);
			superiors.Add(typeof(CarrierMethodArrayDepInfo_MS).Name);
			superiors.Add(typeof(CarrierFilterAlphaArrayDepInfo_BS).Name);
			superiors.Add(typeof(CarrierFilterAlphaArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetFrequencyArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetFrequencyArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetMethodArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetMethodArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetFilterAlphaArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetFilterAlphaArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetTypeDepInfo).Name);
			superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetFreqDefineListArrayDepInfo).Name);
			superiors.Add(typeof(AcpMethodDepInfo).Name);
			superiors.Add(typeof(DeviceSelectionDepInfo).Name);
			superiors.Add("XAutoScaling");
			return superiors.ToArray();
		}

		#endregion

		public MsrAcpSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation)
			: base (data, acprSpanCalculation, ConstructSuperiors())
        {
        }
    }
}
