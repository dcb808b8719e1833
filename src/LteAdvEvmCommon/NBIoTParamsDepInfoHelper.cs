/*
 * Validates and converts NB-IoT uplink parameters as they are edited. For resource-unit tones, the
 * subcarrier indication and the subcarrier offset are kept in step: each edit to one is
 * range-checked and converted into the other. A rejected edit posts an advisory message and
 * restores the edited parameter's previous value. Indication ranges are 0-11 for one tone, 12-15
 * for three, 16-17 for six and 18 for twelve. Other methods reset the indication, derive or limit
 * the base sequence index, and check the NPRACH subcarrier span against 48.
 */
using BriroDor.Measurements.Lte;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
  public static class NBIoTParamsDepInfoHelper
  {
    /// <summary>
    /// adjust sub-carrier offset for NB-IoT RUT Tone,
    /// </summary>
    public static  void adjustSubCarOffset(NBIoTRUTonesType toneSelection, IIntParameter subCarIndication, IIntParameter subCaroffset,IEnumParameter subCarSpacing)
    {
      // True while the value is acceptable; a rejecting case clears it, which triggers the
      // advisory and rollback at the end.
      bool invalidate = true;
      string message = string.Empty;

      switch (toneSelection)
      {
        case NBIoTRUTonesType.T1:
          // One tone at 15 kHz spacing allows only indications 0-11; at other spacings, any value
          // is copied straight to the offset.
          if ((NBIoTSubCarrierSpacingMode)subCarSpacing.Value == NBIoTSubCarrierSpacingMode.S15K && subCarIndication.Value  > 11)
          {
            invalidate = false;
            message = "The values [0~11] are valid for 1 Tone with 15KHz spacing";
          }
          else
          {
            subCaroffset.Value = subCarIndication.Value;
          }
          break;
        case NBIoTRUTonesType.T3:
          if (subCarIndication.Value < 12 || subCarIndication.Value > 15)
          {
            invalidate = false;
            message = "The values [12~15] are valid for 3 Tones";
          }
          else
          {
            // Three-tone groups start every third subcarrier, so indication 14 gives offset
            // (14-12)*3 = 6.
            subCaroffset.Value = (subCarIndication.Value - 12) * 3;
          }
          break;
        case NBIoTRUTonesType.T6:
          if (subCarIndication.Value < 16 || subCarIndication.Value > 17)
          {
            invalidate = false;
            message = "The values [16~17] are valid for 6 Tones";
          }
          else
          {
            // Indication 17 gives offset (17-16)*6 = 6.
            subCaroffset.Value = (subCarIndication.Value - 16) * 6;
          }
          break;
        case NBIoTRUTonesType.T12:
          if (subCarIndication.Value != 18)
          {
            invalidate = false;
            message = "The values [18] are valid for 12 Tones";
          }
          else
          {
            // The single twelve-tone position has offset 0.
            subCaroffset.Value = 0;
          }
          break;
        // Other tone types leave both parameters untouched and post nothing.
        default:
          break;
      }

      if (!invalidate)
      {
        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
        messageService.PostAdvisoryMsg(message);
        // Only the edited indication is rolled back; the offset was not written on this path.
        subCarIndication.Value = subCarIndication.PreviousValue;
      }
    }

    /// <summary>
    /// check value range of sub carrier offset for NB-IoT RUT tone
    /// </summary>
    public static void CheckSubCarOffset(NBIoTRUTonesType toneSelection, IIntParameter subCaroffset,IEnumParameter subCarSpacing,IIntParameter subCarIndication)
    {
      bool invalidate = true;
      string message = string.Empty;

      // The inverse of adjustSubCarOffset: an offset edit is validated and mapped back to the
      // indication.
      switch (toneSelection)
      {
        case NBIoTRUTonesType.T1:
          if ((NBIoTSubCarrierSpacingMode)subCarSpacing.Value == NBIoTSubCarrierSpacingMode.S15K && subCaroffset.Value  > 11)
          {
            invalidate = false;
            message = "The values [0~11] are valid for 1 Tone with 15KHz spacing";
          }
          else
          {
            subCarIndication.Value = subCaroffset.Value;
          }
          break;
        case NBIoTRUTonesType.T3:
          // Only 0, 3, 6 and 9 pass, and offset 9 maps to indication 9/3 + 12 = 15.
          if (subCaroffset.Value != 0 && subCaroffset.Value != 3 && subCaroffset.Value != 6 && subCaroffset.Value != 9)
          {
            invalidate = false;
            message = "The values [0,3,6,9] are valid for 3 Tones";
          }
          else
          {
            subCarIndication.Value = subCaroffset.Value / 3 + 12;
          }
          break;
        case NBIoTRUTonesType.T6:
          if ( subCaroffset.Value != 0 && subCaroffset.Value != 6)
          {
            invalidate = false;
            message = "The values [0,6] are valid for 6 Tones";
          }
          else
          {
            // Offset 6 gives indication 6/6 + 16 = 17.
            subCarIndication.Value = subCaroffset.Value / 6 + 16;
          }
          break;
        case NBIoTRUTonesType.T12:
          if ( subCaroffset.Value != 0 )
          {
            invalidate = false;
            message = "The value [0] is valid for 12 Tones";
          }
          else
          {
            subCarIndication.Value = 18;
          }
          break;
        default:
          break;
      }
      if (!invalidate)
      {
        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
        messageService.PostAdvisoryMsg(message);
        // The offset is restored, and subCarIndication keeps its value.
        subCaroffset.Value = subCaroffset.PreviousValue;
      }
    }

    /// <summary>
    /// Init. the sub-carrier Indication after tone selection
    /// </summary>
    public static void initializeSubCarIndication(NBIoTRUTonesType toneSelection, IIntParameter subCarIndication)
    {
      // Sets the first indication in the chosen tone's range, so the value starts out valid for
      // adjustSubCarOffset.
      switch (toneSelection)
      {
        case NBIoTRUTonesType.T1:
          subCarIndication.Value = 0;
          break;
        case NBIoTRUTonesType.T3:
          subCarIndication.Value = 12;
          break;
        case NBIoTRUTonesType.T6:
          subCarIndication.Value = 16;
          break;
        case NBIoTRUTonesType.T12:
          subCarIndication.Value = 18;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// adjust base sequence index for NB-IoT RU tone
    /// </summary>
    public static void adjustBaseSeqIndex(NBIoTRUTonesType toneSelection, IIntParameter CellId, IIntParameter baseSeqIndex)
    {
      // The index is the cell ID modulo a per-tone count. For example, cell ID 35 gives 3 for one
      // tone (35 % 16), 11 for three (35 % 12), 7 for six (35 % 14) and 5 for twelve (35 % 30).
      switch (toneSelection)
      {
        case NBIoTRUTonesType.T1:
          baseSeqIndex.Value = CellId.Value % 16;
          break;
        case NBIoTRUTonesType.T3:
          baseSeqIndex.Value = CellId.Value % 12;
          break;
        case NBIoTRUTonesType.T6:
          baseSeqIndex.Value = CellId.Value % 14;
          break;
        case NBIoTRUTonesType.T12:
          baseSeqIndex.Value = CellId.Value % 30;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// check whether the value of baseSeqIndex exceeds max limitation
    /// </summary>
    public static void checkBaseSeqIndexRange(NBIoTRUTonesType toneSelection, IIntParameter baseSeqIndex)
    {
      bool invalidate = true;
      // The upper limits are 15, 11 and 13; twelve tones and other types have no case here, so any
      // value passes.
      switch (toneSelection)
      {
        case NBIoTRUTonesType.T1:
          if ( baseSeqIndex.Value > 15 )
          {
            invalidate = false;
          }
          break;
        case NBIoTRUTonesType.T3:
          if ( baseSeqIndex.Value > 11 )
          {
            invalidate = false;
          }
          break;
        case NBIoTRUTonesType.T6:
          if ( baseSeqIndex.Value > 13 )
          {
            invalidate = false;
          }
          break;
      }
      if ( !invalidate )
      {
        var messageService = InstrumentServiceProvider.GetService<IMessageService>();
        messageService.PostAdvisoryMsg( "The Value exceeds the max limitation for this type of tone" );
        baseSeqIndex.Value = baseSeqIndex.PreviousValue;
      }
    }

    /// <summary>
    /// change the base seq index to max if exceeds
    /// </summary>
    public static void changeBaseSeqIndexinRange(NBIoTRUTonesType toneSelection, IIntParameter baseSeqIndex)
    {
      // Clamps silently to the tone's maximum instead of rolling back, so 20 becomes 15 for one
      // tone; twelve tones are not clamped.
      switch (toneSelection)
      {
        case NBIoTRUTonesType.T1:
          if (baseSeqIndex.Value > 15)
          {
           baseSeqIndex.Value = 15;
          }
          break;
        case NBIoTRUTonesType.T3:
          if (baseSeqIndex.Value > 11)
          {
            baseSeqIndex.Value = 11;
          }
          break;
        case NBIoTRUTonesType.T6:
          if (baseSeqIndex.Value > 13)
          {
            baseSeqIndex.Value = 13;
          }
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Check whether the sum of sub-carrier offset and num sub-carrier is NOT larger than 48
    /// </summary>
    public static bool CheckNprachSubCarOffsetAndNumbSubCar(IEnumParameter subCarrierOffset, IEnumParameter numSubCarriers)
    {
      // Both enums are mapped to subcarrier counts before summing. Offset 36 with 24 subcarriers
      // gives 60, which exceeds 48 and is rejected.
      int NprachSubCarOffset = NprachSubCarrierOffset((NBIoTPrachSubCarrierOffset)subCarrierOffset.Value);
      int NprachNumSubCar = NprachNumSubCarriers((NBIoTPrachNumSubcarriers)numSubCarriers.Value);
      if (NprachSubCarOffset + NprachNumSubCar > 48)
      {
        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
        messageService.PostAdvisoryMsg("The sum of Subcarrier Offset and Number of Subcarriers should be no more than 48");
        // Neither parameter is changed here; the caller acts on the false result.
        return false;
      }
      else
        return true;
    }

    /// <summary>
    /// map the subcarrier offset enum to int
    /// </summary>
    static int NprachSubCarrierOffset(NBIoTPrachSubCarrierOffset subCarrieroffset)
    {
      // Unlisted enum values map to 0.
      switch (subCarrieroffset)
      {
        case NBIoTPrachSubCarrierOffset.S0:
          return 0;
        case NBIoTPrachSubCarrierOffset.S12:
          return 12;
        case NBIoTPrachSubCarrierOffset.S24:
          return 24;
        case NBIoTPrachSubCarrierOffset.S36:
          return 36;
        case NBIoTPrachSubCarrierOffset.S2:
          return 2;
        case NBIoTPrachSubCarrierOffset.S18:
          return 18;
        case NBIoTPrachSubCarrierOffset.S34:
          return 34;
        default:
          return 0;
      }
    }
    /// <summary>
    /// map the NumSubCarrier enum to int
    /// </summary>
    static int NprachNumSubCarriers(NBIoTPrachNumSubcarriers numSubCarrier)
    {
      // Unlisted enum values map to 12.
      switch (numSubCarrier)
      {
        case NBIoTPrachNumSubcarriers.C12:
          return 12;
        case NBIoTPrachNumSubcarriers.C24:
          return 24;
        case NBIoTPrachNumSubcarriers.C36:
          return 36;
        case NBIoTPrachNumSubcarriers.C48:
          return 48;
        default:
          return 12;
      }
    }
  }
}
