/*
 * Ties the per-marker BandLeftPoint values to SelectMarkerBaseDepInfo. After the base handling of
 * a first edit, an element whose marker is off is put back to its previous value.
 */
using System;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class MarkerXLeftDepInfo : SelectMarkerBaseDepInfo
  {
    public MarkerXLeftDepInfo(IDataDictionary info)
      : base((IDoubleParameterArray)info["BandLeftPoint"], info, _sups)
    {
      _leftPt = (IDoubleParameterArray)_externalObj;
    }

    public override void ElementFirstChanged(int indexThatChanged)
    {
      base.ElementFirstChanged(indexThatChanged);
      // An edit to an off marker is undone for that element only. Elements of markers that are on
      // keep the new value.
      if (!_state[indexThatChanged].Value)//marker is off
        _leftPt[indexThatChanged].Value = _leftPt[indexThatChanged].PreviousValue;
    }

    private static Type[] _sups = new Type[]
    {
    };

    private IDoubleParameterArray _leftPt;
  }
}
