using BriroDor.GPSA;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace BriroDor.Measurements
{
	public class EmiLimitSerializer : ILimitLineSerializer
	{
		private IDataDictionary _data;

		private IAmplitudeUnitParameter _yAxisUnit;
		private IImpedanceParameter _impedance;
		private IEnumParameterArray _freqInterpArray;
		private IEnumParameterArray _ampInterpArray;
		private IBooleanParameterArray _relativeToCFArray;
		private IBooleanParameterArray _relativeToRLArray;
		private IRelativeAmplitudeParameterArray _marginValArray;
		private IBooleanParameterArray _marginStateArray;
		private ITimeFreqParameterArray _xOffsetArray;
		private IRelativeAmplitudeParameterArray _yOffsetArray;
		private IListParameterArray _limitControlArray;
		private IListParameterArray _upperLimitArray;
		private IIntParameterArray _testTraceArray;
		private IBooleanParameterArray _limitStateArray;
		private IListParameter _description;
		private IListParameter _comment;
		private EmiLimitUiFunctionality _limFunc;
		private IBooleanParameter _perMHzState;

		public EmiLimitSerializer(IMeasurement meas)
		{
			_data = ((IDataContainer)meas).DataDictionary;
			_yAxisUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			_impedance = _data.SafeGet<IImpedanceParameter>("Impedance");
			_freqInterpArray = _data.SafeGet<IEnumParameterArray<EnumLogLin>>("LimitControlInterpolate");
			_ampInterpArray = _data.SafeGet<IEnumParameterArray<EnumLogLin>>("LimitAmplitudeInterpolate");
			_relativeToCFArray = _data.SafeGet<IBooleanParameterArray>("LimitRelToCF");
			_relativeToRLArray = _data.SafeGet<IBooleanParameterArray>("LimitRelToRL");
			_marginValArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
			_marginStateArray = _data.SafeGet<IBooleanParameterArray>("LimitMarginState");
			_xOffsetArray = _data.SafeGet<ITimeFreqParameterArray>("LimitXOffset");
			_yOffsetArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
			_limitControlArray = _data.SafeGet<IListParameterArray>("LimitX");
			_upperLimitArray = _data.SafeGet<IListParameterArray>("LimitUpper");
			_testTraceArray = _data.SafeGet<IIntParameterArray>("LimitTrace");
			_limitStateArray = _data.SafeGet<IBooleanParameterArray>("LimitDisplay");
			_description = _data.SafeGet<IListParameter>("LimitDescription");
			_comment = _data.SafeGet<IListParameter>("LimitComment");

			_limFunc = _data.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality"); // lets serialization pass on to limit functionality
			_perMHzState = _data.SafeGet<IBooleanParameter>("PerMHzState");
		}

		#region ILimitSerializer Members

		/// <summary>
		/// A function that writes a limit line to a stream in a file format.
		/// </summary>
		/// <param name="sw">Stream to write to.</param>
		/// <param name="limit">Limit to convert.</param>
		/// <returns>An empty string.</returns>
		public String ExportLimitString(StreamWriter sw, int limit)
		{
			const double hzToMhz = 1e-6;
			const double benchthreshInDbm = 1000.0;
			StringBuilder result = new StringBuilder();
			string resultTypeString = "Upper";
			string yUnitsString;
			string freqInterpString;
			string ampInterpString;
			string relToCfString;
			string relToRlString;
			string marginString;
			string freqOffsetString;
			string ampOffsetString;

			sw.WriteLine("Type, " + resultTypeString);
			sw.WriteLine("X Axis Unit, MHz");
			yUnitsString = YAxisUnitsStateFactory.ConvertYAxisUnitToString(_yAxisUnit);
			sw.WriteLine("Amplitude Unit, " + yUnitsString);
			freqInterpString = _freqInterpArray[limit].Value.ToString();
			sw.WriteLine("Frequency Interpolation, " + freqInterpString);
			ampInterpString = _ampInterpArray[limit].Value.ToString();
			sw.WriteLine("Amplitude Interpolation, " + ampInterpString);
			relToCfString = _relativeToCFArray[limit].Value ? "Relative" : "Fixed";
			sw.WriteLine("X Control, " + relToCfString);
			relToRlString = _relativeToRLArray[limit].Value ? "Relative" : "Fixed";
			sw.WriteLine("Y Control, " + relToRlString);
			if (_marginStateArray[limit].Value)
			{
				marginString = _marginValArray[limit].Value.ToString();
			}
			else
			{
				// A disabled margin is exported as 0. Import turns the margin state on only for a
				// nonzero value, so the on/off state round-trips.
				marginString = "0";
			}
			sw.WriteLine("Margin, " + marginString);
			freqOffsetString = (hzToMhz * _xOffsetArray[limit].Value).ToString();
			sw.WriteLine("X Offset, " + freqOffsetString);
			ampOffsetString = _yOffsetArray[limit].Value.ToString();
			sw.WriteLine("Y Offset, " + ampOffsetString);

			sw.WriteLine("DATA");
			double candidateParam;
			double candidateY;
			double[] limitControlParam = ((IParameter<ListValue>)_limitControlArray[limit]).Value.ToArray();
			double[] upperLimit = ((IParameter<ListValue>)_upperLimitArray[limit]).Value.ToArray();
			// Bench detection must use the dBm values. ConvertFromDbm rewrites upperLimit in
			// place, so the copy has to be taken before the conversion.
			double[] benchLimitPreConversion = (double[])upperLimit.Clone();

			YAxisConversion.ConvertFromDbm(upperLimit, _yAxisUnit, _impedance);

			// Export limit to ASCII file; a bench is written as a single empty line.
			bool lastWasBench = false;
			for (int i = 0; i < limitControlParam.Length; ++i)
			{
				candidateY = benchLimitPreConversion[i];
				// A point stored at exactly 1000 dBm marks a bench (a gap in the limit). Those
				// points are never written as data.
				if (candidateY == benchthreshInDbm)
				{
					// A run of bench points becomes one blank line, so two or three bench points
					// in a row still produce only one empty line.
					if (!lastWasBench)
					{
						lastWasBench = true;
						sw.WriteLine("");
					}
				}
				else
				{
					candidateParam = limitControlParam[i];
					// X is written in MHz to match the "X Axis Unit, MHz" header. For example,
					// 30e6 Hz is written as "30".
					sw.WriteLine((candidateParam * hzToMhz) + ", " + upperLimit[i]);
					lastWasBench = false;
				}
			}

			// Nothing is appended to result, so this always returns an empty string. All output
			// goes through sw.
			return result.ToString();
		}

		/// <summary>
		/// The description query function for the limit serializer.
		/// </summary>
		/// <param name="limitNum">The limit number to query.</param>
		/// <returns>The resulting string description.</returns>
		public string DescriptionQuery(int limitNum)
		{
			return _limFunc.DescriptionQuery(limitNum);
		}

		/// <summary>
		/// The comment query function for the limit serializer.
		/// </summary>
		/// <param name="limitNum">The limit number to query.</param>
		/// <returns>The resulting string comment.</returns>
		public string CommentQuery(int limitNum)
		{
			return _limFunc.CommentQuery(limitNum);
		}


		/// <summary>
		/// A function that imports a limit line from a file format.
		/// </summary>
		/// <param name="limit">Limit to receive.</param>
		/// <param name="text">The string text to import.</param>
		/// <exception cref="Exception">This function may throw a System.Exception if there is a problem.</exception>
		public void ImportLimitString(int limit, string text)
		{
			Regex kvcParser = new Regex(@"\s*,\s*"); // key, value parser
			Regex fieldGetter = new Regex(@"\s+"); // key, space, rest of key
			Regex mightBeFreqInterp = new Regex(@"freq\w* int\w*");
			Regex mightBeAmpInterp = new Regex(@"amp\w* int\w*");

			string[] lines = text.Split(new string[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None);
			// A file whose first line is exactly "[DESCRIPTION]" is read as the older key=value
			// format.
			if (lines[0].Equals("[DESCRIPTION]"))
			{
				ImportOldLimitString(limit, text);
				return;
			}
			else
			{
				double mhzInHz = 1.0E6;
				bool isBench = false;
				XYList xyList = new XYList(double.PositiveInfinity);
				// The layout is fixed by position. Line 1 is the description and line 2 is the
				// comment. Lines 3 and 4 are skipped, and keys are read from line 5 on. A file
				// with fewer than three lines throws here.
				_limFunc.DescriptionCommand(limit + 1, lines[1].Trim(' ', '"', '\t'));
				_limFunc.CommentCommand(limit + 1, lines[2].Trim(' ', '"', '\t'));

				AntennaAmplitudeUnit ampUnitStated = (AntennaAmplitudeUnit)0;

				// The header keys and the data points share one loop. An "X Axis Unit" line only
				// affects the points and X offsets that come after it.
				for (int line = 5; line < lines.Length; ++line)
				{
					string[] keyAndValues = kvcParser.Split(lines[line].Trim());
					if (keyAndValues[0] == "")
					{
						// Blank lines before the first point are ignored. After a point, a blank
						// line arms a bench for the next point.
						if (xyList.Length > 0 && !isBench)
						{
							isBench = true;
						}
					}
					else if (keyAndValues.Length == 2)
					{

						if (double.TryParse(keyAndValues[0], out double result))
						{  // line is defining a limit point
							if (isBench)
							{
								// Closes the gap with two points at the default (+infinity)
								// amplitude. For example, if the last point was at 30 MHz and the
								// next is at 50 MHz, the pairs (30e6, +inf) and (50e6, +inf) are
								// added before (50e6, y).
								xyList.Add(new XYPair(xyList.LastX, xyList.DefaultValue));
								xyList.Add(new XYPair(mhzInHz * double.Parse(keyAndValues[0]), xyList.DefaultValue));
								isBench = false;
							}

							if (double.TryParse(keyAndValues[0], out double resultX) && double.TryParse(keyAndValues[1], out double resultY))
							{
								xyList.Add(new XYPair(mhzInHz * resultX, resultY));
							}

						}
						else
						{
							string key = fieldGetter.Replace(keyAndValues[0].ToLower(), " ");  // force to lower case and
							string value = keyAndValues[1].ToLower();  // remove any duplicate whitespace.
							if (key == "type")  // add any code concerning limit type here when we
							{  // have more than 1 limit type.
								xyList.DefaultValue = double.PositiveInfinity; ;
							}
							else if (key == "x axis unit" || key == "x-axis unit")
							{
								mhzInHz = UnitString.Convert(keyAndValues[1]);
							}
							else if (key == "amplitude unit")
							{
								// A value of "db" maps to the same unit as enum value 0. Any other
								// value goes through the y-axis unit converter.
								ampUnitStated = ( value == "db" ) ? (AntennaAmplitudeUnit)0 : YAxisUnitsStateFactory.ConvertStringToYAxisUnit( value );
								// Whether the stated unit is per-MHz must match the current PerMHz
								// state. A mismatch throws before anything is deleted.
								if (_perMHzState.Value != PerMHzUtilities.IsPerMHz(ampUnitStated))
								{
									throw new Exception( string.Format( MessageResource.MsgImportRelUnitMismatch, _perMHzState.Value ? EnumDisplayNames.CommonOff : EnumDisplayNames.CommonOn ) );
								}

								// emi limit exported files (.lim) are not loadable due to unit mismatch
								_limFunc.DeleteLimit(limit + 1);
							}
							else if (mightBeFreqInterp.IsMatch(key))
							{
								// Any value other than "log..." gives Lin. Values shorter than
								// three characters make Substring throw.
								_freqInterpArray[limit].Value = (value.Substring(0,3) == "log" ? EnumLogLin.Log : EnumLogLin.Lin);
							}
							else if (mightBeAmpInterp.IsMatch(key))
							{
								// The default here is the reverse of frequency interpolation:
								// anything other than "lin..." gives Log.
								_ampInterpArray[limit].Value = (value.Substring(0, 3) == "lin" ? EnumLogLin.Lin : EnumLogLin.Log);
							}
							else if (key.StartsWith("x cont", StringComparison.InvariantCultureIgnoreCase))
							{
								_relativeToCFArray[limit].Value = (value.Substring(0, 3) == "rel");
							}
							else if (key.StartsWith("y cont", StringComparison.InvariantCultureIgnoreCase))
							{
								_relativeToRLArray[limit].Value = (value.Substring(0, 3) == "rel");
							}
							else if (key == "margin")
							{
								double marginVal;
								if (double.TryParse(value, out marginVal))
								{
									_marginStateArray[limit].Value = (marginVal != 0);
								}
								_marginValArray[limit].Value = marginVal;
							}
							else if (key == "x offset")
							{
								double valueD;
								if (double.TryParse(value, out valueD))
								{
									_xOffsetArray[limit].Value = valueD*mhzInHz;
								}
							}
							else if (key == "y offset")
							{
								double valueD;
								if (double.TryParse(value, out valueD))
								{
									_yOffsetArray[limit].Value = valueD;
								}
							}
							else if (key != "data")
							{
								throw new Exception("Import limit : Don't understand \"" + key + "\"");
							}
						}
					}
				}
				// Convert the field strengths from dBm to whatever units we're using.

				_limFunc.ConvertBuildFromXY(limit + 1, xyList, ampUnitStated);

				// set limit on
				_limitStateArray[limit].Value = true;
			}
		}

		/// <summary>
		/// A function that imports a limit line from a file format.
		/// </summary>
		/// <param name="limit">Limit to receive.</param>
		/// <param name="text">The string text to import.</param>
		/// <exception cref="Exception">This function may throw a System.Exception if there is a problem.</exception>
		public void ImportOldLimitString(int limit, string text)
		{
			Regex kvp = new Regex(@"\s*=\s*"); // key = value pair
			Regex parseKey = new Regex(@"\s+");
			Regex parseFreqAmpOffset = new Regex(@"\s+");  // delimiter is whitespace

			string[] lines = text.Split(new string[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None);

			// The old format always clears and enables the limit up front, whether or not it
			// states a unit.
			_limFunc.DeleteLimit(limit + 1);
			_limitStateArray[limit].Value = true;		// maintaining prior behavior

			double priorHzInput = 1.0E6;	// MHz in old format
			double freqOffset = 0.0;
			XYList xyList = new XYList(double.PositiveInfinity);
			
			_limFunc.DescriptionCommand(limit + 1, lines[1].Trim(' ', '"', '\t'));			// index 0 has "[DESCRIPTION]" in it
			int ln;

			AntennaAmplitudeUnit ampUnitStated = (AntennaAmplitudeUnit)0;
			// The pre-increment starts the scan at line 2, because lines 0 and 1 hold the tag and
			// the description. If there is no "[DATA]" line, ln ends at lines.Length and no data
			// is read.
			for (ln=1; ++ln < lines.Length; )
			{  // for each line in file...
				if ( lines[ln] == "[DATA]")
				{
					break;  // ...until we reach the [DATA] tag.
				}

				string[] keyAndValue = kvp.Split(lines[ln].Trim());

				if (keyAndValue.Length == 2)
				{  // if the line is a key and value separated by "="...
					string key = parseKey.Replace(keyAndValue[0].ToLower(), " ");  // force to lower case and
					string value = keyAndValue[1].ToLower();  // remove any duplicate whitespace.
					switch (key)
					{
						case "header":
						case "delimiter":
							// skip it because we handled the description already
							break;

						case "frequency unit":  // only matters for the data lines, so it must appear before "[DATA]".
							priorHzInput = UnitString.Convert(keyAndValue[1]);
							break;

						case string nameKey when nameKey.Contains("limit line name"):
							_limFunc.DescriptionCommand( limit + 1, value.Trim(' ', '"', '\t') );		// remove surrounding punctuation that isn't in old format description
							break;

						// Case convert the Amplitude Unit from String to VSA compatible Enumeration
						case "amplitude unit":
							switch (value)
							{
								case "a":
									ampUnitStated = (AntennaAmplitudeUnit)4;
									break;
								case "dbm":
									ampUnitStated = (AntennaAmplitudeUnit)0;
									break;
								case "dbma":
									ampUnitStated = (AntennaAmplitudeUnit)7;
									break;
								case "dbmv":
									ampUnitStated = (AntennaAmplitudeUnit)5;
									break;
								case "dbua":
									ampUnitStated = (AntennaAmplitudeUnit)8;
									break;
								case "dbuv":
									ampUnitStated = (AntennaAmplitudeUnit)6;
									break;
								case "v":
									ampUnitStated = (AntennaAmplitudeUnit)3;
									break;
								case "w":
									ampUnitStated = (AntennaAmplitudeUnit)2;
									break;
								case "dbpw":
									ampUnitStated = (AntennaAmplitudeUnit)10;
									break;
								// An unrecognised unit string falls back to the same unit as
								// "dbuv".
								default:
									ampUnitStated = (AntennaAmplitudeUnit)6;
									break;
							}
							break;

						case "margin":
							double marginVal;
							// Unlike the newer format, an unparsable margin leaves both the margin
							// state and the margin value unchanged.
							if (double.TryParse(value, out marginVal))
							{
								_marginStateArray[limit].Value = (marginVal != 0);
								_marginValArray[limit].Value = marginVal;
							}
							break;

						case "frequency interpolation":
							_freqInterpArray[limit].Value = (value.Substring(0, 3) == "log" ? EnumLogLin.Log : EnumLogLin.Lin);
							break;
						case "amplitude interpolation":
							_ampInterpArray[limit].Value = (value.Substring(0, 3) == "lin" ? EnumLogLin.Lin : EnumLogLin.Log);
							break;
						case "domain":
							break;
						case "type":
							xyList.DefaultValue = double.PositiveInfinity;
							break;
						case "mode":
							// "mode" sets both the X and Y relative flags together. Any value
							// other than "fixed" makes both of them relative.
							if (value == "fixed")
							{
								_relativeToCFArray[limit].Value = false;
								_relativeToRLArray[limit].Value = false;
							}
							else
							{
								_relativeToCFArray[limit].Value = true;
								_relativeToRLArray[limit].Value = true;
							}
							break;
						default:
							// Any unknown key aborts the import. Only lines that split into
							// exactly two parts on "=" reach this switch.
							throw new Exception( "Import limit : Don't understand \"" + key + "\"" );

					}
				}
			}

			// Each data line is read as start frequency, start amplitude, end frequency, end
			// amplitude. The buffer is reused from line to line.
			double[] datapoint = new double[4];
			while ( ++ln < lines.Length )
			{  // go on to parse the data lines only.
				string[] freqAmpOffsets = parseFreqAmpOffset.Split( lines[ln].Trim() );
				// Lines that do not have exactly four whitespace-separated fields are skipped. So
				// are lines with any unparsable field.
				if (freqAmpOffsets.Length == 4)
				{ 
					// convert freqs to Hz, amps unchanged
					bool isValidDp = true;
					for (int i = 0; i < 4; i++)
					{
						if (!double.TryParse(freqAmpOffsets[i], out datapoint[i])) {
							isValidDp = false;
						}
					}
					if (isValidDp) {
						datapoint[0] *= priorHzInput;  // convert MHz -> Hz
						datapoint[2] *= priorHzInput;  // convert MHz -> Hz
						// freqOffset is never changed from 0.0 in this method, so these additions
						// leave the amplitudes as they are.
						datapoint[1] += freqOffset;    // add offset
						datapoint[3] += freqOffset;    // add offset
						// A segment that starts beyond the previous end leaves a gap. For example,
						// an end at 30 MHz followed by a start at 50 MHz adds (30e6, +inf) and
						// (50e6, +inf).
						if ( xyList.Length > 0 && xyList[xyList.Length-1].X < datapoint[0] )
						{  // In this old text format, a gap between segments behaves like a bench in the new format.
							xyList.Add( new XYPair( xyList[xyList.Length-1].X, xyList.DefaultValue ) );
							xyList.Add( new XYPair( datapoint[0], xyList.DefaultValue ) );
						}

						// The start point is skipped when its amplitude equals the last stored
						// one. This keeps joined segments from producing duplicate points.
						if ( xyList.Length == 0 || xyList[xyList.Length-1].Y != datapoint[1] )  
						{
							xyList.Add( new XYPair( datapoint[0], datapoint[1] ) );
						}

						// When the start and end frequency are equal, the line is vertical and
						// only the start point is kept.
						if ( datapoint[0] != datapoint[2] )
						{  // vertical lines are stored at only one frequency in this format
							xyList.Add( new XYPair( datapoint[2], datapoint[3] ) );
						}
					}
				}
			}
			// Convert the field strengths from dBm to whatever units we're using.
			_limFunc.ConvertBuildFromXY( limit+1,xyList, ampUnitStated );
		}
		#endregion
	}

}
