/*
 * Computes the next user-rotation value for a step, using an increment chosen by the current
 * modulation format.
 */
using BriroDor.Data;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
  public class UserRotateStepProvider : VsaStepBase
  {
    public override double GetNextValue(double curVal, int stepCount)
    {
      // Only the sign of stepCount is used, and zero counts as up. For QPSK, curVal 10 with
      // stepCount -2 gives 10 - 45 = -35, and formats not listed use 5.
      int dirMult = stepCount >= 0 ? 1 : -1;

      double rotat = 5;
      IEnumParameter modTypeDataObj = DataDictionary[NameStringDemod.Type] as IEnumParameter;

      switch ((Format)modTypeDataObj.Value) // different demods have different modulation types
      {
        case Format.QPSK:
        case Format.DQPSK:     
        case Format.OffsetQPSK:
        case Format.MSK:
        case Format.MSK2:
          rotat = 45;
          break;

        case Format.Pi4DQPSK:
        case Format.FSK8:
        case Format.D8PSK:
        case Format.Pi8D8PSK:
          rotat = 22.5;
          break;

        case Format.PSKEDGE:
          rotat = 11.25;
          break;
      }

      return curVal + dirMult * rotat;
    }
  }
}
