/*
 * Gathers stateless helpers for WLAN EVM measurement code: reading formatted values from a shared
 * data dictionary, setting graph axis ranges, decoding bit arrays (one float per bit, 0 or 1) into
 * signal-field records, classifying radio standards, and looking up tables such as RU
 * arrangements, modulation names, coding rates and default limits. Every decoder builds on
 * BinToDec, which reads a run of bits least-significant first, and on GetYesOrNo and GetCodingType
 * for single-bit flags. Each decoder checks the bit array length first and returns a blank record
 * when it is too short. The two static dictionaries are filled once by the static constructor and
 * shared by every caller; nothing else in the class keeps state.
 */
namespace BriroDor.Measurements.WlanEvm
{
  using Keysight.Ccl.Api.UI;
  using BriroDor.Graph;
  using BriroDor.InstInterfaces;
  using BriroDor.Measurements.WlanEvmMimo;
  using BriroDor.Types;
  using BriroDor.Utils;
  using Agilent.SAPhysics.Interfaces13;
  using Keysight.Ccl.Api.UI.Scpi;
  using Keysight.SA.Data;
  using System;
  using System.Collections.Generic;
  using System.Linq;


  /// <summary>
  /// All members are static; the only shared state is the two dictionaries below, and because they
  /// are public, non-readonly fields any code can replace or modify them.
  /// </summary>
  public static class Utilities
  {
    
    /// <summary>
    /// Maps each RU arrangement index to the RU sizes it holds, in order; GetTotalRuSize sums such
    /// an array, e.g. the AXRU_26x7_52 entry gives 7 × 26 + 52 = 234.
    /// </summary>
    public static Dictionary<WlanRuArrangementIndex, int[]> RuArrangements = new Dictionary<WlanRuArrangementIndex, int[]>();
    /// <summary>
    /// Maps an MCS number to its data modulation format; only MCS 0 to 11 are present, so the
    /// indexer throws KeyNotFoundException for any other key, and TryGetValue is needed to test
    /// first. The grouping matches GetModTypeFromMcs.
    /// </summary>
    public static Dictionary<int, DataModFmt> McsVsModFormat = new Dictionary<int, DataModFmt>();
    
    
    /// <summary>
    /// Runs once before the first access to any member of Utilities, so both tables are full before
    /// any caller reads them. Dictionary.Add throws ArgumentException on a duplicate key, so each
    /// arrangement index and each MCS may appear only once here.
    /// </summary>
    static Utilities()
		{
      // Each array lists sizes from first to last position, and arrays differ in length (from one
      // entry up to nine), so callers must use Length rather than assume a fixed count.
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x9, new int[] { 26, 26, 26, 26, 26, 26, 26, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x7_52, new int[] { 26, 26, 26, 26, 26, 26, 26, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x5_52_26x2, new int[] { 26, 26, 26, 26, 26, 52, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x5_52_26_52, new int[] { 26, 26, 26, 26, 26, 52, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x4_52_26x3, new int[] { 26, 26, 52, 26, 26, 26, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x4_52_26x2_52, new int[] { 26, 26, 52, 26, 26, 26, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x4_52_26_52x2, new int[] { 26, 26, 52, 26, 52, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x4_52_26_52x3, new int[] { 26, 26, 52, 26, 52, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x3_52_26_52x3, new int[] { 52, 26, 26, 26, 26, 26, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x3_52_26x3_52, new int[] { 52, 26, 26, 26, 26, 26, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x3_52_26x2_52x2, new int[] { 52, 26, 26, 26, 52, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x3_52_26x2_52x3, new int[] { 52, 26, 26, 26, 52, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x2_52x2_26x3, new int[] { 52, 52, 26, 26, 26, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x2_52x2_26x2_52, new int[] { 52, 52, 26, 26, 26, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x2_52x2_26_52x2, new int[] { 52, 52, 26, 52, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x2_52x2_26_52x3, new int[] { 52, 52, 26, 52, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x5_106, new int[] { 26, 26, 26, 26, 26, 106 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x3_106x2, new int[] { 26, 26, 52, 26, 106 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x3_52x2_106, new int[] { 52, 26, 26, 26, 106 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x2_52x3_106, new int[] { 52, 52, 26, 106 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26_52x2_26x3, new int[] { 106, 26, 26, 26, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26_52x2_26x2_52, new int[] { 106, 26, 26, 26, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26_52x2_26_52x2, new int[] { 106, 26, 52, 26, 26 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26_52x2_26_52x3, new int[] { 106, 26, 52, 52 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_26x2_106x2, new int[] { 106, 26, 106 });
      // The single-entry arrangements hold one RU covering the whole allocation, so their totals
      // equal that one size, e.g. 242 for AXRU_stdRu.
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_stdRu, new int[] { 242 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_stdRu484, new int[] { 484 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_stdRu996, new int[] { 996 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_stdRu1992, new int[] { 1992 });
      RuArrangements.Add(WlanRuArrangementIndex.AXRU_stdRu26, new int[] { 26 });

      // Neighbouring MCS values share a format: 1–2 QPSK, 3–4 16-QAM, 5–7 64-QAM, 8–9 256-QAM and
      // 10–11 1024-QAM.
      McsVsModFormat.Add(0, DataModFmt.BPSK);
      McsVsModFormat.Add(1, DataModFmt.QPSK);
      McsVsModFormat.Add(2, DataModFmt.QPSK);
      McsVsModFormat.Add(3, DataModFmt.QAM16);
      McsVsModFormat.Add(4, DataModFmt.QAM16);
      McsVsModFormat.Add(5, DataModFmt.QAM64);
      McsVsModFormat.Add(6, DataModFmt.QAM64);
      McsVsModFormat.Add(7, DataModFmt.QAM64);
      McsVsModFormat.Add(8, DataModFmt.QAM256);
      McsVsModFormat.Add(9, DataModFmt.QAM256);
      McsVsModFormat.Add(10, DataModFmt.QAM1024);
      McsVsModFormat.Add(11, DataModFmt.QAM1024);
		}


    /// <summary>
    /// Returns the display text of a scalar parameter when intIndex is -1, or of element intIndex
    /// of the array parameter stored under datakey + arraySuffix otherwise; e.g. key "X" with index
    /// 2 reads element 2 of "XArray". A missing key yields an empty string rather than an
    /// exception, so callers can show a blank field. Any other negative index goes straight to the
    /// array indexer.
    /// </summary>
    public static string GetFormattedValue(IDataDictionary dic, string datakey, string arraySuffix = "Array", int intIndex = -1)
    {
      if (intIndex == -1)
      {
        IParameter result = null;
        // The lock on SyncRoot keeps the Contains check and the read together, so another thread
        // taking the same lock cannot remove the entry between them; FormattedValue itself is read
        // after the lock is released.
        lock (dic.SyncRoot)
        {
          if (dic.Contains(datakey))
          {
            // The cast throws InvalidCastException if the entry under this key is not an
            // IParameter.
            result = (IParameter)dic[datakey];
          }
        }

        if (result != null)
        {
          return result.FormattedValue;
        }
        else
        {
          return string.Empty;
        }
      }
      else
      {
        IParameterArray result = null;
        lock (dic.SyncRoot)
        {
          // The array form lives under its own key built by appending arraySuffix, so scalar and
          // array forms of one value coexist in the dictionary.
          if (dic.Contains(datakey + arraySuffix))
          {
            result = (IParameterArray)dic[datakey + arraySuffix];
          }
        }

        if (result != null)
        {
          return result[intIndex].FormattedValue;
        }
        else
        {
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Same lookup as GetFormattedValue, but formats the raw Value as lower-case hexadecimal with a
    /// 0x prefix, e.g. 255 becomes "0xff" and 10 becomes "0xa"; no zero-padding is added.
    /// </summary>
    public static string GetFormattedHexValue(IDataDictionary dic, string datakey, string arraySuffix = "Array", int intIndex = -1)
    {
      if (intIndex == -1)
      {
        IParameter result = null;
        lock (dic.SyncRoot)
        {
          if (dic.Contains(datakey))
          {
            result = (IParameter)dic[datakey];
          }
        }

        if (result != null)
        {
          // The (int) conversion must succeed for the stored Value. Convert.ToString with base 16
          // prints a negative number in two's complement, e.g. -1 becomes "0xffffffff".
          int val = (int) result.Value;

          return "0x"+ Convert.ToString(val, 16);
        }
        else
        {
          return string.Empty;
        }
      }
      else
      {
        IParameterArray result = null;
        lock (dic.SyncRoot)
        {
          if (dic.Contains(datakey + arraySuffix))
          {
            result = (IParameterArray)dic[datakey + arraySuffix];
          }
        }

        if (result != null)
        {
          int val = (int) result[intIndex].Value;
          return "0x" + Convert.ToString(val, 16);
        }
        else
        {
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Reads the I/Q timing skew parameter and returns it scaled by 1E12 as text, e.g. a stored
    /// 2.5E-12 yields "2.5". Unlike the two getters above, the key is fixed to
    /// NameStrings.IQTimingSkewMaxChArray: the scalar branch uses it as is and the array branch
    /// appends arraySuffix. An absent entry yields an empty string.
    /// </summary>
    public static string GetIQTimeSkewValueInPs(IDataDictionary dic, string arraySuffix = "Array", int intIndex = -1)
    {
      if (intIndex == -1)
      {
        IParameter iqTimingSkewMaxCh = null;
        lock (dic.SyncRoot)
        {
          if (dic.Contains(NameStrings.IQTimingSkewMaxChArray))
          {
            iqTimingSkewMaxCh = (IParameter)dic[NameStrings.IQTimingSkewMaxChArray];
          }
        }

        if (iqTimingSkewMaxCh != null)
        {
          // The entry must be an ITimeParameter: otherwise the as-cast yields null and reading
          // Value throws NullReferenceException. double.ToString uses the current culture, so the
          // decimal separator depends on it.
          double iqTimingSkewInPs = (iqTimingSkewMaxCh as ITimeParameter).Value * 1E12;
          return iqTimingSkewInPs.ToString();
        }
        else
        {
          return string.Empty;
        }
      }
      else
      {
        IParameterArray iqTimingSkewMaxChArray = null;
        lock (dic.SyncRoot)
        {
          if (dic.Contains(NameStrings.IQTimingSkewMaxChArray + arraySuffix))
          {
            iqTimingSkewMaxChArray = (IParameterArray)dic[NameStrings.IQTimingSkewMaxChArray + arraySuffix];
          }
        }

        if (iqTimingSkewMaxChArray != null)
        {
          // Same precondition as the scalar branch, here for ITimeParameterArray; element intIndex
          // is scaled by 1E12 in the same way.
          double iqTimingSkewInPs = (iqTimingSkewMaxChArray as ITimeParameterArray)[intIndex].Value * 1E12;
          return iqTimingSkewInPs.ToString();
        }
        else
        {
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Adjust the graph X scale
    /// </summary>
    /// <param name="graph">Graph to be adjusted.</param>
    /// <param name="xRef">X reference position value.</param>
    /// <param name="xScaleDiv">X scale div.</param>
    /// <param name="xRefPos">X reference position.</param>
    /// <param name="bAbsolute">Use absolute position to set x scale if true. Or use relative (-3 X scale div to 3 X scale div) to set x scale if false.</param>
    public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPositionIQ xRefPos, bool bAbsolute = true)
    {
      // The visible span is always ten divisions, and xRefPos decides which point of it xRef pins.
      // Example: xRef 0 and xScaleDiv 10 give 0..100 for Left, -50..50 for Center and -100..0 for
      // Right.
      double left = 0;
      double right = 0;
      switch (xRefPos)
      {
        case XRefPositionIQ.Left:
          left = xRef;
          right = left + 10 * xScaleDiv;
          break;
        case XRefPositionIQ.Center:
          left = xRef - 5 * xScaleDiv;
          right = left + 10 * xScaleDiv;
          break;
        case XRefPositionIQ.Right:
          left = xRef - 10 * xScaleDiv;
          right = xRef;
          break;
        // Any other XRefPositionIQ value ignores both xRef and xScaleDiv and uses a fixed range of
        // -420 to 420.
        default:
          left = -6 * 70.0;
          right = 6 * 70.0;
          break;
      }

      // The plotted range always uses the absolute left and right; only the edge labels set below
      // depend on bAbsolute.
      graph.SetUpXRange(left, right);

      if (bAbsolute)
      {
        graph.XLeftText.Value = left;
        graph.XRightText.Value = right;
      }
      else
      {
        // Relative labels show half the span on either side of zero whatever xRef is, e.g. an
        // absolute range of 100..200 is labelled -50 and 50.
        graph.XLeftText.Value = -(right - left) / 2;
        graph.XRightText.Value = (right - left) / 2;
      }
    }

    /// <summary>
    /// Adjust the graph Y scale
    /// </summary>
    /// <param name="graph">Graph to be adjusted.</param>
    /// <param name="yRef">Y reference position value.</param>
    /// <param name="yScaleDiv">Y scale div.</param>
    /// <param name="yRefPos">Y reference position.</param>
    public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
    {
      // Works like AdjustXScale vertically: the range is always ten divisions and yRefPos decides
      // whether yRef is the top, middle or bottom. Example: yRef 0 and yScaleDiv 10 give -100..0
      // for Top, -50..50 for Center and 0..100 for Bottom.
      double bottom = 0, top = 0;

      switch (yRefPos)
      {
        case YRefPosition.Top:
          top = yRef;
          bottom = yRef - 10 * yScaleDiv;
          break;
        case YRefPosition.Center:
          top = yRef + 5 * yScaleDiv;
          bottom = yRef - 5 * yScaleDiv;
          break;
        case YRefPosition.Bottom:
          top = yRef + 10 * yScaleDiv;
          bottom = yRef;
          break;
        // Unrecognised positions fall back to the Top layout, whereas AdjustXScale falls back to a
        // fixed range.
        default:
          top = yRef;
          bottom = yRef - 10 * yScaleDiv;
          break;
      }

      graph.SetUpYRange(bottom, top);
    }

    /// <summary>
    /// Fits the Y axis to the data: finds the extremes, sets the per-division value to one eighth
    /// of the data span, derives the reference level for the division row given by yPosition, then
    /// widens the range by one division at each end so the data fills eight of ten divisions. Both
    /// parameters are written as a side effect, so the graph's Y settings follow the data.
    /// </summary>
    public static void AdjustYAutoScale(DisplayBase graph, SAListValue<float> array, IDoubleParameter yRefLin, IDoubleParameter yScaleDivLin, int yPosition)
    {
      int leng = array.Length;

      double max = array[0];
      double min = array[0];
      double div;
      for (int i = 0; i < leng; i++)
      {
        // NaN and exactly -999 or 999 are left out of the search, so those entries cannot stretch
        // the axis.
        if (!float.IsNaN(array[i]) && array[i] != -999 && array[i] != 999)
        {
          if (array[i] > max)
          {
            max = array[i];
          }

          if (array[i] < min)
          {
            min = array[i];
          }
        }
      }
      // Example: data from 2 to 10 gives a span of 8 and 1 per division; with yPosition 1 the
      // reference is 10, with yPosition 3 it is 10 - 1 × 2 = 8, and the graph range becomes 1..11.
      div = max - min;
      // If every counted value is equal, the span and the division are zero and the range
      // collapses to a single value.
      yScaleDivLin.Value = div / 8;
      yRefLin.Value = max - yScaleDivLin.Value * (yPosition - 1);

      max = max + yScaleDivLin.Value;
      min = min - yScaleDivLin.Value;

      graph.SetUpYRange((min), (max));
    }

    /// <summary>
    /// Formats a clock error in ppm, switching to kppm, Mppm or Gppm each time the magnitude passes
    /// another factor of 1000, with two decimals and three spaces before the unit. Example: 2500
    /// gives "2.50   kppm" and -1.234 gives "-1.23   ppm". A NaN value matches none of the ranges
    /// and yields an empty string.
    /// </summary>
    public static string ShowClockError(IDoubleParameter clockErr)
    {
      string displayValue = string.Empty;
      double absVal = Math.Abs(clockErr.Value);
      if (absVal < 1000)
      {
        double dVal = clockErr.Value;
        // A magnitude of exactly 999 is printed with one decimal, e.g. "999.0   ppm", instead of
        // two.
        if (absVal == 999)
        {
          displayValue = String.Format(dVal.ToString("F1") + "   ppm");
        }
        else
        {
          displayValue = String.Format(dVal.ToString("F2") + "   ppm");
        }
      } 
      else if (absVal >= 1000 && absVal < 1E06)
      {
        double dVal = clockErr.Value / 1E3;
        displayValue = String.Format(dVal.ToString("F2") + "   kppm");
      }
      else if (absVal >= 1E06 && absVal < 1E09)
      {
        double dVal = clockErr.Value / 1E6;
        displayValue = String.Format(dVal.ToString("F2") + "   Mppm");
      }
      else if (absVal >= 1E09)
      {
        double dVal = clockErr.Value / 1E9;
        displayValue = String.Format(dVal.ToString("F2") + "   Gppm");
      } 

      return displayValue;
    }

    /// <summary>
    /// Convert binary data between [startIndex, stopIndex] to decimal value. Note binary data is little endian
    /// </summary>
    /// <param name="array">array contains binary data, only 1 and 0 are valid</param>
    /// <param name="startIndex">array start index, inclusive</param>
    /// <param name="stopIndex">array stop index, inclusive</param>
    /// <returns>decimal value</returns>
    public static int BinToDec(Agilent.Common.MemoryManager.ArraySegmentEx<float> array, int startIndex, int stopIndex)
    {
      // Bit startIndex has weight 1, the next weight 2, and so on; e.g. elements [1, 0, 1] from
      // startIndex give 1 + 0 + 4 = 5. The assertion demands at least two bits, so the decoders
      // read one-bit fields by casting the element directly instead of calling this method.
      AssertUtil.DebugAssert("stop index is smaller than start index", startIndex < stopIndex);
      int value = 0;
      for (int i = startIndex; i <= stopIndex; i++)
      {
        // Each element is multiplied by its power of two and truncated to int, so an element other
        // than 0 or 1 adds a scaled amount, e.g. 2 at the second position adds 4; fields longer
        // than 31 bits do not fit in the int result.
        value = value + (int)(Math.Pow(2, i - startIndex) * array[i]);
      }

      return value;
    }

    /// <summary>
    /// Decodes a TXOP duration field: the bit at startIndex selects the granularity and the
    /// remaining bits, read least-significant first like BinToDec, give a count. With the first bit
    /// 0 the result is count × 8; with it 1 the result is count × 128 + 512. Example over bits
    /// 26..32: flag 0 and count 5 gives 40, flag 1 and count 5 gives 1152. The HE SIG-A decoders
    /// append " us" to the result.
    /// </summary>
    public static int BinToTXOP(SAListValue<float> array, int startIndex, int stopIndex)
    {
        AssertUtil.DebugAssert("stop index is smaller than start index", startIndex < stopIndex);
        int value = 0;
        int ret = (int)array[startIndex];
        int scaleF = 1;
        if (ret == 0)
        {
            scaleF = 8;
        }
        else
        {
            scaleF = 128;
        }

        // Advancing startIndex makes the loop weight the bit after the flag as 1, so the flag
        // itself never enters the count.
        startIndex++;

        for (int i = startIndex; i <= stopIndex; i++)
        {
            value = value + (int)(Math.Pow(2, i - startIndex) * array[i]);
        }

        int txopValue = 0;
        if (ret == 0)
        {
            txopValue = value * scaleF;
        }
        else
        {
            txopValue = value * scaleF + 512;
        }

        return txopValue;
    }
    /// <summary>
    /// Identical to the ArraySegmentEx overload; all the decoders in this class call this one with
    /// their SAListValue bit arrays.
    /// </summary>
    public static int BinToDec(SAListValue<float> array, int startIndex, int stopIndex)
    {
      AssertUtil.DebugAssert("stop index is smaller than start index", startIndex < stopIndex);
      int value = 0;
      for (int i = startIndex; i <= stopIndex; i++)
      {
        value = value + (int)(Math.Pow(2, i - startIndex) * array[i]);
      }

      return value;
    }

    /// <summary>
    /// Maps a float flag to YesNoDisplay; only exactly 1 gives Yes, so 0, NaN or any other value
    /// gives No.
    /// </summary>
    public static YesNoDisplay GetYesOrNo(float value)
    {
      if (value == 1)
      {
        return YesNoDisplay.Yes; 
      }
      else
      {
        return YesNoDisplay.No; 
      }
    }

    /// <summary>
    /// Returns "Y" for 1, "N" for 0 and an empty string for anything else, so a field holding an
    /// unexpected value shows blank rather than No.
    /// </summary>
    public static string GetYesOrNo(int value)
    {
      if (value == 1)
      {
        return "Y";
      }
      else if (value == 0)
      {
        return "N";
      }
      else
      {
        return "";
      }
    }

    /// <summary>
    /// Names the coding from a one-bit value: 0 is BCC and 1 is LDPC, spelled out when AllDisplay
    /// is true or cut to "B" or "L" for the multi-user strings joined with semicolons; any other
    /// value yields an empty string.
    /// </summary>
    public static string GetCodingType(int value, bool AllDisplay)
    {
      if (value == 0)
      {
        if (AllDisplay)
        {
          return "BCC";
        }
        else
        {
          return "B";
        }        
      }
      if (value == 1)
      {
        if (AllDisplay)
        {
          return "LDPC";
        }
        else
        {
          return "L";
        }        
      }
      else
      {
        return "";
      }
    }

    /// <summary>
    /// True only for the two enum members tested here; every other radio standard returns false.
    /// </summary>
    public static bool Is11n(IEnumParameter radioStd)
    {
        if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.WlanAnc11n ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.WlanGnc11n)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Extension method, so it can also be called as radioStd.Is11ac(); DecodeVhtSigA uses it
    /// together with Is11af to decide whether to decode any field.
    /// </summary>
    public static bool Is11ac(this IEnumParameter radioStd)
    {
        if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1SU11ac ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1MU11ac ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1MultiU11ac ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1Two80SU11ac ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1Two80MU11ac)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Casts the parameter value to WLANRadioStandard and defers to the overload below, so both
    /// forms accept the same set.
    /// </summary>
    public static bool Is11ax(this IEnumParameter radioStd)
    {        
        return Is11ax((WLANRadioStandard)(radioStd.Value));
    }

    /// <summary>
    /// True only for the five HE members listed; this set alone decides which standards count as
    /// 11ax.
    /// </summary>
    public static bool Is11ax(this WLANRadioStandard radioStd)
    {
        if (radioStd == WLANRadioStandard.WlanHE20ExtendedRangeSU ||
            radioStd == WLANRadioStandard.WlanHE20MHzSU ||
            radioStd == WLANRadioStandard.WlanHE20MHzMU ||
            radioStd == WLANRadioStandard.WlanHE20MHzTB ||
            radioStd == WLANRadioStandard.WlanHE20MHzTriggerBased_trigMCS7)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false for a null parameter instead of dereferencing it; the other classifiers read
    /// radioStd.Value without a null check.
    /// </summary>
    public static bool IsTwo80(IEnumParameter radioStd)
    {
        if (radioStd != null)
        {
            if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1Two80SU11ac ||
                (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.WlanHE20MHzTB)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches the five members also handled by GetPFESampleTime, GetPFEByPassPoints and
    /// GetChannelSpan; DecodeMuSigB decodes four of them.
    /// </summary>
    public static bool Is11ah(this IEnumParameter radioStd)
    {
        if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z25_1mhz ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z25_2mhz ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z25_4mhz ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z100_8mhz ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z100_16mhz)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True for the four members listed, which include the two WlanHaLowOFDM members as well as
    /// Wlan80p11ag and Wlan80p11p.
    /// </summary>
    public static bool Is11ag_OFDM(IEnumParameter radioStd)
    {
        if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11ag ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11p ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.WlanHaLowOFDM_1M ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.WlanHaLowOFDM_2M)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True only for Wlan80p11bg, the one member GetChannelSpan gives 22e6.
    /// </summary>
    public static bool Is11bg_DSSS(IEnumParameter radioStd)
    {
        if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11bg)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Looks up a sample time by radio standard; across the 1, 2, 4, 8 and 16 MHz members each step
    /// halves the time, from 0.5E-06 down to 0.03125E-06. Standards not listed get the 0.025E-06
    /// default.
    /// </summary>
    public static double GetPFESampleTime(IEnumParameter radioStd)
    {
        double sampleTime = 0;
        switch ((WLANRadioStandard)(radioStd.Value))
        {
            case WLANRadioStandard.Wlan80p2160z25_1mhz:
                sampleTime = 0.5E-06;
                break;
            case WLANRadioStandard.Wlan80p2160z25_2mhz:
                sampleTime = 0.25E-06;
                break;
            case WLANRadioStandard.Wlan80p2160z25_4mhz:
                sampleTime = 0.125E-06;
                break;
            case WLANRadioStandard.Wlan80p2160z100_8mhz:
                sampleTime = 0.0625E-06;
                break;
            case WLANRadioStandard.Wlan80p2160z100_16mhz:
                sampleTime = 0.03125E-06;
                break;
            case WLANRadioStandard.WlanGnc11n:
            case WLANRadioStandard.Wlan80p1160m1MU11ac:
                sampleTime = 0.0125E-06;
                break;
            case WLANRadioStandard.Wlan80p1160m1MultiU11ac:
            case WLANRadioStandard.Wlan80p1160m1Two80SU11ac:
                sampleTime = 0.00625E-06;
                break;
            case WLANRadioStandard.Wlan80p1160m1Two80MU11ac:
                sampleTime = 0.003125E-06;
                break;
            default:
                sampleTime = 0.025E-06;
                break;
        }

        return sampleTime;
    }

    /// <summary>
    /// Looks up a point count for the same standards as GetPFESampleTime; the counts used are 3, 5,
    /// 9, 17 and 33, each one more than a power of two, and unlisted standards get 5, the same as
    /// the 2 MHz member.
    /// </summary>
    public static int GetPFEByPassPoints(IEnumParameter radioStd)
    {
        int points = 0;
        switch ((WLANRadioStandard)(radioStd.Value))
        {
            case WLANRadioStandard.Wlan80p2160z25_1mhz:
                points = 3;
                break;
            case WLANRadioStandard.Wlan80p2160z25_2mhz:
                points = 5;
                break;
            case WLANRadioStandard.Wlan80p2160z25_4mhz:
            case WLANRadioStandard.WlanGnc11n:
            case WLANRadioStandard.Wlan80p1160m1MU11ac:
                points = 9;
                break;
            case WLANRadioStandard.Wlan80p2160z100_8mhz:
            case WLANRadioStandard.Wlan80p1160m1MultiU11ac:
            case WLANRadioStandard.Wlan80p1160m1Two80SU11ac:
                points = 17;
                break;
            case WLANRadioStandard.Wlan80p2160z100_16mhz:
            case WLANRadioStandard.Wlan80p1160m1Two80MU11ac:
                points = 33;
                break;
            default:
                points = 5;
                break;
        }

        return points;
    }

    /// <summary>
    /// True for the three 11af members; DecodeVhtSigA and DecodeVhtSigB decode these like the 11ac
    /// members but give them their own bandwidth labels and SIG-B layout.
    /// </summary>
    public static bool Is11af(IEnumParameter radioStd)
    {
        if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11afSu ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11afMu ||
            (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11afMultiU)
        {
            return true;
        }
        else
        {
            return false;
        }
    }   

    /// <summary>
    /// Get channel bandwidth according to radio standards.
    /// </summary>
    /// <param name="radioStd">WLANRadioStandard.</param>
    /// <returns>channel bandwidth.</returns>
    public static double GetChannelSpan(WLANRadioStandard radioStd)
    {
      // Every value is in hertz, e.g. 4e7 is 40 MHz. Any standard not listed, such as
      // Wlan80p1160m1SU11ac or WlanHE20MHzTB, falls back to 20e6.
      switch (radioStd)
      {
        case WLANRadioStandard.WlanHaLowOFDM_1M:
          return 10e6;
        case WLANRadioStandard.WlanHaLowOFDM_2M:
          return 5e6;
        case WLANRadioStandard.Wlan80p11afSu:
          return 6e6;
        case WLANRadioStandard.Wlan80p11afMu:
          return 7e6;
        case WLANRadioStandard.Wlan80p11afMultiU:
          return 8e6;
        case WLANRadioStandard.WlanGnc11n:
        case WLANRadioStandard.Wlan80p1160m1MU11ac:
        case WLANRadioStandard.WlanHE20MHzSU:
          return 4e7;
        case WLANRadioStandard.Wlan80p1160m1MultiU11ac:
        case WLANRadioStandard.WlanHE20MHzMU:
          return 8e7;
        case WLANRadioStandard.Wlan80p1160m1Two80MU11ac:
        case WLANRadioStandard.WlanHE20MHzTriggerBased_trigMCS7:
          return 1.6E8;

        case WLANRadioStandard.Wlan80p11bg:
            return 22e6;

        case WLANRadioStandard.Wlan80p2160z25_1mhz:
            return 1E06;
        case WLANRadioStandard.Wlan80p2160z25_2mhz:
            return 2E06;
        case WLANRadioStandard.Wlan80p2160z25_4mhz:
            return 4E06;
        case WLANRadioStandard.Wlan80p2160z100_8mhz:
            return 8E06;
        case WLANRadioStandard.Wlan80p2160z100_16mhz:
            return 16E06;

        default:
            return 20e6;


      }
    }   

    /// <summary>
    /// Decodes the first 48 bits of a VHT SIG-A bit array into display strings. Fields sit at fixed
    /// positions: bandwidth 0–1, group id 4–9, stream counts or partial AID 10–21, guard interval
    /// 24–25, coding 26, MCS 28–31, beamformed 32, CRC 34–41 and tail 42–47. The group id decides
    /// between single- and multi-user layout, which changes how streams, coding, MCS and beamformed
    /// are shown. IsMu is reported so a caller can pass it on to DecodeVhtSigB.
    /// </summary>
    public static OfdmVhtSigAInfo DecodeVhtSigA(SAListValue<float> vhtSig, IEnumParameter radioStd)
    {
      OfdmVhtSigAInfo info = new OfdmVhtSigAInfo();
      bool isMU = false;

      // Fewer than 48 bits returns a blank record with IsMu false, which keeps every later index
      // in range.
      if (vhtSig.Length < 48)
      {
        return info;
      }

        // For radio standards that are neither 11ac nor 11af no field is filled and only IsMu,
        // false, is set.
        if (Is11ac(radioStd) || Is11af(radioStd))
        {
            // Bw
            int bwInt = BinToDec(vhtSig, 0, 1);
            // Example: bits 0 and 1 equal to 1 and 0 give 1, shown as 40MHz, or as 6, 7 or 8 MHz
            // for the three 11af members.
            switch (bwInt)
            {
                case 0:
                    info.Bw = "20MHz";
                    break;
                case 1:
                    if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11afSu)
                    {
                        info.Bw = "6MHz";
                    }
                    else if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11afMu)
                    {
                        info.Bw = "7MHz";
                    }
                    else if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p11afMultiU)
                    {
                        info.Bw = "8MHz";
                    }
                    else
                    {
                        info.Bw = "40MHz";
                    }

                    break;
                case 2:
                    info.Bw = "80MHz";
                    break;
                case 3:
                    info.Bw = "160MHz";
                    break;
            }

            // Reserved 
            int reservedInt = (int)vhtSig[2];
            info.Reserved = reservedInt.ToString();

            // STBC
            int stbc = (int)vhtSig[3];
            info.Stbc = GetYesOrNo(stbc);

            // Group Id
            int groupIdInt = BinToDec(vhtSig, 4, 9);
            info.GroupId = groupIdInt.ToString();

            // Is MU or not
            switch (groupIdInt)
            {
                case 0:
                case 63:
                    break;
                default:
                    isMU = true;
                    break;
            }

            int nstsU = 0;
            int nstsU1 = 0;
            int nstsU2 = 0;
            int nstsU3 = 0;
            // NSTS
            if (isMU)
            {
                // In the multi-user layout bits 10–21 hold four 3-bit stream counts, shown raw and
                // joined as "u0;u1;u2;u3".
                nstsU = BinToDec(vhtSig, 10, 12);
                nstsU1 = BinToDec(vhtSig, 13, 15);
                nstsU2 = BinToDec(vhtSig, 16, 18);
                nstsU3 = BinToDec(vhtSig, 19, 21);            

                info.Nsts = nstsU.ToString() + ";" + nstsU1.ToString() + ";" + nstsU2.ToString() + ";" + nstsU3.ToString();
            }
            else
            {
                // In the single-user layout the 3-bit count is shown plus one, e.g. 1 is shown as
                // 2, followed by the 9-bit partial AID from bits 13–21.
                int nstsValue = BinToDec(vhtSig, 10, 12) + 1;
                int partAid = BinToDec(vhtSig, 13, 21);
                info.Nsts = nstsValue.ToString() + ";" + partAid.ToString();
            }

            // TXOP Participation
            int txopOn = (int)vhtSig[22];
            info.Txop = GetYesOrNo(txopOn);

            // Reserved 2
            int reserved2Int = (int)vhtSig[23];
            info.Reserved2 = reserved2Int.ToString();

            // shortGi
            int shortGiInt = (int)vhtSig[24];
            // A clear bit shows just "N"; a set bit shows "Y" followed by the raw bit 25, e.g.
            // "Y;1".
            if (shortGiInt == 0)
            {
                info.ShortGi = GetYesOrNo(shortGiInt);
            }
            else
            {
                info.ShortGi = GetYesOrNo(shortGiInt) + ";" + ((int)vhtSig[25]).ToString();
            }

            // Coding
            int codingInt = (int)vhtSig[26];
            // In multi-user mode the coding is named only when the first user has streams;
            // otherwise the placeholder "1" is shown, the same placeholder the MCS string uses for
            // users without streams.
            if (isMU)
            {   
                if (nstsU != 0)
                {
                    info.Coding = GetCodingType(codingInt, true);
                }
                else
                {
                    info.Coding = "1";      
                }
            }
            else
            {
                info.Coding = GetCodingType(codingInt, true);
            }
            
            // MCS
            if (isMU)
            {
                // The multi-user MCS field is built from four short coding names taken from bits
                // 28–31, each replaced by "1" when its stream count is zero; e.g. bit 28 set with
                // nstsU1 the only non-zero count among nstsU1 to nstsU3 gives "L;1;1;1".
                string mcs;
                mcs = nstsU1 == 0 ? "1" : GetCodingType((int)vhtSig[28], false);
                mcs = nstsU2 == 0 ? mcs + ";1" : mcs + ";" + GetCodingType((int)vhtSig[29], false);
                mcs = nstsU2 == 0 ? mcs + ";1" : mcs + ";" + GetCodingType((int)vhtSig[30], false);
                mcs = nstsU3 == 0 ? mcs + ";1" : mcs + ";" + GetCodingType((int)vhtSig[31], false);
                info.Mcs = mcs;
            }
            else
            {
                // Single-user MCS is the 4-bit value from bits 28–31, e.g. bits 1, 1, 1, 0 give 7.
                int mcsInt = BinToDec(vhtSig, 28, 31);
                info.Mcs = mcsInt.ToString();
            }   

            // Beamformed 
            int beamformed = (int)vhtSig[32];
            // Single-user frames show the beamformed bit as Y or N; multi-user frames show the raw
            // digit.
            info.Beamformed = groupIdInt == 0 || groupIdInt == 63 ? GetYesOrNo(beamformed) : beamformed.ToString();

            // Reserved 3
            int reserved3Int = (int)vhtSig[33];
            info.Reserved3 = reserved3Int.ToString();

            // Crc
            int crc = BinToDec(vhtSig, 34, 41);
            // The 8-bit CRC and the 6-bit tail are shown as unpadded lower-case hex, e.g. 0x3f for
            // a tail of all ones.
            info.Crc = "0x" + Convert.ToString(crc, 16);

            // Tail
            int tail = BinToDec(vhtSig, 42, 47);
            info.Tail = "0x" + Convert.ToString(tail, 16);
        }

      info.IsMu = isMU;
      return info;
    }

    /// <summary>
    /// Decodes the SIG-B bits that follow the 48 SIG-A bits, with positions chosen by radio
    /// standard. Each branch requires an exact array length (74, 75 or 77) and returns a blank
    /// record otherwise; standards matched by no branch also get a blank record. isMU, which
    /// DecodeVhtSigA reports as IsMu, selects between a shorter Length plus an MCS field and a
    /// longer Length plus a reserved field; the tail is always the last six bits.
    /// </summary>
    public static OfdmVhtSigBInfo DecodeVhtSigB(SAListValue<float> vhtSig, bool isMU, IEnumParameter radioStd)
    {
      OfdmVhtSigBInfo info = new OfdmVhtSigBInfo();

      // case .Wlan80p1160m1SU11ac:
      if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1SU11ac)
      {
        if (vhtSig.Length != 74)
        { 
          return info;
        }

        if (isMU)
        {
          // In this 74-bit layout multi-user Length uses 16 bits (48–63) and MCS 4 bits (64–67);
          // single-user Length takes 17 bits (48–64) and the three bits left before the tail
          // (65–67) are reserved.
          info.Length = BinToDec(vhtSig, 48, 63).ToString();
          info.Mcs = BinToDec(vhtSig, 64, 67).ToString();
          info.Reserved = "N/A";
          info.Tail = "0x" + Convert.ToString(BinToDec(vhtSig, 68, 73), 16);
        }
        else
        {
          info.Length = BinToDec(vhtSig, 48, 64).ToString();
          info.Mcs = "N/A";
          info.Reserved = BinToDec(vhtSig, 65, 67).ToString();
          info.Tail = "0x" + Convert.ToString(BinToDec(vhtSig, 68, 73), 16);
        }
      }

      // case .Wlan80p1160m1MU11ac, 11af:
      else if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1MU11ac ||
               Is11af(radioStd))
      {
        // The 75-bit layout gives Length one more bit than the 74-bit one, 17 multi-user and 19
        // single-user, and moves the tail to 69–74.
        if (vhtSig.Length != 75)
        {
          return info;
        }

        if (isMU)
        {
          info.Length = BinToDec(vhtSig, 48, 64).ToString();
          info.Mcs = BinToDec(vhtSig, 65, 68).ToString();
          info.Reserved = "N/A";
          info.Tail = "0x" + Convert.ToString(BinToDec(vhtSig, 69, 74), 16);
        }
        else
        {
          info.Length = BinToDec(vhtSig, 48, 66).ToString();
          info.Mcs = "N/A";
          info.Reserved = BinToDec(vhtSig, 67, 68).ToString();
          info.Tail = "0x" + Convert.ToString(BinToDec(vhtSig, 69, 74), 16);
        }
      }

      // case .Wlan80p1160m1Two80SU11ac, .Wlan80p1160m1Two80MU11ac, .Wlan80p1160m1MultiU11ac:
      else if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1Two80SU11ac ||
               (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1Two80MU11ac ||
               (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p1160m1MultiU11ac)
      {
        // The 77-bit layout grows Length again, to 19 bits multi-user and 21 single-user, with the
        // tail in 71–76.
        if (vhtSig.Length != 77)
        {
          return info;
        }

        if (isMU)
        {
          info.Length = BinToDec(vhtSig, 48, 66).ToString();
          info.Mcs = BinToDec(vhtSig, 67, 70).ToString();
          info.Reserved = "N/A";
          info.Tail = "0x" + Convert.ToString(BinToDec(vhtSig, 71, 76), 16);
        }
        else
        {
          info.Length = BinToDec(vhtSig, 48, 68).ToString();
          info.Mcs = "N/A";
          info.Reserved = BinToDec(vhtSig, 69, 70).ToString();
          info.Tail = "0x" + Convert.ToString(BinToDec(vhtSig, 71, 76), 16);
        }
      }

      return info;
    }

    /// <summary>
    /// Decodes a 48-bit long-format single-user SIG-A into display strings, with fixed positions:
    /// bandwidth 3–4, streams 5–6, partial AID 7–15, MCS 19–22, length 25–33, response 34–35, CRC
    /// 38–41 and tail 42–47. Bit 18 is not decoded. Shorter arrays return a blank record.
    /// </summary>
    public static LongFormatSuSigAInfo DecodeSuSigA(SAListValue<float> ahSigAplusBBitArray)
    {
      LongFormatSuSigAInfo info = new LongFormatSuSigAInfo();

      if (ahSigAplusBBitArray.Length < 48)
      {
        return info;
      }

      // SUMU
      info.MuSu = ahSigAplusBBitArray[0] < 1 ? "SU" : "MU";

      // STBC
      int stbcInt = (int)ahSigAplusBBitArray[1];
      info.Stbc = GetYesOrNo(stbcInt);

      // Reserved
      int reservedInt = (int)ahSigAplusBBitArray[2];
      info.Reserved = reservedInt.ToString();

      // Bw
      int bwInt = BinToDec(ahSigAplusBBitArray, 3, 4);
      // Two bits give 0 to 3, so the four cases cover every value; e.g. bits 1 and 1 give 3, shown
      // as 16MHz.
      switch (bwInt)
      {
        case 0:
          info.Bw = "2MHz";
          break;
        case 1:
          info.Bw = "4MHz";
          break;
        case 2:
          info.Bw = "8MHz";
          break;
        case 3:
          info.Bw = "16MHz";
          break;
      }

      // Nsts
      int nstsInt = BinToDec(ahSigAplusBBitArray, 5, 6);
      info.Nsts = nstsInt.ToString();

      // PAId
      int partAidInt = BinToDec(ahSigAplusBBitArray, 7, 15);
      info.PaId = partAidInt.ToString();

      // Short GI
      int shortGiInt = (int)ahSigAplusBBitArray[16];
      info.ShortGi = GetYesOrNo(shortGiInt);

      // Coding
      int codingInt = (int)ahSigAplusBBitArray[17];
      info.Coding = GetCodingType(codingInt, true);

      // MCS 
      int mcsInt = BinToDec(ahSigAplusBBitArray, 19, 22);
      info.Mcs = mcsInt.ToString();

      // Beam change
      int beamC = (int)ahSigAplusBBitArray[23];
      info.BeamChange = beamC.ToString();

      // Aggregation
      int aggreInt = (int)ahSigAplusBBitArray[24];
      info.Aggregation = aggreInt.ToString();
      // The aggregation bit picks the unit of Length: 0 means bytes and 1 symbs, appended with no
      // space, e.g. "120bytes".
      string units = aggreInt < 1 ? "bytes" : "symbs";

      // Length
      int lenInt = BinToDec(ahSigAplusBBitArray, 25, 33);
      info.Length = lenInt.ToString() + units;

      // Ack
      int ackInt = BinToDec(ahSigAplusBBitArray, 34, 35);
      // The 2-bit response field covers 0 to 3, so exactly one label is always set.
      switch (ackInt)
      {
        case 0:
          info.Ack = "No Response";
          break;
        case 1:
          info.Ack = "NDP Response";
          break;
        case 2:
          info.Ack = "Normal Response";
          break;
        case 3:
          info.Ack = "Long Response";
          break;
      }

      // Reserved2 
      int reserved2Int = (int)ahSigAplusBBitArray[36];
      info.Reserved2 = reserved2Int.ToString();

      // Doppler
      int doppler = (int)ahSigAplusBBitArray[37];
      info.Doppler = doppler.ToString();

      //// Crc
      int tabularCrc = BinToDec(ahSigAplusBBitArray, 38, 41);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      //// Tail
      int tabularTail = BinToDec(ahSigAplusBBitArray, 42, 47);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      return info;
    }

    /// <summary>
    /// Decodes a 48-bit long-format multi-user SIG-A: four 2-bit stream counts in bits 3–10,
    /// bandwidth 11–12, group id 13–18, per-user coding bits 20–23, length 26–34 in symbols,
    /// response 35–36, CRC 38–41 and tail 42–47. Shorter arrays return a blank record.
    /// </summary>
    public static LongFormatMuSigAInfo DecodeMuSigA(SAListValue<float> ahSigAplusBBitArray)
    {
      LongFormatMuSigAInfo info = new LongFormatMuSigAInfo();

      if (ahSigAplusBBitArray.Length < 48)
      {
        return info;
      }

      // SUMU
      info.MuSu = ahSigAplusBBitArray[0] < 1 ? "SU" : "MU";

      // STBC
      int stbcInt = (int)ahSigAplusBBitArray[1];
      info.Stbc = GetYesOrNo(stbcInt);

      // Reserved
      int reservedInt = (int)ahSigAplusBBitArray[2];
      info.Reserved = reservedInt.ToString();

      // Nsts
      int nstsU = 0;
      int nstsU1 = 0;
      int nstsU2 = 0;
      int nstsU3 = 0;
      nstsU = BinToDec(ahSigAplusBBitArray, 3, 4);
      nstsU1 = BinToDec(ahSigAplusBBitArray, 5, 6);
      nstsU2 = BinToDec(ahSigAplusBBitArray, 7, 8);
      nstsU3 = BinToDec(ahSigAplusBBitArray, 9, 10);      

      // Counts are shown raw, not plus one, e.g. "1;0;2;0".
      info.Nsts = nstsU.ToString() + ";" + nstsU1.ToString() + ";" + nstsU2.ToString() + ";" + nstsU3.ToString();

      // Bw
      int bwInt = BinToDec(ahSigAplusBBitArray, 11, 12);
      switch (bwInt)
      {
        case 0:
          info.Bw = "2MHz";
          break;
        case 1:
          info.Bw = "4MHz";
          break;
        case 2:
          info.Bw = "8MHz";
          break;
        case 3:
          info.Bw = "16MHz";
          break;
      }

      // GId
      int gidInt = BinToDec(ahSigAplusBBitArray, 13, 18);
      info.GId = gidInt.ToString();

      // Short GI
      int shortGiInt = (int)ahSigAplusBBitArray[19];
      info.ShortGi = GetYesOrNo(shortGiInt);

      // Coding
      string coding1;
      // Each user's coding bit is named only when that user has streams; users with a count of
      // zero show the placeholder "1", giving e.g. "L;1;B;1".
      if (nstsU < 1)
      {
        coding1 = "1";
      }
      else
      {
        coding1 = GetCodingType((int)ahSigAplusBBitArray[20], false);
      }

      string coding2;
      if (nstsU1 < 1)
      {
        coding2 = "1";
      }
      else
      {
        coding2 = GetCodingType((int)ahSigAplusBBitArray[21], false);
      }

      string coding3;
      if (nstsU2 < 1)
      {
        coding3 = "1";
      }
      else
      {
        coding3 = GetCodingType((int)ahSigAplusBBitArray[22], false);
      }

      string coding4;
      if (nstsU3 < 1)
      {
        coding4 = "1";
      }
      else
      {
        coding4 = GetCodingType((int)ahSigAplusBBitArray[23], false);
      }

      info.Coding1 = coding1 + ";" + coding2 + ";" + coding3 + ";" + coding4;

      // LDPC extra symbol 
      int ldpcInt = (int)ahSigAplusBBitArray[24];
      // The LDPC extra-symbol bit goes into Coding2 as its raw digit, separate from the joined
      // per-user names in Coding1.
      info.Coding2 = ldpcInt.ToString();

      int reserved2Int = (int)ahSigAplusBBitArray[25];
      info.Reserved2 = reserved2Int.ToString();

      // Length
      int lenInt = BinToDec(ahSigAplusBBitArray, 26, 34);
      // Multi-user length is always labelled in symbols; this layout has no aggregation bit to
      // choose bytes.
      info.Length = lenInt.ToString() + "symbs";

      // Ack
      int ackInt = BinToDec(ahSigAplusBBitArray, 35, 36);
      switch (ackInt)
      {
        case 0:
          info.Ack = "No Response";
          break;
        case 1:
          info.Ack = "NDP Response";
          break;
        case 2:
          info.Ack = "Normal Response";
          break;
        case 3:
          info.Ack = "Long Response";
          break;
      }

      // Doppler
      int doppler = (int)ahSigAplusBBitArray[37];
      info.Doppler = doppler.ToString();

      //// Crc
      int tabularCrc = BinToDec(ahSigAplusBBitArray, 38, 41);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      //// Tail
      int tabularTail = BinToDec(ahSigAplusBBitArray, 42, 47);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      return info;
    }

    /// <summary>
    /// Decodes the SIG-B bits after the 48 SIG-A bits for the 2, 4, 8 and 16 MHz members. MCS is
    /// always bits 48–51, while the 8-bit CRC and the 6-bit tail sit at the end, so they move as
    /// the required length grows from 74 to 75 to 77. Bits between MCS and CRC are not decoded. A
    /// length mismatch, or any other standard, returns a blank record.
    /// </summary>
    public static LongFormatMuSigBInfo DecodeMuSigB(SAListValue<float> ahSigAplusBBitArray, IEnumParameter radioStd)
    {
      LongFormatMuSigBInfo info = new LongFormatMuSigBInfo();

      // case .Wlan80p2160z25_2mhz:
      if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z25_2mhz)
      {
        if (ahSigAplusBBitArray.Length != 74)
        {
          return info;
        }

        info.Mcs = BinToDec(ahSigAplusBBitArray, 48, 51).ToString();
        info.Reserved = "N/A";
        // In the 74-bit layout the CRC is bits 60–67 and the tail the last six bits, 68–73.
        info.Crc = "0x" + Convert.ToString(BinToDec(ahSigAplusBBitArray, 60, 67), 16);
        info.Tail = "0x" + Convert.ToString(BinToDec(ahSigAplusBBitArray, 68, 73), 16);
      }

      // case .Wlan80p2160z25_4mhz:
      else if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z25_4mhz)
      {
        if (ahSigAplusBBitArray.Length != 75)
        {
          return info;
        }
                
        info.Mcs = BinToDec(ahSigAplusBBitArray, 48, 51).ToString();
        info.Reserved = "N/A";
        info.Crc = "0x" + Convert.ToString(BinToDec(ahSigAplusBBitArray, 61, 68), 16);
        info.Tail = "0x" + Convert.ToString(BinToDec(ahSigAplusBBitArray, 69, 74), 16);
      }

      // case .Wlan80p2160z100_8mhz, .Wlan80p2160z100_16mhz:
      else if ((WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z100_8mhz ||
               (WLANRadioStandard)(radioStd.Value) == WLANRadioStandard.Wlan80p2160z100_16mhz)
      {
        if (ahSigAplusBBitArray.Length != 77)
        {
          return info;
        }

        info.Mcs = BinToDec(ahSigAplusBBitArray, 48, 51).ToString();
        info.Reserved = "N/A";
        info.Crc = "0x" + Convert.ToString(BinToDec(ahSigAplusBBitArray, 63, 70), 16);
        info.Tail = "0x" + Convert.ToString(BinToDec(ahSigAplusBBitArray, 71, 76), 16);
      }

      return info;
    }

    /// <summary>
    /// Decodes a 48-bit short-format SIG whose layout matches DecodeSuSigA except that bits 0 and 2
    /// are both reserved, bit 23 is smoothing instead of beam change, and bits 36–37 hold Doppler
    /// and NDP announcement. Bit 18 is not decoded; shorter arrays return a blank record.
    /// </summary>
    public static ShortFormatSigInfo DecodeShortSig(SAListValue<float> ahSigBitArray)
    {
      ShortFormatSigInfo info = new ShortFormatSigInfo();

      if (ahSigBitArray.Length < 48)
      {
        return info;
      }

      // reserved  
      int reservedInt = (int)ahSigBitArray[0];
      info.Reserved = reservedInt.ToString();

      // STBC
      int stbcInt = (int)ahSigBitArray[1];
      info.Stbc = GetYesOrNo(stbcInt);

      // reserved 2
      int reserved2Int = (int)ahSigBitArray[2];
      info.Reserved2 = reserved2Int.ToString();

      // Bw
      int bwInt = BinToDec(ahSigBitArray, 3, 4);
      switch (bwInt)
      {
        case 0:
          info.Bw = "2MHz";
          break;
        case 1:
          info.Bw = "4MHz";
          break;
        case 2:
          info.Bw = "8MHz";
          break;
        case 3:
          info.Bw = "16MHz";
          break;
      }

      // Nsts
      int nstsInt = BinToDec(ahSigBitArray, 5, 6);
      info.Nsts = nstsInt.ToString();

      // PAId
      int partAidInt = BinToDec(ahSigBitArray, 7, 15);
      info.PaId = partAidInt.ToString();

      // Short GI
      int shortGiInt = (int)ahSigBitArray[16];
      info.ShortGi = GetYesOrNo(shortGiInt);

      // Coding
      int codingInt = (int)ahSigBitArray[17];
      info.Coding = GetCodingType(codingInt, true);

      // MCS 
      int mcsInt = BinToDec(ahSigBitArray, 19, 22);
      info.Mcs = mcsInt.ToString();

      // Smoothing
      int smoothing = (int)ahSigBitArray[23];
      info.Smoothing = smoothing.ToString();

      // Aggregation
      int aggreInt = (int)ahSigBitArray[24];
      info.Aggregation = aggreInt.ToString();
      // Same unit rule as DecodeSuSigA: 0 gives bytes, 1 gives symbs, appended with no space.
      string units = aggreInt < 1 ? "bytes" : "symbs";

      // Length
      int lenInt = BinToDec(ahSigBitArray, 25, 33);
      info.Length = lenInt.ToString() + units;

      // Ack
      int ackInt = BinToDec(ahSigBitArray, 34, 35);
      switch (ackInt)
      {
        case 0:
          info.Ack = "No Response";
          break;
        case 1:
          info.Ack = "NDP Response";
          break;
        case 2:
          info.Ack = "Normal Response";
          break;
        case 3:
          info.Ack = "Long Response";
          break;
      }

      // Doppler
      int doppler = (int)ahSigBitArray[36];
      info.Doppler = doppler.ToString();

      // Ndp Announcement
      int ndp = (int)ahSigBitArray[37];
      info.Ndp = ndp.ToString();

      //// Crc
      int tabularCrc = BinToDec(ahSigBitArray, 38, 41);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      //// Tail
      int tabularTail = BinToDec(ahSigBitArray, 42, 47);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      return info;
    }

    /// <summary>
    /// Decodes a 36-bit SIG: streams 0–1, MCS 7–10, length 12–20, response 21–22, CRC 26–29 and
    /// tail 30–35, with single-bit flags in between. Bit 4 is not decoded; arrays shorter than 36
    /// bits return a blank record.
    /// </summary>
    public static Hz1MFormatSigInfo Decode1MHzSig(SAListValue<float> ahSigBitArray)
    {
      Hz1MFormatSigInfo info = new Hz1MFormatSigInfo();

      if (ahSigBitArray.Length < 36)
      {
        return info;
      }

      // NSTS
      int nstsInt = BinToDec(ahSigBitArray, 0, 1);
      info.Nsts = nstsInt.ToString();

      // Short GI
      int shortGiInt = (int)ahSigBitArray[2];
      info.ShortGi = GetYesOrNo(shortGiInt);

      // Coding
      int codingInt = (int)ahSigBitArray[3];
      info.Coding = GetCodingType(codingInt, true);

      // STBC
      int stbcInt = (int)ahSigBitArray[5];
      info.Stbc = GetYesOrNo(stbcInt);
      
      // Reserved
      int reservedInt = (int)ahSigBitArray[6];
      info.Reserved = reservedInt.ToString();

      // MCS 
      int mcsInt = BinToDec(ahSigBitArray, 7, 10);
      info.Mcs = mcsInt.ToString();

      // Aggregation
      int aggreInt = (int)ahSigBitArray[11];
      info.Aggregation = aggreInt.ToString();
      // Here the unit carries a leading space, e.g. "120 bytes", unlike the other decoders.
      string units = aggreInt < 1 ? " bytes" : " symbs";

      // Length
      int lenInt = BinToDec(ahSigBitArray, 12, 20);
      info.Length = lenInt.ToString() + units;

      // Ack
      int ackInt = BinToDec(ahSigBitArray, 21, 22);
      switch (ackInt)
      {
        case 0:
          info.Ack = "No Response";
          break;
        case 1:
          info.Ack = "NDP Response";
          break;
        case 2:
          info.Ack = "Normal Response";
          break;
        case 3:
          info.Ack = "Long Response";
          break;
      }      
      // Smoothing
      int smoothing = (int)ahSigBitArray[23];
      info.Smoothing = smoothing.ToString();

      // Doppler
      int doppler = (int)ahSigBitArray[24];
      info.Doppler = doppler.ToString();

      // Ndp Announcement
      int ndp = (int)ahSigBitArray[25];
      info.Ndp = ndp.ToString();

      //// Crc
      int tabularCrc = BinToDec(ahSigBitArray, 26, 29);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      //// Tail
      int tabularTail = BinToDec(ahSigBitArray, 30, 35);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      return info;
    }

    /// <summary>
    /// Returns true only when the array has at least 52 bits and bit 7, the DCM bit that
    /// DecodeHESuAndExtendedRangeSuSigA also reads, is exactly 1; a short array returns false
    /// rather than throwing.
    /// </summary>
    public static bool GetHESuAndExtendedRangeSuDcm(SAListValue<float> SigABitArray)
    {
      if (SigABitArray.Length < 52)
      {
        return false;
      }

      int dcmInt = (int)SigABitArray[7];
      if (dcmInt != 1)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Decodes a 52-bit HE SIG-A for SU and extended-range SU frames. Fields sit at fixed
    /// positions: MCS 3–6, DCM 7, BSS colour 8–13, spatial reuse 15–18, bandwidth 19–20, GI/LTF
    /// 21–22, streams 23–25, TXOP 26–32, coding 33, single-bit flags up to 41, CRC 42–45 and tail
    /// 46–51. Bits 14 and 40 are not decoded. Shorter arrays return a blank record.
    /// </summary>
    public static HESigAInfo_SuAndExtendedRangeSu DecodeHESuAndExtendedRangeSuSigA(SAListValue<float> SigABitArray, IEnumParameter stdMode)
    {
      HESigAInfo_SuAndExtendedRangeSu info = new HESigAInfo_SuAndExtendedRangeSu();
      if (SigABitArray.Length < 52)
      {
        return info;
      }

      // Format 
      int formatInt = (int)SigABitArray[0];
      info.Format = formatInt.ToString();

      // Beam Change 
      int beamChangeInt = (int)SigABitArray[1];
      info.BeamChange = beamChangeInt.ToString();

      // UL/DL
      int ulOrSlInt = (int)SigABitArray[2];
      if (ulOrSlInt == 0)
      {
        info.UlDl = "DL";
      }
      else
      {
        info.UlDl = "UL";
      }

      // MCS
      int mcsInt = BinToDec(SigABitArray, 3, 6);
      info.Mcs = mcsInt.ToString();

      // DCM
      int dcmInt = (int)SigABitArray[7];
      info.Dcm = dcmInt.ToString();

      // BSS Color
      int bssColorInt = BinToDec(SigABitArray, 8, 13);
      info.BssColor = bssColorInt.ToString();

      // SR SETTING
      int srInt = BinToDec(SigABitArray, 15, 18);
      info.SpatialReuse = srInt.ToString();

      // Bandwidth
      int bwInt = BinToDec(SigABitArray, 19, 20);
      // The raw number is stored first and stays as the shown value when stdMode is neither HE_SU
      // nor HE_EXT.
      info.Bandwidth = bwInt.ToString();
      if ((StdModeEnum)stdMode.Value == StdModeEnum.StdModeHE_SU)
      {
        switch (bwInt)
        {
          case 0:
            info.Bandwidth = "20 MHz";
            break;
          case 1:
            info.Bandwidth = "40 MHz";
            break;
          case 2:
            info.Bandwidth = "80 MHz";
            break;
          case 3:
            info.Bandwidth = "160 MHz(80+80 MHz)";
            break;
          default:
            info.Bandwidth = "Unknown";
            break;
        }
      }
      else if ((StdModeEnum)stdMode.Value == StdModeEnum.StdModeHE_EXT)
      {
        // For extended range the same two bits name an RU instead of a channel width; values 2 and
        // 3 show "Unknown".
        switch (bwInt)
        {
          case 0:
            info.Bandwidth = "242-tone RU";
            break;
          case 1:
            info.Bandwidth = "right 106-tone RU";
            break;
          default:
            info.Bandwidth = "Unknown";
            break;
        }
      }

      // GI+Ltf Size
      int gildtfSizeInt = BinToDec(SigABitArray, 21, 22);
      info.GILtfSize = gildtfSizeInt.ToString();

      // Nsts 
      int nstsInt = BinToDec(SigABitArray, 23, 25) + 1;
      info.Nsts = nstsInt.ToString();

      // TXOP Duration
      int txopDurInt = BinToTXOP(SigABitArray, 26, 32);
      info.TXOPDuration = txopDurInt.ToString() + " us";

      // Coding
      int codingInt = (int)SigABitArray[33];
      if (codingInt == 0)
      {
        info.Coding = "BCC";
      }
      else
      {
        info.Coding = "LDPC";
      }

      // LDPC Extra Symbol Segment
      int ldpcExSymSeg = (int)SigABitArray[34];
      info.LDPCExtraSymbolSegment = ldpcExSymSeg.ToString();

      // STBC
      int stbcInt = (int)SigABitArray[35];
      info.Stbc = GetYesOrNo(stbcInt);

      // TxBF
      int txbfInt = (int)SigABitArray[36];
      info.TxBF = txbfInt.ToString();

      // Pre Fec Padding Factor
      int preFecPadFac = BinToDec(SigABitArray, 37, 38);
      info.PreFecPaddingFactor = preFecPadFac.ToString();

      // Pe Disambiguity
      int peDis = (int)SigABitArray[39];
      info.PeDisambiguity = peDis.ToString();

      // Doppler
      int doppler = (int)SigABitArray[41];
      info.Doppler = doppler.ToString();

      //// Crc
      int tabularCrc = BinToDec(SigABitArray, 42, 45);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      //// Tail
      int tabularTail = BinToDec(SigABitArray, 46, 51);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      // PeDuration is not derived from the bits; it is always the placeholder "--- us".
      info.PeDuration = "--- us";

      return info;
    }

    /// <summary>
    /// Decodes a 52-bit HE MU SIG-A: SIG-B MCS 1–3, SIG-B DCM 4, BSS colour 5–10, spatial reuse
    /// 11–14, a 3-bit bandwidth 15–17, user count 18–21, GI/LTF 23–24, TXOP 26–32, HE-LTF count
    /// 34–36, CRC 42–45 and tail 46–51. Bit 33 is not decoded. Shorter arrays return a blank
    /// record.
    /// </summary>
    public static HESigAInfo_Mu DecodeHEMuSigA(SAListValue<float> SigABitArray)
    {
      HESigAInfo_Mu info = new HESigAInfo_Mu();
      if (SigABitArray.Length < 52)
      {
        return info;
      }

      // UL/DL
      int ulOrSlInt = (int)SigABitArray[0];
      if (ulOrSlInt == 0)
      {
        info.UlDl = "DL";
      }
      else
      {
        info.UlDl = "UL";
      }

      // SIGB MCS
      int sigbMcsInt = BinToDec(SigABitArray, 1, 3);
      info.SigbMcs = sigbMcsInt.ToString();

      // SIGB DCM
      int dcmInt = (int)SigABitArray[4];
      info.SigbDcm = dcmInt.ToString();

      // BSS Color
      int bssColorInt = BinToDec(SigABitArray, 5, 10);
      info.BssColor = bssColorInt.ToString();

      // SR SETTING
      int srInt = BinToDec(SigABitArray, 11, 14);
      info.SpatialReuse = srInt.ToString();

      // Bandwidth
      int bwInt = BinToDec(SigABitArray, 15, 17);
      // The 3-bit value is shown raw; GetBandwidthFromHESigA turns the same bits into a bandwidth
      // in hertz.
      info.Bandwidth = bwInt.ToString();

      // Num of SIGB Users 
      int sigbUsersInt = BinToDec(SigABitArray, 18, 21) + 1;
      info.NumOfSigbOrMuUsers = sigbUsersInt.ToString();

      // SIGB Compression
      int sigCom = (int)SigABitArray[22];
      info.SigbCompression = sigCom.ToString();

      // GI+Ltf Size
      int gildtfSizeInt = BinToDec(SigABitArray, 23, 24);
      info.GILtfSize = gildtfSizeInt.ToString();

      // Doppler
      int doppler = (int)SigABitArray[25];
      info.Doppler = doppler.ToString();

      // TXOP Duration
      int txopDurInt = BinToTXOP(SigABitArray, 26, 32);
      info.TXOPDuration = txopDurInt.ToString() + " us";

      // Num of HE-LTF Symbols
      int heLtfSymbol = BinToDec(SigABitArray, 34, 36);
      // Codes 0 to 4 map to 1, 2, 4, 6 and 8 symbols; codes 5 to 7 show "Unknown".
      switch (heLtfSymbol)
      {
        case 0:
          info.NumofHeLtfSymbols = "1";
          break;
        case 1:
          info.NumofHeLtfSymbols = "2";
          break;
        case 2:
          info.NumofHeLtfSymbols = "4";
          break;
        case 3:
          info.NumofHeLtfSymbols = "6";
          break;
        case 4:
          info.NumofHeLtfSymbols = "8";
          break;
        default:
          info.NumofHeLtfSymbols = "Unknown";
          break;
      }

      // LDPC Extra Symbol
      int ldpcExSym = (int)SigABitArray[37];
      info.LDPCExtraSymbol = ldpcExSym.ToString();

      // STBC
      int stbcInt = (int)SigABitArray[38];
      info.Stbc = GetYesOrNo(stbcInt);

      // Pre Fec Padding Factor
      int preFecPadFac = BinToDec(SigABitArray, 39, 40);
      info.PreFecPaddingFactor = preFecPadFac.ToString();

      // Pe Disambiguity
      int peDis = (int)SigABitArray[41];
      info.PeDisambiguity = peDis.ToString();      

      // Crc
      int tabularCrc = BinToDec(SigABitArray, 42, 45);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      // Tail 
      int tabularTail = BinToDec(SigABitArray, 46, 51);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      info.PeDuration = "--- us";

      return info;
    }

    /// <summary>
    /// Decodes a 52-bit HE trigger-based SIG-A: format 0, BSS colour 1–6, four 4-bit spatial-reuse
    /// fields 7–22, bandwidth 24–25, TXOP 26–32, CRC 42–45 and tail 46–51. Bit 23 and bits 33–41
    /// are not decoded, and bandwidth is shown raw. Shorter arrays return a blank record.
    /// </summary>
    public static HESigAInfo_TriggerBased DecodeHETriggerBasedSigA(SAListValue<float> SigABitArray)
    {
      HESigAInfo_TriggerBased info = new HESigAInfo_TriggerBased();
      if (SigABitArray.Length < 52)
      {
        return info;
      }

      // Format B0
      int formatInt = (int)SigABitArray[0];
      info.Format = formatInt.ToString();

      // BSS Color
      int bssColorInt = BinToDec(SigABitArray, 1, 6);
      info.BssColor = bssColorInt.ToString();

      // SR SETTING
      int srInt1 = BinToDec(SigABitArray, 7, 10);
      info.SpatialReuse1 = srInt1.ToString();
      int srInt2 = BinToDec(SigABitArray, 11, 14);
      info.SpatialReuse2 = srInt2.ToString();
      int srInt3 = BinToDec(SigABitArray, 15, 18);
      info.SpatialReuse3 = srInt3.ToString();
      int srInt4 = BinToDec(SigABitArray, 19, 22);
      info.SpatialReuse4 = srInt4.ToString();

      // Bandwidth
      int bwInt = BinToDec(SigABitArray, 24, 25);
      info.Bandwidth = bwInt.ToString();

      // TXOP Duration
      int txopDurInt = BinToTXOP(SigABitArray, 26, 32);
      info.TXOPDuration = txopDurInt.ToString() + " us";

      // Crc
      int tabularCrc = BinToDec(SigABitArray, 42, 45);
      info.Crc = "0x" + Convert.ToString(tabularCrc, 16);

      // Tail 
      int tabularTail = BinToDec(SigABitArray, 46, 51);
      info.Tail = "0x" + Convert.ToString(tabularTail, 16);

      info.PeDuration = "--- us";

      return info;
    }

    /// <summary>
    /// Get bandwidth from HE-SIG-A.
    /// </summary>
    /// <param name="SigABitArray">HE-SIG-A bit array.</param>
    /// <param name="stdMode">standard mode.</param>
    /// <returns>bandwidth.</returns>
    public static double GetBandwidthFromHESigA(SAListValue<float> SigABitArray, StdModeEnum stdMode)
    {
      // Reads the bandwidth bits from the same positions the matching decoder uses, then maps the
      // number to hertz. There is no length check here, so the array must already hold at least
      // the bits read.
      double bandwidth = 0;
      int bwInt = 0;
      // Any other stdMode leaves bwInt at 0, so the result is 20 MHz.
      switch (stdMode)
      {
        case StdModeEnum.StdModeHE_SU:
        case StdModeEnum.StdModeHE_EXT:
          bwInt = BinToDec(SigABitArray, 19, 20);
          break;
        case StdModeEnum.StdModeHE_MU:
          bwInt = BinToDec(SigABitArray, 15, 17);
          break;
        case StdModeEnum.StdModeHE_TRIG_BASED:
          bwInt = BinToDec(SigABitArray, 24, 25);
          break;
      }

      // Codes 4 to 7 only occur for HE_MU, whose field has three bits; the two-bit fields reach at
      // most 3. Example: HE_MU bits 15–17 of 1, 0, 1 give 5, returned as 80000000.
      switch (bwInt)
      {
        case 0:
          bandwidth = 20000000;
          break;
        case 1:
          bandwidth = 40000000;
          break;
        case 2:
          bandwidth = 80000000;
          break;
        case 3:
          bandwidth = 160000000;
          break;
        case 4: // (HE-MU) 40MHz
          bandwidth = 80000000;
          break;
        case 5: // (HE-MU) 40 + 40MHz
          bandwidth = 80000000;
          break;
        case 6: // (HE-MU) 40+40 +40 + 40 MHz
          bandwidth = 160000000;
          break;
        case 7: // (HE-MU) 40+40 +40 + 40 + 40 + 40 + 40 + 40 MHz
          bandwidth = 160000000;
          break;
        default:
          bandwidth = 20000000;
          break;

      }

      return bandwidth;
    }

    /// <summary>
    /// Turns a modulation code, as produced by GetModTypeFromMcs, into a name. Codes 0 and 5 both
    /// give BPSK, and any unmatched code, including 997, gives "---", so the "Unknown" initial
    /// value is never returned.
    /// </summary>
    public static string GetModType(int modFmtInt)
    {
      string modType = "Unknown";
      if (modFmtInt == 0 || modFmtInt == 5)
      {
		    modType = "BPSK";
			}
			else if (modFmtInt == 1)
      {
		    modType = "QPSK";
			}
			else if (modFmtInt == 2)
      {
		    modType = "16QAM";
			}
			else if (modFmtInt == 3)
      {
		    modType = "64QAM";
			}
			else if (modFmtInt == 4)
      {
		    modType = "256QAM";
			}
			else if (modFmtInt == 6)
      {
		    modType = "1024QAM";
			}
			else
      {
        modType = "---";
      }
      return modType;
    }

    /// <summary>
    /// Names a LimitModulation together with its coding rate; values without a case keep the "---"
    /// default.
    /// </summary>
    public static string GetLimitModulation(LimitModulation Modulation)
    {
        LimitModulation alms = Modulation;
        string modulationString = "---";
        switch (alms)
        {
            case LimitModulation.BPSK_1_2:
                modulationString = "BPSK 1/2";
                break;
            case LimitModulation.QPSK_1_2:
                modulationString = "QPSK 1/2";
                break;
            case LimitModulation.QPSK_3_4:
                modulationString = " QPSK 3/4";
                break;
            case LimitModulation.QAM16_1_2:
                modulationString = "16QAM 1/2";
                break;
            case LimitModulation.QAM16_3_4:
                modulationString = "16QAM 3/4";
                break;
            case LimitModulation.QAM64_2_3:
                modulationString = "64QAM 2/3";
                break;
            case LimitModulation.QAM64_3_4:
                modulationString = "64QAM 3/4";
                break;
            case LimitModulation.QAM64_5_6:
                modulationString = "64QAM 5/6";
                break;
            case LimitModulation.QAM256_3_4:
                modulationString = "256QAM 3/4";
                break;
            case LimitModulation.QAM256_5_6:
                modulationString = "256QAM 5/6";
                break;
            case LimitModulation.QAM1024_3_4:
                modulationString = "1024QAM 3/4";
                break;
            case LimitModulation.QAM1024_5_6:
                modulationString = "1024QAM 5/6";
                break;
            case LimitModulation.DCM_BPSK_1_2:
                modulationString = "DCM BPSK 1/2";
                break;
            case LimitModulation.DCM_QPSK_1_2:
                modulationString = "DCM QPSK 1/2";
                break;
            case LimitModulation.DCM_QAM16_1_2:
                modulationString = "DCM 16QAM 1/2";
                break;
            case LimitModulation.DCM_QAM16_3_4:
                modulationString = "DCM 16QAM 3/4";
                break;
            default:
                break;
        }

        return modulationString;
    }

    /// <summary>
    /// Looks up a default limit by limit mode and modulation; -999 means no default and is returned
    /// for any other mode or for a modulation without a case. In TriggerBased mode no value is
    /// above -13, so the first three modulations and all DCM ones share -13; in TriggerBased_MCS7
    /// everything up to 64QAM 5/6 and all DCM ones share -27, while higher orders match the other
    /// modes.
    /// </summary>
    public static double GetLimitDefault(LimitMode Limitmode, LimitModulation Modulation)
    {
        double limitNumber = -999;      // default
        LimitMode Mode = Limitmode;
        LimitModulation alms = Modulation;

        // Comparing the int values gives the same result as comparing the enum values directly, as
        // the other branches do.
        if ((int)(Mode) == (int)(LimitMode.SU_ExtendedSU_MU))
        {
            switch (alms)
            {
                case LimitModulation.BPSK_1_2:
                    limitNumber = -5;
                    break;
                case LimitModulation.QPSK_1_2:
                    limitNumber = -10;
                    break;
                case LimitModulation.QPSK_3_4:
                    limitNumber = -13;
                    break;
                case LimitModulation.QAM16_1_2:
                    limitNumber = -16;
                    break;
                case LimitModulation.QAM16_3_4:
                    limitNumber = -19;
                    break;
                case LimitModulation.QAM64_2_3:
                    limitNumber = -22;
                    break;
                case LimitModulation.QAM64_3_4:
                    limitNumber = -25;
                    break;
                case LimitModulation.QAM64_5_6:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM256_3_4:
                    limitNumber = -30;
                    break;
                case LimitModulation.QAM256_5_6:
                    limitNumber = -32;
                    break;
                case LimitModulation.QAM1024_3_4:
                    limitNumber = -35;
                    break;
                case LimitModulation.QAM1024_5_6:
                    limitNumber = -35;
                    break;
                case LimitModulation.DCM_BPSK_1_2:
                    limitNumber = -5;
                    break;
                case LimitModulation.DCM_QPSK_1_2:
                    limitNumber = -5;
                    break;
                case LimitModulation.DCM_QAM16_1_2:
                    limitNumber = -10;
                    break;
                case LimitModulation.DCM_QAM16_3_4:
                    limitNumber = -13;
                    break;
                default:
                    break;
            }
        }
        else if (Mode == LimitMode.TriggerBased)
        {
            switch (alms)
            {
                case LimitModulation.BPSK_1_2:
                    limitNumber = -13;
                    break;
                case LimitModulation.QPSK_1_2:
                    limitNumber = -13;
                    break;
                case LimitModulation.QPSK_3_4:
                    limitNumber = -13;
                    break;
                case LimitModulation.QAM16_1_2:
                    limitNumber = -16;
                    break;
                case LimitModulation.QAM16_3_4:
                    limitNumber = -19;
                    break;
                case LimitModulation.QAM64_2_3:
                    limitNumber = -22;
                    break;
                case LimitModulation.QAM64_3_4:
                    limitNumber = -25;
                    break;
                case LimitModulation.QAM64_5_6:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM256_3_4:
                    limitNumber = -30;
                    break;
                case LimitModulation.QAM256_5_6:
                    limitNumber = -32;
                    break;
                case LimitModulation.QAM1024_3_4:
                    limitNumber = -35;
                    break;
                case LimitModulation.QAM1024_5_6:
                    limitNumber = -35;
                    break;
                case LimitModulation.DCM_BPSK_1_2:
                    limitNumber = -13;
                    break;
                case LimitModulation.DCM_QPSK_1_2:
                    limitNumber = -13;
                    break;
                case LimitModulation.DCM_QAM16_1_2:
                    limitNumber = -13;
                    break;
                case LimitModulation.DCM_QAM16_3_4:
                    limitNumber = -13;
                    break;
                default:
                    break;
            }
        }
        else if (Mode == LimitMode.TriggerBased_MCS7)
        {
            switch (alms)
            {
                case LimitModulation.BPSK_1_2:
                    limitNumber = -27;
                    break;
                case LimitModulation.QPSK_1_2:
                    limitNumber = -27;
                    break;
                case LimitModulation.QPSK_3_4:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM16_1_2:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM16_3_4:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM64_2_3:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM64_3_4:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM64_5_6:
                    limitNumber = -27;
                    break;
                case LimitModulation.QAM256_3_4:
                    limitNumber = -30;
                    break;
                case LimitModulation.QAM256_5_6:
                    limitNumber = -32;
                    break;
                case LimitModulation.QAM1024_3_4:
                    limitNumber = -35;
                    break;
                case LimitModulation.QAM1024_5_6:
                    limitNumber = -35;
                    break;
                case LimitModulation.DCM_BPSK_1_2:
                    limitNumber = -27;
                    break;
                case LimitModulation.DCM_QPSK_1_2:
                    limitNumber = -27;
                    break;
                case LimitModulation.DCM_QAM16_1_2:
                    limitNumber = -27;
                    break;
                case LimitModulation.DCM_QAM16_3_4:
                    limitNumber = -27;
                    break;
                default:
                    break;
            }
        }
        else
        {
            limitNumber = -999;
        }

        return limitNumber;
    }

    /// <summary>
    /// Maps an MCS to the modulation code read by GetModType, grouped the same way as
    /// McsVsModFormat. Code 5 is never produced, and an MCS outside 0–11 returns 997, which
    /// GetModType shows as "---". Example: MCS 7 gives 3, shown as 64QAM.
    /// </summary>
    public static int GetModTypeFromMcs(int MCS)
    {
        int Mcs = MCS;
        int modFmtInt = 0;
        switch (Mcs)
        {
            case 0:
                modFmtInt = 0;
                break;
            case 1:
            case 2:
                modFmtInt = 1;
                break;
            case 3:
            case 4:
                modFmtInt = 2;
                break;
            case 5:
            case 6:
            case 7:
                modFmtInt = 3;
                break;
            case 8:
            case 9:
                modFmtInt = 4;
                break;
            case 10:
            case 11:
                modFmtInt = 6;
                break;
            default:
                modFmtInt = 997;
                break;
        }

        return modFmtInt;
    }

    /// <summary>
    /// Get RU array from destination 
    /// </summary>
    /// <typeparam name="T">data type of the array element.</typeparam>
    /// <param name="destParaArray">parameter array stores the RU values.</param>
    /// <param name="srcList">source list.</param>
    public static void GetRuList<T>(IParameterArray destParaArray, IListParameter srcList)
    {
      // Copies at most as many elements as both sides hold, so a longer source list is cut short
      // and surplus destination elements keep their old values.
      ListValue lv = srcList.Value;
      int count = Math.Min(lv.Length, destParaArray.Size);
      for (int i = 0; i < count; i++)
      {        
        // Routing the cast through object lets the generic cast compile; at run time it throws
        // InvalidCastException unless the element really is a T.
        destParaArray[i].Value = (T)(object)(lv[i]);
      }
    }

    /// <summary>
    /// Set RU list accord to source parameter array.
    /// </summary>
    /// <typeparam name="T">data type of the array element.</typeparam>
    /// <param name="destList">destination list, which will be set to Array string</param>
    /// <param name="srcParaArray">source parameter array, which contains RU values.</param>
    /// <param name="count">RU count.</param>
    public static void SetRuList<T>(IListParameter destList, IParameterArray srcParaArray, int count)
    {
      // count must not exceed the size of srcParaArray, since every index below it is read.
      List<T> dataList = new List<T>();
      
      for (int i = 0; i < count; i++)
      {        
        // Each Value is cast directly to T, so its runtime type must be T.
        dataList.Add((T)(srcParaArray[i].Value));
      }

      T[] data = dataList.ToArray();
      // DefaultValue and Value are both built from the same data array, so after the call the
      // list's default matches its current value.
      destList.DefaultValue = new ListValue(data);
      destList.Value = new ListValue(data);
    }

    /// <summary>
    /// Get total size of a RuSize array.
    /// </summary>
    /// <param name="ruSizeArray">an array of ru size array</param>
    /// <returns>total number of the RU size.</returns>
    public static int GetTotalRuSize(Array ruSizeArray)
    {
      // Each element is unboxed to int, so the array must hold ints, as the RuArrangements arrays
      // do; an empty array gives 0. Example: { 106, 26, 106 } gives 238.
      int totalSize = 0;
      for (int i = 0; i < ruSizeArray.Length; i++)
      {
        totalSize += (int)ruSizeArray.GetValue(i);
      }

      return totalSize;
    }

    /// <summary>
    /// Get max RU Size for given radio standard
    /// </summary>
    /// <param name="radioStd">radio standard</param>
    /// <returns>max RU Size for given radio standard</returns>
    public static int GetMaxRuSize(WLANRadioStandard radioStd)
    {
      // 242 is both the value for extended-range SU and the fallback for any standard not listed.
      int maxRuSize = 242;
      switch (radioStd)
      {
        case WLANRadioStandard.WlanHE20ExtendedRangeSU:
          maxRuSize = 242;
          break;
        case WLANRadioStandard.WlanHE20MHzSU:
          maxRuSize = 484;
          break;
        case WLANRadioStandard.WlanHE20MHzMU:
        case WLANRadioStandard.WlanHE20MHzTB:
          maxRuSize = 996;
          break;
        case WLANRadioStandard.WlanHE20MHzTriggerBased_trigMCS7:
          maxRuSize = 1992;
          break;
      }
      return maxRuSize;
    }

    public static int GetValidCarrierNumberForAx(WlanRuSize ruSize)
    {
      // Looks up a carrier count per RU size; an unlisted size falls back to 24, the same as
      // AXRU_26.
      int cm = 0;
      switch (ruSize)
      {
        case WlanRuSize.AXRU_26:
          cm = 24;
          break;
        case WlanRuSize.AXRU_52:
          cm = 48;
          break;
        case WlanRuSize.AXRU_106:
          cm = 102;
          break;
        case WlanRuSize.AXRU_242:
          cm = 234;
          break;
        case WlanRuSize.AXRU_484:
          cm = 468;
          break;
        case WlanRuSize.AXRU_996:
          cm = 980;
          break;
        case WlanRuSize.AXRU_1992:
          cm = 1960;
          break;
        default:
          cm = 24;
          break;
      }

      return cm;
    }

    public static string GetCodingRate(int mcs)
    {
      // Gives the coding rate for an MCS, e.g. MCS 5 gives "2/3" and MCS 8 gives "3/4". Every
      // value with no case of its own, including negative MCS or MCS above 11, reaches the default
      // and returns "5/6".
      switch (mcs)
      {
        case 0:
        case 1:
        case 3:
          return "1/2";
        case 2:
        case 4:
        case 6:
        case 8:
        case 10:
          return "3/4";
        case 5:
          return "2/3";
        case 7:
        case 9:
        default:
          return "5/6";
      }
    }


    /// <summary>
    /// Convert array elements between startIndex and stopIndex to binary string. Note this function return bits 
    /// in "big Endian" order. ie. element[startIndex] in MSB
    /// </summary>
    /// <param name="elements">array contains binary data, only 1 and 0 are valid</param>
    /// <param name="startIndex">array start index, inclusive</param>
    /// <param name="stopIndex">array stop index, inclusive</param>
    /// <returns>Binary string that constructed by elements</returns>
    public static string ArrayElements2Bin(float[] elements, int startIndex, int stopIndex)
    {
      // A negative start, a stop past the end or a stop before the start returns an empty string
      // instead of throwing.
      string binString = string.Empty;
      if (startIndex < 0 || stopIndex >= elements.Length || stopIndex < startIndex)
      {
        return binString;
      }

      for (int i = startIndex; i <= stopIndex; i++)
      {
        // Characters are appended in index order, so the start element is leftmost, the reverse of
        // BinToDec's weighting: elements [1, 0, 1, 1] give "1011" here but 13 from BinToDec. Each
        // float is truncated toward zero, so 0.7 prints as "0".
        binString += ((int)elements[i]).ToString();
      }

      return binString;
    }
	
  }
}
