/*
 * Keeps several per-marker parameter arrays in step: absolute X, displayed X (a delta from the
 * reference marker for reference-type markers), a fractional sample index into the marker's trace,
 * a unit-aware copy of X, and marker Y read from the trace. Derived classes each watch one array
 * and call these protected Adjust methods to push a change into the others. The unit comes from
 * the trace a marker reads: the Maximum and Minimum traces are frequency domain and every other
 * trace is time domain. The time axis runs from zero to ActualSweepTime, and the frequency axis
 * runs from SweptStartFrequency across Span.
 */
namespace BriroDor.Measurements.Orfs
{
	using System;
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;
	using BriroDor.Measurements.MarkerDepInfos;
	using BriroDor.Utils;

	/// <summary>
	/// Base class for the ORFS marker dependency infos. Keeps the marker X, absolute X,
	/// X index and Y values consistent for time domain and frequency domain traces.
	/// </summary>
	public abstract class OrfsMarkerDepInfoBase : ParameterArrayDepInfo
	{
		/// <summary>
		/// Absolute marker position in seconds or hertz; the other X arrays and Y are derived from
		/// it or feed into it.
		/// </summary>
		protected IDoubleParameterArray m_markerAbsXArray;
		protected IDoubleParameterArray m_markerXArray;
		protected IDoubleParameterArray m_markerXIndexArray;
		protected IDoubleParameterArray m_markerYArray;
		protected IBooleanParameterArray m_markerStateArray;
		protected IEnumParameterArray m_markerTraceArray;
		protected IEnumParameterArray m_markerTypeArray;
		/// <summary>
		/// Holds 1-based marker numbers, so every lookup subtracts 1 to get the array index of the
		/// reference marker.
		/// </summary>
		protected IIntParameterArray m_markerRefArray;
		/// <summary>
		/// One trace per MarkerTrace value, indexed by the enum value minus 1.
		/// </summary>
		protected SAListParameterArray<double> m_traceArray;
		/// <summary>
		/// Mirrors MarkerXValue but also carries the unit, display format and step providers that
		/// match the marker's domain.
		/// </summary>
		protected ITimeFreqParameterArray m_markerXArrayTimeFreq;
		protected IBooleanParameter m_markerCoupling;
		protected IDoubleParameter m_startTime;
		protected IDoubleParameter m_stopTime;
		protected IDoubleParameter m_centerFrequency;
		protected IDoubleParameter m_span;
		protected IDoubleParameter m_centerFrequencyOffset;
		protected IFrequencyParameter m_sweptStartFrequency;

		public OrfsMarkerDepInfoBase(IParameterArray paramArray, IDataDictionary dic, Type[] superiors) : base(paramArray, dic, superiors)
		{
			m_markerAbsXArray = (IDoubleParameterArray)DDUtil.NullCheck(dic, "MarkerAbsX");
			m_markerXArray = (IDoubleParameterArray)DDUtil.NullCheck(dic, "MarkerXValue");
			m_markerXIndexArray = (IDoubleParameterArray)DDUtil.NullCheck(dic, "MarkerXPosition");
			m_markerYArray = (IDoubleParameterArray)DDUtil.NullCheck(dic, "MarkerYValue");
			m_markerStateArray = (IBooleanParameterArray)DDUtil.NullCheck(dic, "MarkerState");
			m_markerTraceArray = (IEnumParameterArray)DDUtil.NullCheck(dic, "MarkerTraceEnum");
			m_markerTypeArray = (IEnumParameterArray)DDUtil.NullCheck(dic, "MarkerTypeEnum");
			m_markerRefArray = (IIntParameterArray)DDUtil.NullCheck(dic, "ReferenceTo");
			m_traceArray = dic.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
			m_markerXArrayTimeFreq = (ITimeFreqParameterArray)DDUtil.NullCheck(dic, "MarkerXTimeFreq");
			m_markerCoupling = (IBooleanParameter)DDUtil.NullCheck(dic, "CoupleMarkers");

			// the time axis always starts at zero
			m_startTime = new DoubleParameter();
			m_startTime.Value = 0;

			m_stopTime = (IDoubleParameter)DDUtil.NullCheck(dic, "ActualSweepTime");
			m_centerFrequency = (IDoubleParameter)DDUtil.NullCheck(dic, "Center Frequency");
			m_span = (IDoubleParameter)DDUtil.NullCheck(dic, "Span");
			m_centerFrequencyOffset = (IDoubleParameter)DDUtil.NullCheck(dic, "CenterFrequencyOffset");
			m_sweptStartFrequency = dic.SafeGet<IFrequencyParameter>("SweptStartFrequency");
		}

		/// <summary>
		/// Delta values are only formed between two markers on the same domain, because a time
		/// minus a frequency has no meaning.
		/// </summary>
		protected bool HasSameUnit(int index, int relativeIndex)
		{
			return GetUnit(index) == GetUnit(relativeIndex);
		}


		/// <summary>
		/// Original, Average and any other trace are treated as time domain; only Maximum and
		/// Minimum are frequency domain.
		/// </summary>
		protected TimeFrequencyUnit GetUnit(int index)
		{
			var selectedTrace = (OrfsMeasurement.MarkerTrace)m_markerTraceArray[index].Value;

			if (selectedTrace == OrfsMeasurement.MarkerTrace.Maximum ||
				selectedTrace == OrfsMeasurement.MarkerTrace.Minimum
				)
				return TimeFrequencyUnit.FrequencyDomain;
			else
				return TimeFrequencyUnit.TimeDomain;
		}

		/// <summary>
		/// Copies marker X into its time/frequency mirror and sets the mirror's unit, format and
		/// step providers for the marker's domain.
		/// </summary>
		protected void AdjustRelXTimeFreqToRelX(int index)
		{
			TimeFrequencyUnit unit = GetUnit(index);
			m_markerXArrayTimeFreq[index].InternalUnit = unit;

			// should take care of the name chnage, uniqueness, value and step, rpg.
			m_markerXArrayTimeFreq[index].DisplayName = m_markerXArray[index].DisplayName;
			m_markerXArrayTimeFreq[index].Value = m_markerXArray[index].Value;
			if (unit == TimeFrequencyUnit.TimeDomain)
			{
				m_markerXArrayTimeFreq[index].FormatString = "{0:A7}s";
				m_markerXArrayTimeFreq[index].StepProvider = new OrfsMarkerParamStateFactory.OrfsMarkerXTimeDomainStepProvider(_data);
				m_markerXArrayTimeFreq[index].RpgProvider = new OrfsMarkerParamStateFactory.OrfsMarkerXTimeDomainRpgProvider(_data);
			}
			else
			{
				m_markerXArrayTimeFreq[index].FormatString = "{0:A11}Hz";
				// Frequency stepping scales with span: a 1 MHz span gives a 100 kHz step and a 1
				// kHz knob step.
				m_markerXArrayTimeFreq[index].StepProvider = new ConstantStepProvider(m_span.Value / 10);
				m_markerXArrayTimeFreq[index].RpgProvider = new ConstantStepProvider(m_span.Value / 1000);
			}


			// Handing the same providers back keeps both parameters stepping identically,
			// whichever one is edited.
			m_markerXArray[index].StepProvider = m_markerXArrayTimeFreq[index].StepProvider;
			m_markerXArray[index].RpgProvider = m_markerXArrayTimeFreq[index].RpgProvider;
		}

		/// <summary>
		/// Derives displayed X from absolute X. A reference marker shows a delta only when its
		/// reference is in the same domain; otherwise it falls back to the absolute value and the
		/// plain name. Example: absolute 3 ms with reference at 1 ms gives 2 ms, named "Marker 2 Δ"
		/// for index 1.
		/// </summary>
		protected void AdjustRelXToAbsX(int index)
		{
			
			if (m_markerTypeArray[index].Value.Equals(MarkerType.Reference) && HasSameUnit(index, m_markerRefArray[index].Value - 1))
			{
				m_markerXArray[index].Value = m_markerAbsXArray[index].Value - m_markerAbsXArray[m_markerRefArray[index].Value - 1].Value;
				m_markerXArray[index].DisplayName = "Marker " + (index + 1).ToString() + " Δ";
			}
			else
			{
				m_markerXArray[index].Value = m_markerAbsXArray[index].Value;
				m_markerXArray[index].DisplayName = "Marker " + (index + 1).ToString() ;
			}
		}

		protected void AdjustRelXToRelXTimeFreq(int index)
		{
			m_markerXArray[index].Value = m_markerXArrayTimeFreq[index].Value;
			m_markerXArray[index].StepProvider = m_markerXArrayTimeFreq[index].StepProvider;
			m_markerXArray[index].RpgProvider = m_markerXArrayTimeFreq[index].RpgProvider;
		}

		/// <summary>
		/// Converts the fractional sample index into an absolute X, only for markers that are on. A
		/// null trace leaves absolute X untouched.
		/// </summary>
		protected void AdjustAbsXToXIndex(int index)
		{
			if (m_markerStateArray[index].Value)
			{
				double stepX;
				double relX = m_markerXIndexArray[index].Value;
				// The trace enum is 1-based, hence the minus 1 to reach the trace array.
				var traceData = m_traceArray[(int)m_markerTraceArray[index].Value - 1].Value;
				if (traceData == null)
				{
					return;
				}
				int traceLength = traceData.Length;

				if (GetUnit(index) == TimeFrequencyUnit.TimeDomain)
				{
					if (traceLength > 1)
					{
						// Example: stop time 10 ms with 11 points gives a 1 ms step, so index 3.5
						// maps to 3.5 ms.
						stepX = (m_stopTime.Value - m_startTime.Value) / (traceLength - 1);
						m_markerAbsXArray[index].Value = m_startTime.Value + stepX * relX;
					}
					else
					{
						// With one point, or none, there is no step, so the marker sits at the
						// start of the axis.
						m_markerAbsXArray[index].Value = m_startTime.Value;
					}
				}
				else
				{
					if (traceLength > 1)
					{
						// Example: span 2 MHz with 201 points gives a 10 kHz step; from a 900 MHz
						// start, index 50 maps to 900.5 MHz.
						stepX = m_span.Value / (traceLength - 1);
						m_markerAbsXArray[index].Value = m_sweptStartFrequency.Value + stepX * relX;
					}
					else
					{
						// A single-point frequency trace puts the marker at the span centre.
						m_markerAbsXArray[index].Value = m_sweptStartFrequency.Value + m_span.Value / 2;
					}
				}
			}
		}

		/// <summary>
		/// This function takes markerX as the input and calculates markerAbsX
		/// </summary>
		/// <param name="index"></param>
		protected void AdjustAbsXToRelX(int index)
		{

			// For a reference marker, absolute X is the reference marker's absolute X plus this
			// marker's delta. If either value is NaN, absolute X is left as it was. A normal
			// marker copies X directly.
			if (m_markerTypeArray[index].Value.Equals(MarkerType.Reference))
			{
				int referenceMarkerIndex = m_markerRefArray[index].Value - 1;

				if (!double.IsNaN(m_markerAbsXArray[referenceMarkerIndex].Value) && !double.IsNaN(m_markerXArray[index].Value))
				{
					m_markerAbsXArray[index].Value = m_markerAbsXArray[referenceMarkerIndex].Value +
						 m_markerXArray[index].Value;
				}
			}
			else
			{
				m_markerAbsXArray[index].Value = m_markerXArray[index].Value;
			}
		}

		/// <summary>
		/// This function takes markerAbsX as input and calculate markerXIndex.
		/// </summary>
		/// <param name="index"></param>
		protected void AdjustXIndexToAbsX(int index)
		{
			// Reverse of AdjustAbsXToXIndex. Off markers, null traces, positions outside the axis
			// and a zero stop time or span all give NaN. Example: 3.5 ms on a 10 ms, 11-point
			// trace gives index 3.5.
			if (m_markerStateArray[index].Value)
			{
				double stepX;
				var traceData = m_traceArray[(int)m_markerTraceArray[index].Value - 1].Value;
				if (traceData == null)
				{
					m_markerXIndexArray[index].Value = double.NaN;
					return;
				}
				int traceLength = traceData.Length;

				// A one-point trace has no step to divide by, so index 0 is the only position.
				if (traceLength == 1)
				{
					m_markerXIndexArray[index].Value = 0;
					return;
				}

				if (GetUnit(index) == TimeFrequencyUnit.TimeDomain)
				{
					double markerAbsX = m_markerAbsXArray[index].Value;
					if (HelperFunctions.IsInTheTimeRange(markerAbsX, m_startTime.Value, m_stopTime.Value) && m_stopTime.Value != 0)
					{
						stepX = (m_stopTime.Value - m_startTime.Value) / (traceLength - 1);
						m_markerXIndexArray[index].Value = (markerAbsX - m_startTime.Value) / stepX;
					}
					else
					{
						m_markerXIndexArray[index].Value = double.NaN;
					}
				}
				else
				{
					double markerAbsX = m_markerAbsXArray[index].Value;
					// The range helper takes centre and span, so the centre is rebuilt from the
					// swept start.
					double centerFreq = m_sweptStartFrequency.Value + m_span.Value / 2;
					if (HelperFunctions.IsInTheFrequencyRange(markerAbsX, centerFreq, m_span.Value) && m_span.Value != 0)
					{
						stepX = m_span.Value / (traceLength - 1);
						m_markerXIndexArray[index].Value = (markerAbsX - m_sweptStartFrequency.Value) / stepX;
					}
					else
					{
						m_markerXIndexArray[index].Value = double.NaN;
					}
				}
			}
			else
			{
				// when the marker is turned off, we set the MarkerXIndex NaN, so that the CurveCalculator won't calculate the marker line shape.
				m_markerXIndexArray[index].Value = double.NaN;
			}

		}

		/// <summary>
		/// Recomputes this marker's Y, then the Y of every active reference marker that points at
		/// it, because their deltas read this marker's trace sample.
		/// </summary>
		protected void AdjustY(int index)
		{
			if (m_markerStateArray[index].Value) // no need to adjust markerY if marker is off, the CurveCalculator will use MarkerState and Type to decide which markerY to use.
			{
				CalculateY(index);
				for (int i = 0; i < m_markerYArray.Size; i++)
				{
					if (m_markerStateArray[i].Value &&
						m_markerTypeArray[i].Value.Equals(MarkerType.Reference) &&
						m_markerRefArray[i].Value - 1 == index)
					{
						// update markerY only when the [index]th marker is reference marker of [index]th marker
						CalculateY(i);
					}
				}
			}
		}

		/// <summary>
		/// Turns absolute X into a normalized sample index, rounds it to the nearest sample and
		/// reads the trace. A normal marker gets the sample value. A reference marker gets its
		/// sample minus the reference marker's sample on the reference's own trace. Out-of-range
		/// positions, a null or empty trace, or mismatched units give NaN. Any other marker type
		/// throws.
		/// </summary>
		protected void CalculateY(int index)
		{
			var traceObject = (m_traceArray[(int)m_markerTraceArray[index].Value - 1]).Value;

			if (traceObject == null)
			{
				m_markerYArray[index].Value = double.NaN;
				return;
			}

			int TraceLength = traceObject.Length;


			if (TraceLength == 0)
			{
				m_markerYArray[index].Value = double.NaN;
				return;
			}

			double startTime = m_startTime.Value;
			double stopTime = m_stopTime.Value;

			double centerFreq = m_sweptStartFrequency.Value + m_span.Value / 2;

			// Stays 0 when absolute X equals the axis start, which selects the first sample.
			double norIndex = 0;
			double dX = m_markerAbsXArray[index].Value;

			var selectedTrace = (OrfsMeasurement.MarkerTrace)m_markerTraceArray[index].Value;

			if (selectedTrace == OrfsMeasurement.MarkerTrace.Original ||
				selectedTrace == OrfsMeasurement.MarkerTrace.Average
				)
			{
				if (m_markerAbsXArray[index].Value != startTime)
				{
					if (stopTime != 0)
					{
						// The start is always zero, so dividing by stopTime equals dividing by the
						// time range. Example: 11 points, a 10 ms stop and 3.4 ms give 10 × 0.34 =
						// 3.4, so sample 3.
						norIndex = (TraceLength - 1) * ((dX - startTime) / stopTime);
					}
					else
					{
						m_markerYArray[index].Value = double.NaN;
					}
				}

				if (m_markerTypeArray[index].Value.Equals(MarkerType.Normal))
				{
					if (HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[index].Value, startTime, stopTime))
					{
						// Math.Round rounds midpoints to even by default, so an index of 2.5 reads
						// sample 2.
						this.m_markerYArray[index].Value = traceObject[(int)Math.Round(norIndex)];
					}
					else
					{
						this.m_markerYArray[index].Value = double.NaN;
					}
				}
				else if (m_markerTypeArray[index].Value.Equals(MarkerType.Reference))
				{
					int Ref_Index = m_markerRefArray[index].Value - 1;
					double ref_NorIndex = 0;
					if (m_markerAbsXArray[Ref_Index].Value != startTime)
					{
						ref_NorIndex = (TraceLength - 1) * (m_markerAbsXArray[Ref_Index].Value - startTime) / stopTime;
					}

					if (HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[index].Value, startTime, stopTime) &&
						HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[Ref_Index].Value, startTime, stopTime)
						) // need check for X position first
					{
						SAListValue<double> traceValue;
						// The same trace is reused; otherwise the reference marker's own trace is
						// fetched for its sample.
						if (m_markerTraceArray[index].Value == m_markerTraceArray[Ref_Index].Value) //Make sure the Core's marker and the Ref_marker is from the same type
						{
							traceValue = traceObject;
						}
						else
						{
							traceValue = m_traceArray[(int)m_markerTraceArray[Ref_Index].Value - 1].Value;
						}

						if (traceValue == null || traceObject.Length == 0 || traceValue.Length == 0)  //Also, make sure that the trace is not empty. The CCl will crash if we do so otherwise.
						{
							m_markerYArray[index].Value = double.NaN;
							return;
						}

						// A delta between a time sample and a frequency sample is refused and
						// gives NaN.
						if (HasSameUnit(index, Ref_Index)) //Make sure the Core's marker and the Ref_marker are from the same Unit (time or frequency). Otherwise the CCL will crash 
						{
							m_markerYArray[index].Value = traceObject[(int)Math.Round(norIndex)] - traceValue[(int)Math.Round(ref_NorIndex)];
						}
						else
						{
							m_markerYArray[index].Value = double.NaN;
						}
					}
					else
					{
						m_markerYArray[index].Value = double.NaN;
					}
				}
				else
				{
					// Only Normal and Reference markers can have a Y.
					throw new Exception("TDMarkerYArrayDepInfo.CalculateMarkerY: Unspecified MarkerType.");
				}
			}
			else if (selectedTrace == OrfsMeasurement.MarkerTrace.Maximum ||
				selectedTrace == OrfsMeasurement.MarkerTrace.Minimum
				)
			{
				/// i.e. this is a frequency domain trace
				// Calculate normal index always, used for normal and reference marker
				if (m_markerAbsXArray[index].Value != m_sweptStartFrequency.Value)
				{
					// Example: 201 points, a 2 MHz span, a 900 MHz start and 900.5 MHz give 200 ×
					// 0.25 = 50.
					norIndex = (TraceLength - 1) * (dX - m_sweptStartFrequency.Value) / m_span.Value;
				}


				if (m_markerTypeArray[index].Value.Equals(MarkerType.Normal))
				{
					if (HelperFunctions.IsInTheFrequencyRange(m_markerAbsXArray[index].Value, centerFreq, m_span.Value))
					{
						this.m_markerYArray[index].Value = traceObject[(int)Math.Round(norIndex)];
					}
					else
					{
						this.m_markerYArray[index].Value = double.NaN;
					}
				}
				else if (m_markerTypeArray[index].Value.Equals(MarkerType.Reference))
				{
					int Ref_Index = m_markerRefArray[index].Value - 1;
					double ref_NorIndex = 0;
					if (m_markerAbsXArray[Ref_Index].Value != m_sweptStartFrequency.Value)
					{
						ref_NorIndex = (TraceLength - 1) * (m_markerAbsXArray[Ref_Index].Value - m_sweptStartFrequency.Value) / m_span.Value;
					}

					if (HelperFunctions.IsInTheFrequencyRange(m_markerAbsXArray[index].Value, centerFreq, m_span.Value) &&
						HelperFunctions.IsInTheFrequencyRange(m_markerAbsXArray[Ref_Index].Value, centerFreq, m_span.Value)
						) // need check for X position first
					{
						SAListValue<double> traceValue;
						if (m_markerTraceArray[index].Value == m_markerTraceArray[Ref_Index].Value) //Make sure the Core's marker and the Ref_marker is from the same type
						{
							traceValue = traceObject;
						}
						else
						{
							traceValue = m_traceArray[(int)m_markerTraceArray[Ref_Index].Value - 1].Value;

						}

						// A missing reference trace or a domain mismatch gives NaN instead of a
						// delta.
						if (traceValue != null && HasSameUnit(index, Ref_Index))
						{
							m_markerYArray[index].Value = traceObject[(int)Math.Round(norIndex)] - traceValue[(int)Math.Round(ref_NorIndex)];
						}
						else
						{
							m_markerYArray[index].Value = double.NaN;
						}
					}
					else
					{
						m_markerYArray[index].Value = double.NaN;
					}
				}
				else
				{
					// Only Normal and Reference markers can have a Y.
					throw new Exception("MarkerYDepInfo : Unspecified MarkerType");
				}
			}

		}
	}
}
