/*
 * Steps a value by one whole YScalePerDiv division for each call, up or down depending on the sign
 * of the step count; a NaN value is returned unchanged.
 */
namespace BriroDor.Measurements.Acpr
{
  using BriroDor.InstInterfaces;
  using Keysight.Ccl.Api.UI;

  public class A1StepProvider : INumericStepProvider<double>
  {
    private IDataDictionary _data;
		
    public A1StepProvider(IDataDictionary data)
    {
      _data = data;
    }
		
		public double GetNextValue(double curVal, int stepCount)
		{			
		  if (double.IsNaN(curVal))
        return curVal;

      var r = _data["YScalePerDiv"] as Keysight.SA.Data.IRelativeAmplitudeParameter;

      // Only the sign of stepCount is used, so -5 still moves down by just one division, and zero
      // steps up.
      if (stepCount < 0)
      {
        // step down
        return curVal - r.Value;
      }
      else
      {
        // step up
        return curVal + r.Value;
      }
		}
  }
}
