/*
 * Moves a value by one tenth of the YScalePerDiv amplitude for each knob tick; a NaN value is
 * returned unchanged.
 */
namespace BriroDor.Measurements.Acpr
{
  using BriroDor.InstInterfaces;
  using Keysight.Ccl.Api.UI;

  public class A1RpgProvider : INumericStepProvider<double>
  {
    private IDataDictionary _data;

    public A1RpgProvider(IDataDictionary data)
    {
      _data = data;
    }

    public double GetNextValue(double curVal, int rawTicks)
    {
      if (double.IsNaN(curVal))
        return curVal;

      var r = _data["YScalePerDiv"] as Keysight.SA.Data.IRelativeAmplitudeParameter;

      // Example: with 10 per division and rawTicks of 3, the result is curVal plus 3.
      return curVal + (rawTicks * (r.Value / 10.0));
    }
  }
}
