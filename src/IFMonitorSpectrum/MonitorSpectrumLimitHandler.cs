/*
 * Owns a fixed set of monitor-spectrum limits indexed by limit number and aggregates their
 * results. Each limit's DataChanged is wired to this handler, so any change to a limit re-runs
 * pass/fail on every limit that is on. CLimit folds those results into one status and publishes a
 * fail flag to the data dictionary. BuildExtrema merges the limits that test the same trace in the
 * same direction into a single envelope for drawing.
 */
using System;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class MonitorSpectrumLimitHandler
    {
        private int m_numLimits;
        private bool m_testLimits;
        private MonitorSpectrumLimit[] m_limit;
        private IDataDictionary m_data;
        private MonitorSpectrumMeasurement m_meas;

        public MonitorSpectrumLimitHandler(IDataDictionary data,
                                    MonitorSpectrumMeasurement meas,
                                    int numLimits)
        {
            m_data = data;
            m_numLimits = numLimits;
            m_limit = new MonitorSpectrumLimit[numLimits];
            m_testLimits = true;
            m_meas = meas;
            for (int i = 0; i < m_numLimits; ++i)
            {
                m_limit[i] = new MonitorSpectrumLimit(m_data, meas, i);
                // Wired after construction; the limit constructor does not raise DataChanged, so
                // there is no call before the delegate exists.
                m_limit[i].DataChanged = delegate ()
                {
                    DataChanged();

                };
            }
        }

        public void DataChanged()
        {
            Execute();
        }

        /// <summary>
        /// Throws if limit is outside 0 to NumLimits-1.
        /// </summary>
        public void SetTraceNum(int limit, int trace)
        {
            m_limit[limit].SetTraceNum(trace);
        }

        public void Execute()
        {
            for (int i = 0; i < m_numLimits; ++i)
            {
                if (m_limit[i].On)
                {
                    m_limit[i].CheckPassFail();
                }
            }
        }

        //
        // Calculate Limit - returns overall status, sets status on each limit
        // returns 0 = limits not checked
        //         1, all limits passed
        //         2, one or more limits failed
        public int CLimit()
        {
            // The result is 0 when the LimitTest parameter is off or no limit is on. It is 1 when
            // every active limit passes, and 2 as soon as any active limit is Fail or FailMargin.
            int retVal = 0;

            if (m_data.SafeGet<IBooleanParameter>("LimitTest").Value)
            {
                for (int i = 0; i < m_numLimits; ++i)
                {
                    if (m_limit[i].On)
                    {
                        if (m_limit[i].PassFail == LimitPassEnum.Pass)
                        {
                            if (retVal == 0)
                            {
                                retVal = 1;
                            }
                        }
                        else
                        {
                            // FailMargin is not Pass, so it counts as a failure here.
                            retVal = 2;
                        }
                    }
                }
            }

            IBooleanParameter p;
            // Written on every call, so the flag is cleared again when limits pass or are not
            // tested.
            p = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            p.Value = (retVal == 2);

            return retVal;
        }

        /// <summary>
        /// Gathers every active limit on the same trace with the same Upper setting as limitNum,
        /// including limitNum itself only if it is on. The first match is copied in, and later ones
        /// keep the tighter value per point. For example, upper limits of -10 and -15 give -15. It
        /// returns false when nothing matches, and dest is then left untouched. dest and margin
        /// must hold at least NumPoints values.
        /// </summary>
        public bool BuildExtrema(int limitNum,
                                 double[] dest,
                                 double[] margin)
        {
            bool set = true;
            bool buildExtrema = false;

            MonitorSpectrumLimit limit = m_limit[limitNum];
            int traceNum = limit.TraceNum;
            bool upper = limit.Upper;
            for (int i = 0; i < m_limit.Length; ++i)
            {
                MonitorSpectrumLimit candidateLimit = m_limit[i];
                if (candidateLimit.On
                    && candidateLimit.TraceNum == traceNum
                    && candidateLimit.Upper == upper)
                {
                    buildExtrema = true;
                    int numPoints = candidateLimit.Spectrum.NumPoints;
                    double[] lim = candidateLimit.Spectrum.Y;
                    double[] marg = candidateLimit.MarginY;

                    if (set)
                    {
                        Array.Copy(lim, dest, numPoints);
                        // The margin is only copied or combined for limits that have one; MarginY
                        // is null when the margin is zero.
                        if (marg != null)
                        {
                            Array.Copy(marg, margin, numPoints);
                        }
                        set = false;
                    }
                    else
                    {
                        if (candidateLimit.Upper)
                        {
                            for (int j = 0; j < numPoints; ++j)
                            {
                                dest[j] = Math.Min(dest[j], lim[j]);
                            }
                            if (marg != null)
                            {
                                for (int j = 0; j < numPoints; ++j)
                                {
                                    margin[j] = Math.Min(margin[j], marg[j]);
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < numPoints; ++j)
                            {
                                dest[j] = Math.Max(dest[j], lim[j]);
                            }
                            if (marg != null)
                            {
                                for (int j = 0; j < numPoints; ++j)
                                {
                                    margin[j] = Math.Max(margin[j], marg[j]);
                                }
                            }
                        }
                    }
                }
            }
            return buildExtrema;
        }

        //
        // Accessors
        //

        // Number of Limits
        public int NumLimits
        {
            get
            {
                return m_numLimits;
            }
        }

        // Get Limit i
        public MonitorSpectrumLimit this[int i]
        {
            get
            {
                return m_limit[i];
            }
        }

        // Test Limits - overall On/Off switch for all limits
        public bool TestLimits
        {
            get
            {
                return m_testLimits;
            }
            set
            {
                m_testLimits = value;
            }
        }
    }
}
