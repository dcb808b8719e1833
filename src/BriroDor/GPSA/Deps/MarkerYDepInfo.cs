/*
 * Handles the displayed Y value of each marker, kept apart from the stored MarkerYBase level. A
 * user edit is accepted only for a Band marker using TotalPower. The new value then becomes that
 * marker's base, and every DeltaBand marker that references it is recomputed. Any other edit is
 * reverted; a Band marker with a different function also posts a conflict message. Adjust rebuilds
 * every displayed value from the bases. It gives NaN for markers that are off, a difference for
 * DeltaBand markers, and the base itself otherwise. The difference becomes a linear ratio when the
 * Y unit is V or W.
 */
using System;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.Ccl.Api;

namespace BriroDor.GPSA.Deps
{
  public class MarkerYDepInfo : ParameterArrayDepInfo
  {
    public MarkerYDepInfo(IDataDictionary info)
      : base((IMarkerYParameterArray)info["MarkerY"], info, _sups)
    {
      _markerY = (IMarkerYParameterArray)_externalObj;
      _markerYBase = _data.SafeGet<IDoubleParameterArray>("MarkerYBase");
      _mode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
      _ref = _data.SafeGet<IIntParameterArray>("MarkerRef");
      _yUnit = _data.SafeGet<IEnumParameter>("Y Axis Unit");
      _func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
      _normState = _data.SafeGet<IBooleanParameter>("NormalizeState");
      ConnectDataTouchedEvent();
    }

    public override void ElementFirstChanged(int indexThatChanged)
    {
      base.ElementFirstChanged(indexThatChanged);
      var mode = (MarkerMode)_mode[indexThatChanged].Value;
      var func = (BandFunctionMode)_func[indexThatChanged].Value;
      if (mode == MarkerMode.Band)
      {
        if (func == BandFunctionMode.TotalPower)
        {
          _markerYBase[indexThatChanged].Value = _markerY[indexThatChanged].Value;
          //fix up app and ref markers
          for (int i = 0; i < _ref.Size; i++)
          {
            // MarkerRef is 1-based. Only DeltaBand markers whose reference is the edited marker
            // are updated here.
            if ((MarkerMode)_mode[i].Value == MarkerMode.DeltaBand && _ref[i].Value - 1 == indexThatChanged)
              _markerY[i].Value = _markerYBase[i].Value - _markerYBase[indexThatChanged].Value;

          }
        }
        else
        {
          _markerY[indexThatChanged].Value = _markerY[indexThatChanged].PreviousValue;
          // The message service may not be registered. In that case the edit is still reverted,
          // but no message is posted.
          IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
          if (msgService != null)
            msgService.PostErrorMsg(ScpiStatusNumber.ExtendedExecutionConflict, ApplicationResourceHelper.GetMessage(CommonResources.MkrBandModeConflict));
        }
      }
      else
        _markerY[indexThatChanged].Value = _markerY[indexThatChanged].PreviousValue;
    }
    
    private static Type[] _sups = new Type[]
    {
      typeof(MarkerModeDepInfo),
      typeof(MarkerYBaseDepInfo),
      typeof(YAxisUnitsDepInfo),
      typeof(TraceNormalizeDepInfo),
      typeof (MarkerRefDepInfo),
    };

    private IMarkerYParameterArray _markerY;
    private IDoubleParameterArray _markerYBase;
    private IEnumParameterArray _mode;
    private IIntParameterArray _ref;
    private IEnumParameter _yUnit;
    private IEnumParameterArray _func;
    private IBooleanParameter _normState;

    /// <summary>
    /// Only linear volts count as a voltage unit for the delta ratio; dBμV stays in dB.
    /// </summary>
    private bool IsYUnitV
    {
      get
      {
        AntennaAmplitudeUnit selectedYAxisUnit = (AntennaAmplitudeUnit)_yUnit.Value;
        if (selectedYAxisUnit == AntennaAmplitudeUnit.V)
        {
          return true;
        }
        return false;
      }
    }
    
    private bool IsYUnitW
    {
      get
      {
        AntennaAmplitudeUnit selectedYAxisUnit = (AntennaAmplitudeUnit)_yUnit.Value;
        if (selectedYAxisUnit == AntennaAmplitudeUnit.W)
        {
          return true;
        }
        return false;
      }
    }

    public override void Adjust()
    {
      base.Adjust();
      // Read once outside the loop, since it is the same for every marker.
      var normState = _normState.Value; //get this once for efficiency

      for (int i = 0; i < _markerY.Size; i++)
      {
        MarkerMode mode = (MarkerMode)_mode[i].Value;
        BandFunctionMode func = (BandFunctionMode)_func[i].Value;
        IMarkerYParameter markerY = _markerY[i];
        if (mode == MarkerMode.DeltaBand || normState)
        {
          // Delta and normalized values are relative quantities. Unit translation is turned off
          // for them so that the stored number is shown as is.
          markerY.NoUnitTranslation = true;
          if (mode == MarkerMode.DeltaBand)
          {
            // The reference is 1-based. Example: bases of -20 and -26 give a difference of 6 dB.
            var val = _markerYBase[i].Value - _markerYBase[_ref[i].Value - 1].Value;
            if (func == BandFunctionMode.BandPower)
            {
              if (IsYUnitV || IsYUnitW)
              {
                // For BandPower both V and W use a power ratio. A 3 dB difference becomes
                // 10^(3/10), about 2.0.
                val = Math.Pow(10, val / 10);
              }
            }
            else
            {
              if (IsYUnitV)
              {
                // In volts a 6 dB difference becomes 10^(6/20), about 2.0. In watts it would
                // become 10^(6/10), about 4.0.
                val = Math.Pow(10, val / 20);
              }
              else if (IsYUnitW)
              {
                val = Math.Pow(10, val / 10);
              }
              //else do nothing and leave val in dB
            }
            markerY.Value = val;
          }
          else
            markerY.Value = _markerYBase[i].Value;
        }
        else if (mode == MarkerMode.Off)
        {
          // NaN never compares equal to itself, so IsNaN is used to skip writing NaN again.
          // NoUnitTranslation is left as it was for off markers.
          if (!double.IsNaN(markerY.Value))
            markerY.Value = double.NaN;
        }
        else
        {
          // Absolute readings get unit translation back after a marker leaves delta or normalized
          // display.
          markerY.NoUnitTranslation = false;
          markerY.Value = _markerYBase[i].Value;
        }
      }
    }
  }
}
