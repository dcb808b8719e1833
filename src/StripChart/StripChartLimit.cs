/*
 * Tests one strip-chart trace against one bar-graph limit amplitude and records pass or fail.
 * CheckPassFail reads the limit settings and trace data from the shared data dictionary on each
 * call. It copies the trace into a private segment whose storage comes from the array manager
 * observer, then scans only the tail of the trace covered by the current segment count. A failing
 * point sets both this object's result and the shared LimitFail flag; this class only ever sets
 * that flag to true.
 */
using System;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.StripChart
{
  public class StripChartLimit
  {
    private int m_limitNum;
    private int m_traceNum;
    private LimitPassEnum m_limitPass;
    private IDataDictionary m_data;
    private StripChartMeasurement m_meas;

    private IIntParameterArray m_currentSegment;
    // mac variables
    private SAListParameterArray<float> m_dataTrace; 
    private IIntParameter m_AcqPoints;
    private IBooleanParameter m_limitFail;
    public Action DataChanged;
	private ArrayManagerObserver m_arrManObserver;
	private ArraySegmentEx<float> m_dataTrace_Copy = new ArraySegmentEx<float>();

    public StripChartLimit(IDataDictionary data, StripChartMeasurement meas, int limitNum)
    {
      m_data = data;
	  m_meas = meas;
      m_limitNum = limitNum;
      // default the trace num to limitnum (ie limit 2 == trace 2) -thought we
      // might want to allow flexibility but there is no UI support now.
      m_traceNum = limitNum;
      
      // Storage for m_dataTrace_Copy comes from the OnAllocateArraySegments handler wired to this
      // observer's event.
      m_arrManObserver = new ArrayManagerObserver();
	  m_arrManObserver.AllocateArraySegments += new EventHandler(OnAllocateArraySegments);
    }

    public LimitPassEnum PassFail
    {
      get { return m_limitPass; }
    }

    public void SetTraceNum(int trace)
    {
      m_traceNum = trace;
    }

	protected void OnAllocateArraySegments(object sender, EventArgs args)
	{
		// Allocate the array using the max length.
		// In subsequent calls, just reuse the same array.
		AllocSegment(m_dataTrace_Copy, 720001).Resize(0);
	}

	protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
	{
		return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
	}

	public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
	{
		m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
	}

    public void CheckPassFail()
    {
      LimitPassEnum oldPass = m_limitPass;
      var barGraphLimitDisplay = m_data[BriroDor.Names.BargraphLimitDisplay] as IBooleanParameterArray;
      var barGraphState = m_data[BriroDor.Names.BargraphState] as IBooleanParameterArray;

      // Only a limit whose display flag and bar-graph state are both on is tested. Otherwise it is
      // reported as Pass without reading the trace.
      if(barGraphLimitDisplay[m_limitNum].Value && barGraphState[m_limitNum].Value)
      {
        double limitValue = (double)m_data.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.BargraphLimitAmplitude)[m_limitNum].Value;
        m_currentSegment = m_data[NameStrings.CurrentSegment] as IIntParameterArray;
        m_AcqPoints = m_data[NameStrings.AcqPoints] as IIntParameter;
        m_limitFail = m_data[NameStrings.LimitFail] as IBooleanParameter;
        m_dataTrace = (SAListParameterArray<float>) m_data[NameStrings.DataTrace];
		ListValueUtil.Copy(m_dataTrace[m_traceNum].Value, m_dataTrace_Copy);
		int limitstart = m_dataTrace_Copy.Length;
		// The scan covers the last currentSegment * AcqPoints points, clamped to the whole trace.
		// With 1000 points, segment count 2 and 100 acquisition points, points 800 to 999 are
		// checked; a product above 1000 clamps to 0 and checks everything.
		int limitend = m_dataTrace_Copy.Length - (m_currentSegment[m_traceNum].Value * m_AcqPoints.Value);
        if(limitend < 0)
        {
          limitend = 0;
        }
        for (int point = limitend; point < m_dataTrace_Copy.Length; point++)
        {
          double amplitudedb = m_dataTrace_Copy[point] - limitValue;
          // A point strictly above the limit fails at once and ends the scan; a point equal to the
          // limit passes.
          if (amplitudedb > 0)
          {
            m_limitPass = LimitPassEnum.Fail;
            m_limitFail.Value = true;
            return;
          }
        }
      }
      m_limitPass = LimitPassEnum.Pass;
    }
    private double GetAmplitudeAtFrequency(double X1, double Y1, double X2, double Y2, double limitX)
    {
      double limitY, intercept;
      // Straight-line interpolation through (X1,Y1) and (X2,Y2): the points (0,0) and (10,20)
      // evaluated at limitX 5 give 10.
      double slope = ((Y2 - Y1) / (X2 - X1));
      intercept = Y1 - (slope * X1);
      limitY = (slope * limitX) + intercept;
      return limitY;
    }

    // check each point between these x1 and x2 against limitX
    private double[] GetArrayIndicesBetweenX1andX2(double X1, double X2, double[] limitX)
    {
      // Get array points on limit line between the measured points
      double[] limitPointsBetweenX1X2 = new double[0];
      // Returns, as doubles, the indices of limitX entries within [X1, X2] inclusive, growing the
      // result by one element per match. For example, limitX {1, 5, 9} with X1 2 and X2 9 gives
      // {1, 2}.
      for (int i = 0; i < limitX.Length; ++i)
      {
        if (limitX[i] >= X1 && limitX[i] <= X2)
        {
			double[] newLimitPointsBetweenX1X2 = new double[limitPointsBetweenX1X2.Length + 1];
			limitPointsBetweenX1X2.CopyTo(newLimitPointsBetweenX1X2, 0);
			newLimitPointsBetweenX1X2[limitPointsBetweenX1X2.Length] = i;
			limitPointsBetweenX1X2 = newLimitPointsBetweenX1X2;
        }
      }
     return limitPointsBetweenX1X2;
    }
  }
}
