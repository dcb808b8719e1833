using System;
using BriroDor.Interfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
	public class DecimalValToHexValUtilities
	{
		/// <summary>
		/// Formats a non-negative value as an 11-character uppercase hex string with the most
		/// significant digit first. Negative input yields all zeros. Values above the upper bound
		/// yield the all-F pattern, "3FFFFFFFFFF". For example, 300 gives "0000000012C".
		/// </summary>
		public static string DecimalToHex(double decimalVal)
		{
			if(decimalVal < 0.0)
			{
				return "00000000000";   
			}
			else if(decimalVal > 4.398046511103e12)
			{
				return "3FFFFFFFFFF";
			}

			double remainder, divid, modulas;
			divid = decimalVal;
			modulas = decimalVal;  
			// Each loop pass peels off the lowest base-16 digit. For 300, the first pass gives
			// quotient 18 and remainder 12 ("C"), and the second gives quotient 1 and remainder 2.
			double div = 16;
			// The 11-character template fixes the output width. ReplaceIndexedCharInString counts
			// its index from the right, so iCount 0 is the last character.
			string hexStr = "00000000000";
			string hexDigit;
			int iCount = 0;
			// The loop stops once the quotient is below 16. The remaining quotient is then the
			// most significant digit, which is written after the loop.
			while (divid >= div)
			{
				divid = System.Math.Floor(modulas / div);
				// Any fractional part of the input survives in the first remainder. The int cast
				// then truncates it, so 300.7 formats the same as 300.
				remainder = modulas - (divid * div);
				modulas = divid;
				
				hexDigit = GetHexDigit((int)remainder, true);
				hexStr = ReplaceIndexedCharInString(hexStr, iCount, hexDigit);
				iCount++;
			}
			hexDigit = GetHexDigit((int)divid, true);
			hexStr = ReplaceIndexedCharInString(hexStr, iCount, hexDigit);
			iCount++;

			return hexStr;
		}
		/// <summary>
		/// Returns a hex digit string for the decimal digit specified.
		/// </summary>
		/// <param name="decimalDigit">Decimal number to convert to hex.</param>
		/// <param name="isCapital">Make the returned string upper or lower case.</param>
		/// <returns>Returns a hex digit string for the decimal digit specified.</returns>
		private static string GetHexDigit(int decimalDigit, bool isCapital)
		{
			// A value outside 0..15 returns a space rather than a digit, so a caller would get a
			// blank in the output.
			if(decimalDigit < 0 || decimalDigit > 15)
			{
				return " ";
			}

			string hexDigit;
			if(decimalDigit < 10)
			{
				// For 0..9, the digit's decimal text is already its hex character.
				hexDigit = decimalDigit.ToString();
			}
			else
			{
				switch (decimalDigit)
				{
					case 10:
						hexDigit = (isCapital)?"A":"a";
						break;
					case 11:
						hexDigit = (isCapital)?"B":"b";
						break;
					case 12:
						hexDigit = (isCapital)?"C":"c";
						break;
					case 13:
						hexDigit = (isCapital)?"D":"d";
						break;
					case 14:
						hexDigit = (isCapital)?"E":"e";
						break;
					case 15:
						hexDigit = (isCapital)?"F":"f";
						break;
					// This case can never run, because the range check and the branch for values
					// below 10 leave only 10..15.
					default:
						hexDigit = "0";
						break;
				}
			}
			return hexDigit;
		}
		/// <summary>
		/// Replaces a char in this string at the index.
		/// </summary>
		/// <param name="strSource" type="String">This string.</param>
		/// <param name="intIndex" type="int">Index to replace the string at.</param>
		/// <param name="strChar" type="String">Char to replace.</param>
		/// <returns type="String">Returns the changed string.</returns>
		private static string ReplaceIndexedCharInString(string strSource, int intIndex, string strChar)
		{
			// A null source returns an empty string, and a null or empty replacement returns the
			// source unchanged.
			if(strSource == null)
			{
				return "";
			}
			if(strChar == null)
			{
				return strSource;
			}
			if(strChar.Length == 0)
			{
				return strSource;
			}
			if(strChar.Length != 1)
			{
				// Only the first character of a longer replacement is used, so the string length
				// never changes.
				strChar = strChar.Substring(0,1);
			}
			int stringLength = strSource.Length;
			// An out-of-range index leaves the string unchanged, which silently drops digits
			// beyond the template width.
			if((intIndex < 0) || (intIndex > stringLength-1))
			{
				return strSource;
			}
			// The index counts from the right end. For length 11, index 0 maps to position 10 and
			// index 2 maps to position 8.
			int indexRev = stringLength-1-intIndex;
			string strSource_Left = strSource.Substring(0, indexRev);
			if(strSource_Left == null)
			{
				strSource_Left = "";
			}
			// Substring never returns null here, so this check and the one above never take
			// effect.
			string strSource_Right = strSource.Substring(indexRev+1, stringLength-indexRev-1);
			if(strSource_Right == null)
			{
				strSource_Right = "";
			}
			strSource = strSource_Left + strChar + strSource_Right;
			return strSource;
		}
	}
}
