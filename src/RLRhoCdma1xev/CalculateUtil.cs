/*
 * Static lookups that map symbol rates, spreading code lengths and code levels onto each other and
 * onto display text, plus helpers that turn a long-code mask into a 42-element bit array and then
 * into 11 hex digits. Unmatched inputs fall back to a fixed default instead of throwing. "Code
 * level" has two meanings here: GetCodeLevel and GetSymbolRate use the spreading length itself (2
 * to 128), while GetCodeLevelByLength, GetChipsPerSymbolByCodeLevel and
 * spreadingCodeLengthToCodeLevel use its base-2 exponent.
 */
using System;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Class provides calculation utilities for Rho application.
  /// </summary>
  public class CalculateUtil
  {
    public CalculateUtil()
    {
    }

    /// <summary>
    /// Id 0 gives "QPSK" and id 3 gives "BPSK"; id 2 and every other id give the placeholder "---".
    /// </summary>
    static public string GetModSchemeInString(int modSchemeId)
    {
      if (modSchemeId == 0)
      {
        return "QPSK";
      }
      else if (modSchemeId == 2)
      {
        return "---";
      }
      else if (modSchemeId == 3)
      {
        return "BPSK";
      }
      else
      {
        return "---";
      }
    }

    /// <summary>
    /// Maps a symbol rate to its spreading length, and each listed pair multiplies to 1228800, so
    /// 153600 gives 8. Any unlisted rate gives 64, the same as 19200.
    /// </summary>
    static public int GetCodeLevel(int symbolRate)
    {
      int codeLevel;
      if (symbolRate == 614400)
      {
        codeLevel = 2;
      }
      else if (symbolRate == 307200)
      {
        codeLevel = 4;
      }
      else if (symbolRate == 153600)
      {
        codeLevel = 8;
      }
      else if (symbolRate == 76800)
      {
        codeLevel = 16;
      }
      else if (symbolRate == 38400)
      {
        codeLevel = 32;
      }
      else if (symbolRate == 19200)
      {
        codeLevel = 64;
      }
      else if (symbolRate == 9600)
      {
        codeLevel = 128;
      }
      else
      {
        codeLevel = 64;
      }
      return codeLevel;
    }

    /// <summary>
    /// Returns the base-2 exponent of a length from 2 to 128, so 32 gives 5; 256 and any other
    /// value, including 1 or 0, give 8.
    /// </summary>
    static public int GetCodeLevelByLength(int codelength)
    {
      int returnValue;
      if (codelength == 2)
      {
        returnValue = 1;
      }
      else if (codelength == 4)
      {
        returnValue = 2;
      }
      else if (codelength == 8)
      {
        returnValue = 3;
      }
      else if (codelength == 16)
      {
        returnValue = 4;
      }
      else if (codelength == 32)
      {
        returnValue = 5;
      }
      else if (codelength == 64)
      {
        returnValue = 6;
      }
      else if (codelength == 128)
      {
        returnValue = 7;
      }
      else
      {
        returnValue = 8;
      }
      return returnValue;
    
    }

    /// <summary>
    /// Inverse of GetCodeLevel for lengths 2 to 128 (8 gives 153600); any other length gives 19200,
    /// so an unlisted rate sent through both methods comes back as 19200.
    /// </summary>
    static public int GetSymbolRate(int codeLevel)
    {
      int symbolRate;
      if (codeLevel == 2)
      {
        symbolRate = 614400;
      }
      else if (codeLevel == 4)
      {
        symbolRate = 307200;
      }
      else if (codeLevel == 8)
      {
        symbolRate = 153600;
      }
      else if (codeLevel == 16)
      {
        symbolRate = 76800;
      }
      else if (codeLevel == 32)
      {
        symbolRate = 38400;
      }
      else if (codeLevel == 64)
      {
        symbolRate = 19200;
      }
      else if (codeLevel == 128)
      {
        symbolRate = 9600;
      }
      else
      {
        symbolRate = 19200;
      }
      return symbolRate;
    }

    /// <summary>
    /// Only the seven rates GetCodeLevel knows get a label; anything else returns an empty string.
    /// </summary>
    static public string GetSymbolRateString(int symbolRate)
    {
      string symbolRateString;

      if (symbolRate == 614400)
      {
        symbolRateString = "614.4ksps";
      }
      else if (symbolRate == 307200)
      {
        symbolRateString = "307.2ksps";
      }
      else if (symbolRate == 153600)
      {
        symbolRateString = "153.6ksps";
      }
      else if (symbolRate == 76800)
      {
        symbolRateString = "76.8ksps";
      }
      else if (symbolRate == 38400)
      {
        symbolRateString = "38.4ksps";
      }
      else if (symbolRate == 19200)
      {
        symbolRateString = "19.2ksps";
      }
      else if (symbolRate == 9600)
      {
        symbolRateString = "9.6ksps";
      }
      else
      {
        symbolRateString = "";
      }

      return symbolRateString;
    }

    /// <summary>
    /// Bit-reverses codeIndex over baseCodeLevel bits. The first loop stores remainders least
    /// significant first, and the second loop reads mArray[0] as the top bit. With 3 bits and 6
    /// (110), the remainders 0, then 1 with quotient 1, give [0,1,1], which is rebuilt as
    /// 0*4+1*2+1*1 = 3 (011).
    /// </summary>
    static public int ReverseOrder(int baseCodeLevel, int codeIndex)
    {
      int remain = 0;
      int reverseOrder = 0;
      int[] mArray = new int[baseCodeLevel];
      int number = codeIndex;

      // A single bit reverses to itself, so the index is returned as given.
      if(baseCodeLevel == 1)
      {
        reverseOrder = codeIndex;
      }
      else
      {
        for (int i=0; i<baseCodeLevel; i++)
        {
          int partial = (int)Math.DivRem(number, 2, out remain);

          // Once the quotient is 0 or 1 it becomes the final bit in slot i+1. codeIndex must be
          // below 2^baseCodeLevel, because a wider value pushes this write past the array and
          // throws IndexOutOfRangeException.
          if(partial <= 1)
          {
            mArray[i] = remain;
            mArray[i+1] = partial;
            break;
          }
          else
          {
            mArray[i] = remain;
            number = partial;
          }
        }

        // Slots never written stay 0; they stand for the input's leading zeros, which become the
        // low bits of the result.
        for(int i=0; i<baseCodeLevel; i++)
        {
          reverseOrder += mArray[i] * (int)Math.Pow(2, baseCodeLevel-i-1);
        }
      }
      return reverseOrder;
    }

    /// <summary>
    /// Splits the mask into 42 bits, with the most significant at index 0 and bit 0 at index 41, so
    /// 5 sets indices 39 and 41. A value wider than 42 bits reaches index -1 and throws
    /// IndexOutOfRangeException.
    /// </summary>
    static public int[] GetBinLongCodeMask(long longCodeMask)
    {
      int[] mArray = new int[42];
      long number = longCodeMask;
      for (int i=0; i<mArray.Length; i++)
      {
        long remain = 0;
        long partial = Math.DivRem(number, 2, out remain);

        if(partial <= 1)
        {
          mArray[mArray.Length-1-i] = (int)remain;
          mArray[mArray.Length-1-i-1] = (int)partial;
          break;
        }
        else
        {
          mArray[mArray.Length-1-i] = (int) remain;
          number = partial;
        }
      }
      return mArray;
    }

    /// <summary>
    /// Reads the array from GetBinLongCodeMask in groups from the low end. Groups 0 to 9 take four
    /// bits each and group 10 takes the remaining two (4*10+2 = 42), so its digit is at most 3.
    /// </summary>
    static public string GetHexLongCodeMask(int[] binLongCodeMask)
    {
      String longCodeMaskHexString;
      int[] mArray = binLongCodeMask;
      int[] sArray = new int[11];

      for (int i=0; i<11; i++)
      {
        int nBits;
        if (i == 10)
        {
          nBits = 2;
        }
        else
        {
          nBits = 4;
        }
        
        for(int j=0; j<nBits; j++)
        {
          // j is the bit weight within the group, and 41-(4*i+j) walks the array from its last,
          // least significant element.
          sArray[i] += mArray[41-(4*i+j)]*(int)Math.Pow(2, j);
        }
        
      }

      // The two-bit group is written first and group 0 last, giving 11 digits with the most
      // significant first; a mask of 5 gives "00000000005".
      longCodeMaskHexString = IntToHex(sArray[10]);
      for(int i=1; i<11; i++)
      {
        longCodeMaskHexString += IntToHex(sArray[10-i]);
      }
      
      return longCodeMaskHexString;
    }

    /// <summary>
    /// Values 0 to 9 come from ToString and 10 to 14 map to A to E; 15 and any larger value give
    /// "F", and a negative value comes back as its signed decimal text.
    /// </summary>
    static public string IntToHex(int intNum)
    {
      if(intNum < 10)
      {
        return intNum.ToString();
      }
      else if(intNum == 10)
      {
        return "A";
      }
      else if(intNum == 11)
      {
        return "B";
      }
      else if(intNum == 12)
      {
        return "C";
      }
      else if(intNum == 13)
      {
        return "D";
      }
      else if(intNum == 14)
      {
        return "E";
      }
      else
      {
        return "F";
      }
    }

    /// <summary>
    /// Uses its own rate table from 7500 to 1920000, where each listed rate divided by 1500 gives
    /// the count, so 120000 gives 80. Unlisted rates give 5, the same as 7500.
    /// </summary>
    static public int GetNumberOfSymbolPerSlot(int symbolRate)
    {
      int numberOfSymbolPerSlot;
      if (symbolRate == 1920000)
      {
        numberOfSymbolPerSlot = 1280;
      }
      else if (symbolRate == 960000)
      {
        numberOfSymbolPerSlot = 640;
      }
      else if (symbolRate == 480000)
      {
        numberOfSymbolPerSlot = 320;
      }
      else if (symbolRate == 240000)
      {
        numberOfSymbolPerSlot = 160;
      }
      else if (symbolRate == 120000)
      {
        numberOfSymbolPerSlot = 80;
      }
      else if (symbolRate == 60000)
      {
        numberOfSymbolPerSlot = 40;
      }
      else if (symbolRate == 30000)
      {
        numberOfSymbolPerSlot = 20;
      }
      else if (symbolRate == 15000)
      {
        numberOfSymbolPerSlot = 10;
      }
      else if (symbolRate == 7500)
      {
        numberOfSymbolPerSlot = 5;
      }
      else
      {
        numberOfSymbolPerSlot = 5;
      }

      return numberOfSymbolPerSlot;
    }

    /// <summary>
    /// Each listed rate times its result is 3840000, so 240000 gives 16; unlisted rates give 256,
    /// the 15000 entry.
    /// </summary>
    static public int GetChipsPerSymbol(int symbolRate)
    {

      int chips;
      if (symbolRate == 1920000)
      {
        chips = 2;
      }
      else if (symbolRate == 960000)
      {
        chips = 4;
      }
      else if (symbolRate == 480000)
      {
        chips = 8;
      }
      else if (symbolRate == 240000)
      {
        chips = 16;
      }
      else if (symbolRate == 120000)
      {
        chips = 32;
      }
      else if (symbolRate == 60000)
      {
        chips = 64;
      }
      else if (symbolRate == 30000)
      {
        chips = 128;
      }
      else if (symbolRate == 15000)
      {
        chips = 256;
      }
      else if (symbolRate == 7500)
      {
        chips = 512;
      }
      else
      {
        chips = 256;
      }

      return chips;
    }

    /// <summary>
    /// Returns 2 to the power codeLevel for levels 1 to 9, which undoes GetCodeLevelByLength for
    /// lengths 2 to 128; any other level gives 256.
    /// </summary>
    static public int GetChipsPerSymbolByCodeLevel(int codeLevel)
    {
      int chipsPerSymbol;
      if (codeLevel == 1)
      {
        chipsPerSymbol = 2;
      }
      else if (codeLevel == 2)
      {
        chipsPerSymbol = 4;
      }
      else if (codeLevel == 3)
      {
        chipsPerSymbol = 8;
      }
      else if (codeLevel == 4)
      {
        chipsPerSymbol = 16;
      }
      else if (codeLevel == 5)
      {
        chipsPerSymbol = 32;
      }
      else if (codeLevel == 6)
      {
        chipsPerSymbol = 64;
      }
      else if (codeLevel == 7)
      {
        chipsPerSymbol = 128;
      }
      else if (codeLevel == 8)
      {
        chipsPerSymbol = 256;
      }
      else if (codeLevel == 9)
      {
        chipsPerSymbol = 512;
      }
      else
      {
        chipsPerSymbol = 256;
      }
      
      return chipsPerSymbol;
    }

    /// <summary>
    /// Turns a code position into an index by dividing by symbolRate/baseSymbolRate, both integer
    /// divisions: location 10 at rate 38400 over base 9600 gives 10/4 = 2.
    /// </summary>
    static public int GetCodeNumber(int codeLocation, int symbolRate, int baseSymbolRate)
    {
      // Non-positive inputs return 0 before any division, and that 0 looks the same as a real
      // index 0.
      if(codeLocation <= 0 || symbolRate <= 0 || baseSymbolRate <= 0)
      {
        return 0;
      }
      
      int codeRate = symbolRate/baseSymbolRate;
      // A symbolRate below baseSymbolRate truncates to 0 here, so it also returns 0 rather than
      // dividing by zero.
      if(codeRate <=0)
      {
        return 0;
      }
      int codeIndex = codeLocation/codeRate;
      
      return codeIndex;
    }

    /// <summary>
    /// Formats as "C&lt;level&gt;(&lt;index&gt;)", so level 16 and index 3 give "C16(3)"; a level
    /// of 0 or less or a negative index gives "C-(-)".
    /// </summary>
    static public String GenChannelInfoText(int codeLevel, int codeIndex)
    {
      string text;

      if(codeLevel > 0 && codeIndex >= 0)
      {
        text = "C" + codeLevel.ToString() + "(" + codeIndex.ToString() + ")";
      }
      else
      {
        text = "C-(-)";
      }
      return text;
    }

    /// <summary>
    /// Same layout as GenChannelInfoText with ":I" or ":Q" appended; invalid input gives "C-(-):-"
    /// whatever isI is.
    /// </summary>
    static public String GenChannelInfoTextIq(int codeLevel, int codeIndex, bool isI)
    {
      string text;
      string iq;

      iq = isI? "I" : "Q";

      if(codeLevel > 0 && codeIndex >= 0)
      {
        text = "C" + codeLevel.ToString() + "(" + codeIndex.ToString() + "):" + iq;
      }
      else
      {
        text = "C-(-):-";
      }
      return text;
    }

    // The SAway spreading code length values are NOT code level.
    // Power of 2 (level) is necessary ex)32Chip = level 5 not 32
    static public int spreadingCodeLengthToCodeLevel(int spreadingCodeLength)
    {
      // Counts doublings of i from 1 until it reaches the length, which rounds up for lengths that
      // are not powers of two: 24 gives 5 like 32, and a length of 1 or less gives 0.
      int codeLevel = 0;
      for(int i=1; i< spreadingCodeLength; i*=2)
      {
        codeLevel++;
      }
      return codeLevel;
    }
  }
}
