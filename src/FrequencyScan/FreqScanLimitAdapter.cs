/*
 * Keeps the frequency scan's limit handler in step with the limit parameters in the data
 * dictionary. The constructor takes the handler from the measurement, hooks the measurement's
 * ResultsChanged event and the application's recall events, then subscribes to scalar parameters
 * and to each element of the per-limit array parameters. Each change handler finds the limit index
 * by locating the sender within its parameter array, then copies the new value onto that limit or
 * flags or rebuilds data in the handler. From StateRecalling until StateRecalled, the m_recalling
 * flag stops limit evaluation in UpdateDataResults.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Forwards changes of the limit parameters to the frequency scan limit handler.
	/// </summary>
	public class FreqScanLimitAdapter
	{
		private readonly FreqScanLimitHandler m_limitHandler;
		/// <summary>
		/// Copied from the handler's Length; it bounds the per-limit subscription loop in
		/// SubscribeEvents.
		/// </summary>
		private readonly int m_numLimits;
		private IDataDictionary m_data;
		/// <summary>
		/// Set by OnRecalling and cleared by OnRecall; while true, UpdateDataResults skips Execute.
		/// </summary>
		private bool m_recalling;
		private FreqScanMeasurement m_freqScan;


		public FreqScanLimitAdapter(IDataDictionary data, IMeasurement meas, IApplication parentApp, EventConnectionManager eventManager)
		{
			// meas must be a FreqScanMeasurement: the as-cast yields null otherwise, and reading
			// LimitHandler below then throws.
			m_freqScan = meas as FreqScanMeasurement;
			m_data = data;
			m_limitHandler = m_freqScan.LimitHandler;
            m_numLimits = m_limitHandler.Length;
            eventManager.Add(m_freqScan, UpdateDataResults, "ResultsChanged");
            eventManager.Add(parentApp, OnRecalling, "StateRecalling");
            eventManager.Add(parentApp, OnRecall, "StateRecalled");

            SubscribeEvents(eventManager);
		}

		// subscribe to notification of change to various limit parameters. 
		// need to separate this step out as some methods require these since we 
		// have limit lines that need to be immediately updated once they are turned on. 
		public void SubscribeEvents(EventConnectionManager eventManager)
		{
			eventManager.Add(
			    m_data.SafeGet<IBooleanParameter>(NameStrings.LimitTest),
			    TestLimits_ValueChanged);

			eventManager.Add(
                m_data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel),
			    RefLevel_ValueChanged);

			eventManager.Add(
			    m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX),
			    TraceX_ValueChanged);

			eventManager.Add(
				m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType),
				ScaleType_ValueChanged);

			// Element i of every array parameter is hooked here; the handlers later recover i from
			// the sender with FindIndex, so the array order must match the limit order.
			for (int i = 0; i < m_numLimits; i++)
			{
			    eventManager.Add(
			        m_data.SafeGet<IEnumParameterArray>(
			            NameStrings.LimitAmplitudeInterpolate)[i],
			        AmplitudeInterpolate_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IEnumParameterArray>(
			            NameStrings.LimitControlInterpolate)[i],
			        ControlInterpolate_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitDisplay)[i],
			        Display_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitMarginState)[i],
			        MarginState_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitRelToCF)[i],
			        RelToCF_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitRelToRL)[i],
			        RelToRL_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitMarginVal)[i],
			        MarginVal_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IIntParameterArray>(NameStrings.LimitTrace)[i],
			        Trace_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IListParameterArray>(NameStrings.LimitUpper)[i],
			        Upper_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IListParameterArray>(NameStrings.LimitX)[i],
			        X_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IDoubleParameterArray>(NameStrings.LimitXOffset)[i],
			        XOffset_ValueChanged);

			    eventManager.Add(
			        m_data.SafeGet<IDoubleParameterArray>(NameStrings.LimitYOffset)[i],
			        YOffset_ValueChanged);

			    // Trace Display doesn't directly belong to the limit lines
			    if (i < 3)
			    {
			        // Only elements 0 to 2 of the Trace Display array are hooked, and fewer when
			        // there are fewer than three limits. Toggling one of them re-runs limit
			        // evaluation through UpdateDataResults.
			        eventManager.Add(
			            m_data.SafeGet<IBooleanParameterArray>("Trace Display")[i],
			            UpdateDataResults);
			    }
			}
		}

		private void ScaleType_ValueChanged(object sender, EventArgs e)
		{
			var scaleType = m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);

			// The enum is passed through int into ScaleTypeEnum, so both enums must use the same
			// numeric values.
			int Scale_type = (int)scaleType.Value;
			// The range 0 to 5 is fixed rather than m_numLimits, so the handler must hold at least
			// six limits.
			for (int i = 0; i < 6; i++)
				m_limitHandler[i].ScaleType = (ScaleTypeEnum)Scale_type;
		}


		private void RelToCF_ValueChanged(object sender, EventArgs e)
		{
			var relToCFParam = m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitRelToCF);
			// FindIndex gives the sender's position in the array parameter, which is the limit
			// index used below.
			int i = relToCFParam.FindIndex(sender);
			m_limitHandler[i].RelToCF = relToCFParam[i].Value;
		}

		private void RelToRL_ValueChanged(object sender, EventArgs e)
		{
			var relToRlParam = m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitRelToRL);
			int i = relToRlParam.FindIndex(sender);
			m_limitHandler[i].RelToRL = relToRlParam[i].Value;
		}


        private void RefLevel_ValueChanged(object sender, EventArgs e)
        {
			// The sender is the reference level parameter itself, so its value is read directly
			// rather than fetched again from the dictionary.
			var refLevParam = sender as IAmplitudeParameter;
			double refLev = refLevParam.Value;
			for (int i = 0; i < 6; i++)
				m_limitHandler[i].RL = refLev;
        }

		private void TestLimits_ValueChanged(object sender, EventArgs e)
		{
			var testLimits = m_data.SafeGet<IBooleanParameter>(NameStrings.LimitTest);
			m_limitHandler.TestLimits = testLimits.Value;
		}

		private void AmplitudeInterpolate_ValueChanged(object sender, EventArgs e)
		{
			var ampInterp = m_data.SafeGet<IEnumParameterArray>(NameStrings.LimitAmplitudeInterpolate);
			int i = ampInterp.FindIndex(sender);
			// LogAmpl is true only for Log; any other enum value means linear amplitude
			// interpolation.
			m_limitHandler[i].LogAmpl = (EnumLogLin)ampInterp[i].Value == EnumLogLin.Log;
		}


		private void TraceX_ValueChanged(object sender, EventArgs e)
		{
			// Only flags the comparison arrays; they are rebuilt on the next Execute by
			// BuildComparisonArrayIfNeeded.
			m_limitHandler.NeedBuildXYCompare = true;
		}


		private void ControlInterpolate_ValueChanged(object sender, EventArgs e)
		{
			var controlInterp = m_data.SafeGet<IEnumParameterArray>(NameStrings.LimitControlInterpolate);
			int i = controlInterp.FindIndex(sender);
			m_limitHandler[i].LogFreq = (EnumLogLin)controlInterp[i].Value == EnumLogLin.Log;
		}

		private void Display_ValueChanged(object sender, EventArgs e)
		{
			var limDisplayParam = m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitDisplay);
			int i = limDisplayParam.FindIndex(sender);
			m_limitHandler[i].On = limDisplayParam[i].Value;
		}

		private void MarginState_ValueChanged(object sender, EventArgs e)
		{
			var marginStateParams = m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitMarginState);
			var marginValParams = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitMarginVal);
			int i = marginStateParams.FindIndex(sender);
			// The margin is the magnitude of the margin value when the margin state is on, else 0.
			// A value of -3 with the state on gives 3; with the state off it gives 0 whatever the
			// value.
			m_limitHandler[i].Margin = marginStateParams[i].Value ? Math.Abs(marginValParams[i].Value) : 0;
		}

		private void MarginVal_ValueChanged(object sender, EventArgs e)
		{
			var marginStateParams = m_data.SafeGet<IBooleanParameterArray>(NameStrings.LimitMarginState);
			var marginValParams = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitMarginVal);
			int i = marginValParams.FindIndex(sender);
			// Same formula as MarginState_ValueChanged, so changing either parameter gives the
			// same margin.
			m_limitHandler[i].Margin = marginStateParams[i].Value ? Math.Abs(marginValParams[i].Value) : 0;
		}


		private void Trace_ValueChanged(object sender, EventArgs e)
		{
			var limTraceParam = m_data.SafeGet<IIntParameterArray>(NameStrings.LimitTrace);
			int iLim = limTraceParam.FindIndex(sender);
			// Limit trace 1 becomes handler trace 0. CLimit uses this 0-based number to index the
			// Trace Display array.
			m_limitHandler.SetTraceNum(iLim, limTraceParam[iLim].Value - 1);	// this is 1-based in IData
		}


		private void Upper_ValueChanged(object sender, EventArgs e)
		{
            var limParams = m_data.SafeGet<IListParameterArray>(NameStrings.LimitUpper);
			int i = limParams.FindIndex(sender);
			// Both Upper_ValueChanged and X_ValueChanged pass true and rebuild the whole XY list
			// of that limit.
			UpdateLimitTrace(i, true);
		}



		private void X_ValueChanged(object sender, EventArgs e)
		{
			var limParams = m_data.SafeGet<IListParameterArray>(NameStrings.LimitX);
			int i = limParams.FindIndex(sender);
			UpdateLimitTrace(i, true);
		}


		private void XOffset_ValueChanged(object sender, EventArgs e)
		{
			var xOffsetParam = m_data.SafeGet<IDoubleParameterArray>(NameStrings.LimitXOffset);
			int iOffset = xOffsetParam.FindIndex(sender);
			m_limitHandler[iOffset].XOffset = xOffsetParam[iOffset].Value;
		}


		private void YOffset_ValueChanged(object sender, EventArgs e)
		{
			var yOffsetParam = m_data.SafeGet<IDoubleParameterArray>(NameStrings.LimitYOffset);
			int iOffset = yOffsetParam.FindIndex(sender);
			m_limitHandler[iOffset].YOffset = yOffsetParam[iOffset].Value;
		}


		private void UpdateDataResults(object sender, EventArgs e)
		{
			if (!m_recalling)
			{
				try
				{
					// Rebuilds comparison arrays if flagged, then checks pass/fail on every limit
					// that is on.
					m_limitHandler.Execute();
				}
				catch (Exception ex)
				{
					// Logs the message and rethrows, so the exception still reaches whoever raised
					// the event.
					System.Diagnostics.Trace.WriteLineIf(true, "Exception caught: " + ex.Message, "Limit Result Update");
					throw;
				}
			}
		}


		private void OnRecalling(object sender, EventArgs e)
		{
			m_recalling = true;
		}
		private void OnRecall(object sender, EventArgs e)
		{
		   // Only clears the flag; evaluation resumes on the next results or trace display change.
		   m_recalling = false;
		}


        private void UpdateLimitTrace(int index, bool upper)
        {
            m_limitHandler[index].Upper = upper;

            // Set graph pair
            double[] x = ((IParameter<Keysight.Ccl.Api.UI.ListValue>)m_data.SafeGet<IListParameterArray>(NameStrings.LimitX)[index]).Value.ToArray();
            double[] y = ((IParameter<Keysight.Ccl.Api.UI.ListValue>)m_data.SafeGet<IListParameterArray>(NameStrings.LimitUpper)[index]).Value.ToArray();
            // Points are paired by position, and the longer list is cut to the shorter. Five X
            // values and three upper values give three points.
            int num = Math.Min(x.Length, y.Length);
            // The constructor argument is chosen by upper; both callers pass true, so it is 1000.0
            // here.
            var result = new XYList(upper ? 1000.0 : -1000.0);
            for (int j = 0; j < num; j++)
            {
                result.Add(new XYPair(x[j], y[j]));
            }
            m_limitHandler[index].XY = result;
        }
	}
}
