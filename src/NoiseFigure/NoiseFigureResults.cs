/*
 * Holds noise figure results for each measurement point. Each point has a 15-slot row filled from
 * results passed in, an optional running sweep average of those rows and of a per-point noise
 * power, and a rolling strip-chart history. Initialize must run before any update or read: it
 * sizes the buffers to the point count and, when averaging is on and the average counter is 1,
 * rebuilds the averaged buffers. After a point's row and power arrive through UpdateResultsFromMac
 * and UpdateNoisePowerFromMac, DoAverage folds them into the averaged buffers. The trace getters
 * copy one slot from every point and the scalar fetches copy it from the last point, both reading
 * the averaged buffer whenever averaging is on, under a lock shared with DoAverage.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.NoiseFigure
{
    // ResultsManager generates 15 points of data - have to be named


    public class NoiseFigureResults : INoiseFigureResults
    {
        /// <summary>
        /// Frequency mode parameter; IsFixedMode compares its value to Fixed, and fixed mode cuts
        /// every trace getter down to point 0.
        /// </summary>
        IEnumParameter m_FreqMode;
        /// <summary>
        /// Sweep average on/off; when true, Initialize keeps averaged buffers and the getters read
        /// them instead of the raw ones.
        /// </summary>
        IBooleanParameter m_SweepAverageState;
        /// <summary>
        /// Current sweep count within an averaging run; a value of 1 restarts the averaged buffers
        /// in Initialize and makes DoAverage copy instead of blend.
        /// </summary>
        IIntParameter m_SweepAverageCounter;
        /// <summary>
        /// Requested number of sweeps to average; here it only appears in the first allocation test
        /// of Initialize.
        /// </summary>
        IIntParameter m_SweepAverageNumber;

        double[][] m_TotalResultsArray; // Processed and Corrected 15 points of data where Uncorrected = TotalResultsArray - 7 length on second array
        /// <summary>
        /// Same shape as m_TotalResultsArray, holding the running mean per point and slot;
        /// allocated only when averaging is on and the counter is 1, so it outlives the other
        /// Initialize calls of one averaging run.
        /// </summary>
        double[][] m_AveragedTotalResultsArray;
        /// <summary>
        /// Set by Initialize to the averaged rows when averaging is on, else to the raw rows;
        /// GetResultArrayByDataType reads through it.
        /// </summary>
        double[][] m_ResultsArrayRef;
        /// <summary>
        /// One noise power per point, written by UpdateNoisePowerFromMac and reset to negative
        /// infinity by every Initialize.
        /// </summary>
        double[] m_NoisePowerArray;
        /// <summary>
        /// Running mean of m_NoisePowerArray, kept and rebuilt on the same counter-1 rule as
        /// m_AveragedTotalResultsArray.
        /// </summary>
        double[] m_AveragedNoisePowerArray;
        /// <summary>
        /// Rolling history for the meter view: index 0 holds the newest value, older ones move
        /// toward the end and the last drops off on each update.
        /// </summary>
        double[] m_StripChartResults;

        /// <summary>
        /// Supplied by the caller, so code outside this class can hold the same lock that DoAverage
        /// and the getters take.
        /// </summary>
        object m_TotalResultsLock;
        /// <summary>
        /// Set when the last point's row arrives and cleared by Initialize.
        /// </summary>
        bool m_OneMeasurementDone;

        /// <summary>
        /// Slot 0 of point 0's raw row; a value set here is lost at the next Initialize, which
        /// recreates the rows filled with negative infinity.
        /// </summary>
        public double TColdValue
        {
           
            get
            {
                return m_TotalResultsArray[0][0];
            }
            set
            {
                m_TotalResultsArray[0][0] = value;
            }
        }



        /// <summary>
        /// True once the row for the last point index has arrived since the last Initialize.
        /// </summary>
        public bool OneMeasurementDone
        {
            get { return m_OneMeasurementDone; }
        }


        /// <summary>
        /// Looks up the frequency mode and the three sweep average parameters by name and fills the
        /// strip chart with negative infinity; the result buffers stay null until Initialize runs.
        /// </summary>
        public NoiseFigureResults(IDataDictionary data, object totalResultLock)
        {
            m_TotalResultsLock = totalResultLock;
            m_FreqMode = data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_SweepAverageState = data.SafeGet<IBooleanParameter>("Sweep Average State");
            m_SweepAverageCounter = data.SafeGet<IIntParameter>("Sweep Average Count");
            m_SweepAverageNumber = data.SafeGet<IIntParameter>("Sweep Average Number");

            // The strip chart length does not depend on the point count, and Initialize never
            // reallocates it.
            m_StripChartResults = new double[NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE];
            for (int i = 0; i < m_StripChartResults.Length; i++)
            {
                m_StripChartResults[i] = double.NegativeInfinity;
            }
        }

        /// <summary>
        /// Copies macResults.Length values into the row of point setPtCtr starting at slot 0; rows
        /// have 15 slots, so a longer input throws, and the rows exist only after Initialize. This
        /// method does not take the shared lock; the averaged copy is built later by DoAverage
        /// under it.
        /// </summary>
        public void UpdateResultsFromMac(double[] macResults, int setPtCtr)
        {
            //simple recording of ID for setting state of graph buttons

            if (setPtCtr == (m_TotalResultsArray.Length - 1))
            {
                // The flag tracks only the last index: with 5 points it is set when setPtCtr is 4,
                // whether or not points 0 to 3 have arrived.
                m_OneMeasurementDone = true;
            }

            Array.Copy(macResults, m_TotalResultsArray[setPtCtr], macResults.Length);
        }

        /// <summary>
        /// The index must be below the point count given to the last Initialize.
        /// </summary>
        public void UpdateNoisePowerFromMac(double power, int setPtCtr)
        {
            m_NoisePowerArray[setPtCtr] = power;
        }

        /// <summary>
        /// Pushes the current value of one slot of point 0 onto the front of the strip chart, taken
        /// from the raw rows, not the averaged ones.
        /// </summary>
        public void UpdateStripChartResults(bool uncal, NFTraceDataType traceDataType)
        {
            int type = (int)traceDataType;

            if (uncal)
            {
                // Uncorrected values sit 7 slots after their corrected partners: a type of value 1
                // reads slot 1, or slot 8 when uncal is true.
                type = (int)traceDataType + 7;
            }
            
            // Create new array to keep thread safe
            double[] newArray = new double[NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE];
            // Copying first leaves the array previously held in m_StripChartResults unchanged for
            // anyone still reading it.
            Array.Copy(m_StripChartResults, newArray, NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE);

            // Runs from the end backwards so each element moves before it is overwritten; [a, b,
            // c] becomes [a, a, b], then index 0 receives the new value.
            for (int j = NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE - 1; j > 0; j--)
            {
                newArray[j] = newArray[j - 1];
            }

            // assign the new array
            m_StripChartResults = newArray;
            // Point 0 is also the only point the trace getters return in fixed frequency mode.
            m_StripChartResults[0] = m_TotalResultsArray[0][type];
        }

        /// <summary>
        /// Blends the latest raw row and noise power of one point into the averaged buffers as a
        /// cumulative mean, weighting the new sweep by 1/n where n is the sweep average counter.
        /// For three sweeps x1, x2, x3: n=1 stores x1, n=2 gives x2/2 + x1/2, n=3 gives x3/3 +
        /// (2/3)(x1+x2)/2, the mean of all three. Needs the averaged buffers from Initialize.
        /// </summary>
        public void DoAverage(int point)
        {
            double averageNumber;
            double averageComplement;
            if (m_SweepAverageCounter.Value == 1)
            {
                averageNumber = 1;
                averageComplement = 0;
            }
            else
            {
                // The division is done in float and then widened to double; for n = 4 this gives
                // 0.25 and a complement of 0.75.
                averageNumber = (float)1 / m_SweepAverageCounter.Value;
                averageComplement = 1 - averageNumber;
            }
            // The weights are worked out before the lock; only the buffer writes happen under it,
            // so a getter holding the same lock sees this point's averaged values either all
            // before or all after the blend.
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < m_TotalResultsArray[point].Length; i++)
                {
                    if (m_SweepAverageCounter.Value == 1)
                    {
                        // On the first sweep the new value replaces whatever the averaged slot
                        // held, including the negative infinity Initialize put there.
                        m_AveragedTotalResultsArray[point][i] = m_TotalResultsArray[point][i] * averageNumber;
                    }
                    else
                    {
                        // Blending a finite value with a slot still at negative infinity would
                        // give negative infinity, which the counter-1 branch avoids on the first
                        // sweep.
                        m_AveragedTotalResultsArray[point][i] = (m_TotalResultsArray[point][i] * averageNumber) + (m_AveragedTotalResultsArray[point][i] * averageComplement);
                    }
                }

                if (m_SweepAverageCounter.Value == 1)
                {
                    m_AveragedNoisePowerArray[point] = m_NoisePowerArray[point] * averageNumber;
                }
                else
                {
                    m_AveragedNoisePowerArray[point] = (m_NoisePowerArray[point] * averageNumber) + (m_AveragedNoisePowerArray[point] * averageComplement);
                }
            }
        }

        /// <summary>
        /// Prepares the buffers for a run of the given number of points: raw rows and noise powers
        /// are rebuilt and filled with negative infinity on every call, averaged ones only when
        /// averaging is on and the counter is 1, and the done flag is cleared. continuousMode only
        /// takes part in the first allocation test.
        /// </summary>
        public void Initialize(int points, bool continuousMode)
        {
            // Double buffering for sweep average requirements
            if (m_SweepAverageState.Value)
            {
                // The averaged buffer is rebuilt only at the start of an averaging run (counter 1),
                // in single and continuous runs alike; otherwise the existing buffer and its running
                // mean are kept.
                if (!continuousMode && m_SweepAverageNumber.Value > 1 && m_SweepAverageCounter.Value == 1)
                {
                    m_AveragedTotalResultsArray = new double[points][];
                }
                else if (m_SweepAverageCounter.Value == 1)
                {
                    m_AveragedTotalResultsArray = new double[points][];
                }

                if (m_SweepAverageCounter.Value == 1)
                {
                    for (int k = 0; k < m_AveragedTotalResultsArray.Length; k++)
                    {
                        // Averaged rows get the same 15 slots as raw rows so the same slot numbers
                        // address both.
                        m_AveragedTotalResultsArray[k] = new double[15]; // Magic Numbers but for clarity.
                    }
                }

                if (m_SweepAverageCounter.Value == 1)
                {
                    for (int k = 0; k < m_AveragedTotalResultsArray.Length; k++)
                    {
                        for (int j = 0; j < m_AveragedTotalResultsArray[k].Length; j++)
                        {
                            // Negative infinity marks slots that have no result yet.
                            m_AveragedTotalResultsArray[k][j] = double.NegativeInfinity;
                        }
                    }
                }
            }

            // The raw rows are recreated on every call, so an array obtained from
            // GetTotalResultArray before this call no longer sees new results.
            m_TotalResultsArray = new double[points][];

            for (int i = 0; i < m_TotalResultsArray.Length; i++)
            {
                // The getters read corrected values from slots 1 to 7 and uncorrected ones 7 slots
                // higher, in 8 to 14.
                m_TotalResultsArray[i] = new double[15]; // Magic Numbers but for clarity.
            }

            for (int i = 0; i < m_TotalResultsArray.Length; i++)
            {
                for (int j = 0; j < m_TotalResultsArray[i].Length; j++)
                {
                    m_TotalResultsArray[i][j] = double.NegativeInfinity;
                }
            }

            m_NoisePowerArray = new double[points];
            for (int i = 0; i < m_NoisePowerArray.Length; i++)
            {
                m_NoisePowerArray[i] = double.NegativeInfinity;
            }

            // Same counter-1 rule as the averaged rows, so the averaged noise powers keep their
            // running mean across calls within one run.
            if (m_SweepAverageState.Value && m_SweepAverageCounter.Value == 1)
            {
                m_AveragedNoisePowerArray = new double[points];
                for (int i = 0; i < m_AveragedNoisePowerArray.Length; i++)
                {
                    m_AveragedNoisePowerArray[i] = double.NegativeInfinity;
                }
            }

            // Chosen once here, whereas the other getters test the averaging state on each call.
            m_ResultsArrayRef = m_SweepAverageState.Value ? m_AveragedTotalResultsArray : m_TotalResultsArray;

            m_OneMeasurementDone = false;
        }

        /// <summary>
        /// Refills the existing strip chart in place rather than replacing it, so a reference
        /// returned earlier by GetStripChartTrace sees the reset.
        /// </summary>
        public void IntializeStripChartResults()
        {
            for (int i = 0; i < m_StripChartResults.Length; i++)
            {
                m_StripChartResults[i] = double.NegativeInfinity;
            }
        }

        // ************************** Trace/Data Methods **********************************
        public ListValue GetCorrectedNFIGArray()
        {
            // Fixed frequency mode returns only point 0, otherwise one value per point; slot 1 is
            // copied under the shared lock from the averaged rows when averaging is on, else from
            // the raw rows.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][1];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][1];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetUncorrectedNFIGArray()
        {
            // Same pattern, slot 8, seven above its corrected partner in slot 1.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][8];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][8];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetCorrectedNFACArray()
        {
            // Same pattern, slot 2.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][2];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][2];
                    }

                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetUncorrectedNFACArray()
        {
            // Same pattern, slot 9, the uncorrected partner of slot 2.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][9];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][9];
                    }

                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetCorrectedGAINArray()
        {
            // Same pattern, slot 3.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][3];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][3];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetUncorrectedYFACArray()
        {
            // Same pattern, slot 11, seven above slot 4, whose corrected value no trace getter
            // here reads.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][11];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][11];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetCorrectedTEFFArray()
        {
            // Same pattern, slot 5.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][5];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][5];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetUncorrectedTEFFArray()
        {
            // Same pattern, slot 12, the uncorrected partner of slot 5.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][12];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][12];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetCorrectedPHOTArray()
        {
            // Same pattern, slot 6.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][6];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][6];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetUncorrectedPHOTArray()
        {
            // Same pattern, slot 13, the uncorrected partner of slot 6.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][13];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][13];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetCorrectedPCOLArray()
        {
            // Same pattern, slot 7.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][7];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][7];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        public ListValue GetUncorrectedPCOLArray()
        {
            // Same pattern, slot 14, the uncorrected partner of slot 7.
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[m_TotalResultsArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedTotalResultsArray[i][14];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_TotalResultsArray[i][14];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Returns slot 1 of the last point only, from the averaged rows when averaging is on; with
        /// 5 points it reads point 4, and it does not check fixed mode.
        /// </summary>
        public ListValue FetchCorrectedNFIGScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][1];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][1];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 8.
        /// </summary>
        public ListValue FetchUncorrectedNFIGScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][8];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][8];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 2.
        /// </summary>
        public ListValue FetchCorrectedNFACScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][2];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][2];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 9.
        /// </summary>
        public ListValue FetchUncorrectedNFACScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][9];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][9];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 3.
        /// </summary>
        public ListValue FetchCorrectedGAINScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][3];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][3];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 11.
        /// </summary>
        public ListValue FetchUncorrectedYFACScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][11];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][11];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 5.
        /// </summary>
        public ListValue FetchCorrectedTEFFScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][5];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][5];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 12.
        /// </summary>
        public ListValue FetchUncorrectedTEFFScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][12];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][12];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 6.
        /// </summary>
        public ListValue FetchCorrectedPHOTScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][6];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][6];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 13.
        /// </summary>
        public ListValue FetchUncorrectedPHOTScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][13];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][13];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 7.
        /// </summary>
        public ListValue FetchCorrectedPCOLScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][7];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][7];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Last point, slot 14.
        /// </summary>
        public ListValue FetchUncorrectedPCOLScalar()
        {
            double[] arrayToPassBack = new double[1];

            lock (m_TotalResultsLock)
            {
                if (m_SweepAverageState.Value)
                {
                    arrayToPassBack[0] = m_AveragedTotalResultsArray[m_AveragedTotalResultsArray.Length - 1][14];
                }
                else
                {
                    arrayToPassBack[0] = m_TotalResultsArray[m_TotalResultsArray.Length - 1][14];
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Wraps the current strip chart array in a ListValue.
        /// </summary>
        public ListValue GetMeterNfigArray()
        {
            return new ListValue(m_StripChartResults);
        }

        /// <summary>
        /// Scans the strip chart from newest to oldest and returns the smallest value seen before
        /// the first NaN, or NaN if index 0 is NaN. Slots still at negative infinity win every
        /// comparison, so [2.9, 3.1, -inf] gives negative infinity.
        /// </summary>
        public double GetMinMeterNfig()
        {
            double minValue = double.NaN;

            for (int i = 0; i < m_StripChartResults.Length; i++)
            {
                if (Double.IsNaN(m_StripChartResults[i]))
                {
                    return minValue;
                }
                // The NaN test seeds minValue with the first element, since any comparison with
                // NaN is false.
                if (m_StripChartResults[i] < minValue || Double.IsNaN(minValue))
                {
                    minValue = m_StripChartResults[i];
                }
            }

            return minValue;
        }

        /// <summary>
        /// Returns the array itself, not a copy; UpdateStripChartResults replaces the field, so a
        /// held reference stops following later updates, while IntializeStripChartResults resets it
        /// in place.
        /// </summary>
        public double[] GetStripChartTrace()
        {
            return m_StripChartResults;
        }

        /// <summary>
        /// Returns the raw rows themselves, without taking the lock.
        /// </summary>
        public double[][] GetTotalResultArray()
        {
            return m_TotalResultsArray;
        }

        /// <summary>
        /// Returns the averaged rows themselves; null until an Initialize with averaging on and the
        /// counter at 1.
        /// </summary>
        public double[][] GetAveragedTotalResultArray()
        {
            return m_AveragedTotalResultsArray;
        }

        /// <summary>
        /// One noise power per point, averaged when averaging is on, copied under the shared lock;
        /// unlike the trace getters it is not cut down in fixed mode.
        /// </summary>
        public ListValue GetNoisePowerResults()
        {
            double[] arrayToPassBack = new double[m_NoisePowerArray.Length];
            lock (m_TotalResultsLock)
            {
                for (int i = 0; i < arrayToPassBack.Length; i++)
                {
                    if (m_SweepAverageState.Value)
                    {
                        arrayToPassBack[i] = m_AveragedNoisePowerArray[i];
                    }
                    else
                    {
                        arrayToPassBack[i] = m_NoisePowerArray[i];
                    }
                }
            }
            return new ListValue(arrayToPassBack);
        }

        /// <summary>
        /// Returns one slot of every point, or point 0 only in fixed mode, from the buffer
        /// Initialize chose, adding 7 for uncorrected; a type of value 2 with corrected false reads
        /// slot 9. The reference is read once into a local, so the whole copy comes from one buffer
        /// even if Initialize reassigns the field. No lock is taken.
        /// </summary>
        public double[] GetResultArrayByDataType(NFTraceDataType type, bool corrected)
        {
            double[][] arrayBeingUsed = m_ResultsArrayRef;
            double[] arrayToPassBack = IsFixedMode() ? new double[1] : new double[arrayBeingUsed.Length];

            int dataTypeIndex = (int)type;

            if (!corrected)
            {
                dataTypeIndex += 7;
            }
            
            for (int i = 0; i < arrayToPassBack.Length; i++)
            {
                arrayToPassBack[i] = arrayBeingUsed[i][dataTypeIndex];
            }
            return arrayToPassBack;
        }

        /// <summary>
        /// Casts the enum parameter's value to FreqMode; each trace getter calls this once per
        /// call.
        /// </summary>
        private bool IsFixedMode()
        {
            return ((NoiseFigureEnums.FreqMode)m_FreqMode.Value) == NoiseFigureEnums.FreqMode.Fixed;
        }


    }
}
