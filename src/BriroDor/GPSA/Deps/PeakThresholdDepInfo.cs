/*
 * A first edit of PeakThreshold turns both the threshold and its line on. Adjust runs after
 * reference level, offset and offset state. It resets the threshold's allowed range to a 200-unit
 * window whose top is YRefValue.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class PeakThresholdDepInfo : DataObjDepInfo
  {
    public PeakThresholdDepInfo(IDataDictionary info)
      : base(info["PeakThreshold"], info, _superiors)
    {
      _pkThreshold = (IAmplitudeParameter)_externalObj;
      _refLevelUI = _data.SafeGet<IAmplitudeParameter>("YRefValue");
      _lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
      _threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
      ConnectDataTouchedEvent();
    }

    public override void FirstChange()
    {
      base.FirstChange();
      _lineState.Value = true;//turn on the line
      _threshState.Value = true;///turn on thresh.
    }

    public override void Adjust()
    {
      double val = _refLevelUI.Value;
      double newMinVal = val - 200;  //200dB should be enough, most Bas to Scorp not expected to be out of this range
      // The limits are written in whichever order keeps max from falling below min between the two
      // writes. Example: min -150 and a new reference of -180 set min to -380 first, then max to
      // -180. When the reference is at or above the current min, max is raised or lowered first.
      if (val < _pkThreshold.MinValue)
      {
        _pkThreshold.MinValue = newMinVal;
        _pkThreshold.MaxValue = val;
      }
      else
      {
        _pkThreshold.MaxValue = val;
        _pkThreshold.MinValue = newMinVal;
      }
    }

    private static Type[] _superiors = new Type[]
    {
      typeof(RefLevelDepInfo),
      typeof(RefLevelOffsetDepInfo),
      typeof(RefLevelOffsetStateDepInfo),
    };

    private IAmplitudeParameter _pkThreshold;
    private IAmplitudeParameter _refLevelUI;
    private IBooleanParameter _lineState;
    private IBooleanParameter _threshState;
  }
}
