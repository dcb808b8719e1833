/*
 * Registers the PeakThresholdOn parameter with the dependency system. It has no superiors and no
 * added behaviour.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
  public class PeakThresholdStateDepInfo : DataObjDepInfo
  {
    public PeakThresholdStateDepInfo(IDataDictionary info)
      : base(info["PeakThresholdOn"], info, new Type[0])
    {

    }
  }
}
