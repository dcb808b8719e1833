/*
 * Steps a value along a fixed ladder from 10 to 1E+9, one rung per step. Moves up use UpTable and
 * moves down use DownTable. An off-ladder value moves to the nearest rung in the direction of
 * travel. The result never leaves the ladder, so anything below 10 comes back as at least 10.
 */
namespace BriroDor.Measurements.Acpr
{
  using Keysight.Ccl.Api.UI;

  public class MeasNoiseBwStepProvider : INumericSequenceProvider<double>
  {
    /// <summary>
    /// Ascending ladder with 10 as its lowest entry; the upward search needs this order. DownTable
    /// is the same list reversed.
    /// </summary>
    private static readonly double[] UpTable =
                        new double[]
    {
      10,
      15,
      20,
      30,
      50,
      75,
      100,
      150,
      200,
      300,
      500,
      750,
      1E+3,
      1.5E+3,
      2E+3,
      3E+3,
      5E+3,
      7.5E+3,
      10E+3,
      15E+3,
      20E+3,
      30E+3,
      50E+3,
      75E+3,
      100E+3,
      150E+3,
      200E+3,
      300E+3,
      500E+3,
      750E+3,
      1E+6,
      1.5E+6,
      2E+6,
      3E+6,
      5E+6,
      7.5E+6,
      10E+6,
      15E+6,
      20E+6,
      30E+6,
      50E+6,
      75E+6,
      100E+6,
      150E+6,
      200E+6,
      300E+6,
      500E+6,
      750E+6,
      1E+9
    };

    private static readonly double[] DownTable =
    {
      1E+9,
      750E+6,
      500E+6,
      300E+6,
      200E+6,
      150E+6,
      100E+6,
      75E+6,
      50E+6,
      30E+6,
      20E+6,
      15E+6,
      10E+6,
      7.5E+6,
      5E+6,
      3E+6,
      2E+6,
      1.5E+6,
      1E+6,
      750E+3,
      500E+3,
      300E+3,
      200E+3,
      150E+3,
      100E+3,
      75E+3,
      50E+3,
      30E+3,
      20E+3,
      15E+3,
      10E+3,
      7.5E+3,
      5E+3,
      3E+3,
      2E+3,
      1.5E+3,
      1E+3,
      750,
      500,
      300,
      200,
      150,
      100,
      75,
      50,
      30,
      20,
      15,
      10
    };

    /// <summary>
    /// Repeats a single-rung move once for each unit of stepCount, so +2 from 100 gives 200, and
    /// zero returns the value unchanged.
    /// </summary>
    public double GetNextValue(double currentValue, int stepCount)
    {
      if (stepCount < 0)
      {
        for (int i = 0; i < -1 * stepCount; i++)
          currentValue = GetNextValueDown(currentValue);
      }
      else if (stepCount > 0)
      {
        for (int i = 0; i < stepCount; i++)
          currentValue = GetNextValueUp(currentValue);
      }

      return currentValue;
    }

    /// <summary>
    /// Returns the first entry strictly above the value: 5 gives 10, and 12 gives 15. At or above
    /// 1E+9 the index is clamped to the last entry. NaN returns 10.
    /// </summary>
    private double GetNextValueUp(double currentValue)
    {
      int i = 0;
      while (i < MeasNoiseBwStepProvider.UpTable.Length && currentValue >= MeasNoiseBwStepProvider.UpTable[i])
      {
        i++;
      }

      if (i == UpTable.Length)
      {
        i--;
      }
      return MeasNoiseBwStepProvider.UpTable[i];
    }

    /// <summary>
    /// Returns the first entry strictly below the value: 12 gives 10. At or below 10 the index is
    /// clamped, giving 10. NaN returns 1E+9.
    /// </summary>
    private double GetNextValueDown(double currentValue)
    {
      int i = 0;
      while (i < MeasNoiseBwStepProvider.DownTable.Length && currentValue <= MeasNoiseBwStepProvider.DownTable[i])
      {
        i++;
      }

      if (i == DownTable.Length)
      {
        i--;
      }
      return MeasNoiseBwStepProvider.DownTable[i];
    }
  }
}
