/*
 * Ties the peak threshold line to the peak threshold state. Showing the line turns the threshold
 * on. Adjust runs after PeakThresholdStateDepInfo and hides the line whenever the threshold is
 * off.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.GPSA.Deps
{
  public class PeakThreshLineStateDepInfo : DataObjDepInfo
  {
    public PeakThreshLineStateDepInfo(IDataDictionary info)
      : base(info["PeakThreshLineState"], info, _superiors)
    {
      _lineState = _externalObj as IBooleanParameter;
      _threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
    }

    public override void FirstChange()
    {
      base.FirstChange();
      // Only a line turned on pulls the threshold on. Turning the line off leaves the threshold as
      // it is.
      if (_lineState.Value && !_threshState.Value)
        _threshState.Value = true;
    }

    public override void Adjust()
    {
      base.Adjust();
      if (!_threshState.Value)
        _lineState.Value = false;
    }

    private static Type[] _superiors = new Type[]
    {
      typeof(PeakThresholdStateDepInfo)
    };

    private IBooleanParameter _lineState;
    private IBooleanParameter _threshState;
  }
}
