/*
 * A first edit of NdBValue turns the NdB function on if it is off. It also makes sure the
 * currently selected marker is on. Nothing is listed as a superior.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class NdbDepInfo : DataObjDepInfo
  {
    public NdbDepInfo(IDataDictionary info)
      : base(info["NdBValue"], info, _sups)
    {
      _ndbState = (IBooleanParameter)info["NdBState"];
      _selectMkr = (IIntParameter)info["SelectedMarker"];
      _mkrState = (IBooleanParameterArray)info["MarkerState"];
      ConnectDataTouchedEvent();
    }

    public override void FirstChange()
    {
      base.FirstChange();
      if (_ndbState.Value == false)//untoggled button
      {
        _ndbState.Value = true;//toggle it
        // SelectedMarker is 1-based. The marker is turned on only when NdBState was off before
        // this edit.
        var mkrIndex = _selectMkr.Value - 1;
        if (!_mkrState[mkrIndex].Value)//but marker off
          _mkrState[mkrIndex].Value = true;//turn marker on
      }
    }

    private static Type[] _sups = new Type[]
    {
    };

    private IBooleanParameter _ndbState;
    private IIntParameter _selectMkr;
    private IBooleanParameterArray _mkrState;
  }
}
