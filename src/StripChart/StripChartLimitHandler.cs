/*
 * Owns one StripChartLimit per limit index and combines their results. Execute resets the shared
 * LimitFail flag and re-tests every limit. CalcLimitFail then copies each limit's result into the
 * LimitTest array and derives the combined fail flag through CLimit. CalcLimitFail reads only
 * stored results, so it reflects each limit's last CheckPassFail.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
  public class StripChartLimitHandler
  {
    public static readonly int LIMIT_NUM = 3;
    private int m_numLimits;
    private StripChartLimit[] m_limit;
    private IDataDictionary m_data;

    // result limit mac variables
    private IBooleanParameterArray m_calcLimitTest;
    private IBooleanParameter m_calcClimitsFail;
    
    // limit mac variables
    private IBooleanParameter m_limitFail;
    private IBooleanParameterArray m_meterLimitDisplay;
    private IBooleanParameterArray m_bargraphStateArray;

    public StripChartLimitHandler(IDataDictionary data, StripChartMeasurement meas, int numLimits)
    {
      m_data = data;
      m_numLimits = numLimits;
      m_limit = new StripChartLimit[numLimits];

      m_calcLimitTest = m_data[NameStrings.LimitTest] as IBooleanParameterArray;
      m_calcClimitsFail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");

      for (int limit = 0; limit < m_numLimits; limit++)
      {
        // Limit i tests trace i by default and takes the measurement's array manager observer as
        // its parent for segment allocation.
        m_limit[limit] = new StripChartLimit(m_data, meas, limit);
        m_limit[limit].AddParentArrayManagerObserver(meas.ArrayManagerObserver);
      }
    }

    public int Length
    {
      get { return m_numLimits; }
    }

    public StripChartLimit this[int i]
    {
      get { return m_limit[i]; }
    }
    public void SetTraceNum(int limit, int trace)
    { 
      m_limit[limit].SetTraceNum(trace);
    }
    public void Execute()
    {
      m_limitFail = m_data[NameStrings.LimitFail] as IBooleanParameter;
      // LimitFail is cleared first because StripChartLimit only ever sets it to true; without this
      // reset, one failure would stay latched.
      m_limitFail.Value = false;
      for (int limit = 0; limit < m_numLimits; limit++)
      {
        m_limit[limit].CheckPassFail();
      }
    }

  	// Determine if any limits failed
		public int CLimit()
		{
			// Returns 0 when no limit has both display and state on, 1 when every such limit
			// passes, and 2 when any of them fails. For example, enabled results Pass, Fail, Pass
			// give 2.
			m_meterLimitDisplay = m_data[BriroDor.Names.BargraphLimitDisplay] as IBooleanParameterArray;
			m_bargraphStateArray = m_data[BriroDor.Names.BargraphState] as IBooleanParameterArray;
      int fail = 0;
			for (int limit = 0; limit < m_numLimits; limit++)
      {
        if(m_meterLimitDisplay[limit].Value && m_bargraphStateArray[limit].Value)
        {
          if (m_limit[limit].PassFail == LimitPassEnum.Pass)
          {
            if (fail == 0)
			      	fail = 1;   // Pass (all limits)
			    }
           else
				    fail = 2;  // Fail (at least one limit)
        }
      }
      return fail;

    }

    public void CalcLimitFail()
    {

      for (int limit = 0; limit < m_numLimits; limit++)
      {
        if (m_limit[limit].PassFail == LimitPassEnum.Pass)
        {
          m_calcLimitTest[limit].Value = false;
        }
        else
        {
          m_calcLimitTest[limit].Value = true;
        }
      }

			int climit = CLimit();
			// Only code 2 counts as failing, so 0, meaning no enabled limits, is treated like a
			// pass.
			bool nowFail = (climit > 1);

			// Check each time because a change of any fail status may cause limit state to change.
			if (m_calcClimitsFail.Value != nowFail)
			{
				m_calcClimitsFail.Value = nowFail;
			}

    }
  }
}
