/*
 * Converts marker X positions between a basic value on the trace axis and a read value in the
 * chosen readout unit (frequency, time, inverse delta time or inverse delta frequency), sets a
 * significant-digit format on X parameters from the trace bucket size, and keeps the engine's NdB
 * point settings in step with data dictionary parameters. The array overloads index into parameter
 * arrays, call the scalar conversions and write back only when the result differs. Delta
 * conversions turn both marker and reference into read values, then take a plain difference or a
 * harmonic combination for inverse types. NdbPointsAdapter subscribes to parameter and engine
 * events in its constructor, writes to the engine under a lock on it, then calls DataChanged.
 */
using System;
using System.Resources;
using System.Windows;

using BriroDor.Data;
using BriroDor.MacUtilities;
using BriroDor.Application.ResourceCatalog;

using ADataDict = BriroDor.InstInterfaces.IDataDictionary;

using Keysight.SA.Data;


namespace BriroDor.GPSA
{
	/// <summary>
	/// Holds no state, so every method works only from its arguments and one instance can be
	/// shared.
	/// </summary>
	public class MarkerXConversion
	{
		public MarkerXConversion()
		{
		}

		// This function verifies that the readouttype and trace X domains are the same.  If they are
		// different, then there would have to be a conversion.
		public bool IsSameSetting(bool isFreqDomain, MarkerReadOutType theType)
		{
			// Need to make sure that they are really the same type.
			if(((isFreqDomain == true) && (theType == MarkerReadOutType.Frequency)) || ((isFreqDomain == false) && (theType == MarkerReadOutType.Time)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A read value that cannot be converted (NaN or infinite) comes back as the old basic
		/// value, so no write happens.
		/// </summary>
		public void ConvertToBasic(int mrkIndex,ISpectrum theTrace,MarkerReadOutType theType,IDoubleParameterArray theRead, IDoubleParameterArray theBasic, double freqOffset, MarkerDomainRecallState markerDomain)
		{
			double newVal = ConvertToBasic(theTrace, theType, theRead[mrkIndex].Value, theBasic[mrkIndex].Value, freqOffset, markerDomain);

			if (newVal != theBasic[mrkIndex].Value)
				theBasic[mrkIndex].Value = newVal;
		}

		/// <summary>
		/// The read array holds the delta relative to the reference marker, so the reference is
		/// first converted to read units and the delta is added back before converting to basic.
		/// Both traces are cast to ISpectrum, so any other ITimePlots throws InvalidCastException.
		/// </summary>
		public void ConvertDeltaToBasic(int mrkIndex, int refIndex, ITimePlots theTrace, ITimePlots refTrace, MarkerReadOutType theType, IDoubleParameterArray theRead, IDoubleParameterArray theBasic, double freqOffset, MarkerDomainRecallState markerDomain, MarkerDomainRecallState refMarkerDomain)
		{
			double refMarkerValue = ConvertToRead((ISpectrum)refTrace, theType, theBasic[refIndex].Value, freqOffset, refMarkerDomain);
			double oldMarkerDelta = theRead[mrkIndex].Value;
			double newMarkerDelta = refMarkerValue + oldMarkerDelta;

			if (theType == MarkerReadOutType.InverseDeltaTime || theType == MarkerReadOutType.InverseDeltaFrequency)
			{
				// Inverts the harmonic delta of ConvertDeltaToRead: ref 100 and delta 50 give
				// 100*50/150 = 33.33. If ref plus delta is zero, the division gives an infinity or
				// NaN, which ConvertToBasic rejects, so the marker keeps its old basic value.
				newMarkerDelta = (refMarkerValue * oldMarkerDelta) / (refMarkerValue + oldMarkerDelta);
			}
			else
				newMarkerDelta = refMarkerValue + oldMarkerDelta;

			double newVal = ConvertToBasic((ISpectrum)theTrace, theType, newMarkerDelta, theBasic[mrkIndex].Value, freqOffset, markerDomain);

			if (newVal != theBasic[mrkIndex].Value)
				theBasic[mrkIndex].Value = newVal;
		}

		public void ConvertToRead(int mrkIndex,ISpectrum theTrace,MarkerReadOutType theType,IDoubleParameterArray theRead, IDoubleParameterArray theBasic, double freqOffset, MarkerDomainRecallState markerDomain)
		{
			double newVal = ConvertToRead(theTrace, theType, theBasic[mrkIndex].Value, freqOffset, markerDomain);

			if (theRead[mrkIndex].Value != newVal)
				theRead[mrkIndex].Value = newVal;
		}

		/// <summary>
		/// Non-finite reads return oldBaseVal, so the marker keeps its position.
		/// </summary>
		public double ConvertToBasic(ISpectrum theTrace,MarkerReadOutType theType,double readValue,double oldBaseVal, double freqOffset, MarkerDomainRecallState markerDomain)
		{
			if ((Double.IsNaN(readValue)) || (readValue == Double.NegativeInfinity) || (readValue == Double.PositiveInfinity))
			{
				return oldBaseVal;
			}

			double baseValue = readValue;
			// A recalled domain overrides the trace's current domain. Hertz means frequency, and
			// any other recalled state means time.
			bool isTraceFreq = markerDomain == MarkerDomainRecallState.NotRecalled ? theTrace.IsFreqDomain : markerDomain == MarkerDomainRecallState.Hertz;

			if (isTraceFreq)
			{
				switch (theType)
				{
					case MarkerReadOutType.Frequency:
						// Undoes the offset added in ConvertToRead: a read of 1.001e9 with offset
						// 1e6 gives basic 1.0e9.
						baseValue = readValue - freqOffset;
						break;
					case MarkerReadOutType.Time:
						// Maps the fraction of sweep time onto the span from XStart: XStart 1e9,
						// span 100e6, sweep 10 ms and read 2.5 ms give 1e9 + 0.25*100e6 = 1.025e9.
						baseValue = theTrace.XStart + (readValue/theTrace.SweepTime)*theTrace.Span;
						break;
					case MarkerReadOutType.InverseDeltaTime:
						double invDeltaTime = 1 / readValue;	// Note: that this has its own X Offset... zero at center frequency.
						baseValue = theTrace.XStart + (invDeltaTime / theTrace.SweepTime) * theTrace.Span;
						break;
					case MarkerReadOutType.InverseDeltaFrequency:
						// A read of 1e-9 gives 1e9 minus the offset.
						baseValue = (1 / readValue) - freqOffset;
						break;
					// Any other readout type returns the read value unchanged.
					default:
						break;
				}
			}
			else
			{
				switch (theType)
				{
					case MarkerReadOutType.Frequency:
						// A time-domain trace has no frequency mapping, so the marker stays where
						// it was.
						baseValue = oldBaseVal;					// Note: Defaults to previous basic value.
						break;
					case MarkerReadOutType.Time:
						baseValue = readValue;				// Note: X-Axis does not offset time so its the same value.
						break;
					case MarkerReadOutType.InverseDeltaTime:
						baseValue = 1/readValue;				// Note: that this has its own X Offset... zero at center frequency.
						break;
					case MarkerReadOutType.InverseDeltaFrequency:
						baseValue = oldBaseVal;				// Note: Defaults to previous basic value.
						break;
				}
			}
			return baseValue;
		}

		/// <summary>
		/// Unlike ConvertToBasic, non-finite input is not screened here; the inverse cases produce
		/// NaN instead of dividing by zero.
		/// </summary>
		public double ConvertToRead(ISpectrum theTrace,MarkerReadOutType theType,double basicValue, double freqOffset, MarkerDomainRecallState markerDomain)
		{
			// For now it defaults to the current X Axis unit scale.
			double readValue = basicValue;
			// Offset is dependant on readout and domain.
			double bucket = theTrace.FindBucket(basicValue);
			// Turns the bucket into a time: with 1001 points, a 10 ms sweep and bucket 250, 10
			// ms/1000*250 = 2.5 ms. A single point uses the middle of that bucket, because
			// NumPoints - 1 would be zero.
			double time = theTrace.NumPoints == 1 ? theTrace.SweepTime * (bucket + 0.5) : theTrace.SweepTime / ((int)theTrace.NumPoints - 1) * bucket;
			double center = theTrace.CenterFreq;

			bool isTraceFreq = markerDomain == MarkerDomainRecallState.NotRecalled ? theTrace.IsFreqDomain : markerDomain == MarkerDomainRecallState.Hertz;

			if (isTraceFreq)
			{
				switch (theType)
				{
					case MarkerReadOutType.Frequency:
						// Reverses the offset subtraction in ConvertToBasic.
						readValue = basicValue + freqOffset;
						break;
					case MarkerReadOutType.Time:
						// Time comes from the bucket position, not from the basic value itself.
						readValue = time;
						break;
					case MarkerReadOutType.InverseDeltaTime:
						// Bucket zero gives time zero, and NaN is returned instead of infinity.
						// Fed back into ConvertToBasic, NaN keeps the old basic value.
						if (time != 0.0)
						{
							readValue = 1/time;
						}
						else
						{
							readValue = Double.NaN;
						}
						break;
					case MarkerReadOutType.InverseDeltaFrequency:
						if (basicValue != 0.0)
						{
							readValue = 1/(basicValue + freqOffset);
						}
						else
						{
							readValue = Double.NaN;
						}
						break;
					default:
						break;
				}
			}
			else
			{
				switch (theType)
				{
					case MarkerReadOutType.Frequency:
						// A time-domain trace has one frequency, so the readout shows the center
						// frequency wherever the marker is.
						readValue = center;
						break;
					case MarkerReadOutType.Time:
						readValue = basicValue;		// Note: Time and X-Axis are the same... no offset.
						break;
					case MarkerReadOutType.InverseDeltaTime:
						// Reciprocal of the time; zero gives NaN.
						if (basicValue != 0.0)
						{
							readValue = 1/basicValue;
						}
						else
						{
							readValue = Double.NaN;
						}
						break;
					case MarkerReadOutType.InverseDeltaFrequency:
						// Reciprocal of the center frequency; zero gives NaN.
						if (center != 0.0)
						{
							readValue = 1/center;
						}
						else
						{
							readValue = Double.NaN;
						}
						break;
				}
			}
			return readValue;
		}

		// During Inverse Deltas, the Delta values do not equal the difference of the read values.  They are weighted by a harmonic mean.
		// That is why a special function is defined.
		public void ConvertDeltaToRead(int mrkIndex,int refIndex,ISpectrum theTrace,ISpectrum refTrace,MarkerReadOutType theType,IDoubleParameterArray theRead, IDoubleParameterArray theBasic, double freqOffset)
		{
			// Both markers use their traces' current domains (NotRecalled), unlike the overload
			// that takes recall states.
			double markerValue = ConvertToRead(theTrace, theType, theBasic[mrkIndex].Value, freqOffset, MarkerDomainRecallState.NotRecalled);
			double refMarkerValue = ConvertToRead(refTrace, theType, theBasic[refIndex].Value, freqOffset, MarkerDomainRecallState.NotRecalled);
			bool isTraceTime = theTrace.IsFreqDomain;
			double newVal = theRead[mrkIndex].Value;

			if (theType == MarkerReadOutType.InverseDeltaTime || theType == MarkerReadOutType.InverseDeltaFrequency)
			{
				// Equal values would divide by zero, so NaN is used instead. A marker at 33.33 and
				// ref at 100 give 33.33*100/66.67 = 50, matching ConvertDeltaToBasic.
				if (markerValue != refMarkerValue)
					newVal = (markerValue * refMarkerValue) / (refMarkerValue - markerValue);
				else
					newVal = Double.NaN;
			}
			else
				newVal = markerValue - refMarkerValue;

			// NaN never equals itself, so a NaN result is reassigned on every call.
			if (newVal != theRead[mrkIndex].Value)
				theRead[mrkIndex].Value = newVal;
		}

		/// <summary>
		/// Takes basic X values directly rather than reading a basic array, with a separate recall
		/// domain for marker and reference.
		/// </summary>
		public void ConvertDeltaToRead(int mrkIndex, ISpectrum theTrace, ISpectrum refTrace, MarkerReadOutType theType, IDoubleParameterArray theRead, double markerXBase, double refXBase, double freqOffset, MarkerDomainRecallState markerDomain, MarkerDomainRecallState refMarkerDomain)
		{
			double markerValue = ConvertToRead(theTrace, theType, markerXBase, freqOffset, markerDomain);
			double refMarkerValue = ConvertToRead(refTrace, theType, refXBase, freqOffset, refMarkerDomain);
			bool isTraceTime = theTrace.IsFreqDomain;
			double newVal = theRead[mrkIndex].Value;

			if (theType == MarkerReadOutType.InverseDeltaTime || theType == MarkerReadOutType.InverseDeltaFrequency)
			{
				if (markerValue != refMarkerValue)
					newVal = (markerValue * refMarkerValue) / (refMarkerValue - markerValue);
				else
					newVal = Double.NaN;
			}
			else
				newVal = markerValue - refMarkerValue;

			if (newVal != theRead[mrkIndex].Value)
				theRead[mrkIndex].Value = newVal;
		}
	}
	
	public class XSigDigits
	{
		public XSigDigits()
		{
		}
		
		/// <summary>
		/// Uses the trace's own domain to decide whether the read is a frequency.
		/// </summary>
		public static void Format(ISpectrum theTrace, ITimeFreqParameter theParam)
		{
			Format(theTrace, theParam, theTrace.IsFreqDomain);
		}

		/// <summary>
		/// Time reads and NaN values keep 4 digits. Otherwise the bucket size gives a scale, and
		/// the digit count is the number of integer digits in |value/scale|.
		/// </summary>
		public static void Format(ISpectrum theTrace, ITimeFreqParameter theParam, bool IsFreqRead)
		{
			int sigdigits = 4;
			int maxDigits = 16;

			if (!IsFreqRead)
			{
				sigdigits = 4;
			}
			else if(!Double.IsNaN(theParam.Value))
			{
				double bkSize = theTrace.BucketSize;
				// A zero bucket would keep the normalising loop multiplying 0 forever, so 0.001
				// stands in.
				if( bkSize == 0 )
					bkSize = 0.001;
				
				double tmp = bkSize;
				int exp = 0;
				double scale = 1;

				// Normalises the bucket to a mantissa in [1, 10) with a power-of-ten exponent: 250
				// becomes 2.5 with exp 2.
				while (tmp < 1.0)
				{
					tmp = tmp * 10.0;
					exp = exp - 1;
				}
				while (tmp >= 10.0)
				{
					tmp = tmp / 10.0;
					exp = exp + 1;
				}

				// Truncates to four decimals, so h.abcd are the mantissa's leading digits.
				tmp = ((int)(tmp * 10000.0)) / 10000.0;
				int h = (int)(tmp);
				int a = (int)(tmp * 10       - (h*10));
				int b = (int)(tmp * 100      - (h*100)     - (a*10));
				int c = (int)(tmp * 1000     - (h*1000)    - (a*100) - (b*10));
				int d = (int)(tmp * 10000    - (h*10000)   - (a*1000) - (b*100) - (c*10));

				// With c and d zero, the scale is the place of the last nonzero digit. 250 Hz
				// (2.5, exp 2) gives scale 10, so a 1e9 Hz value shows 9 digits. 100 kHz gives
				// scale 1e5, so 1.5e9 shows 5.
				if( ((c == 0) && (d == 0)) )
				{
					if( b != 0 )
						scale = Math.Pow(10.0, exp-2);
					else if( a != 0 )
						scale = Math.Pow(10.0, exp-1);
					else
						scale = Math.Pow(10.0, exp);
				}
				else
				{
					if( h >= 3 )
						scale = Math.Pow(10.0, exp);
					else if( h >= 1 )
						scale = Math.Pow(10.0, exp-1);
				}
				//
				// we only want to use the number of sig digits that the sweep will
				// change.  sigdigits = (integral part of (value / scale))
				//
				sigdigits = ((long)Math.Abs(theParam.Value / scale)).ToString().Length;
				// Counts above 16 fall back to 1.
				if( (sigdigits < 1) || (sigdigits > maxDigits) )
					sigdigits = 1;
			}
			// The suffix follows the parameter's internal unit: Hz for Hertz, otherwise s.
			theParam.FormatString = "{0:A" + sigdigits.ToString() + "}" + ((theParam.InternalUnit == TimeFrequencyUnit.Hertz)?"Hz":"s");
		}

		/// <summary>
		/// Same digit rule as Format, for a parameter that is always in hertz.
		/// </summary>
		public static void Format2(ISpectrum theTrace, IFrequencyParameter theParam, bool IsFreqRead)
		{
			int sigdigits = 4;
			int maxDigits = 16;

			if (!IsFreqRead)
			{
				sigdigits = 4;
			}
			else if(!Double.IsNaN(theParam.Value))
			{
				double bkSize = theTrace.BucketSize;
				if( bkSize == 0 )
					bkSize = 0.001;
				
				double tmp = bkSize;
				int exp = 0;
				double scale = 1;

				while (tmp < 1.0)
				{
					tmp = tmp * 10.0;
					exp = exp - 1;
				}
				while (tmp >= 10.0)
				{
					tmp = tmp / 10.0;
					exp = exp + 1;
				}

				tmp = ((int)(tmp * 10000.0)) / 10000.0;
				int h = (int)(tmp);
				int a = (int)(tmp * 10       - (h*10));
				int b = (int)(tmp * 100      - (h*100)     - (a*10));
				int c = (int)(tmp * 1000     - (h*1000)    - (a*100) - (b*10));
				int d = (int)(tmp * 10000    - (h*10000)   - (a*1000) - (b*100) - (c*10));

				if( ((c == 0) && (d == 0)) )
				{
					if( b != 0 )
						scale = Math.Pow(10.0, exp-2);
					else if( a != 0 )
						scale = Math.Pow(10.0, exp-1);
					else
						scale = Math.Pow(10.0, exp);
				}
				else
				{
					if( h >= 3 )
						scale = Math.Pow(10.0, exp);
					else if( h >= 1 )
						scale = Math.Pow(10.0, exp-1);
				}
				//
				// we only want to use the number of sig digits that the sweep will
				// change.  sigdigits = (integral part of (value / scale))
				//
				sigdigits = ((long)Math.Abs(theParam.Value / scale)).ToString().Length;
				if( (sigdigits < 1) || (sigdigits > maxDigits) )
					sigdigits = 1;
			}
			theParam.FormatString = "{0:A" + sigdigits.ToString() + "}Hz";
		}
	}

	/// <summary>
	/// Links the NdB parameters of the selected marker to the engine's NdBPoints and copies
	/// computed results back into the result parameters.
	/// </summary>
	public class NdbPointsAdapter
	{
		private GpsaEngine _engine;
		private IBooleanParameter _ndbState;
		private IDoubleParameter  _ndbValue;
		private IDoubleParameter  _ndbResult;
		private IDoubleParameter  _ndbLeftX;
		private IDoubleParameter  _ndbRightX;
		private IIntParameter     _selectMarker;

		/// <summary>
		/// The dictionary keys must resolve, since the event subscriptions that follow use the
		/// returned parameters.
		/// </summary>
		public NdbPointsAdapter(BriroDor.InstInterfaces.IDataDictionary data, GpsaEngine engine)
		{
			_engine         = engine;
			_ndbState       = data.SafeGet<IBooleanParameter>("NdBState");
			_ndbValue       = data.SafeGet<IDoubleParameter>("NdBValue");
			_selectMarker   = data.SafeGet<IIntParameter>("SelectedMarker");
			_ndbResult      = data.SafeGet<IDoubleParameter>("NdBResult");
			_ndbLeftX       = data.SafeGet<IDoubleParameter>("NdBLeftX");
			_ndbRightX      = data.SafeGet<IDoubleParameter>("NdBRightX");

			_ndbState.ValueChanged  += new EventHandler(NdbStateChanged);
			_ndbValue.ValueChanged  += new EventHandler(NdbValueChanged);
			_selectMarker.ValueChanged += new EventHandler(SelectMarkerChanged);
			_engine.ResultsChanged  += new EventHandler(UpdateResult);
		}

		// Apply the current state and threshold to the newly selected marker
		private void SelectMarkerChanged(object sender, EventArgs e)
		{
			// The selected-marker parameter counts from 1 while NdBPoints is indexed from 0.
			int currentMarker = _selectMarker.Value - 1;
			int prevValue     = _selectMarker.PreviousValue - 1;

			// Reselecting the same marker leaves the engine untouched.
			if (prevValue == currentMarker)
				return;

			bool isActive     = _ndbState.Value;
			double theReqVal  = _ndbValue.Value;

			// Writes to NdBPoints are made under a lock on the engine, and DataChanged is called
			// after the lock is released.
			lock (_engine)
			{
				_engine.NdBPoints[currentMarker].Active     = isActive;
				_engine.NdBPoints[currentMarker].Threshold  = theReqVal;
			}
			_engine.DataChanged(GpsaEngine.Data.NdBPoints);
		}

		// Update the marker when state is changed
		private void NdbStateChanged(object sender, EventArgs e)
		{
			int currentMarker = _selectMarker.Value - 1;
			bool isActive     = _ndbState.Value;

			lock (_engine)
			{
				_engine.NdBPoints[currentMarker].Active = isActive;
			}
			_engine.DataChanged(GpsaEngine.Data.NdBPoints);
		}

		// Update the marker when required Val is changed
		private void NdbValueChanged(object sender, EventArgs e)
		{
			int currentMarker = _selectMarker.Value - 1;
			double theReqVal  = _ndbValue.Value;

			lock (_engine)
			{
				_engine.NdBPoints[currentMarker].Threshold  = theReqVal;
			}
			_engine.DataChanged(GpsaEngine.Data.NdBPoints);
		}

		// Update the result on trace data calculation
		public void UpdateResult(object sender, EventArgs e)
		{
			// Runs on each engine ResultsChanged; an inactive point leaves the result parameters
			// as they were.
			int currentMarker = _selectMarker.Value - 1;

			// If marker is not active do not update result
			if (!_engine.NdBPoints[currentMarker].Active)
				return;

			// Starts from the defaults, so an invalid point resets the displayed result and edges
			// rather than leaving old ones.
			double result     = _ndbResult.DefaultValue;
			double leftX      = _ndbLeftX.DefaultValue;
			double rightX     = _ndbRightX.DefaultValue;

			lock (_engine) 
			{
				NdBPoint ndbPointInfo = _engine.NdBPoints[currentMarker];

				if (ndbPointInfo.Valid)
				{
					result    = ndbPointInfo.PulseWidth;
					leftX     = ndbPointInfo.LeftPointX;
					rightX    = ndbPointInfo.RightPointX;
				}
			}

			// Fire the change event only if the value is different.
			if (result != _ndbResult.Value)
				_ndbResult.Value    = result;
			if (leftX != _ndbLeftX.Value)
				_ndbLeftX.Value     = leftX;
			if (rightX != _ndbRightX.Value)
				_ndbRightX.Value    = rightX;
		}
	}
}
