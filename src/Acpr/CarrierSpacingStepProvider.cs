/*
 * Steps a value along a fixed ladder of entries from 0 up to 1E+9, one rung per step. UpTable is
 * used to move up and DownTable to move down. A value that is not on the ladder snaps to the
 * nearest rung in the direction of travel. Stepping past either end stays on the end rung.
 */
namespace BriroDor.Measurements.Acpr
{
  using Keysight.Ccl.Api.UI;

  public class CarrierSpacingStepProvider : INumericSequenceProvider<double>
  {
    /// <summary>
    /// Ascending ladder; the search in GetNextValueUp depends on this order. DownTable holds the
    /// same entries in reverse.
    /// </summary>
    private static readonly double[] UpTable =
                        new double[]
    {
      0,
      1,
      2,
      3,
      5,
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
      10,
      5,
      3,
      2,
      1,
      0
    };

    /// <summary>
    /// Applies a single-rung move once for each unit of stepCount, so -3 moves down three rungs and
    /// 0 returns the value unchanged.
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
    /// Returns the first entry strictly greater than the value: 12 gives 15, and 15 gives 20. At or
    /// above 1E+9 the index runs off the end and is clamped back to 1E+9. NaN fails the first
    /// comparison and returns 0.
    /// </summary>
    private double GetNextValueUp(double currentValue)
    {
      int i = 0;
      while (i < CarrierSpacingStepProvider.UpTable.Length && currentValue >= CarrierSpacingStepProvider.UpTable[i])
      {
        i++;
      }

      if (i == UpTable.Length)
      {
        i--;
      }
      return CarrierSpacingStepProvider.UpTable[i];
    }

    /// <summary>
    /// Returns the first entry strictly smaller than the value: 12 gives 10. At or below 0 the
    /// index is clamped, giving 0. NaN stops at the first entry, giving 1E+9.
    /// </summary>
    private double GetNextValueDown(double currentValue)
    {
      int i = 0;
      while (i < CarrierSpacingStepProvider.DownTable.Length && currentValue <= CarrierSpacingStepProvider.DownTable[i])
      {
        i++;
      }

      if (i == DownTable.Length)
      {
        i--;
      }
      return CarrierSpacingStepProvider.DownTable[i];
    }
  }
}
