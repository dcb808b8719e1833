/*
 * Keeps the measurement span and measurement center frequency in step with the carrier layout for
 * the multi-standard ACP measurement. The superior list names the parameters and DepInfos that
 * Adjust is computed from, and the constructor passes it to the base class together with the data
 * dictionary and the span calculator. Adjust either builds an asymmetric span from the
 * calculator's upper and lower parts or copies the plain span. For the LTE 20 MHz method it then
 * posts a warning when the span exceeds the IF bandwidth.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements
{
	public class MsrAcpMeasSpanDepInfo : AcpMeasSpanDepInfo
	{
		#region static for construction
		/// <summary>
		/// Entries are taken with typeof(...).Name where a DepInfo type is named and as literal
		/// parameter names otherwise.
		/// </summary>
		private static string[] ConstructSuperiors()
		{
			List<string> superiors = new List<string>();
			superiors.Add(typeof(PureSuperiorCenterFrequencyDepInfo).Name);
			superiors.Add(typeof(SpanDepInfo).Name);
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
			superiors.Add(typeof(OffsetSideArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetSideArrayDepInfo_MS).Name);
			superiors.Add("PartialSweepDepInfo");
			superiors.Add(typeof(AcpMethodDepInfo).Name);
			return superiors.ToArray();
		}

		public MsrAcpMeasSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation)
			: base(data, acprSpanCalculation, ConstructSuperiors())
		{
		}
		#endregion
		/// <summary>
		/// Implement your DepInfo calculation here
		/// 
		/// This function is called to let the DepInfo know that it is time to
		/// adjust the external/output object.  Subclasses must implement this method
		/// to set the state of the object based on the values of their superiors.
		/// </summary>
		public override void Adjust()
		{
			bool partialSweep = _data.SafeGet<IBooleanParameter>("PartialSweep").Value;
			double PrecentageFrequency = BriroDor.Measurements.Msr.MsrEntireCarrierInfo.RFBWCenterFrequency;
			IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>("Span");
			IFrequencyParameter centerFreq = _data.SafeGet<IFrequencyParameter>("MeasCenterFrequency");
			IFrequencyParameter measSpan = _data.SafeGet<IFrequencyParameter>("MeasSpan");
			if (partialSweep == true)
			{
				double lowFreqSpan;
				double hightFreqSpan;
				// The calculator gives the span needed above and below the RF bandwidth center.
				// Example: 30 MHz above and 20 MHz below give a 50 MHz measurement span whose
				// center sits 5 MHz above the RF bandwidth center.
				_acprSpanCalculation.CalcUpperAndLowerSpan(out hightFreqSpan, out lowFreqSpan);
				measSpan.Value = lowFreqSpan + hightFreqSpan;
				centerFreq.Value = PrecentageFrequency + (hightFreqSpan - lowFreqSpan) * 0.5;
			}
			else
			{
				// Without partial sweep the measurement is centered on the RF bandwidth and uses
				// the whole span.
				centerFreq.Value = PrecentageFrequency;
				measSpan.Value = span.Value;
			}
			IEnumParameter measResultSelector = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
			if ((BriroDor.MAC.AclrEnum.MeasurementMethod)measResultSelector.Value == BriroDor.MAC.AclrEnum.MeasurementMethod.LTESpan20MHz)
			{
				System.Collections.Hashtable platformDatabase = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
				// MaxIFBW is unboxed directly to double, so it must be stored as a double. The
				// limit is capped at 40 MHz before the comparison.
				double maxIFBW = (double)platformDatabase["MaxIFBW"];
				if (maxIFBW > 4e7)
				{
					maxIFBW = 4e7;
				}
				if (maxIFBW < measSpan.Value)
				{
					// The warning only reports the condition; neither span is changed here.
					IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
					msgService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.DataOutOfRange, "Span exceeds the IFBW limit");
				}
			}
		}
	}
}
