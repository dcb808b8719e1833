/*
 * A first edit of PeakExcursion switches excursion on. If the peak threshold is on while its line
 * is hidden, the line is shown as well. With no superiors and no Adjust override, it reacts only
 * to that edit.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class PeakExcursionDepInfo : DataObjDepInfo
  {
    public PeakExcursionDepInfo(IDataDictionary info)
      : base(info["PeakExcursion"], info, _superiors)
    {
      _pkExcursion = (IRelativeAmplitudeParameter)_externalObj;
      _excState = _data.SafeGet<IBooleanParameter>("PeakExcursionOn");
      _lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
      _threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
      ConnectDataTouchedEvent();
    }

    public override void FirstChange()
    {
      base.FirstChange();
      _excState.Value = true;
      // When the threshold is off, the line state is not changed.
      if (_threshState.Value && !_lineState.Value)
        _lineState.Value = true;
    }

    private static Type[] _superiors = new Type[]
    {

    };

    private IRelativeAmplitudeParameter _pkExcursion;
    private IBooleanParameter _excState;
    private IBooleanParameter _lineState;
    private IBooleanParameter _threshState;
  }
}
