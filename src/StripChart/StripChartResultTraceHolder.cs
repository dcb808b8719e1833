using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using static BriroDor.Names;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
/// <summary>
/// Class useful for trace caqpture.
/// </summary>
public class StripChartResultTraceHolder
{
    #region Private data memebers

    /// <summary>
    /// Holds one captured trace and the settings it was taken with; the class only stores values
    /// and checks nothing about how they relate.
    /// </summary>
    SpannedArray<double> m_traceX;
    int m_numberOfPoints;
    /// <summary>
    /// Kept separately from m_numberOfPoints, so a trace can hold more points than are valid;
    /// nothing here keeps the two consistent.
    /// </summary>
    int m_validNumberOfPoints;
    /// <summary>
    /// Read and written through CurrentRange, the bargraph range.
    /// </summary>
    int m_range;
    double m_resBw;
    /// <summary>
    /// Read and written through SweepTime.
    /// </summary>
    double m_time;
    #endregion
    
    #region Accessors

    /// <summary>
    /// Gets or sets the trace X SpannedArray object
    /// </summary>
    /// <value>
    /// The trace X.
    /// </value>
    public SpannedArray<double> TraceX
    {
        get { return m_traceX; }
        set { m_traceX = value; }
    }

    /// <summary>
    /// Gets or sets the number of points of the valid trace.
    /// </summary>
    /// <value>
    /// The number of points.
    /// </value>
    public int NumberOfPoints
    {
        get { return m_numberOfPoints; }
        set { m_numberOfPoints = value; }
    }

    /// <summary>
    /// Gets or sets the valid number of points.
    /// </summary>
    /// <value>
    /// The valid number of points.
    /// </value>
    public int ValidNumberOfPoints
    {
        get { return m_validNumberOfPoints; }
        set { m_validNumberOfPoints = value; }
    }

    /// <summary>
    /// Gets or sets the bargraph range.
    /// </summary>
    /// <value>
    /// The bargraph range.
    /// </value>
    public int CurrentRange
    {
        get { return m_range; }
        set { m_range = value; }
    }

    /// <summary>
    /// Gets or sets the resolution bandwidth.
    /// </summary>
    /// <value>
    /// The resolution bandwidth.
    /// </value>
    public double ResolutionBw
    {
        get { return m_resBw; }
        set { m_resBw = value; }
    }

    /// <summary>
    /// Gets or sets the sweep time.
    /// </summary>
    /// <value>
    /// The sweep time.
    /// </value>
    public double SweepTime
    {
        get { return m_time; }
        set { m_time = value; }
    }
    #endregion
    }//end class
}
