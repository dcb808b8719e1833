/*
 * Governs MarkerYType, an integer setting that applies only to marker 1. Adjust allows it only
 * when marker 1 is a Band marker using TotalPower. Otherwise it is reset to 0 and disabled. While
 * enabled and nonzero, it is forced to 1 for a log Y scale and to 2 for any other scale. A first
 * edit selects marker 1. A nonzero type locks marker 1's mode and function by disabling them, and
 * a zero type unlocks them.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class MarkerYTypeDepInfo : DataObjDepInfo
  {
    private IIntParameter _yType;
    private IEnumParameterArray _func;
    private IEnumParameterArray _mode;
    private IIntParameter _selectMkr;
    private IEnumParameter _yScaleType;

    public MarkerYTypeDepInfo(IDataDictionary info)
      : base((IIntParameter)info["MarkerYType"], info, _sups)
    {
      _yType = (IIntParameter)_externalObj;
      _mode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
      _func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
      _selectMkr = (IIntParameter)info["SelectedMarker"];
      _yScaleType = (IEnumParameter)info["Y Scale Type"];
    }


    public override void FirstChange()
    {
      // Set the cursor to marker 1. CsObjectModel_Generator limitation
      MarkerMode curMode = (MarkerMode)_mode[0].Value;
      BandFunctionMode curFunc = (BandFunctionMode)_func[0].Value;
      // SelectedMarker is 1-based, so 1 selects element 0 of the marker arrays.
      _selectMkr.Value = 1;
      if (_yType.Value > 0)
      {
        if (_mode[0].Enabled)
        {
          // Marker 1's mode and function are frozen while a relative Y type is in force, so the
          // Band/TotalPower condition checked in Adjust cannot be broken from the UI.
          _mode[0].Enabled = _func[0].Enabled = false;
        }
      }
      else
      {
        _mode[0].Enabled = _func[0].Enabled = true;
      }
    }

    public override void Adjust()
    {
      base.Adjust();
      MarkerMode mode = (MarkerMode)_mode[0].Value;
      BandFunctionMode func = (BandFunctionMode) _func[0].Value;
      if (mode != MarkerMode.Band || func != BandFunctionMode.TotalPower)
      {
        if (_yType.Enabled)
        {
          _yType.Value = 0;//need this for sequencing code to correctly insert SCPI command to reset param if the param gets disabled, another cool feature of DR/SCPI marriage
          _yType.Enabled = false;
        }
      }
      else
        _yType.Enabled = true;
      // This runs after the enable decision, so a type that was just disabled and zeroed is
      // skipped.
      if (_yType.Enabled && _yType.Value > 0)//check to see if relative Y is enabled
      {
        if ((ScaleType)_yScaleType.Value == ScaleType.Log)
        {
          if (_yType.Value != 1)
            _yType.Value = 1;
        }
        else if (_yType.Value != 2)
          _yType.Value = 2;
      }
    }

    private static Type[] _sups = new Type[]
    {
      typeof(MarkerModeDepInfo),
      typeof(MarkerFuncDepInfo),
      typeof(YScaleTypeDepInfo),
    };
  }
}
