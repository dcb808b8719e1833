/*
 * Evaluates up to LIMIT_NUM limit lines against the APD result traces and reports pass or fail for
 * each limit and trace. Initialize must run before SubscribeEvents, because it fetches the
 * parameters that SubscribeEvents hooks. A change to a limit's settings calls UpdateLimit for that
 * limit. A change to the centre frequency or the X reference level or scale calls it for every
 * limit. UpdateLimit reads the limit table at the centre frequency, sets the marker line points
 * and reruns CheckPassFail. New results call CheckPassFail directly; it interpolates the tested
 * trace and sets pass codes, crossing values and the "Calculate Climits Fail" flag.
 * CalculateLimitDeltaValue separately formats a measured point's offset from a limit.
 */
namespace BriroDor.Measurements.Apd
{
	using System;
	using BriroDor.Application;
	using BriroDor.GPSA;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using Keysight.Ccl.Api.UI;

	public class LimitHandler
	{
		#region fields

		private IDataDictionary m_data;
		private ApdMeasurement m_apdMeas;
		private IFrequencyParameter m_centFreq;
		private IAmplitudeParameter m_minDistLevel;
		private IAmplitudeParameter m_maxDistLevel;
		private IListParameter m_traceXArray;
		private SAListParameterArray<double> m_traceArray;
		private IBooleanParameterArray m_traceUpdate;
		private IBooleanParameterArray m_traceDisplay;

		private IAmplitudeParameter m_xRefLevel;
		private IRelativeAmplitudeParameter m_xScalePerDiv;

		private IEnumParameterArray m_limitTrace;
		private IBooleanParameterArray m_limitDisplay;
		private IEnumParameterArray m_apdMethod;
		private IDoubleParameterArray m_distLevAtPrbltyValue;
		private IDoubleParameterArray m_prbltyAtDistLev;

		private IListParameterArray m_limitXDistLevel;
		private IListParameterArray m_limitXPrblty;
		private IListParameterArray m_limitYDistLevel;
		private IListParameterArray m_limitYPrblty;

		/// <summary>
		/// These two deltas are written only by CalculateLimitDeltaValue.
		/// </summary>
		private double m_prbltyDelta;
		private double m_distDelta;

		/// <summary>
		/// True only while the limit is displayed and the centre frequency lies within its table's
		/// x range.
		/// </summary>
		private bool[] m_limitOn;
		/// <summary>
		/// Pass codes: 0 means not tested, 1 means pass and 2 means fail.
		/// </summary>
		private int[] m_limitPass;
		private int[] m_tracePass;

		/// <summary>
		/// Exposed as PrbltyLimit and DistLevelLimit. In the DistLevel method the probability is
		/// fixed and the level comes from the table. In the other method the roles swap.
		/// </summary>
		private double[] m_PLimit;
		private double[] m_ELimit;

		/// <summary>
		/// The point where the tested trace meets the fixed coordinate, filled in by CheckPassFail.
		/// </summary>
		private double[] m_POverLimit;
		private double[] m_EOverLimit;

		/// <summary>
		/// Two endpoints per limit for drawing its marker line, set at the end of UpdateLimit.
		/// </summary>
		private double[][] m_xPos;
		private double[][] m_yPos;

		/// <summary>
		/// Zero-based trace index per limit, taken from the 1-based "Limit Trace Type" value.
		/// </summary>
		private int[] m_testTrace;
        #endregion

		/// <summary>Initializes a new instance of the <see cref="LimitHandler" /> class.</summary>
		public LimitHandler(IMeasurement theMeas)
        {
            m_data = theMeas.DataDictionary;
            // Throws InvalidCastException unless the measurement is an ApdMeasurement.
            m_apdMeas = (ApdMeasurement)theMeas;

            m_limitOn = new bool[ApdMeasurement.LIMIT_NUM];
            m_limitPass = new int[1];
            m_tracePass = new int[2];
            m_PLimit = new double[ApdMeasurement.LIMIT_NUM];
            m_ELimit = new double[ApdMeasurement.LIMIT_NUM];
            m_POverLimit = new double[ApdMeasurement.LIMIT_NUM];
            m_EOverLimit = new double[ApdMeasurement.LIMIT_NUM];
            m_xPos = new double[ApdMeasurement.LIMIT_NUM][];
            m_yPos = new double[ApdMeasurement.LIMIT_NUM][];
            m_testTrace = new int[ApdMeasurement.LIMIT_NUM];
            
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                m_limitOn[i] = false;
                // Each marker line is a single two-point segment.
                m_xPos[i] = new double[2] ;
                m_yPos[i] = new double[2] ;
            }
        }

	    #region properties

		public double PrbltyDelta
		{
			get { return m_prbltyDelta;}
		}
	
		public double DistDelta
		{
			get { return m_distDelta;}
		}

        /// <summary>
        /// The arrays are returned directly, so callers see later updates without asking again.
        /// </summary>
        public bool[] LimitOn
		{
			get { return m_limitOn; }
		}

		public double[] PrbltyLimit
		{
			get { return m_PLimit; }
		}

		public double[] DistLevelLimit
		{
			get { return m_ELimit; }
		}

		public double[][] XPos
		{
			get { return m_xPos; }
		}

		public double[][] YPos
		{
			get { return m_yPos; }
		}
		
		public int[] LimitPass
		{
			get { return m_limitPass; }
		}

		public int[] TracePass
		{
			get { return m_tracePass; }
		}

		public double[] PrbltyOverLimit
		{
			get { return m_POverLimit; }
		}

		public double[] DistLevelOverLimit
		{
			get { return m_EOverLimit; }
		}

		public int[] TestTrace
		{
			get { return m_testTrace; }
		}	

		#endregion
			
		/// <summary>initialization</summary>
		public void Initialize()
		{
			m_centFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_minDistLevel = m_data.SafeGet<IAmplitudeParameter>("Start Frequency");
			m_maxDistLevel = m_data.SafeGet<IAmplitudeParameter>("Stop Frequency");
			m_traceXArray = m_data.SafeGet<IListParameter>(NameStrings.TraceXArray);
			// Result values are indexed by zero-based trace. CheckPassFail compares them directly
			// with the probability limit.
			m_traceArray = (SAListParameterArray<double>)m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
			m_traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
			m_traceDisplay = m_data.SafeGet<IBooleanParameterArray>("Trace Display");

			m_xRefLevel = m_data.SafeGet<IAmplitudeParameter>(NameStrings.ApdRefLevel);
			m_xScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
						
			m_limitTrace = m_data.SafeGet<IEnumParameterArray>("Limit Trace Type");
			m_limitDisplay = m_data.SafeGet<IBooleanParameterArray>("LimitDisplay");
			m_apdMethod = m_data.SafeGet<IEnumParameterArray>("APD Method");
			m_limitXDistLevel = m_data.SafeGet<IListParameterArray>("Limit X Dist Level");
			m_limitXPrblty = m_data.SafeGet<IListParameterArray>("Limit X Prblty");
			m_distLevAtPrbltyValue = m_data.SafeGet<IDoubleParameterArray>("Dist Level At Prblty Value");
			m_prbltyAtDistLev = m_data.SafeGet<IDoubleParameterArray>("Prblty At Dist Level");
			m_limitYDistLevel = m_data.SafeGet<IListParameterArray>("Limit Y Dist Level");
			m_limitYPrblty = m_data.SafeGet<IListParameterArray>("Limit Y Prblty");
		}

		/// <summary>event manager and event handler</summary>
		public void SubscribeEvents(EventConnectionManager eventManager)
		{
			// Listens for the measurement's "ResultsChanged" event, which triggers only a
			// pass/fail check.
			eventManager.Add(m_apdMeas, this.OnResultChanged, "ResultsChanged");
			eventManager.Add(m_centFreq, this.OnCentFreqChanged);
			eventManager.Add(m_xRefLevel, this.OnXSpanValueChanged);
			eventManager.Add(m_xScalePerDiv, this.OnXSpanValueChanged);

			for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
			{
				eventManager.Add(m_limitTrace[i], this.OnLimitTraceChanged);
				eventManager.Add(m_limitDisplay[i], this.OnLimitDisplayChanged);
				eventManager.Add(m_apdMethod[i], this.OnAPDMethodChanged);
				eventManager.Add(m_limitXDistLevel[i], this.OnLimitXDistLevelChanged);
				eventManager.Add(m_limitXPrblty[i], this.OnLimitXPrbltyChanged);
				eventManager.Add(m_distLevAtPrbltyValue[i], this.OnDistAtPrblyValueChanged);
				eventManager.Add(m_prbltyAtDistLev[i], this.OnPrblyAtDistLevelChanged);
				eventManager.Add(m_limitYDistLevel[i], this.OnDistLevelLimitChanged);
				eventManager.Add(m_limitYPrblty[i], this.OnPrbltyLimitChanged);

				// Computes each limit's starting state right after it is hooked. UpdateLimit also
				// runs CheckPassFail each time.
				UpdateLimit(i);
			}
		}

		public void TurnOnLimit()
		{
			m_limitDisplay[0].Value = true;
		}

		#region event handlers

		private void OnResultChanged(object sender, EventArgs e)
		{
			CheckPassFail();
		}

		private void OnCentFreqChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
			{             
				UpdateLimit(i);
			}
		}

		private void OnXSpanValueChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
			{
				UpdateLimit(i);
			}
		}
		
		/// <summary>When limit trace number is changed, change all traces' flags to 0 and update limit position</summary>
		private void OnLimitTraceChanged(object sender, EventArgs e)
		{		
			// Clears the pass codes of trace indexes 0 through TRACE_NUM - 2 before retesting.
			for (int i = 0; i < ApdMeasurement.TRACE_NUM - 1; i++)
			{
				m_tracePass[i] = 0;
			}

			// FindIndex maps the sender back to its limit index. The enum holds a 1-based trace
			// number, so trace 2 becomes index 1.
			var limitNum = m_limitTrace.FindIndex(sender);
			m_testTrace[limitNum] = (int) m_limitTrace[limitNum].Value - 1;
			UpdateLimit(limitNum);
		}

		private void OnLimitDisplayChanged(object sender, EventArgs e)
		{
			var limitNum = m_limitDisplay.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnAPDMethodChanged(object sender, EventArgs e)
		{
			var limitNum = m_apdMethod.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnLimitXDistLevelChanged(object sender, EventArgs e)
		{
			var limitNum = m_limitXDistLevel.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnLimitXPrbltyChanged(object sender, EventArgs e)
		{
			var limitNum = m_limitXPrblty.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnDistAtPrblyValueChanged(object sender, EventArgs e)
		{
			var limitNum = m_distLevAtPrbltyValue.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnPrblyAtDistLevelChanged(object sender, EventArgs e)
		{
			var limitNum = m_prbltyAtDistLev.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnDistLevelLimitChanged(object sender, EventArgs e)
		{
			var limitNum = m_limitYDistLevel.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		private void OnPrbltyLimitChanged(object sender, EventArgs e)
		{
			var limitNum = m_limitYPrblty.FindIndex(sender);
			UpdateLimit(limitNum);
		}

		#endregion


		/// <summary>Check pass fail</summary>
		public void CheckPassFail()
		{
			// Skips evaluation until the x axis holds exactly TRACE_SIZE points, so index j stays
			// valid in both arrays.
			if (m_traceXArray.Value.Length != ApdMeasurement.TRACE_SIZE)
			{
				return;
			}

			for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
			{
				if (m_limitOn[i])
				{
					// If the tested trace is hidden, the limit and the trace are both marked not
					// tested.
					if (!m_traceDisplay[(int)m_limitTrace[i].Value - 1].Value)
					{
						m_tracePass[(int)m_limitTrace[i].Value - 1] = 0;
						m_limitPass[i] = 0;

						continue;
					}

					// A positive cr means fail. The value -999 remains when no crossing is found,
					// and -0.1 marks a limit outside the trace. Both count as pass.
					double cr = -999.0;
					
					// With a fixed probability, the scan goes forward to the first trace point at
					// or below PLimit. The x value there is compared with the level limit ELimit.
					if ((APDMethod)m_apdMethod[i].Value == APDMethod.DistLevel)
					{
						m_POverLimit[i] = m_PLimit[i];
						for (int j = 0; j < ApdMeasurement.TRACE_SIZE; j++)
						{
							// This test fires at j = 0 if the trace starts below the limit, so the
							// interpolation below never reads index -1.
							if (m_PLimit[i] > m_traceArray[(int)m_limitTrace[i].Value - 1].Value[0])
							{
								cr = -0.1;
								break;
							}


							if (m_PLimit[i] == m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j])
							{
								m_EOverLimit[i] = (double)m_traceXArray.Value[j];
								cr = (double)m_traceXArray.Value[j] - m_ELimit[i];
								break;
							}


							if (m_PLimit[i] > m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j])
							{
								var a = m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j - 1];
								var b = m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j];
								var x1 = (double)m_traceXArray.Value[j - 1];
								var x2 = (double)m_traceXArray.Value[j];
								var c = m_PLimit[i];
								// Solves for the x at which the line through (x1,a) and (x2,b)
								// reaches c. Example: x1=0, a=10, x2=10, b=0 and c=5 give
								// intercept 10 and slope -1, so d = (5-10)/-1 = 5.
								var d = ((c - (x1 * b - x2 * a) / (x1 - x2)) / ((b - a) / (x2 - x1)));


								m_EOverLimit[i] = d;

								// The result is positive, a fail, when the crossing lies above the
								// level limit.
								cr = d - m_ELimit[i];
								break;
							}


						}

					}

					else
					{
						// With a fixed level, the scan goes backward to the last x at or below
						// ELimit and reads the trace there.
						m_EOverLimit[i] = m_ELimit[i];

						for (int j = ApdMeasurement.TRACE_SIZE - 1; j >= 0; j--)
						{
							// Rejecting an ELimit above the last x also ensures that j + 1 exists
							// in the interpolation below.
							if (m_ELimit[i] > (double)m_traceXArray.Value[ApdMeasurement.TRACE_SIZE - 1] || m_ELimit[i] < (double)m_traceXArray.Value[0])
							{
								cr = -0.1;
								break;
							}

							if (m_ELimit[i] == (double)m_traceXArray.Value[j])
							{

								m_POverLimit[i] = m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j];

								cr = m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j] - m_PLimit[i];
								break;
							}

							if (m_ELimit[i] > (double)m_traceXArray.Value[j])
							{
								var a = m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j];
								var b = m_traceArray[(int)m_limitTrace[i].Value - 1].Value[j + 1];
								var x1 = (double)m_traceXArray.Value[j];
								var x2 = (double)m_traceXArray.Value[j + 1];
								var c = m_ELimit[i];
								// The line through (x1,a) and (x2,b), evaluated at x = c. With the
								// same points as above and c=5 it gives -1*5 + 10 = 5.
								var d = ((b - a) / (x2 - x1)) * c + (x1 * b - x2 * a) / (x1 - x2);

								m_POverLimit[i] = d;

								// The result is positive, a fail, when the trace lies above the
								// probability limit.
								cr = d - m_PLimit[i];
								break;
							}
						}
					}

                    // Fail is coded 2 and pass 1. The tested trace inherits the same code below.
                    m_limitPass[i] = cr > 0 ? 2 : 1;

					if (m_limitPass[i] == 2)
					{
						UpdateExceededLimit((int)m_limitTrace[i].Value - 1);
					}

					m_tracePass[(int)m_limitTrace[i].Value - 1] = m_limitPass[i];


					// The flag is rewritten for every evaluated limit, so the last one left in the
					// loop sets its final value.
					var calculateLimitFail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");

					calculateLimitFail.Value = m_limitPass[i] == 2;
				}
			}
		}

		/// <summary>
		/// Rebuilds limit num at the centre frequency and then retests all limits.
		/// </summary>
		private void UpdateLimit(int num)
        {
            bool distFlag;

            // A hidden limit is switched off and its results reset. No pass/fail check runs.
            if (m_limitDisplay[num].Value == false)
            {
                m_limitOn[num] = false;
                ResetLimitResult(num);
                return;
            }

			// The x table depends on the method. yBuf holds the level values and yBuf2 the
			// probability values.
			distFlag = ((APDMethod)m_apdMethod[num].Value == APDMethod.DistLevel) ? true : false;

			double[] xBuf, yBuf, yBuf2 = null; 

			if (distFlag)
			{
				xBuf = ((ListParameter<double>)m_limitXDistLevel[num]).Value.ToArray();
				yBuf = ((ListParameter<double>)m_limitYDistLevel[num]).Value.ToArray();
				yBuf2 = ((ListParameter<double>)m_limitYPrblty[num]).Value.ToArray();
			}
			else
			{
				xBuf = ((ListParameter<double>)m_limitXPrblty[num]).Value.ToArray();
				yBuf = ((ListParameter<double>)m_limitYDistLevel[num]).Value.ToArray();
				yBuf2 = ((ListParameter<double>)m_limitYPrblty[num]).Value.ToArray();
			}
			
			var limitsView = new XYList(-1000.0);

            if (distFlag)
            {
                // The fixed probability comes from the parameter, and the table pairs x with level
                // values.
                m_PLimit[num] = m_distLevAtPrbltyValue[num].Value;
				for (int i = 0; i < Math.Min(yBuf.Length, xBuf.Length); i++)
				{
					limitsView.Add(new XYPair(xBuf[i], yBuf[i]));
				}
            }
            else
            {
                // The fixed level comes from the parameter, and the table pairs x with probability
                // values.
                m_ELimit[num] = m_prbltyAtDistLev[num].Value;
				for(int i = 0; i < Math.Min(yBuf2.Length, xBuf.Length); i++){
					limitsView.Add(new XYPair(xBuf[i], yBuf2[i]));

				}
            }

			// The value stays Double.MaxValue when the limit is off or no table point or segment
			// matches.
			double zVal = Double.MaxValue;
            if (limitsView.Length == 0)
            {
                m_limitOn[num] = false;
            }
            else if (limitsView.Length == 1)
            {
                // A single-point table switches the limit on only when the centre frequency equals
                // its x exactly.
                if (m_centFreq.Value == limitsView[0].X)
                {
                    m_limitOn[num] = true;
                    zVal = limitsView[0].Y;
                }
                else
                {
                    m_limitOn[num] = false;
                }       
            }

            else if (limitsView.Length > 1)
            {
                // The range test takes the first and last points as the x bounds, so it needs the
                // table sorted by x.
                if (m_centFreq.Value >= limitsView[0].X && m_centFreq.Value <= limitsView[limitsView.Length - 1].X)
                {
                    m_limitOn[num] = true;

                    // An exact hit on a shared point takes the lower Y, and an interpolated
                    // segment overwrites that. Example: for (1,-10) and (3,-20) at centre 2, zVal
                    // = -10 - (-1)(10)/(-2) = -15.
                    for (int i = 0; i < limitsView.Length - 1; i++)
                    {
                        if (m_centFreq.Value == limitsView[i].X)
                        {
                            zVal = Math.Min(zVal, limitsView[i].Y);
                        }
                        else if (m_centFreq.Value == limitsView[i + 1].X)
                        {
                            zVal = Math.Min(zVal, limitsView[i + 1].Y);
                        }
                        else if ((m_centFreq.Value > limitsView[i].X) && (m_centFreq.Value < limitsView[i + 1].X))
                        {
                            zVal = (limitsView[i].Y - (limitsView[i].X - m_centFreq.Value) * (limitsView[i].Y - limitsView[i + 1].Y) / (limitsView[i].X - limitsView[i + 1].X));
                        }
                    }
                }
                else
                {
                    m_limitOn[num] = false;
                }
            }

            // The table value becomes whichever limit is not fixed by the parameter.
            if (distFlag)
            {
                m_ELimit[num] = zVal;
            }
            else
            {
                m_PLimit[num] = zVal;
            }

            if (distFlag)
            {
                // Draws a horizontal line at the fixed probability across ten divisions left of
                // the reference level. Example: reference 0 at 5 per division spans -50 to 0.
                m_xPos[num][0] = m_xRefLevel.Value - 10 * m_xScalePerDiv.Value;
                m_xPos[num][1] = m_xRefLevel.Value;

                for (int i = 0; i < 2; i++)
                {
                    m_yPos[num][i] = m_distLevAtPrbltyValue[num].Value;
                }
            }
            else
            {
                // Draws a vertical line at the fixed level from 1 down to 0. The 0.0001 offset
                // keeps the two x values distinct.
                m_xPos[num][0] = m_prbltyAtDistLev[num].Value;
                m_xPos[num][1] = m_prbltyAtDistLev[num].Value + .0001;

                m_yPos[num][0] = 1.0;
                m_yPos[num][1] = 0;
            }

            if (!m_limitOn[num])
            {
                ResetLimitResult(num);
            }

            // Rechecks every limit, not only num, because the pass codes and the fail flag are
            // shared.
            CheckPassFail();
		}

		/// <summary>Clears the pass/fail state of limit num back to not tested.</summary>
		private void ResetLimitResult(int num)
		{
			m_limitPass[num] = 0;
			// The 1-based trace number is converted to an array index.
			m_tracePass[(int)m_limitTrace[num].Value - 1] = 0;
			m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = false;
		}

		/// <summary>When pass fail occurs, update trace 3</summary>
		private void UpdateExceededLimit(int fromTrace)
		{
			// Only copies when trace 3 (index 2) is set to update.
			if (!m_traceUpdate[2].Value)
			{
				return;
			}

			// Entries past the source trace's length stay zero.
			double[] buf = new double[1024];
					
			for (int i = 0; i < m_traceArray[fromTrace].Value.Length; i++)
			{
				buf[i] = m_traceArray[fromTrace].Value[i];
			}

			m_traceArray[2].Value = new SAListValue<double>(buf);
		}

		/// <summary>
		/// Returns "OFF" for a hidden limit. It builds the same table as UpdateLimit, but a
		/// single-point table is matched against freq while a longer one uses the centre frequency.
		/// </summary>
		public string CalculateLimitDeltaValue(double freq, double Emeas, double Pmeas, int num)
		{
			if (m_limitDisplay[num].Value == false)
			{
				return "OFF";
			}

			bool distFlag = ((APDMethod)m_apdMethod[num].Value == APDMethod.DistLevel) ? true : false;

			double distance = 0.0;
			double probability = 0.0;

			double zVal = 0.0;
			bool limitFlag = false, distEquality, proEquality;

			double[] xBuf, yBuf, yBuf2 = null;
			

			if (distFlag)
			{
				xBuf = ((ListParameter<double>)m_limitXDistLevel[num]).Value.ToArray();
				yBuf = ((ListParameter<double>)m_limitYDistLevel[num]).Value.ToArray();
				yBuf2 = ((ListParameter<double>)m_limitYPrblty[num]).Value.ToArray();
			}
			else
			{
				xBuf = ((ListParameter<double>)m_limitXPrblty[num]).Value.ToArray();
				yBuf = ((ListParameter<double>)m_limitYDistLevel[num]).Value.ToArray();
				yBuf2 = ((ListParameter<double>)m_limitYPrblty[num]).Value.ToArray();
			}
			var limitsView = new XYList(-1000.0);

			if (distFlag)
			{
				// In the DistLevel method the fixed probability is the limit's own probability.
				probability = m_distLevAtPrbltyValue[num].Value; ;
				
				for (int i = 0; i < Math.Min(yBuf.Length, xBuf.Length); i++)
				{
					limitsView.Add(new XYPair(xBuf[i], yBuf[i]));
				}

			}
			else
			{
				// In the other method the fixed level is the limit's own level.
				distance = m_prbltyAtDistLev[num].Value;

				for (int i = 0; i < Math.Min(yBuf2.Length, xBuf.Length); i++)
				{
					limitsView.Add(new XYPair(xBuf[i], yBuf2[i]));

				}
			}


			double lim = Double.MaxValue;
            if (limitsView.Length == 0)
            {
                limitFlag = false;
            }
            else if (limitsView.Length == 1)
            {
                if (freq == limitsView[0].X)
                {
                    limitFlag = true;
                    lim = limitsView[0].Y;
                }
                else
                {
                    limitFlag = false;
                }
            }

            else if (limitsView.Length > 1)
            {
                if (m_centFreq.Value >= limitsView[0].X && m_centFreq.Value <= limitsView[limitsView.Length - 1].X)
                {
                    limitFlag = true;

                    for (int i = 0; i < limitsView.Length - 1; i++)
                    {
                        if (m_centFreq.Value == limitsView[i].X)
                        {
                            lim = Math.Min(lim, limitsView[i].Y);
                        }
                        else if (m_centFreq.Value == limitsView[i + 1].X)
                        {
                            lim = Math.Min(lim, limitsView[i + 1].Y);
                        }
                        else if ((m_centFreq.Value > limitsView[i].X) && (m_centFreq.Value < limitsView[i + 1].X))
                        {
                            lim = (limitsView[i].Y - (limitsView[i].X - m_centFreq.Value) * (limitsView[i].Y - limitsView[i + 1].Y) / (limitsView[i].X - limitsView[i + 1].X));
                        }
                    }
                }
                else
                {
                    limitFlag = false;
                }

				// Only a table of two or more points writes the interpolated value back into the
				// stored limit arrays.
				if (distFlag)
				{
					m_ELimit[num] = lim;
					distance = lim;
				}
				else
				{
					m_PLimit[num] = lim;
					probability = lim;
				}

			}

			if (limitFlag)
			{
				if(distFlag)
				{
					// Both deltas are stored for the properties, even when the returned text
					// reports a mismatch.
					m_prbltyDelta = Pmeas - probability;
					m_distDelta = Emeas - lim;
					// The measured probability must equal the limit's exactly, as doubles, before
					// the level delta is returned.
					distEquality = Pmeas == probability;

					if (distEquality)
					{
						return (Emeas- lim).ToString();
					}
					else
					{
						return "PNotSame";
					}

				}

				else
				{
					m_prbltyDelta = Pmeas - lim;
					m_distDelta = Emeas - distance;
					// The measured level must equal the limit's exactly before the probability
					// delta is returned.
					proEquality = Emeas == distance;

					if (proEquality)
					{
						return (Pmeas - lim).ToString(); 
					}
					else
					{
						return "ENotSame";
					}
				}
			}
			else
			{
				// Reached when the table is empty or the frequency is outside its range.
				return "FNotSame";
			}
		}
	}
}
