/*
 * Derives the LTE-Advanced SEM carrier reference frequency. The constructor wraps the
 * CarrierRefFreq dictionary parameter and names the center-frequency and total-span dependency
 * infos as superiors. FirstChange and Adjust both call one helper, which passes the parameter, the
 * RF-bandwidth center, the span parameter and the platform database to
 * FreqAdjUtilitiesMc.AdjustCarrierRefFreq.
 */
using System;
using System.Collections.Generic;
using Agilent.MeasApplications.SA;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using System.Collections;
using BriroDor.BackusDsp;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Physics;

namespace BriroDor.Measurements.Sem
{
  class LteAdvSemCarrierRefFreqDepInfo : global::Common.DR.DataObjDepInfo
  {
    static string[] ConstructSuperiors()
    {
      List<string> names = new List<string>();

      names.Add(typeof(CenterFreqDepInfo).Name);
      names.Add(typeof(TotalSpanDepInfo).Name);
      return names.ToArray();
    }

    public LteAdvSemCarrierRefFreqDepInfo(IDataDictionary dic)
      : base((IParameter)dic.SafeGet<IFrequencyParameter>(LteAdvAcquisitionNames.CarrierRefFreq), dic, ConstructSuperiors(), "TddLteAdvSemCarrierRefFreqDepInfo")
    {
    }

    public override void FirstChange()
    {
      AdjustCarrierRefFreq();
    }

    public override void Adjust()
    {
      AdjustCarrierRefFreq();
    }

    void AdjustCarrierRefFreq()
    {
      IFrequencyParameter spanParam = _data.SafeGet<IFrequencyParameter>(SpecAnGlobalDataNames.Span);
      Hashtable plat = _data.SafeGet<Hashtable>("PlatformDatabase");

      // The center comes from the static LteAdvEntireCarrierInfo state, not from the dictionary,
      // so that state must be current before this runs.
      double deviceCenterFreq = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
      IFrequencyParameter carrierRefFreqParam = this.ExternalObject as IFrequencyParameter;

      FreqAdjUtilitiesMc.AdjustCarrierRefFreq(carrierRefFreqParam, deviceCenterFreq,
         spanParam, plat);
    }
  }


}
