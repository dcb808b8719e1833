using System;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using static BriroDor.MAC.Orfs;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	/// Base class for ExceptionFreqArrayDepInfo and ImExceptionFreqArrayDepInfo.
	/// </summary>
	public abstract class ExceptionFreqArrayBaseDepInfo : ParameterArrayDepInfo
	{
		private IMessageService _messageService;

		/// <summary>
		/// Constructor
		/// </summary>
		protected ExceptionFreqArrayBaseDepInfo(IParameterArray param, IMessageService messageService, Type[] superiors)
			 : base(param, superiors)
		{
			_messageService = messageService;
		}

		/// <summary>
		/// Is the freq +-200KHz closed to interfreq array
		/// </summary>
		/// <param name="freq">Specified freq</param>
		/// <param name="interMod3RdOrderFreqArray">Inter mod freq array parameter</param>
		/// <returns>Return true if freq +-200KHz closed to interfreq array, otherwise return false</returns>
		protected static bool IsFreqAround3RdIm(double freq, IFrequencyParameterArray interMod3RdOrderFreqArray)
		{
			// A null array means no product can be near, so the result is false.
			if (interMod3RdOrderFreqArray != null)
			{
				// Compared as decimals so the offsets of 200 kHz combine without binary rounding;
				// matches must still be exact, e.g. 900.2 MHz matches products at 900.0, 900.2 or
				// 900.4 MHz only.
				decimal interModFreq2 = Convert.ToDecimal(freq);
				decimal interModFreq1 = Convert.ToDecimal(freq - 200e3);
				decimal interModFreq3 = Convert.ToDecimal(freq + 200e3);

				for (int i = 0; i < interMod3RdOrderFreqArray.Value.Count; i++)
				{
					decimal imFreq = Convert.ToDecimal(interMod3RdOrderFreqArray[i].Value);
					if ((imFreq == interModFreq1) || (imFreq == interModFreq2) || (imFreq == interModFreq3))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Get custom exception band list.
		/// </summary>
		/// <param name="list">Result list</param>
		/// <param name="maxNumOfExceptionBands">Max number of exception bands</param>
		/// <param name="customExceptionBandList">Custom exception band</param>
		/// <param name="checkPosOrNeg">Check the positive or negative value of custom exception band</param>
		protected static void GetCustomExceptionBand(List<double> list,int maxNumOfExceptionBands,IListParameter customExceptionBandList,Predicate<double> checkPosOrNeg)
		{
			Keysight.Ccl.Api.UI.ListValue originalCustomExceptionBand = customExceptionBandList.Value;

			// Entries beyond the limit are silently ignored, which is the clipping the list
			// warnings refer to.
			int exceptionBandCount = Math.Min(originalCustomExceptionBand.Length, maxNumOfExceptionBands);

			for (int i = 0; i < exceptionBandCount; i++)
			{
				double customExceptionBand = (double)originalCustomExceptionBand[i];

				// The predicate selects the sign, so the same list feeds both the upper and lower
				// side.
				if (checkPosOrNeg(customExceptionBand))
				{
					list.Add(customExceptionBand);
				}
			}
		}

		/// <summary>
		/// Get upper freq list for exception band
		/// </summary>
		/// <param name="list">Result</param>
		/// <param name="upperMostCarrFreq">Upper mostic carrier  frequency</param>
		/// <param name="highestFreq">Highest frequency</param>
		/// <param name="maxNumOfExceptionBands">Max number of exception bands</param>
		/// <param name="interMod3rdOrderFreqArray">Inter mod array</param>
		/// <param name="testLimitExceptionType">test exception type</param>
		protected void GetExceptionUpperFreqList(List<double> list, double upperMostCarrFreq, double highestFreq, int maxNumOfExceptionBands, IFrequencyParameterArray interMod3rdOrderFreqArray, IEnumParameter testLimitExceptionType)
		{
			// list the positive freq offset
			double freq = upperMostCarrFreq + 600.0e3; // 600kHz
			// Counts only offsets actually added, so skipped intermodulation slots do not use up
			// the limit.
			int i = 0;
			while (freq <= highestFreq)
			{
				bool closeTo3rdIm = IsFreqAround3RdIm(freq, interMod3rdOrderFreqArray);

				// Skips a 200 kHz slot that sits on or next to a third-order product, e.g. 600 kHz
				// becomes 800 kHz.
				if (closeTo3rdIm)
				{
					freq += 200.0e3; // 200kHz // alloc + 600k -> alloc + 800k
					continue;
				}

				// insert freq offset value
				list.Add(freq - upperMostCarrFreq);
				i++;

				// The count limit applies only to the MDS50 exception type; other types fill up to
				// the band edge.
				if (((TestLimitExceptionType)testLimitExceptionType.Value == TestLimitExceptionType.MDS50)
					 && (i == maxNumOfExceptionBands))
				{
					break;
				}
				freq += 200.0e3; // 200kHz
			}
		}

		/// <summary>
		///  Get lower freq list for exception band
		/// </summary>
		/// <param name="list">Result</param>
		/// <param name="lowerMostCarrFreq">LowerMost carrier frequency</param>
		/// <param name="lowestFreq">Lowest frequency</param>
		/// <param name="maxNumOfExceptionBands">Max number of exception bands</param>
		/// <param name="interMod3RdOrderFreqArray">Inter mod array</param>
		/// <param name="testLimitExceptionType">test exception type</param>
		protected void GetExceptionLowerFreqList(List<double> list, double lowerMostCarrFreq, double lowestFreq, int maxNumOfExceptionBands, IFrequencyParameterArray interMod3RdOrderFreqArray, IEnumParameter testLimitExceptionType)
		{
			// list the negative freq offset
			double freq = lowerMostCarrFreq - 600.0e3;// 600kHz
			// Counts only offsets actually added, so skipped intermodulation slots do not use up
			// the limit.
			int i = 0;
			while (freq >= lowestFreq)
			{
				bool closeTo3rdIm = IsFreqAround3RdIm(freq, interMod3RdOrderFreqArray);

				if (closeTo3rdIm)
				{
					freq -= 200.0e3; // 200kHz // alloc - (600k + 200k)
					continue;
				}

				// insert freq offset value
				list.Add(freq - lowerMostCarrFreq);
				i++;

				// The count limit applies only to the MDS50 exception type; other types fill down
				// to the band edge.
				if (((TestLimitExceptionType)testLimitExceptionType.Value == TestLimitExceptionType.MDS50)
					 && (i == maxNumOfExceptionBands))
				{
					break;
				}
				freq -= 200.0e3; // 200kHz
			}
		}

		/// <summary>
		/// Check exception freq
		/// </summary>
		/// <param name="mostCarrFreq">Mostic carrier freq.</param>
		/// <param name="interMod3RdOrderFreqArray">Inter mod array</param>
		/// <param name="mostFreqInTxBand">Most freq in Tx band</param>
		/// <param name="list">List to check</param>
		/// <param name="customExceptionBandList">Exception band list</param>
		/// <param name="maxNumOfExceptionBands">Max number of excepetion band</param>
		/// <param name="checkPosOrNeg">Check the positive value or negaitive value</param>
		protected void CheckExceptionFreq(double mostCarrFreq, IFrequencyParameterArray interMod3RdOrderFreqArray, 
			double mostFreqInTxBand, List<double> list, IListParameter customExceptionBandList,int maxNumOfExceptionBands,
			Predicate<double> checkPosOrNeg)
		{
			TestLimitExceptionWarningType testLimitExceptionWarning = TestLimitExceptionWarningType.NoWarning;
			double warningFreq = 0.0;

			for (int i = 0; i < list.Count; i++)
			{
				// List entries are offsets, so they are turned back into absolute frequencies
				// before checking.
				double excFreq = mostCarrFreq + list[i];

				// The predicate decides which side of the band edge counts as outside, e.g. above
				// the highest frequency for positive offsets.
				bool outOfOperatingBand = checkPosOrNeg(excFreq-mostFreqInTxBand);

				if (outOfOperatingBand)
				{
					warningFreq = list[i];
					testLimitExceptionWarning = TestLimitExceptionWarningType.OutOfOperatingBand;
					// Only the first offending entry is reported; band violations take precedence
					// over intermodulation proximity.
					break;
				}
				
				bool closeTo3rdIm = IsFreqAround3RdIm(excFreq, interMod3RdOrderFreqArray);

				if (closeTo3rdIm)
				{
					warningFreq = list[i];
					testLimitExceptionWarning = TestLimitExceptionWarningType.InterModFreq;
					break;
				}
			}

			// Display warning msg
			if (testLimitExceptionWarning != TestLimitExceptionWarningType.NoWarning)
			{
				string result = "";

				if ((testLimitExceptionWarning & TestLimitExceptionWarningType.OutOfOperatingBand) == TestLimitExceptionWarningType.OutOfOperatingBand)
				{
					result = (string.Format("Out of Operating Band at {0}", warningFreq));
					_messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, result);
				}
				else if ((testLimitExceptionWarning & TestLimitExceptionWarningType.InterModFreq) == TestLimitExceptionWarningType.InterModFreq)
				{
					result = (string.Format("Around 3rd order IM at {0}", warningFreq));
					_messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, result);
				}
			}
			else
			{
				// With no problem found, any earlier warning is cleared from the message line.
				_messageService.ClearMsgLine();
			}
		}
	}
}
