using System;
using System.Globalization;

namespace Agilent.Vsa.Util
{
/// <summary>
/// String helper functions.
/// </summary>
public class StringUtil
{
	/// <summary>Units</summary>
	public const string UNIT_HZ		 = "Hz"; 
	/// <summary>Time units</summary>
	public const string UNIT_SEC		 = "s";
	/// <summary>Percent</summary>
	public const string UNIT_PCT		 = "%";
	/// <summary>Units</summary>
	public const string UNIT_SAMPLES_PER_SEC = "Sa/s"; 
	/// <summary>Units</summary>
	public const string UNIT_PNT		 = "points";
	/// <summary>Units</summary>
	public const string UNIT_DBM		 = "dBm";
	/// <summary>Units</summary>
	public const string UNIT_DB		     = "dB";
	/// <summary>Units</summary>
	public const string UNIT_RAD		 = "rad";
	/// <summary>Units</summary>
	public const string UNIT_DEG		 = "deg";
	/// <summary>Units</summary>
	public const string UNIT_VOLT		 = "V";
	/// <summary>Units</summary>
	public const string UNIT_WATT		 = "W";
	/// <summary>Units</summary>
	public const string UNIT_WHZ		 = "W/Hz";
	/// <summary>Units</summary>
	public const string UNIT_PPM		 = "PPM";


	/// <summary>FMT_MAX_DIGITS</summary>
	private const int FMT_MAX_DIGITS = 13;
	/// <summary>FMT_MIN_DIGITS</summary>
	private const int FMT_MIN_DIGITS = 5;

	/// <summary>
	/// Private Constructor to ensure StringUtil never created.
	/// All methods are static.
	/// </summary>
	private StringUtil() {}

	/// <summary>
	/// Test string unit for frequency
	/// </summary>
	/// <param name="unit">String Unit</param>
	/// <returns>bool if frequency unit</returns>
	public static bool IsFreqUnit(string unit)
	{
		// Comparison is case-insensitive and by prefix, so "HZ" and "Hz/s" also count as frequency
		// units; a null unit is never a frequency unit.
		return unit != null && unit.ToUpper().StartsWith(UNIT_HZ.ToUpper());
	}

	/// <summary>
	/// Test given string is a boolean (ignoring case).
	/// 
	/// This function was added to avoid World Dependent parsing 
	/// errors with Convert.ToBoolean (fixed in later VS release)
	/// </summary>
	/// <param name="sVal">String to test</param>
	/// <returns>bool if boolean (either useculture "TRUE" or "FALSE")
	/// </returns>
	public static bool IsBool(string sVal)
	{
		// Compares against the upper-cased invariant bool strings rather than calling
		// Convert.ToBoolean; a null input throws here.
		sVal = sVal.Trim().ToUpper();
		return (sVal == bool.TrueString.ToUpper()) || (sVal == bool.FalseString.ToUpper());
	}

	/// <summary>
	/// Find first matching string in string array
	/// </summary>
	/// <param name="arr">String Array to search, may be null</param>
	/// <param name="sMatch">String to match</param>
	/// <returns>Array Index, -1 if not found</returns>
	public static int Array_Str_Find(string[] arr, string sMatch)
	{
		if (arr == null)
			return -1;

		// Returns the first match only; later duplicates are never reported.
		for (int l=0; l<arr.GetLength(0); l++)
		{
			if (arr[l] == sMatch)
				return l;
		}

		return -1;
	}

	/// <summary>
	/// Version of SubString(int start, int len) with just start.
	/// Any start equal or past end will return empty string.
	/// Any negative start returns empty string.
	/// </summary>
	/// <param name="sVal">String to operate</param>
	/// <param name="iStart">int Starting character</param>
	/// <returns>Substring of String</returns>
	/// <seealso cref="String.Substring">For full definition of standard behavior</seealso>
	public static string Substring(string sVal, int iStart)
	{
		// A start past the end gives a negative length, which the three-argument overload still
		// handles by returning "" before the length is used.
		return Substring(sVal, iStart, sVal.Length - iStart);
	}

	/// <summary>
	/// Version of SubString(int,int) that returns the requested Substring or as much 
	/// as possible. 
	/// This method never throws exceptions under normal operation.
	/// Any start equal or past end will return empty string.
	/// Any negative start returns empty string.
	/// </summary>
	/// <param name="sVal">String to operate</param>
	/// <param name="iStart">int Starting character</param>
	/// <param name="iLen">int The Max length of the return string</param>
	/// <returns>Substring of String or Empty String</returns>
	/// <seealso cref="String.Substring">For Standard Behavior when arguments are
	/// legal.</seealso>
	public static string Substring(string sVal, int iStart, int iLen)
	{
		// Only the start is range-checked; a negative iLen with a valid start still reaches
		// String.Substring and throws.
		if (iStart < 0 || iStart >= sVal.Length)
			return "";

		if (iLen > sVal.Length - iStart)
			iLen = sVal.Length - iStart;

		return sVal.Substring(iStart, iLen);
	}

	/// <summary>
	/// Parse File Suffix
	/// </summary>
	/// <param name="sPath">Full or partial file path</param>
	/// <returns>File suffix without dot, "" if no suffix or path error.</returns>
	public static string Parse_File_Suffix(string sPath)
	{
		// Parse backwards
		for (int l=sPath.Length-1; l>=0; l--)
		{
			char c = sPath[l];
			// Scanning from the end means the last dot wins, so "a.tar.gz" yields "gz".
			if (c == '.')
				return sPath.Substring(l+1);

			// A separator reached before any dot means the dot, if any, belongs to a directory
			// name, not the file.
			if (c == '/' || c == '\\')
				return "";
		}

		return "";
	}

	/// <summary>
	/// Conver Version String to double value
	/// </summary>
	/// <param name="sVersion">String try to parse</param>
	/// <returns>If error, 0 is returned.</returns>
	public static double VersionToDbl(string sVersion)
	{
		return VersionToDbl(sVersion, 0);
	}
	/// <summary>
	/// Conver Version String to double value
	/// </summary>
	/// <param name="sVersion">String try to parse</param>
	/// <param name="dDefaultVer">False Return Value</param>
	/// <returns>If error, given defaults is returned.</returns>
	public static double VersionToDbl(string sVersion, double dDefaultVer)
	{
		// Strip anything after an underscore. There are two reasons:
		// 1. We don't need any more info, thus strip, and then check length
		// 2. ***be careful, UCSS does not handle this***  .NET 1.1 or above does,
		//    so the user must call .NET sequence. You cannot call .NET with no a underscore yet this
		//    check does have underscore 
		int sub = sVersion.IndexOf('_');
		// Requires sub > 0, so a leading underscore is kept and the parse below fails to the
		// default.
		if (sub > 0)
			sVersion = sVersion.Substring(0, sub);

		// Strip multiple dots.  This is a temporary fix until a
		// new standard for version strings is established.
		sub = sVersion.IndexOf('.', sVersion.IndexOf('.')+ 1);
		if (sub > 0)
			sVersion = sVersion.Substring(0, sub);

		try
		{
			// Parses with the invariant culture, so the dot is always the decimal separator.
			return double.Parse(sVersion, CultureInfo.InvariantCulture);
		} 
		catch
		{
			return dDefaultVer;
		}
	}


	//-------------------------------
	// Metric Prefix
	//-------------------------------
	/// <summary>
	/// Return Scale Values for measurement options string
	/// </summary>
	/// <param name="sUnit">measurement option units</param>
	/// <returns>Return Array of scales</returns>
	public static double [] MeasMpyScale(string sUnit)
	{
		string [] vUnits = MeasMpyUnit(sUnit);
		double [] retVal;
		// Prefix letters and multipliers are matched by position.
		string sMulPrefixes = "GMkmunp";
		double [] mulValues = {1e9, 1e6, 1e3, 1e-3, 1e-6, 1e-9, 1e-12};

		// A unit with no prefixes scales by 1 alone.
		if (vUnits == null)
			return new double[] {1};

		retVal = new double[vUnits.Length];
		for (int l=0; l<vUnits.Length; l++)
		{
			if (vUnits[l] == "")
			{
				retVal[l] = 1;
			}
			else
			{
				retVal[l] = mulValues[sMulPrefixes.IndexOf(vUnits[l])];
			}
		}

		return retVal;
	}

	/// <summary>
	/// All possible metric scaling
	/// </summary>
	public static string[] AllMpyUnit
	{
		get
		{
			return new string[] {"G", "M", "k", "",  "m", "u", "n", "p"};
		}
	}

	/// <summary>
	/// No possible metric scaling
	/// </summary>
	public static string[] NoMpyUnit
	{
		get
		{
			// Null here means the same as MeasMpyUnit's null: no prefix may be applied.
			return null;
		}
	}

	/// <summary>
	/// Find metric properties available for given scaling
	/// </summary>
	/// <param name="sUnit">unit to be used, includes suffix, null is legal</param>
	/// <returns>String Array of available prefixes</returns>
	public static string[] MeasMpyUnit(string sUnit)
	{
		if (sUnit == null)
			return null;

		// All comparisons below run on the upper-cased unit, so "hz", "HZ" and "Hz" behave alike.
		sUnit = sUnit.ToUpper();

		if (sUnit == UNIT_HZ.ToUpper() || sUnit == UNIT_SAMPLES_PER_SEC.ToUpper())
		{
			return new string[] {"G", "M", "k", ""};
		}
		else if (sUnit == "s".ToUpper() || sUnit == "S")
		{
			return new string[] {"", "m", "u", "n", "p"};
		}
		else if (sUnit == "V".ToUpper() || sUnit == "W".ToUpper() || sUnit == "W/Hz".ToUpper() || sUnit.StartsWith("V"))
		{
			return new string[] {"", "m", "u", "n", "p"};
		}
		else if (sUnit == "X")
		{
			return new string[] {"G", "M", "k", "",  "m", "u", "n", "p"};
		}
		else if (sUnit == "DB" || sUnit == "POINTS" || sUnit == "PNT" || sUnit == "PCT" || sUnit == "%")
		{
			return null;
		}
		else if (sUnit == "PPM")
		{
			return new string[] {""};
		}
		else if (sUnit.ToUpper().StartsWith("DB"))
		{
			return null;
		}
		else if (sUnit.Length == 0)
		{
			return new string[] {"",  "m", "u"};
		}
		else
		{
			return null;
		}
	}


	//----------------------------------
	// # of digits calc
	//----------------------------------
	private static int Digits_Res(double dVal)
	{
		return Digits_Res(dVal, 0);
	}

	private static int Digits_Res(double dVal, double dRes)
	{
		return Digits_Res(dVal, dRes, false);
	}

	private static int Digits_Res(double dVal, double dRes, bool isFreq)
	{
		int iDig = FMT_MAX_DIGITS;

		if (dVal == 0)
			return FMT_MIN_DIGITS;

		if (isFreq && Math.Abs(dVal) < 100000000000.0)
		{
			// Takes the first four decimal places of the resolution as an integer; the 0.001
			// guards against values like 0.1 landing just under 1000.
			int freqFrac = (int)(10000.001 * (Math.Abs(dRes) - Math.Floor(Math.Abs(dRes))));
			// Picks the finest decimal place in use: a resolution of 2.5 gives freqFrac 5000 and
			// dRes 0.1.
			if (freqFrac % 10 != 0)
				dRes = .0001;
			else if (freqFrac % 100 != 0)
				dRes = .001;
			else if (freqFrac % 1000 != 0)
				dRes = .01;
			else if (freqFrac % 10000 != 0)
				dRes = .1;
			else
				dRes = 1.0;
			// Frequencies never get a resolution finer than 0.01.
			if (dRes < .01)
				dRes = .01;
		}

		if (dRes != 0)
		{
			// Digits are the decade of the value minus the decade of the resolution: 1e6 at 0.01
			// gives 6 - (-2) = 8.
			iDig = (int)(Math.Round(Math.Log10(Math.Abs(dVal))+.50) - Math.Floor(Math.Log10(Math.Abs(dRes))));
		}

		// The result is always clamped to the FMT_MIN_DIGITS..FMT_MAX_DIGITS range.
		if (iDig < 5)
			iDig = 5;
		if (iDig > 13)
			iDig = 13;
		return iDig;
	}
	private static double Round_Res(double dVal, double dRes)
	{
		// A zero or negative resolution means no rounding.
		if (dRes <= 0)
			return dVal;
		return Math.Round(dVal / dRes) * dRes;
	}

	/// <summary>
	/// Parse Unit, Find domain for numeric portion of string.
	/// </summary>
	/// <param name="sVal">String to process</param>
	/// <returns>-1 if no unit, otherwise start of unit.</returns>
	public static int Parse_Find_Unit(string sVal)
	{
		for (int l=0; l<sVal.Length; l++)
		{
			char c = sVal[l];
			// Any character outside digits, signs, dot and exponent marks begins the unit; "E" as
			// a unit start is therefore read as part of the number.
			if ((c < '0' || c > '9') && (c != '+') && (c != '-') && (c != '.') && (c != 'E') && (c != 'e'))
				return l;
		}

		return -1;
	}

	/// <summary>
	/// Parse unit and metric prefix which are always together. If no prefix then all works
	/// </summary>
	/// <param name="sParm">String to convert</param>
	/// <returns>Convert valued, zero if error</returns>
	public static double Val_Metric(string sParm)
	{
		return Val_Metric(sParm, true);
	}

	/// <summary>
	/// Parse unit and metric prefix which are always together. If no prefix then all works
	/// </summary>
	/// <param name="sParm">String to convert</param>
	/// <param name="suppressError">Suppress error flag</param>
	/// <returns>Convert valued, zero if error</returns>
	/// <seealso cref="Val_Metric(string)" />
	public static double Val_Metric(string sParm, bool suppressError)
	{
		double dMetric = 1.0;
		string sMetric = "";
		int iUnit;
		string sVal = sParm.Trim();

		// Check for unit
		iUnit = Parse_Find_Unit(sVal);
		if (iUnit >= 0)
		{
			string sUnit = sVal.Substring(iUnit).Trim();
			// The first unit character is taken as a candidate prefix; "5 MHz" gives sMetric "M"
			// and the rest "Hz".
			sMetric = sUnit.Substring(0, 1);
			sVal = sVal.Substring(0, iUnit);
			// A single-character unit such as "V" or "k" is kept whole; it is looked up directly
			// in the switch below.
			if (sUnit != sMetric)
			{
				string[] vMpys = MeasMpyUnit(sUnit.Substring(1));
				// Is there possible scales
				if (vMpys == null)
				{
					sMetric = "";
				}
				else
				{
					int l=0;
					// Instead, use full unit
					for (; l<vMpys.Length; l++)
					{
						if (vMpys[l] == sMetric)
							break;
					}

					// A prefix letter the unit does not list is dropped, so the number is used
					// unscaled.
					if (l == vMpys.Length)
					{
						// Invalid Scaling
						sMetric = "";
					}
				}
			}
		}

		// Matching is case-sensitive: "m" is milli and "M" is mega; unknown letters leave dMetric
		// at 1.
		switch (sMetric)
		{
			case "G":
				dMetric = 1e9;
				break;
			case "M":
				dMetric = 1e6;
				break;
			case "k":
				dMetric = 1e3;
				break;
			case "m":
				dMetric = 1e-3;
				break;
			case "u":
				dMetric = 1e-6;
				break;
			case "n":
				dMetric = 1e-9;
				break;
			case "p":
				dMetric = 1e-12;
				break;
		}

		return US_ValDbl(sVal, suppressError) * dMetric;
	}		

	/// <summary>
	/// Convert value to normalized (no metric prefix) and return metric prefix
	/// </summary>
	/// <param name="dVal">Value to work with</param>
	/// <param name="sMetric">Metric Prefix - "" for no prefix</param>
	/// <returns>True is fine, False is out of range</returns>
	private static bool Scale_Metric(ref double dVal, out string sMetric)
	{
		return Scale_Metric(ref dVal, out sMetric, null);
	}

	/// <summary>
	/// Convert value to normalized (no metric prefix) and return metric prefix
	/// Restrict metric scale (MUL) to the given metric units
	/// </summary>
	/// <param name="dVal">Value to work with</param>
	/// <param name="sMetric">Metric Prefix - "" for no prefix</param>
	/// <param name="vUnits">Allowable units, if null any metric prefix allowed</param>
	/// <returns>True is fine, False is out of range</returns>
	private static bool Scale_Metric(ref double dVal, out string sMetric, string[] vUnits)
	{
		sMetric = "";
		double dMul = 1.0;

		// Thresholds use MathUtil.IsDoubleGreaterEqual so values just below a decade boundary
		// through rounding still pick the larger prefix.
		double dTest = Math.Abs(dVal);
		bool iRet = true;

		// Magnitudes of 1e12 and above have no prefix and are reported as out of range.
		if (MathUtil.IsDoubleGreaterEqual(dTest, 1.0e12))
			iRet = false;
		else if (MathUtil.IsDoubleGreaterEqual(dTest, 1.0e9))
		{
			dMul = 1.0e9;
			sMetric = "G";
		}
		else if (MathUtil.IsDoubleGreaterEqual(dTest, 1.0e6))
		{
			dMul = 1.0e6;
			sMetric = "M";
		}
		else if (MathUtil.IsDoubleGreaterEqual(dTest, 1000.0))
		{
			dMul = 1000.0;
			sMetric = "k";
		}
		else if (!MathUtil.IsDoubleGreaterEqual(dTest, 1.0))
		{
			if (MathUtil.IsDoubleGreaterEqual(dTest, 0.001))
			{
				dMul = 1.0e-3;
				sMetric = "m";
			}
			else if (MathUtil.IsDoubleGreaterEqual(dTest, 0.000001))
			{
				dMul = 1.0e-6;
				sMetric = "u";
			}
			else if (MathUtil.IsDoubleGreaterEqual(dTest, 1.0e-9))
			{
				dMul = 1.0e-9;
				sMetric = "n";
			}
			else if (MathUtil.IsDoubleGreaterEqual(dTest, 1.0e-12))
			{
				dMul = 1.0e-12;
				sMetric = "p";
			}
			else if (dTest != 0)
			{
				iRet = false;
			}

		}

		// The prefix chosen must be in the allowed list; otherwise dVal is left unscaled and false
		// is returned.
		if (vUnits == null || Array_Str_Find(vUnits, sMetric) >= 0)
		{
			dVal /= dMul;
		}
		else	// Is out of range for allowed metrics. Leave input unchanged.
		{
			iRet = false;
		}

		return iRet;
	}

	/// <summary>
	/// Find last string in given string array that "sMatch" ends with.
	/// </summary>
	/// <param name="sMatch">String to match</param>
	/// <param name="arr">Array to search, ok to be null</param>
	/// <returns>Last matched string, "" if none found</returns>
	public static string Str_Array_Right(string sMatch, string[] arr)
	{
		string sRet = "";

		if (arr == null)
			return "";

		// Matching is case-insensitive, and despite the summary the first match in array order is
		// returned.
		sMatch = sMatch.ToUpper();
		foreach (string s in arr)
		{
			if (s != null && sMatch.EndsWith(s.ToUpper()))
			{
				sRet = s;
				break;
			}
		}

		return sRet;
	}


	//----------------------------------
	// Format helpers
	//----------------------------------

	/// <summary>
	/// Character that is "Decimal" in this computer
	/// </summary>
	/// <returns>Decimal character in this computer</returns>
	private static string Char_Decimal()
	{
		// Reads the separator from the current culture by formatting 0.1.
		string s = 0.1.ToString();

		if (s.StartsWith("0"))
			return s.Substring(1,1);
		else
			return s.Substring(0,1);
	}

	/// <summary>
	/// Convert local string which has a decimal, mapped to storage
	/// format which has US decimal Character.
	/// </summary>
	/// <param name="sVal">Local string. Should contain 1 or 0 decimal characters</param>
	/// <returns>Scrubbed string with US character</returns>
	private static string US_Decimal(string sVal)
	{
		// Assumes the local separator differs from any thousands grouping present in the text.
		sVal = sVal.Replace(Char_Decimal(), ".");
		if (sVal.StartsWith("."))
		{
			sVal = "0" + sVal;
		}
		else if (sVal.StartsWith("-."))
		{
			sVal = "-0." + sVal.Substring(2);
		}

		return sVal;
	}

	/// <summary>
	/// Add US Community, since doubles and ints are always using this "language". <BR>
	/// Note: This does not treat numbers, just community
	/// </summary>
	/// <returns>Language Community Structure</returns>
	private static IFormatProvider US_IFormatProvider()
	{
		// A fixed en-US provider keeps stored numbers independent of the user's locale.
		CultureInfo ci = new CultureInfo("en-US");
		return ci.NumberFormat;
	}

	/// <summary>
	/// String to double function, emits US Community
	/// </summary>
	/// <param name="sVal">String with double value and no metric prefix or unit</param>
	/// <returns>ValDbl value, Zero if assert in development</returns>
	public static double US_ValDbl(string sVal)
	{
		return US_ValDbl(sVal, true);
	}

	/// <summary>
	/// String to double function, emits US Community
	/// </summary>
	/// <param name="sVal">String with double value and no metric prefix or unit</param>
	/// <param name="suppressError">Suppress error flag</param>
	/// <returns>ValDbl value, Zero if error and suppress flag is true</returns>
	/// <exception cref="FormatException">ValDbl didn't end up cooking the string</exception>
	/// <seealso cref="US_ValDbl(string)" />
	public static double US_ValDbl(string sVal, bool suppressError)
	{
		try
		{
			return Double.Parse(sVal, US_IFormatProvider());
		}
		catch (Exception)
		{
			// With suppression, any parse failure, including null input, gives 0.
			if (suppressError)
				return 0;
			else
				throw;
		}
	}

	/// <summary>
	/// int Function with storage language internationalization.
	/// MathUtil.IntLimit applied.
	/// </summary>
	/// <param name="sVal">ValDbl string value. May end with Unit.</param>
	/// <returns>integer value</returns>
	public static int ValInt(string sVal)
	{
		int iUnit = Parse_Find_Unit(sVal);

		if (iUnit >= 0)
			sVal = sVal.Substring(0, iUnit);

		// Rounds before limiting, so "2.5" becomes 2 under banker's rounding.
		return MathUtil.IntLimit(Math.Round(US_ValDbl(sVal)));
	}

	/// <summary>
	/// Format function with storage language internationalization
	/// </summary>
	/// <param name="dVal">Double value</param>
	/// <param name="sFmt">Formating String</param>
	/// <returns>Formated, US language, string</returns>
	public static string US_Format(double dVal, string sFmt)
	{
		return String.Format(US_IFormatProvider(), "{0:"+sFmt+"}", dVal);
	}

	
	/// <summary>
	/// Denormalized to Strorage Format. This is .ToString(), but not belivable, use this
	/// in operation for storage strings. 
	/// </summary>
	/// <param name="dVal">Double value</param>
	/// <returns>Denormalized String in 'normal' format.</returns>
	public static string StrVar(double dVal)
	{
		string sVal = US_Format(dVal, "G").Trim();
		// Adds the leading zero so stored text never begins with a bare decimal point.
		if (sVal.StartsWith("."))
		{
			sVal = "0" + sVal;
		} 
		else if (sVal.StartsWith("-."))
		{
			sVal = "-0." + sVal.Substring(2);
		}
		return sVal;
	}


	//----------------------------------
	// Double Format
	//----------------------------------

	/// <summary>
	/// Format a double stripping trailing zeros and optionally produce exponential notation.
	/// </summary>
	/// <param name="dVal">Double value</param>
	/// <returns>Double converted to string format</returns>
	public static string Format_Double(double dVal)
	{
		return Format_Double(dVal, false);
	}

	/// <summary>
	/// Format a double stripping trailing zeros and optionally produce exponential notation.
	/// </summary>
	/// <param name="dVal">Double value</param>
	/// <param name="bExp">Whether to produce exponential notation</param>
	/// <returns>Double converted to string format</returns>
	public static string Format_Double(double dVal, bool bExp)
	{
		// Format to english string with trailing zeros
		string s;
		if (bExp)
			s = US_Format(dVal, "E");
		else
			s = StrVar(dVal);

		// If there is an exponent extract and strip trailing zeros out to decimal
		// point for mantissa
		string exponent = "";
		int iExp = s.IndexOf("E");
		if (iExp >= 0)
		{
			exponent = s.Substring(iExp);
			s = s.Substring(0, iExp);
		}
		int iDec = s.IndexOf(".");
		// Trailing zeros are only stripped when a decimal point exists, so "100" stays "100".
		if (iDec > 0)
		{
			while (s.EndsWith("0"))
				s = s.Substring(0, s.Length-1);
		}
		// Remove trailing '.'
		if (s.EndsWith("."))
			s = s.Substring(0, s.Length-1);

		return s + exponent;
	}

	/// <summary>
	/// Format a double as a decimal stipping trailing zeros, minimizing
	/// number of digits etc.
	/// </summary>
	/// <param name="dVal">Double Value</param>
	/// <returns>Converted Decimal String</returns>
	public static string Format_Decimal(double dVal)
	{
		return Format_Decimal(dVal, 0, null, 0);
	}
	/// <summary>
	/// Format a double as a decimal stipping trailing zeros, minimizing
	/// number of digits etc.
	/// </summary>
	/// <param name="dVal">Double Value</param>
	/// <param name="sUnit">Unit String</param>
	/// <returns>Converted Decimal String with given Metric</returns>
	public static string Format_Decimal(double dVal, string sUnit)
	{
		return Format_Decimal(dVal, 0, sUnit, 0);
	}
	/// <summary>
	/// Format a double as a decimal stipping trailing zeros, minimizing
	/// number of digits etc.
	/// </summary>
	/// <param name="dVal">Double Value</param>
	/// <param name="nDigitsMax">Max # of digits</param>
	/// <returns>Converted Decimal String with given Max Digits</returns>
	public static string Format_Decimal(double dVal, int nDigitsMax)
	{
		return Format_Decimal(dVal, 0, null, nDigitsMax);
	}

	/// <summary>
	/// Format a double as a decimal stipping trailing zeros, minimizing
	/// number of digits etc.
	/// </summary>
	/// <param name="dVal">Double Value</param>
	/// <param name="dRes">Resolution</param>
	/// <param name="sUnit">Unit String "" if none available</param>
	/// <param name="nDigitsMax">Max # of digits</param>
	/// <returns>Converted Decimal String</returns>
	public static string Format_Decimal(double dVal, double dRes, string sUnit, int nDigitsMax)
	{
		string[] vMpy = MeasMpyUnit(sUnit);

		// Does not have metric prefix
		if (sUnit != null && sUnit.Length > 0 && vMpy == null)
			vMpy = new string[] {""};

		return Format_Decimal(dVal, dRes, vMpy, sUnit, nDigitsMax);
	}

	/// <summary>
	/// Format a double as a decimal stipping trailing zeros, minimizing
	/// number of digits etc.
	/// </summary>
	/// <param name="dVal">Double Value</param>
	/// <param name="dRes">Resolution</param>
	/// <param name="vMpy">Metric Prefix Array - null if no prefix</param>
	/// <param name="sUnit">Unit String "" if none available</param>
	/// <param name="nDigitsMax">Max # of digits</param>
	/// <returns>Converted Decimal String</returns>
	public static string Format_Decimal(double dVal, double dRes, string[] vMpy, string sUnit, int nDigitsMax)
	{
		string sMetric;
		int nDigits = Digits_Res(dVal, dRes, IsFreqUnit(sUnit));

		// Rounding happens after the digit count is computed, which used the unrounded value.
		dVal = Round_Res(dVal, dRes);

		if (nDigitsMax > 0 && nDigits > nDigitsMax)
			nDigits = nDigitsMax;

		// Out-of-range values fall back to plain formatting with the unit but no prefix.
		if (!Scale_Metric(ref dVal, out sMetric, vMpy))
		{
			return Format_Double(dVal) + " " + sUnit;
		}

		double dDisplay = Math.Abs(dVal);
		// Removes the integer digits of the scaled value from the count: 123.456 with 8 digits
		// keeps 5 decimals before the increment.
		if (dDisplay >= 100.0)
			nDigits -= 3;
		else if (dDisplay >= 10.0)
			nDigits -= 2;
		else
			nDigits -= 1;

		// One extra decimal place is kept; trailing zeros are stripped below anyway.
		nDigits++;

		string sFmt = "0." + new string('0', nDigits);

		string sVal = US_Format(dVal, sFmt);

		while (sVal.EndsWith("0"))
		{
			sVal = sVal.Remove(sVal.Length-1, 1);
		}

		if (sVal.EndsWith("."))
		{
			sVal = sVal.Remove(sVal.Length-1, 1);
		}

		return sVal + " " + sMetric + sUnit;
	}

}
}
