/*
 * Registers the PeakListX double array with the dependency system. It has no superiors and no
 * added behaviour.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.GPSA.Deps
{
  public class PeakListXDepInfo : ParameterArrayDepInfo
  {
    public PeakListXDepInfo(IDataDictionary info)
      : base((IDoubleParameterArray)info["PeakListX"], info, _sups)
    {
      
    }

    private static Type[] _sups = new Type[]
    {
    };

    
  }
}
