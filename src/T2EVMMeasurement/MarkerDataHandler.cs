/*
 * Keeps marker positions on the result traces of a measurement and converts each marker's x
 * between its display unit and the integer index used to read the "MeasReadFetch" result lists.
 * The display unit is a subcarrier index, a frequency, a time, or a time scaled by 3e8. Settings
 * in the shared data dictionary are read on every call: FFTSize, Radio BW, Carrier Mode, Center
 * Frequency and the scale types. From them the code derives tsamp, coefFreq and the center index,
 * and the converters rely on those values. Peak searches choose an index on the marker's trace and
 * write the marker's x. The event overrides then keep the per-marker subcarrier array in step with
 * x whenever x, marker type or marker state changes. Y readouts index the result lists by that
 * subcarrier, and delta markers report differences against their reference marker only when the
 * two traces form a compatible pair.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using T2EVMMeasurement;

namespace BriroDor.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Extends MarkerDataHandlerBase with a second per-marker position, the integer subcarrier
	/// index, kept alongside the base class's x values. Most methods rebuild tsamp, coefFreq and
	/// center from the dictionary on each call instead of caching them, so a settings change is
	/// seen at once.
	/// </summary>
	public class MarkerDataHandler: MarkerDataHandlerBase
	{
		public static readonly int MARKER_NUM = 12;
		#region MarkerNextPeakMode Type Definition
		/// <summary>
		/// Search modes read by GetPeakIndex. AllMax and AllMin scan the whole trace. NextAll finds
		/// the highest point still below the marker's current level anywhere on the trace, and
		/// NextRight and NextLeft do the same on one side of the marker only.
		/// </summary>
		public enum MarkerNextPeakSearchMode
		{
			AllMax,
			AllMin,
			NextAll,
			NextRight,
			NextLeft
		}
		#endregion
		#region Variable Definitions
		/// <summary>
		/// Per-marker integer index into the marker's result list, read by GetMarkerXIndex and
		/// GetMarkerAbsYPosList and rewritten from the absolute x by
		/// updateSubCarrierArrayFromXArray. It stays unset until InitializeLocal has run.
		/// </summary>
		private IIntParameterArray m_markerXSubCarrierArray;
		#endregion

		#region Construction
		public MarkerDataHandler(int markerCount, IDataDictionary dic)
			: base(markerCount, dic)
		{ }
		#endregion
		#region Initialization

		/// <summary>
		/// Runs the base initialization first, then looks up the subcarrier array; every method
		/// that reads m_markerXSubCarrierArray depends on this having happened.
		/// </summary>
		override protected void InitializeLocal()
		{
			base.InitializeLocal();
			m_markerXSubCarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("MarkerXSubCarrier");
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Absolute markers report their absolute x. Delta markers report their absolute x minus
		/// the reference marker's absolute x, but only when CheckXDiffMarkerValid accepts the pair
		/// of traces. Any other trace pair, and any other marker type, yields NaN.
		/// </summary>
		public override double GetMarkerScpiX(int index)
		{
			if (GetMarkerType(index) == MarkerType.Absolute)
			{
				return GetMarkerAbsXPosition(index);
			}
			else if (GetMarkerType(index) == MarkerType.Delta)
			{
				// GetMarkerReference returns a one-based marker number, so one is subtracted to
				// index the arrays.
				int refMarkerIndex = GetMarkerReference(index) - 1;
				IEnumParameter traceTypeEnum = MarkerTraceDataArray[index];
				IEnumParameter refTraceTypeEnum = MarkerTraceDataArray[refMarkerIndex];
				MarkerTrace traceType = (MarkerTrace)traceTypeEnum.Value;
				MarkerTrace refTraceType = (MarkerTrace)refTraceTypeEnum.Value;
				if (CheckXDiffMarkerValid(traceType, refTraceType))
				{
					return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refMarkerIndex);
				}
				return Double.NaN;
			}
			return Double.NaN;
		}

		/// <summary>
		/// Reports the stored subcarrier index rather than the display x, or NaN for a marker that
		/// is off. The value is only as current as the last subcarrier update.
		/// </summary>
		public override double GetMarkerXIndex(int index)
		{
			if (GetMarkerType(index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Off)
				return Double.NaN;

			return (double)m_markerXSubCarrierArray[index].Value;
		}

		/// <summary>
		/// Gives the same list as GetMarkerYList: one value for most traces, two for Polar, and NaN
		/// values when the marker is neither absolute nor delta.
		/// </summary>
		public override ListValue GetMarkerScpiYList(int index)
		{
			return GetMarkerYList(index);		
		}
		#endregion

		#region Special X Related Methods

		/// <summary>
		/// Turns a trace point index into display x for the marker's trace type. Carrier-axis
		/// traces and MERVsTime use the index unchanged, while MERVsCarr in frequency scale and the
		/// two time traces convert it; unlisted types give 0. TraceIndexFromAbsX performs the
		/// inverse conversion.
		/// </summary>
		protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
		{
			IEnumParameter traceTypeData = MarkerTraceDataArray[markerIndex];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			double x = 0.0;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			// tsamp is a fixed constant when Radio BW is 1700000, and 7/(8·radioBw) otherwise; for
			// 8000000 this gives 7/64e6 = 1.09375e-7.
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			// coefFreq is the frequency spacing between adjacent indices: for fftsize 8192 at
			// Radio BW 8000000 it is 1/(8192 × 1.09375e-7) ≈ 1116.07.
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			// center is the middle index of the carrier grid. Outside Extended mode,
			// (fftsize·213/256 + 1)/2 uses integer division, so 8192 gives (6816 + 1)/2 = 3408.
			// Extended mode uses fixed values for three sizes, each half of the point count
			// PeakSearch uses, e.g. 6913/2 = 3456 for 8192.
			int center;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						center = 3456;
						break;
					case 16384:
						center = 6960;
						break;
					case 32768:
						center = 13920;
						break;
					default:
						center = (fftsize * 213 / 256 + 1) / 2;
						break;
				}
			}
			else
			{
				center = (fftsize * 213 / 256 + 1) / 2;
			}
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					x = xIndex;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
					{
						x = xIndex;
					}
					else
					{
						// Index center lands on centerFreq: with the numbers above, index 3409
						// maps to centerFreq + 1116.07 and 3407 to centerFreq − 1116.07.
						x = centerFreq - ((double)center - xIndex) * coefFreq;
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
					{
						// The time traces put index fftsize/2 at zero: with fftsize 8192, index
						// 4096 gives 0 and 4097 gives one tsamp. The other view multiplies the
						// result by 3e8.
						x = (xIndex - (double)fftsize / 2) * tsamp;
					}
					else
					{
						x = (xIndex - (double)fftsize / 2) * tsamp * 3e8;
					}
					break;
				default:
					x = 0;
					break;
			}
			return x;
		}

		/// <summary>
		/// Default x for the selected marker. It is 0 for every trace type except MERVsCarr in
		/// frequency scale, where it is the left band edge, centerFreq minus half the carrier
		/// bandwidth.
		/// </summary>
		protected override double MarkerDefaultPosition()
		{
			int markerIndex = SelectedMarker.Value - 1;
			IEnumParameter traceTypeData = MarkerTraceDataArray[markerIndex];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			double position;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			// Radio BW values not listed in the switch keep this default half-bandwidth. For
			// listed values, Extended mode picks a bandwidth by whether fftsize is 8192, and the
			// other carrier mode uses one value per Radio BW.
			double halfBandwidth = CCHar.carrier_bw_7_61MHz / 2.0;
			switch (radioBw)
			{
				case 1700000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_1_56MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_1_57MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_1_54MHz / 2.0;
					}
					break;
				case 5000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_4_82MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_4_85MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_4_75MHz / 2.0;
					}
					break;
				case 6000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_5_79MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_5_83MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_5_71MHz / 2.0;
					}
					break;
				case 7000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_6_75MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_6_8MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_6_66MHz / 2.0;
					}
					break;
				case 8000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_7_71MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_7_77MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_7_61MHz / 2.0;
					}
					break;
				case 10000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_9_64MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_9_71MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_9_51MHz / 2.0;
					}
					break;
			}
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
				case MarkerTrace.Amp2VsTime:
					position = 0;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
					{
						position = 0;
					}
					else
					{
						position = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - halfBandwidth;
					}
					break;
				default:
					position = 0;
					break;
			}
			return position;
		}

		/// <summary>
		/// Places marker index at the start of its trace's x range. That is 0 on carrier-axis
		/// traces and on MERVsCarr in carrier scale, centerFreq − halfBandwidth in frequency scale,
		/// and the first time point for AmpVsTime and Amp2VsTime. Only the time traces also reset
		/// the subcarrier index; for the other types it is left unchanged. MarkerStateValueChanged
		/// calls this when a marker was previously off.
		/// </summary>
		public void initializeXArrayFromMarkerTrace(int index)
		{
			IEnumParameter traceTypeData = MarkerTraceDataArray[index];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			// Same bandwidth selection as MarkerDefaultPosition; the two tables have to change
			// together.
			double halfBandwidth = CCHar.carrier_bw_7_61MHz / 2.0;
			switch (radioBw)
			{
				case 1700000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_1_56MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_1_57MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_1_54MHz / 2.0;
					}
					break;
				case 5000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_4_82MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_4_85MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_4_75MHz / 2.0;
					}
					break;
				case 6000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_5_79MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_5_83MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_5_71MHz / 2.0;
					}
					break;
				case 7000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_6_75MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_6_8MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_6_66MHz / 2.0;
					}
					break;
				case 8000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_7_71MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_7_77MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_7_61MHz / 2.0;
					}
					break;
				case 10000000:
					if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
					{
						if (fftsize == 8192)
						{
							halfBandwidth = CCHar.carrier_bw_9_64MHz / 2.0;
						}
						else
						{
							halfBandwidth = CCHar.carrier_bw_9_71MHz / 2.0;
						}
					}
					else
					{
						halfBandwidth = CCHar.carrier_bw_9_51MHz / 2.0;
					}
					break;
			}
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					MarkerXDataArray[index].Value = (double)0;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
					{
						MarkerXDataArray[index].Value = (double)0;
					}
					else
					{
						MarkerXDataArray[index].Value = centerFreq - halfBandwidth;
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
					{
						// -fftsize/2 is integer division before the cast, so fftsize 8192 at
						// 8000000 gives −4096 × 1.09375e-7 = −4.48e-4. TraceIndexFromAbsX maps
						// this x back to index 0, which matches the subcarrier reset below.
						MarkerXDataArray[index].Value = (double)(-fftsize / 2) * tsamp;
					}
					else
					{
						MarkerXDataArray[index].Value = (double)(-fftsize / 2) * tsamp * 3e8;
					}
					m_markerXSubCarrierArray[index].Value = 0;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Re-expresses a MERVsCarr marker's x after XScaleType has changed. If the setting now
		/// reads Carrier, the stored x is taken as a frequency and turned into an index; otherwise
		/// the stored x is taken as an index and turned into a frequency. The caller must invoke it
		/// only after the setting has changed.
		/// </summary>
		public void updateMERXArrayFromXcaleType(int index)
		{
			// The DataTouched handler is detached while x is rewritten, so
			// MarkerXDataTouchedOrChanged does not run for this internal change; it is attached
			// again at the end.
			MarkerXDataArray[index].DataTouched -= MarkerXDataTouchedOrChanged;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			int center;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						center = 3456;
						break;
					case 16384:
						center = 6960;
						break;
					case 32768:
						center = 13920;
						break;
					default:
						center = (fftsize * 213 / 256 + 1) / 2;
						break;
				}
			}
			else
			{
				center = (fftsize * 213 / 256 + 1) / 2;
			}
			if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
			{
				// Example at 8000000, fftsize 8192 and center 3408: a frequency of centerFreq + 2
				// × 1116.07 becomes 3408 − round(−2) = 3410.
				MarkerXDataArray[index].Value = (double)(center - (int)Math.Round((centerFreq - MarkerXDataArray[index].Value) / coefFreq));
			}
			else
			{
				MarkerXDataArray[index].Value = centerFreq - (center - MarkerXDataArray[index].Value) * coefFreq;
			}
			MarkerXDataArray[index].DataTouched += MarkerXDataTouchedOrChanged;
		}

		/// <summary>
		/// Switches a time-trace marker's x between the time view and the 3e8-scaled view after
		/// XScaleTypeForCirView has changed. If the setting now reads Time the value is divided by
		/// 3e8, otherwise multiplied. The touch handler is detached around the write, as in
		/// updateMERXArrayFromXcaleType.
		/// </summary>
		public void updateCirViewXArrayFromXcaleType(int index)
		{
			MarkerXDataArray[index].DataTouched -= MarkerXDataTouchedOrChanged;
			if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
			{
				MarkerXDataArray[index].Value = MarkerXDataArray[index].Value / 3e8;
			}
			else
			{
				MarkerXDataArray[index].Value = MarkerXDataArray[index].Value * 3e8;
			}
			MarkerXDataArray[index].DataTouched += MarkerXDataTouchedOrChanged;
		}

		/// <summary>
		/// Converts a marker's x after its trace type changed, taking
		/// MarkerTraceDataArray[index].PreviousValue as the trace it came from. Carrier-axis
		/// targets receive an index, MERVsCarr an index or a frequency per XScaleType, and time
		/// targets a time or scaled value. A change between two traces of the same group leaves x
		/// as it is. The subcarrier index is written only when subcarrUpdateFlag is set.
		/// </summary>
		public void updateXArrayFromMarkerTrace(int index, bool subcarrUpdateFlag)
		{

			IEnumParameter traceTypeData = MarkerTraceDataArray[index];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			int center;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						center = 3456;
						break;
					case 16384:
						center = 6960;
						break;
					case 32768:
						center = 13920;
						break;
					default:
						center = (fftsize * 213 / 256 + 1) / 2;
						break;
				}
			}
			else
			{
				center = (fftsize * 213 / 256 + 1) / 2;
			}
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					// Leaving a time trace: the time or scaled value is converted back onto the
					// carrier grid.
					if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime ||
						(MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.Amp2VsTime)
					{
						if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
						{
							// Time points map onto the carrier grid by scaling with 213/256. For
							// example, x = 0 is index 4096 for fftsize 8192, and (4096 + 1) × 213
							// / 256 = 3408 in integer arithmetic, the center outside Extended
							// mode.
							int subc = fftsize / 2 + (int)Math.Round(MarkerXDataArray[index].Value / tsamp);
							subc = subc == 0 ? 0 : (subc + 1) * 213 / 256;
							MarkerXDataArray[index].Value = (double)subc;
						}
						else
						{
							int subc = fftsize / 2 + (int)Math.Round(MarkerXDataArray[index].Value / tsamp / 3e8);
							subc = subc == 0 ? 0 : (subc + 1) * 213 / 256;
							MarkerXDataArray[index].Value = (double)subc;
						}
					}
					else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr)
					{
						// Only a frequency-scale MERVsCarr x needs converting back to an index; in
						// carrier scale it already is one.
						if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
						{
							int subc = center - (int)Math.Round((centerFreq - MarkerXDataArray[index].Value) / coefFreq);
							MarkerXDataArray[index].Value = (double)subc;
						}
					}
					if (subcarrUpdateFlag)
					{
						// The subcarrier index becomes the new x, truncated to int.
						m_markerXSubCarrierArray[index].Value = (int)MarkerXDataArray[index].Value;
					}
					break;
				case MarkerTrace.MERVsCarr:
					if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime ||
						(MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.Amp2VsTime)
					{
						// Same time-to-carrier mapping as in the branch above; the result is then
						// written in the target's own scale.
						int subc = 0;
						if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
						{
							subc = fftsize / 2 + (int)Math.Round(MarkerXDataArray[index].Value / tsamp);
						}
						else
						{
							subc = fftsize / 2 + (int)Math.Round(MarkerXDataArray[index].Value / tsamp / 3e8);
						}
						subc = subc == 0 ? 0 : (subc + 1) * 213 / 256;
						if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
						{
							MarkerXDataArray[index].Value = (double)subc;
						}
						else
						{
							MarkerXDataArray[index].Value = centerFreq - (center - subc) * coefFreq;
						}
					}
					else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue != MarkerTrace.MERVsCarr)
					{
						if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
						{
							MarkerXDataArray[index].Value = centerFreq - (center - MarkerXDataArray[index].Value) * coefFreq;
						}
					}
					// In carrier scale the subcarrier index is x itself; in frequency scale it is
					// the frequency converted back to an index.
					if (subcarrUpdateFlag)
					{
						if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
						{
							m_markerXSubCarrierArray[index].Value = (int)MarkerXDataArray[index].Value;
						}
						else
						{
							// The subcarrier is the centre carrier offset by the rounded number of
							// carriers between the frequency and centerFreq.
							m_markerXSubCarrierArray[index].Value = center - (int)Math.Round((centerFreq - MarkerXDataArray[index].Value) / coefFreq);
						}
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					// Coming from a non-time trace, the carrier index is spread back over the FFT
					// with 256/213 and offset by one, the reverse of the mapping above. For
					// example, 3408 × 256 / 213 − 1 = 4095, which then sits one tsamp before zero.
					if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue != MarkerTrace.AmpVsTime &&
						(MarkerTrace)MarkerTraceDataArray[index].PreviousValue != MarkerTrace.Amp2VsTime)
					{
						int subc;
						if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr)
						{
							if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
							{
								subc = center - (int)Math.Round((centerFreq - MarkerXDataArray[index].Value) / coefFreq);
								// Zero stays zero rather than becoming −1.
								subc = subc == 0 ? 0 : (subc) * 256 / 213 - 1;
							}
							else
							{
								// In carrier scale x is already an index. NaN is treated as 0, and
								// the short-circuit keeps the int cast from being applied to NaN.
								subc = Double.IsNaN(MarkerXDataArray[index].Value) || (int)MarkerXDataArray[index].Value == 0 ? 0 : (int)MarkerXDataArray[index].Value * 256 / 213 - 1;
							}
							if (subcarrUpdateFlag)
							{
								m_markerXSubCarrierArray[index].Value = subc;
							}
							// The factor chooses between the time view (1.0) and the 3e8-scaled
							// view.
							MarkerXDataArray[index].Value = (double)(subc - fftsize / 2) * tsamp * (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time) ? 1.0 : 3e8);
						}
						else
						{
							// From a carrier-axis trace x is already an index; it goes through the
							// same 256/213 mapping, with zero kept at zero.
							int subcFromMarkerTrace = MarkerXDataArray[index].Value == (double)0 ? 0 : (int)MarkerXDataArray[index].Value * 256 / 213 - 1;
							if (subcarrUpdateFlag)
							{
								m_markerXSubCarrierArray[index].Value = subcFromMarkerTrace;
							}
							MarkerXDataArray[index].Value = (double)(subcFromMarkerTrace - fftsize / 2) * tsamp * (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time) ? 1.0 : 3e8);
						}
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Returns the raw stored x in whatever unit the marker's trace and scale currently use,
		/// unlike GetMarkerScpiX, which works from absolute positions and handles delta and off
		/// markers.
		/// </summary>
		public double GetMarkerXData(int index)
		{
			return MarkerXDataArray[index].Value;
		}

		#endregion

		#region Peak Search Related Methods

		// markerPos need to be the peak search start point
		private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
		{
			// Finds a peak on the result list of one-based marker markrNum, starting at trace
			// index markPos, and writes the marker's x. The list is chosen by GetResultTraceIndex.
			// List 9 is cut to MERTotalNum points and list 2 is reduced to one value per pair. How
			// x is written afterwards depends on the list and on whether the marker is a delta
			// marker.
			SAListParameterArray<float> traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
			int traceIndex = GetResultTraceIndex(markrNum - 1);
			ListValue trace;

			if (traceIndex != 9)
			{
				trace = traceArray[traceIndex].Value;
			}
			else
			{
				// Only the first MERTotalNum values of list 9 are copied, so the search cannot
				// land beyond them.
				int markerInt = (int)_dataDictionary.SafeGet<IIntParameter>("MERTotalNum").Value;
				float[] markerFloat = new float[markerInt];
				for (int j = 0; j < markerInt; j++)
				{
					markerFloat[j] = traceArray[9].Value[j];
				}
				trace = new ListValue((Array)markerFloat);
			}

			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			// total is the number of points on the carrier grid: 8192 × 213 / 256 + 1 = 6817
			// outside Extended mode and 6913 in it. center is half of that, 3408 or 3456.
			int total;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						total = 6913;
						break;
					case 16384:
						total = 13921;
						break;
					case 32768:
						total = 27841;
						break;

					default:
						total = fftsize * 213 / 256 + 1;
						break;
				}
			}
			else
			{
				total = fftsize * 213 / 256 + 1;
			}
			int center = total / 2;
			if (traceIndex == 2)
			{
				// Polar data holds two values per point. Each pair becomes the sum of the squares
				// of its two values, and at most total pairs are used, so the search runs over
				// those magnitudes.
				int num = total > trace.Length / 2 ? trace.Length / 2 : total;
				float[] newTrace = new float[num];
				for (int i = 0; i < newTrace.Length; i++)
				{
					newTrace[i] = (float)trace[i * 2] * (float)trace[i * 2] + (float)trace[i * 2 + 1] * (float)trace[i * 2 + 1];
				}

				ListValue polarTrace = new ListValue((Array)newTrace);

				// The index found is a pair index, which MarkerAbsXFromXIndex passes through
				// unchanged for Polar.
				double index = GetPeakIndex(markPos, searchMode, polarTrace);

				// A delta marker's x is its offset from its reference marker.
				double x = MarkerAbsXFromXIndex(markrNum - 1, index);
				if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
					x -= MarkerAbsXArray[GetMarkerReference(markrNum - 1) - 1].Value;
				MarkerXDataArray[markrNum - 1].Value = x;
			}
			else
			{
				// A non-delta marker takes its x from the found index straight away; the switch
				// below then handles each list.
				double index = GetPeakIndex(markPos, searchMode, trace);
				if (!MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
				{
					MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromXIndex(markrNum - 1, index);
				}
				// For a non-delta marker, each case writes MarkerAbsXArray back into x. For a
				// delta marker, each case rebuilds the found point's absolute x in the trace's
				// unit and subtracts the reference marker's absolute x. List 4 and unmapped lists
				// get no further write, so a delta marker on them keeps its previous x.
				switch (traceIndex)
				{
					case 3:
						if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
						{
							int refNum = GetMarkerReference(markrNum - 1);
							if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
							{
								MarkerXDataArray[markrNum - 1].Value = index - MarkerAbsXArray[refNum - 1].Value;
							}
							else
							{
								// Same index-to-frequency formula as MarkerAbsXFromXIndex.
								double absXValue = centerFreq - (center - index) * coefFreq;
								MarkerXDataArray[markrNum - 1].Value = absXValue - MarkerAbsXArray[refNum - 1].Value;
							}
						}
						else
						{
							MarkerXDataArray[markrNum - 1].Value = MarkerAbsXArray[markrNum - 1].Value;
						}
						break;

					case 5:
					case 6:
					case 7:
					case 27:
					case 28:
					case 29:
						if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
						{
							int refNum = GetMarkerReference(markrNum - 1);
							MarkerXDataArray[markrNum - 1].Value = index - MarkerAbsXArray[refNum - 1].Value;
						}
						else
						{
							MarkerXDataArray[markrNum - 1].Value = MarkerAbsXArray[markrNum - 1].Value;
						}
						break;

					case 8:
					case 30:
						if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
						{
							int refNum = GetMarkerReference(markrNum - 1);
							if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
							{
								// Index fftsize/2 is time zero, as in MarkerAbsXFromXIndex.
								double absXValue = (index - (double)fftsize / 2) * tsamp;
								MarkerXDataArray[markrNum - 1].Value = absXValue - MarkerAbsXArray[refNum - 1].Value;

							}
							else
							{
								double absXValue = (index - (double)fftsize / 2) * tsamp * 3e8;
								MarkerXDataArray[markrNum - 1].Value = absXValue - MarkerAbsXArray[refNum - 1].Value;
							}
						}
						else
						{
							MarkerXDataArray[markrNum - 1].Value = MarkerAbsXArray[markrNum - 1].Value;
						}
						break;

					case 9:
						if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
						{
							int refNum = GetMarkerReference(markrNum - 1);
							MarkerXDataArray[markrNum - 1].Value = index - MarkerAbsXArray[refNum - 1].Value;
						}
						else
						{
							MarkerXDataArray[markrNum - 1].Value = MarkerAbsXArray[markrNum - 1].Value;
						}
						break;

					case 4:
					default:
						break;
				}
			}
		}

		////// Public methods for peak search ////////////////////

		public void PeakSearchMax(int markNum)
		{
			// Moves the marker to the highest point of its whole trace, turning the marker on
			// first if it is off.
			if (!GetMarkerState(markNum - 1))
			{
				MarkerStateDataArray[markNum - 1].Value = true;
			}
			// Peak search from start
			int markPos = 0;

			PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
		}

		public void PeakSearchNext(int markNum)
		{
			// Moves the marker to the highest point that is still lower than its current level,
			// searching the whole trace. The marker is turned on first; if its absolute x is NaN
			// the method returns, but the state change remains.
			if (!GetMarkerState(markNum - 1))
			{
				MarkerStateDataArray[markNum - 1].Value = true;
			}
			double markPosX = GetMarkerAbsXPosition(markNum - 1);
			if (Double.IsNaN(markPosX))
			{
				return;
			}
			MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
			// The absolute x is turned back into a trace index and rounded, and the search starts
			// from that index.
			double markPosIndex = TraceIndexFromAbsX(traceType, markPosX);
			PeakSearch(markNum, (int)Math.Round(markPosIndex), MarkerNextPeakSearchMode.NextAll);
		}

		public void PeakSearchNextRight(int markNum)
		{
			// Works like PeakSearchNext but searches only the points right of the marker, from
			// index+1 onward.
			if (!GetMarkerState(markNum - 1))
			{
				MarkerStateDataArray[markNum - 1].Value = true;
			}
			double markPosX = GetMarkerAbsXPosition(markNum - 1);
			if (Double.IsNaN(markPosX))
			{
				return;
			}
			MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
			double markPosIndex = TraceIndexFromAbsX(traceType, markPosX);
			PeakSearch(markNum, (int)Math.Round(markPosIndex), MarkerNextPeakSearchMode.NextRight);
		}

		public void PeakSearchNextLeft(int markNum)
		{
			// Works like PeakSearchNext but searches only the points left of the marker, from
			// index 0 to index−1.
			if (!GetMarkerState(markNum - 1))
			{
				MarkerStateDataArray[markNum - 1].Value = true;
			}
			double markPosX = GetMarkerAbsXPosition(markNum - 1);
			if (Double.IsNaN(markPosX))
			{
				return;
			}
			MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
			double markPosIndex = TraceIndexFromAbsX(traceType, markPosX);
			PeakSearch(markNum, (int)Math.Round(markPosIndex), MarkerNextPeakSearchMode.NextLeft);
		}

		public void PeakSearchMin(int markNum)
		{
			// Moves the marker to the lowest point of its whole trace, turning the marker on first
			// if it is off.
			if (!GetMarkerState(markNum - 1))
			{
				MarkerStateDataArray[markNum - 1].Value = true;
			}
			// Peak search from the begin
			int markPos = 0;

			PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMin);
		}

		public void PeakSearchPkToPk(int markNum)
		{
			// Makes this marker a delta marker and puts its reference marker on the same trace.
			// The reference is then moved to the trace maximum before this marker is moved to the
			// minimum, because the delta branch of PeakSearch subtracts the reference's
			// MarkerAbsXArray value.
			MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
			int refMarkNum = (int)GetMarkerReference(markNum - 1);
			MarkerTraceDataArray[refMarkNum - 1].Value = (MarkerTrace)GetMarkerTrace(markNum - 1);
			PeakSearchMax(refMarkNum);
			PeakSearchMin(markNum);
		}

		private int GetResultTraceIndex(int index)
		{
			// Maps the marker's trace type to its list index in MeasReadFetch;
			// GetMarkerAbsYPosList reads the same indices. MERVsCarr uses list 3 when YScaleType
			// is MER and list 4 otherwise, and unlisted types give 0.
			int traceIndex = 0;
			int trace = GetMarkerTrace(index);
			switch ((MarkerTrace)(trace))
			{
				case MarkerTrace.Polar:
					traceIndex = 2;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER))
					{
						traceIndex = 3;
					}
					else
					{
						traceIndex = 4;
					}
					break;
				case MarkerTrace.AmpVsCarr:
					traceIndex = 5;
					break;
				case MarkerTrace.Amp2VsCarr:
					traceIndex = 27;
					break;
				case MarkerTrace.PhaseVsCarr:
					traceIndex = 6;
					break;
				case MarkerTrace.Phase2VsCarr:
					traceIndex = 28;
					break;
				case MarkerTrace.GDVsCarr:
					traceIndex = 7;
					break;
				case MarkerTrace.GD2VsCarr:
					traceIndex = 29;
					break;
				case MarkerTrace.AmpVsTime:
					traceIndex = 8;
					break;
				case MarkerTrace.Amp2VsTime:
					traceIndex = 30;
					break;
				case MarkerTrace.MERVsTime:
					traceIndex = 9;
					break;
			}
			return traceIndex;
		}

		/// <summary>
		/// Returns the trace index found by a linear scan for the given mode. Start indices are
		/// clamped first: a null or empty trace gives 0, an index at or past the end returns
		/// trace.Length, and a negative index returns 0. Ties keep the first point because the
		/// comparisons are strict, and points that compare as NaN never win. If no point qualifies,
		/// the start index is returned.
		/// </summary>
		private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
		{
            
            if (trace == null || trace.Length == 0)
                return 0;
            if (index >= trace.Length)
			    return trace.Length;
		    if (index < 0)
			    return 0;

		    int startPt = 0;
		    int endPt = 0;
		    float markLevel = 0;
		    float peakLevel = 0;
		    bool findMinPt = false;

		    switch (mode)
		    {
		        case MarkerNextPeakSearchMode.AllMax:
			        startPt = 0;
			        endPt = trace.Length;
			        // With float.MaxValue as the ceiling, every finite point below it qualifies,
			        // so AllMax is a plain maximum.
			        peakLevel = float.MaxValue;
			        break;
		        case MarkerNextPeakSearchMode.AllMin:
			        findMinPt = true;
			        startPt = 0;
			        endPt = trace.Length;
			        peakLevel = float.MaxValue;
			        break;
		        case MarkerNextPeakSearchMode.NextAll:
			        startPt = 0;
			        endPt = trace.Length;
			        // NextAll keeps the full range but caps candidates below the current level.
			        // For example, on [1, 5, 3, 4] from index 1 (level 5) it returns index 3,
			        // whose value is 4.
			        peakLevel = (float)trace[index];
			        break;
		        case MarkerNextPeakSearchMode.NextRight:
			        // Starting after the marker excludes the marker's own point.
			        startPt = index + 1;
			        endPt = trace.Length;
			        peakLevel = (float)trace[index];
			        break;
		        case MarkerNextPeakSearchMode.NextLeft:
			        startPt = 0;
			        // endPt = index excludes the marker's own point; from index 0 the range is
			        // empty and the start index, 0, is returned.
			        endPt = index;
			        peakLevel = (float)trace[index];
			        break;
		    }

		    int peakPoint = index;

		    // AllMin ignores peakLevel and keeps the first smallest value.
		    if (findMinPt)
		    {
			    markLevel = float.MaxValue;
			    for (int i = startPt; i < endPt; ++i)
			    {
				    if ((float)trace[i] < markLevel)
				    {
					    peakPoint = i;
					    markLevel = (float)trace[i];
				    }
			    }
		    }
		    else
		    {
			    markLevel = float.MinValue;
			    // A candidate must be above the best value so far and strictly below peakLevel.
			    for (int i = startPt; i < endPt; ++i)
			    {
				    if ((float)trace[i] > markLevel && (float)trace[i] < peakLevel)
				    {
					    peakPoint = i;
					    markLevel = (float)trace[i];
				    }
			    }
		    }
            return peakPoint;

		}
		#endregion
		
		#region Special Update Methods
		protected override void MarkerStateValueChanged(object sender, EventArgs args)
		{
			// When the marker was off before this change, its x is placed at the start of its
			// trace before the base handler runs.
			int index = MarkerStateDataArray.FindIndex(sender);
			if (!MarkerStateDataArray[index].PreviousValue)
			{
				initializeXArrayFromMarkerTrace(index);
			}
			base.MarkerStateValueChanged(sender, args);
		}

		protected override void MarkerTypeValueChanged(object sender, EventArgs args)
		{
			// After the base handler, the reference marker's subcarrier index is rebuilt from its
			// x if that marker is on, and its y list is read again.
			base.MarkerTypeValueChanged(sender, args);
			int index = MarkerTypeDataArray.FindIndex(sender);
			int refIndex = GetMarkerReference(index) - 1;
			if (MarkerStateDataArray[refIndex].Value)
			{
				updateSubCarrierArrayFromXArray(refIndex);
				GetMarkerAbsYPosList(refIndex);
			}
		}

		protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
		{
			// Whenever a marker's x is touched or changed, its subcarrier index is recomputed from
			// the absolute x after the base handler has run.
			base.MarkerXDataTouchedOrChanged(sender, args);
			int index = MarkerXDataArray.FindIndex(sender);
			updateSubCarrierArrayFromXArray(index);
		}

		protected override void MarkerXIndexDataTouchedOrChanged(Object sender, EventArgs args)
		{
			// The same subcarrier recomputation follows any touch or change of the x index.
			base.MarkerXIndexDataTouchedOrChanged(sender, args);
			int index = MarkerXIndexDataArray.FindIndex(sender);
			updateSubCarrierArrayFromXArray(index);

		}

		public void SubCarrierArrayRelated_ValueChanged(object sender, EventArgs e)
		{
			// markrNum here holds the zero-based index of the selected marker.
			int markrNum = SelectedMarker.Value - 1;
			updateSubCarrierArrayFromXArray(markrNum);
		}

		/// <summary>
		/// Derives the integer subcarrier index from a marker's absolute x for its trace type,
		/// using the same conversion as TraceIndexFromAbsX. When MarkerCoupling is on, it repeats
		/// the derivation for every other marker. Unlisted trace types leave the index unchanged.
		/// </summary>
		private void updateSubCarrierArrayFromXArray(int index)
		{
			int markerTrace = GetMarkerTrace(index);
			MarkerTrace traceType = (MarkerTrace)markerTrace;

			double x = MarkerAbsXArray[index].Value;
			if (x == 0.0) x += 0.0;    // -0.0 to +0.0
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			int center;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						center = 3456;
						break;
					case 16384:
						center = 6960;
						break;
					case 32768:
						center = 13920;
						break;
					default:
						center = (fftsize * 213 / 256 + 1) / 2;
						break;
				}
			}
			else
			{
				center = (fftsize * 213 / 256 + 1) / 2;
			}
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					// Carrier-axis x is already an index; the int cast truncates toward zero.
					m_markerXSubCarrierArray[index].Value = (int)x;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
					{
						// Example at 8000000, fftsize 8192 and center 3408: x = centerFreq − 3 ×
						// 1116.07 gives 3408 − 3 = 3405.
						x = (double)(center - (int)Math.Round((centerFreq - x) / coefFreq, 0));
					}
					m_markerXSubCarrierArray[index].Value = (int)x;
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
					{
						// Time zero maps to fftsize/2, so x = 2 × tsamp with fftsize 8192 gives
						// 4098.
						m_markerXSubCarrierArray[index].Value = (int)((double)fftsize / 2 + Math.Round(x / tsamp, 0));
					}
					else
					{
						m_markerXSubCarrierArray[index].Value = fftsize / 2 + (int)Math.Round(x / tsamp / 3e8, 0);
					}
					break;
				default:
					break;
			}
			// With coupling on, each other marker's index is rebuilt from its own absolute x using
			// the settings read above. A null MarkerCoupling counts as off.
			if (MarkerCoupling != null && MarkerCoupling.Value)
			{
				for (int i = 0; i < _numOfMarkers; i++)
				{
					if (i != index)
					{
						markerTrace = GetMarkerTrace(i);
						traceType = (MarkerTrace)markerTrace;

						x = MarkerAbsXArray[i].Value;
						switch (traceType)
						{
							case MarkerTrace.Polar:
							case MarkerTrace.AmpVsCarr:
							case MarkerTrace.PhaseVsCarr:
							case MarkerTrace.GDVsCarr:
							case MarkerTrace.MERVsTime:
							case MarkerTrace.Amp2VsCarr:
							case MarkerTrace.Phase2VsCarr:
							case MarkerTrace.GD2VsCarr:
								m_markerXSubCarrierArray[i].Value = (int)x;
								break;
							case MarkerTrace.MERVsCarr:
								if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
								{
									x = (double)(center - (int)Math.Round((centerFreq - x) / coefFreq, 0));
								}
								m_markerXSubCarrierArray[i].Value = (int)x;
								break;
							case MarkerTrace.AmpVsTime:
							case MarkerTrace.Amp2VsTime:
								if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
								{
									m_markerXSubCarrierArray[i].Value = (int)((double)fftsize / 2 + Math.Round(x / tsamp, 0));
								}
								else
								{
									m_markerXSubCarrierArray[i].Value = fftsize / 2 + (int)Math.Round(x / tsamp / 3e8, 0);
								}
								break;
							default:
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Allows a delta x only between traces on the same kind of axis. Any carrier-axis trace,
		/// Polar and MERVsCarr included, pairs with any other; the two amplitude-versus-time traces
		/// pair with each other; and MERVsTime pairs only with itself.
		/// </summary>
		private bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
		{
			bool valid = false;
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.MERVsCarr:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					if (refTraceType == MarkerTrace.MERVsCarr ||
						refTraceType == MarkerTrace.AmpVsCarr ||
						refTraceType == MarkerTrace.Amp2VsCarr ||
						refTraceType == MarkerTrace.PhaseVsCarr ||
						refTraceType == MarkerTrace.Phase2VsCarr ||
						refTraceType == MarkerTrace.GDVsCarr ||
						refTraceType == MarkerTrace.GD2VsCarr ||
						refTraceType == MarkerTrace.Polar)
					{
						valid = true;
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					if (refTraceType == MarkerTrace.AmpVsTime ||
						refTraceType == MarkerTrace.Amp2VsTime)
					{
						valid = true;
					}
					break;
				case MarkerTrace.MERVsTime:
					if (refTraceType == MarkerTrace.MERVsTime)
					{
						valid = true;
					}
					break;
			}
			return valid;
		}

		/// <summary>
		/// Allows a delta y only between traces whose y values are of one kind: Polar only with
		/// Polar, the MER and amplitude traces with one another, phase with phase, and group delay
		/// with group delay. Only Polar lists hold two values, so any accepted pair has lists of
		/// equal length, which GetMarkerDeltaYPosList relies on.
		/// </summary>
		private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
		{
			bool valid = false;
			switch (traceType)
			{
				case MarkerTrace.Polar:
					if (refTraceType == MarkerTrace.Polar)
					{
						valid = true;
					}
					break;
				case MarkerTrace.MERVsCarr:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Amp2VsTime:
					if (refTraceType == MarkerTrace.MERVsCarr ||
						refTraceType == MarkerTrace.AmpVsCarr ||
						refTraceType == MarkerTrace.Amp2VsCarr ||
						refTraceType == MarkerTrace.AmpVsTime ||
						refTraceType == MarkerTrace.Amp2VsTime ||
						refTraceType == MarkerTrace.MERVsTime)
					{
						valid = true;
					}
					break;
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.Phase2VsCarr:
					if (refTraceType == MarkerTrace.PhaseVsCarr ||
						refTraceType == MarkerTrace.Phase2VsCarr)
					{
						valid = true;
					}
					break;
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.GD2VsCarr:
					if (refTraceType == MarkerTrace.GDVsCarr ||
						refTraceType == MarkerTrace.GD2VsCarr)
					{
						valid = true;
					}
					break;
			}
			return valid;
		}

		/// <summary>
		/// Coarse x step for the selected marker. It is 500 indices on carrier-axis traces, 500 ×
		/// coefFreq on MERVsCarr in frequency scale, and 100 fine steps on the time traces. For
		/// MERVsTime it is 10 below 1000 configured points and a hundredth of the point count
		/// otherwise, so 2500 points give 25.
		/// </summary>
		public double GetMarkerXStep()
		{
			int markerIndex = SelectedMarker.Value - 1;
			IEnumParameter traceTypeData = MarkerTraceDataArray[markerIndex];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			double count;
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					count = 500;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
					{
						count = 500;
					}
					else
					{
						count = 500.0 * GetMarkerXRpgStep();
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					count = 100.0 * GetMarkerXRpgStep();
					break;
				case MarkerTrace.MERVsTime:
					if (_dataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value < 1000)
					{
						count = 10;
					}
					else
					{
						count = _dataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value / 100;
					}
					break;
				default:
					count = 500;
					break;
			}
			return count;
		}

		/// <summary>
		/// Smallest x step for the selected marker in the unit its x uses: 1 on index axes,
		/// coefFreq in frequency scale, tsamp in the time view, and tsamp × 3e8 in the scaled view.
		/// </summary>
		public double GetMarkerXRpgStep()
		{
			int markerIndex = SelectedMarker.Value - 1;
			IEnumParameter traceTypeData = MarkerTraceDataArray[markerIndex];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			double rpgStep;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			switch (traceType)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					rpgStep = 1;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
					{
						rpgStep = 1;
					}
					else
					{
						rpgStep = coefFreq;
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
					{
						rpgStep = tsamp;
					}
					else
					{
						rpgStep = tsamp * 3e8;
					}
					break;
				case MarkerTrace.MERVsTime:
					rpgStep = 1;
					break;
				default:
					rpgStep = 1;
					break;
			}
			return rpgStep;
		}

		/// <summary>
		/// Inverse of MarkerAbsXFromXIndex: turns an absolute x back into a trace index. Converted
		/// values are rounded to whole indices, while index-axis values pass through unrounded, so
		/// callers round them. Unlisted trace types give 0.
		/// </summary>
		private double TraceIndexFromAbsX(MarkerTrace trace, double absX)
		{
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int radioBw = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
			double tsamp;
			if (radioBw == 1700000)
			{
				tsamp = 5.419847328244275e-07;
			}
			else
			{
				tsamp = 7.0 / (8.0 * (double)radioBw);
			}
			double coefFreq = 1.0 / ((double)fftsize * tsamp);
			int center;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						center = 3456;
						break;
					case 16384:
						center = 6960;
						break;
					case 32768:
						center = 13920;
						break;
					default:
						center = (fftsize * 213 / 256 + 1) / 2;
						break;
				}
			}
			else
			{
				center = (fftsize * 213 / 256 + 1) / 2;
			}
			double index = 0;
			switch (trace)
			{
				case MarkerTrace.Polar:
				case MarkerTrace.AmpVsCarr:
				case MarkerTrace.PhaseVsCarr:
				case MarkerTrace.GDVsCarr:
				case MarkerTrace.MERVsTime:
				case MarkerTrace.Amp2VsCarr:
				case MarkerTrace.Phase2VsCarr:
				case MarkerTrace.GD2VsCarr:
					index = absX;
					break;
				case MarkerTrace.MERVsCarr:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
					{
						index = absX;
					}
					else
					{
						index = (double)center - Math.Round((centerFreq - absX) / coefFreq);
					}
					break;
				case MarkerTrace.AmpVsTime:
				case MarkerTrace.Amp2VsTime:
					if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
					{
						index = (double)fftsize / 2 + Math.Round(absX / tsamp);
					}
					else
					{
						index = (double)fftsize / 2 + Math.Round(absX / tsamp / 3e8);
					}
					break;
				default:
					index = 0;
					break;
			}
			return index;
		}
		#endregion
		#region Scpi Related Methods
		/// <summary>
		/// Builds the y readout at the marker's subcarrier index from the MeasReadFetch lists.
		/// Polar gives two values, every other listed trace one value, and unlisted types two NaN
		/// values. An out-of-range index gives NaN instead of an exception.
		/// </summary>
		public ListValue GetMarkerAbsYPosList(int index)
		{
			IEnumParameter traceTypeData = MarkerTraceDataArray[index];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			int subCarriArray = m_markerXSubCarrierArray[index].Value;
			int fftsize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
			int total;
			if (_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
			{
				switch (fftsize)
				{
					case 8192:
						total = 6913;
						break;
					case 16384:
						total = 13921;
						break;
					case 32768:
						total = 27841;
						break;

					default:
						total = fftsize * 213 / 256 + 1;
						break;
				}
			}
			else
			{
				total = fftsize * 213 / 256 + 1;
			}
			SAListParameterArray<float> resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
			SAListParameter<float> data = resultArray[2];
			SAListParameter<float> spectrumData;
			if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER))
			{
				spectrumData = resultArray[3];
			}
			else
			{
				spectrumData = resultArray[4];
			}
			SAListParameter<float> spectrumAmpData = resultArray[5];
			SAListParameter<float> spectrumAmp2Data = resultArray[27];
			SAListParameter<float> spectrumPhaseData = resultArray[6];
			SAListParameter<float> spectrumPhase2Data = resultArray[28];
			SAListParameter<float> spectrumGDData = resultArray[7];
			SAListParameter<float> spectrumGD2Data = resultArray[29];
			SAListParameter<float> spectrumAmpvsTimeData = resultArray[8];
			SAListParameter<float> spectrumAmp2vsTimeData = resultArray[30];
			SAListParameter<float> spectrumMerData = resultArray[9];
			float[] markerY = null;
			switch (traceType)
			{
				case MarkerTrace.Polar:
					markerY = new float[2];
					// Polar points are pairs, so the index is limited to the smaller of half the
					// list length and total, and both values of the pair are returned.
					int num = ((ListValue)data.Value).Length / 2 < total ? ((ListValue)data.Value).Length / 2 : total;
					if (subCarriArray >= 0 && subCarriArray < num)
					{
						markerY[0] = data.Value[subCarriArray * 2];
						markerY[1] = data.Value[subCarriArray * 2 + 1];
					}
					else
					{
						markerY[0] = Single.NaN;
						markerY[1] = Single.NaN;
					}
					break;
				case MarkerTrace.MERVsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumData.Value, subCarriArray);
					break;
				case MarkerTrace.AmpVsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumAmpData.Value, subCarriArray);
					break;
				case MarkerTrace.Amp2VsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumAmp2Data.Value, subCarriArray);
					break;
				case MarkerTrace.PhaseVsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumPhaseData.Value, subCarriArray);
					break;
				case MarkerTrace.Phase2VsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumPhase2Data.Value, subCarriArray);
					break;
				case MarkerTrace.GDVsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumGDData.Value, subCarriArray);
					break;
				case MarkerTrace.GD2VsCarr:
					markerY = CheckTraceLengthAndGetData(spectrumGD2Data.Value, subCarriArray);
					break;
				case MarkerTrace.AmpVsTime:
					markerY = CheckTraceLengthAndGetData(spectrumAmpvsTimeData.Value, subCarriArray);
					break;
				case MarkerTrace.Amp2VsTime:
					markerY = CheckTraceLengthAndGetData(spectrumAmp2vsTimeData.Value, subCarriArray);
					break;
				case MarkerTrace.MERVsTime:
					// Points are limited to MERTotalNum; with a count of zero or less the readout
					// is NaN.
					int markerNum = (int)_dataDictionary.SafeGet<IIntParameter>("MERTotalNum").Value;
					markerY = new float[1];
					if (markerNum > 0)
					{
						if (subCarriArray < markerNum && subCarriArray >= 0)
						{
							markerY[0] = spectrumMerData.Value[subCarriArray];
						}
						else
						{
							markerY[0] = Single.NaN;
						}
					}
					else
					{
						markerY[0] = Single.NaN;
					}
					break;
				default:
					markerY = new float[2];
					markerY[0] = Single.NaN;
					markerY[1] = Single.NaN;
					break;

			}
			return new ListValue((Array)markerY);
		}
		/// <summary>
		/// Returns a one-element array holding the value at index, or NaN when index lies outside
		/// the list.
		/// </summary>
		private float[] CheckTraceLengthAndGetData(ListValue trace, int index)
		{
			float[] data = new float[1];
			if (index < trace.Length && index >= 0)
			{
				data[0] = (float)trace[index];
			}
			else
			{
				data[0] = Single.NaN;
			}
			return data;
		}
		/// <summary>
		/// Chooses the absolute or the delta readout by marker type; any other type gets two NaN
		/// values.
		/// </summary>
		public ListValue GetMarkerYList(int index)
		{
			MarkerType markerType = GetMarkerType(index);
			if (markerType.Equals(MarkerType.Absolute))
			{
				return GetMarkerAbsYPosList(index);
			}
			else
			{
				markerType = GetMarkerType(index);
				if (markerType.Equals(MarkerType.Delta))
				{
					return GetMarkerDeltaYPosList(index);
				}
			}

			float[] markerDefY = new float[2];
			markerDefY[0] = Single.NaN;
			markerDefY[1] = Single.NaN;
			return new ListValue((Array)markerDefY);
		}

		/// <summary>
		/// Returns the element-wise difference between this marker's absolute y list and its
		/// reference's. For example, an AmpVsCarr value of −20 against a reference of −25 gives 5.
		/// When CheckYDiffMarkerValid rejects the pair, two NaN values are returned.
		/// </summary>
		public ListValue GetMarkerDeltaYPosList(int index)
		{
			int refMarkerIndex = GetMarkerReference(index) - 1;
			IEnumParameter traceTypeData = MarkerTraceDataArray[index];
			IEnumParameter refTraceTypeData = MarkerTraceDataArray[refMarkerIndex];
			MarkerTrace traceType = (MarkerTrace)traceTypeData.Value;
			MarkerTrace refTraceType = (MarkerTrace)refTraceTypeData.Value;
			if (CheckYDiffMarkerValid(traceType, refTraceType))
			{
				ListValue absYList = GetMarkerAbsYPosList(index);
				ListValue refAbsYList = GetMarkerAbsYPosList(refMarkerIndex);
				float[] markerY = new float[absYList.Length];
				for (int i = 0; i < markerY.Length; i++)
				{
					markerY[i] = (float)absYList[i] - (float)refAbsYList[i];
				}
				return new ListValue((Array)markerY);
			}
			float[] markerDefY = new float[2];
			markerDefY[0] = Single.NaN;
			markerDefY[1] = Single.NaN;
			return new ListValue((Array)markerDefY);
		}
		#endregion
	}
}
