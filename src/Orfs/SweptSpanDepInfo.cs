/*
 * Computes the swept span and the swept start frequency for the measurement type. It reads every
 * input from the data dictionary by name. For Modulation with wideband noise, the sweep runs from
 * the BFT200 offset to the BFT400 offset plus a margin on each side. For Modulation without
 * wideband noise, both values come from OrfsUtil.GetSpanAndSweptStartFreq. For Transient, the span
 * is the distance from the first carrier offset to the last, plus a fixed margin, centred on the
 * center frequency plus the center-frequency offset.
 */
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Orfs;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using System;
using Common;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
  public class SweptSpanDepInfo : global::Common.DR.DataObjDepInfo
  {
    #region Constructors
    /// <summary>
    /// Registers the "Span" parameter as the owned object and keeps the dictionary for the lookups
    /// in Adjust.
    /// </summary>
    public SweptSpanDepInfo(string name, IDataDictionary dict, Type[] superiors)
      : base(dict.SafeGet<IFrequencyParameter>("Span"), superiors)
    {
      m_dict = dict;
    }
    #endregion

    #region Overriden Methods
    public override void Adjust()
    {
      // Parameters are fetched from the dictionary on every Adjust rather than held in fields.
      IFrequencyParameter centerFreq = m_dict.SafeGet<IFrequencyParameter>("Center Frequency");
      IFrequencyParameter span = m_dict.SafeGet<IFrequencyParameter>("Span");
      IIntParameter numOfCarriers = m_dict.SafeGet<IIntParameter>("NumOfCarriers");
      IFrequencyParameterArray carrierInterval = m_dict.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
      IDoubleParameterArray offsetFrequency = m_dict.SafeGet<IDoubleParameterArray>("BmtFrequency");
      IEnumParameter measType = m_dict.SafeGet<IEnumParameter>("MeasType");
      IBooleanParameter widebandNoise = m_dict.SafeGet<IBooleanParameter>("WidebandNoise");
      IFrequencyParameter centerFreqOffset = m_dict.SafeGet<IFrequencyParameter>("CenterFrequencyOffset");
      IFrequencyParameter startFreq = m_dict.SafeGet<IFrequencyParameter>("SweptStartFrequency");
      IEnumParameter carrFreqAlloc = m_dict.SafeGet<IEnumParameter>("CarrierFreqAllocation");
      IIntParameter carrFreqAllocBreakPoint = m_dict.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
      IFrequencyParameter carrFreqAllocSep = m_dict.SafeGet<IFrequencyParameter>("CarrierFreqAllocSeparation");
      IEnumParameter nonContiguousRegion = m_dict.SafeGet<IEnumParameter>("NonContiguousRegion");
      IFrequencyParameter bandExtensionBft = m_dict.SafeGet<IFrequencyParameter>("BandExtensionForMC");
      IEnumParameter btsClass = m_dict.SafeGet<IEnumParameter>("BtsClass");

      MeasType type = (MeasType)measType.Value;
      // Measurement types other than Modulation and Transient leave span and start frequency
      // unchanged.
      switch (type)
      { 
        case MeasType.Modulation:
          if (widebandNoise.Value)
          {
            if ((GsmBtsClass)btsClass.Value == GsmBtsClass.MWA)
            {
              // The offsets are indexed by the OffsetFrequency value cast to int. For MWA the
              // margin is a fixed 2.2 MHz per side. Example: BFT200 1.0e6 and BFT400 1.8e6 give
              // span 0.8e6 + 4.4e6 = 5.2e6 and start -1.2e6, so the sweep ends at 4.0e6 = BFT400 +
              // 2.2e6.
              span.Value = offsetFrequency[(int)OffsetFrequency.BFT400].Value
                            - offsetFrequency[(int)OffsetFrequency.BFT200].Value
                            + 4.4e6;
              startFreq.Value = offsetFrequency[(int)OffsetFrequency.BFT200].Value - 2.2e6;
            }
            else
            {
              // The margin per side is the band extension plus 200 kHz. Example: an extension of
              // 1e6 gives a margin of 1.2e6, so span = (BFT400 - BFT200) + 2.4e6 and start =
              // BFT200 - 1.2e6.
              span.Value = offsetFrequency[(int)OffsetFrequency.BFT400].Value
                            - offsetFrequency[(int)OffsetFrequency.BFT200].Value
                            + (bandExtensionBft.Value + 200000.0) * 2.0;
              startFreq.Value = offsetFrequency[(int)OffsetFrequency.BFT200].Value
                            - (bandExtensionBft.Value + 200000.0);
            }
          }
          else
          {
            // Copies the parameter array into plain doubles because the utility call takes a
            // double array.
            double[] carrInterval = new double[carrierInterval.Size];
            for (int i = 0; i < carrInterval.Length; ++i)
            {
              carrInterval[i] = carrierInterval[i].Value;
            }
            double computedSpan;
            double startfreq;
            OrfsUtil.GetSpanAndSweptStartFreq((GsmBtsClass)btsClass.Value, (int)numOfCarriers.Value,
                                  (GsmCarrFreqAllocation)carrFreqAlloc.Value, carrFreqAllocBreakPoint.Value, 
                                  carrFreqAllocSep.Value, carrInterval, (NonContiguousRegion)nonContiguousRegion.Value, 
                                  centerFreq.Value,
                                  centerFreqOffset.Value, out computedSpan, out startfreq);
            span.Value = computedSpan;
            startFreq.Value = startfreq;
          }
          break;
        case MeasType.Transient:
          // Non-contiguous multi-carrier layout: the carrier offsets add up from zero. At the break
          // point, the allocation separation replaces the interval.
          if (BriroDor.MAC.GsmDefs.IsMultiCarrier((GsmBtsClass)btsClass.Value, (int)numOfCarriers.Value) &&
            (GsmCarrFreqAllocation)carrFreqAlloc.Value != GsmCarrFreqAllocation.Contiguous)
          {
            // The array is sized by the carrier count. Writing index 0 needs at least one carrier,
            // and carrierInterval needs at least count - 1 entries.
            double[] carrierfreqs = new double[numOfCarriers.Value];

            carrierfreqs[0] = 0.0;

            for (int i = 0; i < (int)numOfCarriers.Value - 1; i++)
            {
              if (i == carrFreqAllocBreakPoint.Value - 1)
              {
                // The array starts zeroed, so += acts as a plain assignment. Example: 3 carriers,
                // intervals 200k and 400k, break point 2, separation 5e6 give offsets 0, 200k and
                // 5.2e6.
                carrierfreqs[i + 1] += carrierfreqs[i] + carrFreqAllocSep.Value;
              }
              else
              {
                carrierfreqs[i + 1] += carrierfreqs[i] + carrierInterval[i].Value;
              }
            }

            if ((NonContiguousRegion)nonContiguousRegion.Value == NonContiguousRegion.Exclude)
            {
              // Exclude adds 800 kHz to the last offset and the other region setting adds 3.6 MHz.
              // With the offsets above, Exclude gives 6.0e6 and the other setting 8.8e6.
              span.Value = carrierfreqs[numOfCarriers.Value - 1] + 800000.0;
            }
            else
            {
              span.Value = carrierfreqs[numOfCarriers.Value - 1] + 3.6e6;
            }

            // Centres the sweep on center plus offset. Example: 900e6, offset 0 and span 3.6e6
            // give start 898.2e6.
            startFreq.Value = centerFreq.Value + centerFreqOffset.Value - (span.Value / 2);
          }
          else if (BriroDor.MAC.GsmDefs.IsSingleCarrier((GsmBtsClass)btsClass.Value, (int)numOfCarriers.Value))
          {
            // A single carrier always gets a fixed 3.6 MHz span.
            span.Value = 3.6e6;

            startFreq.Value = centerFreq.Value + centerFreqOffset.Value - (span.Value / 2);
          }
          else
          {
            // Contiguous multi-carrier: plain running sum of the intervals, with no break point,
            // then the same 3.6 MHz margin.
            double[] carrierfreqs = new double[numOfCarriers.Value];

            carrierfreqs[0] = 0;

            // computing carrier frequency offsets
            for (int i = 0; i < numOfCarriers.Value - 1; i++)
            {
              carrierfreqs[i + 1] += carrierfreqs[i] + carrierInterval[i].Value;
            }

            span.Value = carrierfreqs[numOfCarriers.Value - 1] + 3.6e6;

            startFreq.Value = centerFreq.Value + centerFreqOffset.Value - (span.Value / 2);
          }
          break;
      }
    }
    #endregion

    #region Private Fields
    IDataDictionary m_dict;
    #endregion

  }
}
