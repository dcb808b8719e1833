/*
 * Keeps NdBState and marker states consistent. Turning NdB on forces the selected marker on.
 * Adjust runs after MarkerStateDepInfo and turns NdB off once no marker is on.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class NdbStateDepInfo : DataObjDepInfo
  {
    public NdbStateDepInfo(IDataDictionary info)
      : base((IBooleanParameter)info["NdBState"], info, _sups)
    {
      _ndbState = (IBooleanParameter)_externalObj;
      _mkrState = (IBooleanParameterArray)info["MarkerState"];
      _selectMkr = (IIntParameter)info["SelectedMarker"];
    }

    public override void FirstChange()
    {
      // SelectedMarker is 1-based.
      var mkrIndex = _selectMkr.Value - 1;
      if (_ndbState.Value == true)
      {
        if (!_mkrState[mkrIndex].Value)//but marker off
          _mkrState[mkrIndex].Value = true;//turn marker on
      }
    }

    public override void Adjust()
    {
      base.Adjust();
      // An empty marker array counts as all off.
      bool allOff = true;
      for (int i = 0; i < _mkrState.Size; i++)
      {
        if (_mkrState[i].Value)
        {
          allOff = false;
          break;
        }
      }
      // NdB is switched off only when it is on, which avoids writing an unchanged value.
      if (allOff && _ndbState.Value == true)
        _ndbState.Value = false;
    }

    private static Type[] _sups = new Type[]
    {
      typeof(MarkerStateDepInfo)
    };

    private IBooleanParameter _ndbState;
    private IBooleanParameterArray _mkrState;
    private IIntParameter _selectMkr;
  }
}
