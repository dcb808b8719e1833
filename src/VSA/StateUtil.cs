/*
 * Persists an IState key/value store to a text file and reads it back, keeping each value's type
 * in its text. SaveTo writes one key=value line per key through StrState, which quotes strings,
 * adds '%' to Int16, '!' to Single, forces a '.' into whole Doubles and puts a comma after every
 * array element. LoadFrom splits each line at its first '=' and passes the value to StateStr,
 * which tests int, short, double, float and bool in that order and lets those suffixes steer the
 * choice. All numbers use the en-US format, so '.' never collides with the ',' array separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Media.Media3D;
using AgtVsaDataLib;
using AgtVsaDisplayLib;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.VSA {
  /// <summary>
  /// Holds only static helpers; TracePrint, used for the error reports here, is inherited from
  /// VsaMeasInterfaceBase.
  /// </summary>
  public class StateUtil : VsaMeasInterfaceBase {

    // I can't do regular overload, because of the default parameter
    internal static void LoadFrom(IState state, string fileName) {
      LoadFrom(state, fileName, null, false);
    }
    /// <summary>
    /// Stores each parsed value into state under its trimmed key. Keys in excludedKeys keep their
    /// current values, and with checkExists only keys state already has are updated. OpenText runs
    /// before the try, so a missing file throws to the caller. Any later exception is traced with
    /// its line and ends the loop, leaving keys from earlier lines applied.
    /// </summary>
    internal static void LoadFrom(IState state, string fileName, List<string> excludedKeys, bool checkExists) {
      System.IO.StreamReader reader = System.IO.File.OpenText(fileName);
      string line = "";
      object value = null;
      try {
        while ((line = reader.ReadLine()) != null) {

          // Cutting only at the first '=' lets a quoted value contain '='; a line with no '='
          // gives one element and is skipped.
          string[] arr = line.Split("=".ToCharArray(), 2);
          if (arr == null || arr.Length < 2) continue;

          string key = arr[0].Trim();

          if (excludedKeys != null && excludedKeys.Contains(key))
            continue;  // leave existing value

          // preserve existing key/value
          if (checkExists && !state.Exists(key))
            continue;

          string svalue = arr[1].Trim();
          // Text StateStr cannot type, such as an empty value, returns null; the key is left
          // unchanged.
          value = StateStr(svalue);
          if (value != null) {
            state[key] = value;
          } else {
            TracePrint(null, TraceLevel.Error, 0, "StateUtil::LoadFrom bad value for key '{0}'", key);
          }

        }
      } catch (Exception exc) {
        TracePrint(null, TraceLevel.Error, 0, "LoadFrom line '{0}' error: {1}", line, exc.Message);
      } finally {
        reader.Close();
      }
    }

    /// <summary>
    /// CreateText truncates the file first, so if MarkKeys does not return a string[] the file is
    /// left empty. Values StrState cannot encode are traced and skipped. The writer is closed on
    /// every path, including the early return.
    /// </summary>
    internal static void SaveTo(IState state, string fileName) {
      System.IO.StreamWriter writer = System.IO.File.CreateText(fileName);
      try {
        string[] keys = state.MarkKeys(false) as string[];
        if (keys == null)
          return;

        for (int i = 0; i < keys.Length; i++) {
          object value = state[keys[i]];
          string svalue = StrState(value);
          if (svalue != null) {
            writer.WriteLine("{0}={1}", keys[i], svalue);
          } else {
            TracePrint(null, TraceLevel.Error, 0, "StateUtil::SaveTo bad value for key '{0}'", keys[i]);
          }
        }
      } finally {
        writer.Close();
      }
    }

    //METHOD:  US_IFormatProvider
    private static IFormatProvider US_IFormatProvider() {
      // Used for every parse and format so the decimal point is '.' whatever the machine culture.
      System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
      return cult.NumberFormat;
    }

    private static string StrObj(object value) {

      string value_s;
      Type type = value.GetType();
      if (type == typeof(Double)) {
        value_s = ((double)value).ToString(US_IFormatProvider());
      } else if (type == typeof(Single)) {
        value_s = ((float)value).ToString(US_IFormatProvider());
      } else if (type == typeof(Boolean)) {
        value_s = StrBool((bool)value);
      } else {
        value_s = value.ToString();
      }

      return value_s;
    }

    private static string StrState(object value) {
      // Only value types, arrays and strings are encodable; null or any other reference type
      // returns null, which SaveTo reports.
      if (value == null || !(value is ValueType) && !(value is Array) && !(value is string))
        return null;

      // Elements are encoded recursively, so an Int16[] becomes '1%,2%,'. A zero-length array
      // gives an empty string, which StateStr cannot type.
      if (value is Array) {
        string result = "";
        Array arr = (Array)value;
        for (int i = 0; i < arr.Length; i++) {
          // Every element, including the last, is followed by ',', so even a one-element array
          // contains a comma. For example {3} saves as "3&#44;" and reloads as an array, not a
          // scalar.
          result += StrState(arr.GetValue(i)) + ",";
        }
        return result;
      }

      Type type = value.GetType();
      if (type == typeof(string)) {
        return "\"" + (string)value + "\"";
      } else if (type == typeof(Int16)) {
        // part of IState specification
        return StrObj(value) + "%";
      } else if (type == typeof(Single)) {
        // The '!' keeps the value from parsing as int or double on load: 2.5f saves as '2.5!' and
        // reloads as float.
        return StrObj(value) + "!";
      } else if (type == typeof(Double)) {
        // add '.' if necessary
        string svalue = StrObj(value);
        // A whole double must not reload as int: 3.0 formats as '3', becomes '3.', fails the
        // integer test and parses as double.
        if (svalue.IndexOfAny(".eE".ToCharArray()) < 0) svalue += ".";
        return svalue;
      }
      // Int32 and other value types use plain text; a long such as 10000000000 reloads as double
      // because it is outside int range.
      return StrObj(value);
    }

    /// <summary>
    /// Quoted text is checked first because a string may hold commas or suffix characters. Any
    /// comma marks an array: the trailing comma is dropped and the first piece alone chooses the
    /// element type; the other pieces use that type's parser, which gives 0 for text it cannot
    /// read. '1.5,2,' becomes double[] {1.5, 2} since '1.5' fails the int and short tests.
    /// </summary>
    private static object StateStr(string value) {
      value = value.Trim();
      if (IsString(value)) {
        // check first, quoted strings may include any substring
        return TrimString(value);
      }
      if (-1 != value.IndexOf(",")) {
        // array
        if (value.EndsWith(",")) value = value.Substring(0, value.Length - 1);
        string[] arr = value.Split(",".ToCharArray());
        // guess first
        if (IsInt(arr[0])) {
          int[] ivalues = new int[arr.Length];
          for (int i = 0; i < arr.Length; i++)
            ivalues[i] = IntStr(arr[i]);
          return ivalues;
        } else if (IsShort(arr[0])) {
          short[] svalues = new short[arr.Length];
          for (int i = 0; i < arr.Length; i++)
            svalues[i] = ShortStr(arr[i]);
          return svalues;
        } else if (IsDouble(arr[0])) {
          // contains ".", "#" or "e" for floating point num
          double[] dvalues = new double[arr.Length];
          for (int i = 0; i < arr.Length; i++)
            dvalues[i] = DoubleStr(arr[i]);
          return dvalues;
        } else if (IsFloat(arr[0])) {
          float[] fvalues = new float[arr.Length];
          for (int i = 0; i < arr.Length; i++)
            fvalues[i] = FloatStr(arr[i]);
          return fvalues;
        } else if (IsBool(arr[0])) {
          bool[] bvalues = new bool[arr.Length];
          for (int i = 0; i < arr.Length; i++)
            bvalues[i] = BoolStr(arr[i]);
          return bvalues;
        }
      } else {
        // Plain integer text becomes int; '%' text fails IsInt and returns as int through
        // ShortToIntStr; text with '.', an exponent or '#' becomes double; only '!' text reaches
        // the float test.
        if (IsInt(value)) {
          return IntStr(value);
        }
        if (IsShort(value)) {
          return ShortToIntStr(value);  // for protect key
        }
        if (IsDouble(value)) {
          // contains ".", "#" or "e" for floating point num
          return DoubleStr(value);
        }
        if (IsFloat(value)) {
          return FloatStr(value);
        }
        if (IsBool(value)) {
          return BoolStr(value);
        }
      }

      return null;
    }

    private static string TrimString(string value) {
      value = value.Trim();
      return value.Substring(1, value.Length - 2);
    }

    private static bool IsString(string value) {
      if (value == null) return false;
      value = value.Trim();
      return value.StartsWith("\"") && value.EndsWith("\"");
    }

    /// <summary>
    /// Parsing into a double with NumberStyles.Integer lets out-of-range digits parse so the range
    /// check can reject them: '40000%' fails, '-5%' passes. A '.' or exponent fails the parse.
    /// </summary>
    private static bool IsShort(string value) {
      if (value == null) return false;
      value = value.Trim();
      if (value.EndsWith("%")) value = value.Substring(0, value.Length - 1);

      double d;
      if (!double.TryParse(value, System.Globalization.NumberStyles.Integer, US_IFormatProvider(), out d)) return false;
      return short.MinValue <= d && d <= short.MaxValue;
    }

    private static short ShortStr(string value) {
      try {
        if (value.EndsWith("%")) value = value.Substring(0, value.Length - 1);
        return short.Parse(value, US_IFormatProvider());
      } catch {
        return 0;
      }
    }

    private static int ShortToIntStr(string value) {
      try {
        if (value.EndsWith("%")) value = value.Substring(0, value.Length - 1);
        return int.Parse(value, US_IFormatProvider());
      } catch {
        return 0;
      }
    }

    /// <summary>
    /// Same test against int limits after an optional '&amp;': '3000000000' fails here and falls
    /// through to the double test.
    /// </summary>
    private static bool IsInt(string value) {
      if (value == null) return false;
      value = value.Trim();
      if (value.EndsWith("&")) value = value.Substring(0, value.Length - 1);

      double d;
      if (!double.TryParse(value, System.Globalization.NumberStyles.Integer, US_IFormatProvider(), out d)) return false;
      return int.MinValue <= d && d <= int.MaxValue;
    }

    private static int IntStr(string value) {
      try {
        if (value.EndsWith("&")) value = value.Substring(0, value.Length - 1);
        return int.Parse(value, US_IFormatProvider());
      } catch {
        return 0;
      }
    }

    private static bool IsFloat(string value) {
      if (value == null) return false;
      value = value.Trim();
      if (value.EndsWith("!")) value = value.Substring(0, value.Length - 1);

      double d;
      if (!double.TryParse(value, System.Globalization.NumberStyles.Float, US_IFormatProvider(), out d)) return false;
      return float.MinValue <= d && d <= float.MaxValue;
    }

    private static float FloatStr(string value) {
      try {
        if (value.EndsWith("!")) value = value.Substring(0, value.Length - 1);
        return float.Parse(value, US_IFormatProvider());
      } catch {
        return 0;
      }
    }

    /// <summary>
    /// Accepts sign, decimal and exponent forms after an optional '#', with no range check.
    /// </summary>
    private static bool IsDouble(string value) {
      if (value == null) return false;
      value = value.Trim();
      if (value.EndsWith("#")) value = value.Substring(0, value.Length - 1);

      double d;
      if (!double.TryParse(value, System.Globalization.NumberStyles.Float, US_IFormatProvider(), out d)) return false;
      return true;
    }

    private static double DoubleStr(string value) {
      try {
        if (value.EndsWith("#")) value = value.Substring(0, value.Length - 1);
        return double.Parse(value, US_IFormatProvider());
      } catch {
        return 0;
      }
    }

    private static bool IsBool(string value) {
      if (value == null) return false;
      value = value.Trim().ToUpper();
      return (value == StrBool(true).ToUpper() || value == StrBool(false).ToUpper());
    }

    private static bool BoolStr(string value) {
      return value == StrBool(true);
    }

    private static string StrBool(bool value) {
      return value ? "True" : "False";
    }

    /// <summary>
    /// Derives an integer from 1024 bytes of the running executable read at offset fileTail + seed,
    /// so the same file and seed always give the same key. Any exception is traced and returns 0;
    /// the stream is closed in every case.
    /// </summary>
    public static int ProtectKey(int seed) {
      // VSA version 11.11.00
      // do NOT change:  install-time concept protect key
      byte[] bytes = new byte[1024];

      for (int i = 0; i < bytes.Length; i++)
        bytes[i] = 0;

      string exePath = System.Windows.Forms.Application.ExecutablePath;
      System.IO.Stream stream = null;

      try {
        stream = new System.IO.FileStream(exePath.ToString(), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

        // move back from end of file until safe for even a very large seed value
        // try not to move into the displayed message files at the end
        int fileTail = 1024 * 4;
        // Steps back 1024 bytes at a time until the window fits: for a 10000-byte file and seed
        // 6000, tails 4096 and 3072 overshoot, so reading starts at 2048 + 6000 = 8048. The loop
        // stops at 0 even if the window still does not fit.
        while (fileTail > 0 && fileTail + seed + 1024 > stream.Length) {
          fileTail -= 1024;
        }
        if (fileTail < 0) fileTail = 0;

        long start = stream.Seek(fileTail + seed, System.IO.SeekOrigin.Begin);
        int readBytes = stream.Read(bytes, 0, bytes.Length);
        // A read that returns fewer than 1024 bytes, as when seed alone passes the end of the
        // file, gives 0.
        if (readBytes != bytes.Length) {
          return 0;
        }
        int pkey = 0;
        // only 6 significatnt digits in float result
        int multKey = 100000;
        // Weights cycle through 100000, 10000, 1000, 100, 10, 1, since dividing 1 by 10 gives 0
        // and resets it; leading bytes 2 and 3 add 200000 + 30000.
        for (int i = 0; i < 1024; i++) {
          pkey += bytes[i] * multKey;

          multKey = multKey / 10;
          if (multKey <= 0) {
            multKey = 100000;
          }
        }
        return pkey;
      } catch (Exception exc) {
        TracePrint(null, TraceLevel.Error, 0, "ProtectKey Error " + exc.Message);
        return 0;
      } finally {
        if (stream != null)
          stream.Close();
      }
    }

    // Internal state uses key format 'Measurement Name.Param Name'
    // External (saved) state uses either:
    //   * KeysKey format 'Measurement Name__Param Name'
    //   * PublicSite key format 'CSys.Param__Scope__Id'
    // set a new key for each key part to be replaced
    public static void ReplaceKeyParts(IState state, string fromKeyPart, string toKeyPart) {
      string[] keys = state.Keys() as string[];
      if (keys == null) return;
      foreach (string key in keys) {
        if (-1 != key.IndexOf(fromKeyPart)) {
          try {
            object value = state[key];
            state.Remove(key);
            string newKey = key.Replace(fromKeyPart, toKeyPart);
            state[newKey] = value;
          } catch {
          }
        }
      }
    }
    // some characters are not allowed in state or IOplugin key names
    // internal 'Measurement Name.Parameter Name' uses period separators
    // external uses two underscores '__' between name parts
    public static void ToExternalKeys(IState state) {
      // Round trips only when no name part contains '__': 'A.B__C' leaves as 'A__B__C' and returns
      // as 'A.B.C'.
      ReplaceKeyParts(state, ".", "__");
    }
    public static void ToInternalKeys(IState state) {
      ReplaceKeyParts(state, "__", ".");
    }

    /// <summary>
    /// Private, so only the static members are used; the base constructor receives an empty string.
    /// </summary>
    private StateUtil() : base("") {
    }
  }
}
