/*
 * Owns one FreqScanLimit per index and runs their display building, comparison building and
 * pass/fail checks. Each limit gets the measurement's array manager observer as its parent. Each
 * limit reports edits through the LimitChanged callback, which marks every limit that is on as
 * changed and rechecks them. Execute rebuilds comparison arrays only while NeedBuildXYCompare is
 * set, then checks pass/fail. StartStopFreqChanged sets that flag again. CLimit folds the results
 * of limits that are on and whose trace is displayed into 0, 1 or 2, and writes the fail state to
 * a boolean parameter.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Holds the limit lines of the frequency scan and evaluates pass/fail.
	/// </summary>
	public class FreqScanLimitHandler
	{
		private int m_numLimits;
		private bool m_testLimits;
		/// <summary>
		/// Starts true, so the first Execute builds the comparison arrays.
		/// </summary>
		private bool _needBuildXYCompare;
		private FreqScanLimit[] m_limit;
		private IDataDictionary m_data;

		// Memory manager observer for local memory management
		private ArrayManagerObserver m_arrayManagerObserver;

		public FreqScanLimitHandler(IDataDictionary data, FreqScanMeasurement meas, int numLimits)
		{
			m_data = data;
			m_numLimits = numLimits;
			m_limit = new FreqScanLimit[numLimits];
			m_testLimits = true;
			_needBuildXYCompare = true;

			// Set memory management for local allocs
			m_arrayManagerObserver = new ArrayManagerObserver();
			// Subscribed to an empty handler; no allocation work happens in it.
			m_arrayManagerObserver.AllocateArraySegments += OnAllocateArraySegments;

			// Create limit object with associated parameters
			for (int i = 0; i < m_numLimits; i++)
			{
			    m_limit[i] = new FreqScanLimit(m_data, meas, i);
				m_limit[i].AddParentArrayManagerObserver(meas.ArrayManagerObserver);
				m_limit[i].LimitChanged = LimitChanged;
			}
		}


		public int Length
		{
			get { return m_numLimits; }
		}

		public FreqScanLimit this[int i]
		{
			get { return m_limit[i]; }
		}


		public bool TestLimits
		{
			get { return m_testLimits; }
			set { m_testLimits = value; }
		}


		public bool NeedBuildXYCompare
		{
			get { return _needBuildXYCompare; }
			set { _needBuildXYCompare = value; }
		}


		protected void OnAllocateArraySegments(Object sender, EventArgs args)
		{
			// Do nothing - is here to prevent warning msg for
			//  unhandled event
		}

		protected Agilent.Common.MemoryManager.ArraySegmentEx<T> AllocSegment<T>(Agilent.Common.MemoryManager.ArraySegmentEx<T> segmentToAllocate, int maxLength)
		{
			// Code to allocate segment & check for 
			// allocation error
			return m_arrayManagerObserver.AllocSegment<T>(segmentToAllocate, maxLength);
		}


		// Link local memory manager to global memory manager
		public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
		{
			m_arrayManagerObserver.AddParentArrayManagerObserver(parentArrManObserver);
		}


		private void LimitChanged()
		{
			// Limits that are off are left unmarked and unchecked.
			for (int i = 0; i < m_numLimits; i++)
			{
				if (m_limit[i].On)
					m_limit[i].Changed = true;
			}
			CheckPassFail();
		}


		private void BuildDisplayArray()
		{
			for (int i = 0; i < m_numLimits; i++)
			{
				if (m_limit[i].On)
				{
					m_limit[i].BuildXDisplay();
					m_limit[i].BuildYDisplay();
				}
			}
		}


		private void BuildComparisonArrayIfNeeded()
		{
			if (!_needBuildXYCompare)
				return;

			for (int i = 0; i < m_numLimits; i++)
			{
				if (m_limit[i].On)
				{
					m_limit[i].BuildXCompare();
					m_limit[i].BuildYCompare();
				}
			}

			// Cleared only after every rebuild returns, so if a build throws, the flag stays set
			// and the next Execute tries again.
			_needBuildXYCompare = false;
		}


		private void CheckPassFail()
		{
			// Skip if not on
			for (int i = 0; i < m_numLimits; i++)
			{
				if (m_limit[i].On)
					m_limit[i].CheckPassFail();
			}
		}

		
        public void SetTraceNum(int limit, int trace)
        {
            m_limit[limit].SetTraceNum(trace);
        }


		public void Execute()
		{
            BuildComparisonArrayIfNeeded();
            CheckPassFail();
        }

        public void StartStopFreqChanged()
        {
            IEnumParameter viewMode = m_data.SafeGet<IEnumParameter>(NameStrings.ViewMode);

            // regenerate limits
            _needBuildXYCompare = true;
            // Display arrays are rebuilt at once. Comparison arrays are rebuilt at once only in
            // the SwViewSpectrum view; otherwise they wait for the next Execute.
            BuildDisplayArray();

            if ((ViewMode)viewMode.Value == ViewMode.SwViewSpectrum)
                Execute();
        }

        // Returns 0 = undefined, 1 = pass, 2 = fail
        public int CLimit()
        {
            var result = 0;

            var limitTestBool = m_data.SafeGet<IBooleanParameter>(NameStrings.LimitTest);
            if (limitTestBool.Value)
            {
                for (int i = 0; i < m_numLimits; i++)
                {
                    // This is read before the On test, so every limit's TraceNum must be a valid
                    // Trace Display index, even for limits that are off.
                    var traceDispParam = m_data.SafeGet<IBooleanParameterArray>("Trace Display")[m_limit[i].TraceNum];
                    if (m_limit[i].On && traceDispParam.Value)
                    {
                        // A PassFail value of 0 counts as pass, and any other value counts as
                        // fail. Fail wins over pass: limits pass, fail, pass give 2, while pass
                        // only lifts 0 to 1.
                        if ((int)m_limit[i].PassFail == 0)
                        {
                            if (result == 0)
                                result = 1;
                        }
                        else
                        {
                            result = 2;
                        }
                    }
                }

            }

            var calculateClimitsFail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            // Written on every call, so with limit testing off the result is 0 and the parameter
            // is set to false.
            calculateClimitsFail.Value = (result == 2);

            return result;
        }
	}
}
