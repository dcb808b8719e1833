/*
 * Registers the per-marker MarkerYBase double array with the dependency system. It has no
 * superiors and adds no behaviour.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
  public class MarkerYBaseDepInfo : ParameterArrayDepInfo
  {
    public MarkerYBaseDepInfo(IDataDictionary info)
      : base((IDoubleParameterArray)info["MarkerYBase"], info, _sups)
    {
    }

    private static Type[] _sups = new Type[0];
  }
}
