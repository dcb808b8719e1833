/*
 * Registers the PeakListY double array with the dependency system. It has no superiors and no
 * added behaviour.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.GPSA.Deps
{
  public class PeakListYDepInfo : ParameterArrayDepInfo
  {
    public PeakListYDepInfo(IDataDictionary info)
      : base((IDoubleParameterArray)info["PeakListY"], info, _sups)
    {
    }

    private static Type[] _sups = new Type[]
    {
    };
  }
}
