using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
#region Limits

    /// <summary>
    /// Defines the simple limit model using GPSA
    /// </summary>
    public class VmaLimit
    {
        /// <summary>
        /// Defines the units for the x-axis of the limits.
        /// </summary>
        public LimitXUnit XUnit
        {
            get { return _xUnit; }
            set { _xUnit = value; }
        }

        /// <summary>
        /// Defines the units for the y-axis of the limits.
        /// </summary>
        public LimitYUnit YUnit
        {
            get { return _yUnit; }
            set { _yUnit = value; }
        }

        /// <summary>
        /// Enables the display of the limits.
        /// </summary>
        public bool LimitDisplayOn
        {
            get { return _on; }
            set
            {
                // The limit trace is rebuilt only on an off-to-on change. Turning display off
                // keeps the existing arrays.
                if (_on != value)
                {
                    _on = value;
                    if (value)
                        BuildLimitTrace();
                }
            }
        }

        /// <summary>
        /// Enables the pass/fail checking of the measurement results against the limits.
        /// </summary>
        public bool IsCheckPassFailOn
        {
            get { return _isCheckPassFail; }
            set
            {
                _isCheckPassFail = value;
            }
        }

        public bool ResultTraceDisplayOn { get; set; }      = true;
        readonly BriroDor.InstInterfaces.IDataDictionary _dict;
        readonly int _limitIndex;                // index to trace in parameter list

        /// <summary>
        /// Gets the result of pass/fail.
        /// </summary>
        public BriroDor.GPSA.LimitPassEnum PassFail { get; private set; }

        bool _on;
        bool _isCheckPassFail = false;
        BriroDor.GPSA.XYList? _limitXYParameters;

        double _traceStart;
        double _traceStop;
        Keysight.SA.Data.SAListValue<float> _traceData;
        double[]? _limitTraceX;                     // synthesized trace (from limit and other parameters)
        double[]? _limitTraceY;
        double[]? _marginY;

        double _margin;              // margin line displacement
        double _xOffset;
        double _yOffset;
        LimitXReference _xReferenceType;
        double _xReferenceOffset;         // For custom reference X, "6dB_DOWN/FREQ_OFFSET" etc
        LimitXUnit _xUnit;
        LimitYUnit _yUnit = LimitYUnit.dBm;
        LimitYUnit _traceYUnit = LimitYUnit.dBm;

        #region VmaLimit union parameters

        /// <summary>
        /// Returns result UID of the limit.
        /// </summary>
        public int ResultUID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether result trace will be updated.
        /// </summary>
        public bool UpdateResultTrace
        {
            get { return _isResultTraceUpdated; }
            set
            {
                _isResultTraceUpdated = value;
                // Setting true rebuilds the limit and then judges the trace against it, in that
                // order.
                if (value == true)
                {
                    BuildLimitTrace();
                    CheckPassFail();
                }
                // The flag is cleared again, so the getter reads false after any set.
                _isResultTraceUpdated = false;
            }
        }

        /// <summary>
        /// Gets or sets the result trace index.
        /// </summary>
        public int ResultTraceIndex { get; set; }

        /// <summary>
        /// Gets or sets the trace start.
        /// </summary>
        public double TraceStart { get { return _traceStart; } set { if (Math.Abs(_traceStart - value) > double.Epsilon) { _traceStart = value; BuildLimitTrace(); } } }
        /// <summary>
        /// Gets or sets the trace stop.
        /// </summary>
        public double TraceStop { get { return _traceStop; } set { if (Math.Abs(_traceStop - value) > double.Epsilon) { _traceStop = value; BuildLimitTrace(); } } }
        /// <summary>
        /// Gets or sets the trace data.
        /// </summary>
        public SAListValue<float> TraceData { get { return _traceData; } set { _traceData = value; } }

        int _numberOfTracePoints;
        /// <summary>
        /// Gets or sets the number of trace points.
        /// </summary>
        public int NumberOfTracePoints
        {
            get
            {
                return _numberOfTracePoints;
            }
            set
            {
                // The limit trace is rebuilt only when the point count actually changes.
                if (_numberOfTracePoints != value)
                {
                    _numberOfTracePoints = value;
                    BuildLimitTrace();
                }
            }
        }
        LimitXUnit _traceXUnit;
        /// <summary>
        /// Defines the units for the x-axis of the results trace.
        /// </summary>
        public LimitXUnit TraceXUnit
        {
            get { return _traceXUnit; }
            set { _traceXUnit = value; }
        }

        /// <summary>
        /// Defines the units for the y-axis of the results trace.
        /// </summary>
        public LimitYUnit TraceYUnit
        {
            get { return _traceYUnit; }
            set { _traceYUnit = value; }
        }

        bool _isTraceValid;
        /// <summary>
        /// Gets or sets a value indicating whether trace is valid.
        /// </summary>
        public bool IsTraceValid { get { return _isTraceValid; } set { _isTraceValid = value; } }
        /// <summary>
        /// Gets or sets the limit X Y parameters.
        /// </summary>
        public BriroDor.GPSA.XYList? LimitXYParameters
        {
            get { return _limitXYParameters; }
            set
            {
                _limitXYParameters = value;
                BuildLimitTrace();
            }
        }

        bool _isResultTraceUpdated = false;
        bool _upper;

        /// <summary>
        /// Upper and Lower. true: upper; false: lower
        /// </summary>
        /// <value><c>true</c> if upper; otherwise, <c>false</c>.</value>
        public bool Upper { get { return _upper; } 
                            set { _upper = value; BuildLimitTrace(); } }

        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        public double Margin
        {
            get
            {
                return _margin;
            }
            set
            {
                // A margin change rebuilds only the margin line, not the limit trace.
                if (Math.Abs(_margin - value) < double.Epsilon)
                    return;
                _margin = value;
                BuildMargin();
            }
        }

        /// <summary>
        /// Gets the margin Y array.
        /// </summary>
        public double[]? MarginYArray { get { return _marginY; } }

        /// <summary>
        /// Gets the limit Y array.
        /// </summary>
        public double[]? LimitYArray  { get { return _limitTraceY; } }

        /// <summary>
        /// Gets or sets the X offset.
        /// </summary>
        public double XOffset 
        { 
            get { return _xOffset; }
            set
            {
                // Offsets do not trigger a rebuild. They take effect on the next BuildLimitTrace.
                if(Math.Abs(_xOffset - value) < double.Epsilon)
                    return;
                _xOffset = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y offset.
        /// </summary>
        public double YOffset 
        { 
            get { return _yOffset; }
            set
            {
                if(Math.Abs(_yOffset - value) < double.Epsilon)
                    return;
                _yOffset = value;
            }
        }

        /// <summary>
        /// Reference type for x axis properties
        /// </summary>
        /// <value>The x reference type.</value>
        public LimitXReference XReferenceType { get { return _xReferenceType; } 
                                               set { _xReferenceType = value; } }

        /// <summary>
        /// X reference offset for Freq and time units
        /// </summary>
        /// <value>The x reference offset.</value>
        public double XReferenceOffset { get { return _xReferenceOffset; } 
                                               set { _xReferenceOffset = value; } }
       #endregion VmaLimit union parameters

        /// <summary>
        /// Initializes a new instance of the <see cref="VmaLimit"/> class.
        /// </summary>
        /// <param name="dict">The dictionary.</param>
        /// <param name="limitIndex">Index of the limit.</param>
        public VmaLimit(BriroDor.InstInterfaces.IDataDictionary dict, int limitIndex)
        {
            _dict = dict;
            _limitIndex = limitIndex;
            // _on is already false, so this set does nothing and nothing is built at construction.
            LimitDisplayOn = false;
            ResultTraceIndex = 0;
            ResultUID = 301;
        }

        // Calculate fixed trace (limits) points
        internal void BuildLimitTrace()
        {
            // Without a limit table, the previous limit and margin arrays are left as they are.
            if (_limitXYParameters == null)
                return;
            double traceStart = TraceStart;
            double traceStop = TraceStop;
            // Arrays are reused when their length already matches the point count.
            if (_limitTraceX == null || _limitTraceX.Length != NumberOfTracePoints)
                _limitTraceX = new double[NumberOfTracePoints];
            if (_limitTraceY == null || _limitTraceY.Length != NumberOfTracePoints)
            {
                _limitTraceY = new double[NumberOfTracePoints];              
            }

            // Determine the x position of every trace point
            for (int i = 0; i < NumberOfTracePoints; i++)
            {
                // Limit frequency points include exact sweep endpoints.
                _limitTraceX[i] = traceStart + (double)i * (traceStop - traceStart) / (NumberOfTracePoints - 1);
            }

            // A segment of -1 means before the first limit point. The index only moves forward
            // across trace points, so the walk relies on limit points in ascending X.
            int segment = -1;
            int nlimitpoints = _limitXYParameters.Length;

            // Move limit by offsets
            double traceOffset = XOffset;
            double valueOffset = YOffset;


            switch( XReferenceType )
            {
                // No special modifications.
                case (LimitXReference.TimeStart):
                case (LimitXReference.TimeStop):
                case (LimitXReference.CenterFreqOrAmplitude):
                break;
                // Add the required frequency or amplitude or time offset.
                case (LimitXReference.FreqCustom):
                case (LimitXReference.Amplitude):
                case (LimitXReference.Time):
                    traceOffset += XReferenceOffset;
                break;
                case (LimitXReference.None):
                default:
                break;
            }

            // Process over every trace point.
            for (int i = 0; i < NumberOfTracePoints; i++)
            {
                // Find the X segment range corresponding to every trace point
                // and determine the segment with the minimum Y value in that range.
                // We skip any interior limit point x values falling between a trace point.
                double tracePointMin = (i == 0) ? 
                    _limitTraceX[i] : (_limitTraceX[i] + 
                    _limitTraceX[i-1]) / 2.0;
                // Each trace point covers the span halfway to its neighbours. For trace X of 1, 2
                // and 3, point 2 covers 1.5 to 2.5, and the end points stop at their own X.
                double tracePointMax = (i == NumberOfTracePoints - 1) ? 
                    _limitTraceX[i] : (_limitTraceX[i] + 
                    _limitTraceX[i+1]) / 2.0;
                // Adjust for offset (sign convention: increased offset moves limit right).
                tracePointMin -= traceOffset;
                // Shifting the window left by the offset is what moves the limit right.
                tracePointMax -= traceOffset;

                // Advance to the last limit point lying left of the window start.
                while (segment + 1 < nlimitpoints && _limitXYParameters[segment+1].X < tracePointMin)
                    segment++;

                // Start from the limit interpolated at the window start. This is DefaultValue when
                // outside the table.
                double minimumLimit = SegmentYAtX(segment, tracePointMin);

                // Every limit vertex inside the window can lower the minimum, so narrow dips are
                // not skipped.
                while (segment + 1 < nlimitpoints && _limitXYParameters[segment+1].X <= tracePointMax)
                {
                    ++segment;
                    minimumLimit = Math.Min(minimumLimit, _limitXYParameters[segment].Y);
                }
                // Extra calculate the last point
                double tracePointMaxLimit = SegmentYAtX(segment, tracePointMax);
                minimumLimit = Math.Min(minimumLimit, tracePointMaxLimit);
                // The Y offset is not added where the result equals DefaultValue, so undefined
                // regions stay at the default.
                _limitTraceY[i] = minimumLimit + ((minimumLimit == _limitXYParameters.DefaultValue) ? 0.0 : valueOffset);
            }

            // Update data model.
            IListParameter xParam = _dict.SafeGet<IListParameterArray>("LimitTraceArray")[_limitIndex];
            // A new list value is assigned only when the stored one is missing or its length
            // differs.
            if (xParam.Value == null || xParam.Value.Length != NumberOfTracePoints)
                xParam.Value = new Keysight.SA.Data.SAListValue(_limitTraceY);
            // The margin is rebuilt last so it follows the new limit values.
            BuildMargin();
        }

        private double SegmentYAtX(int i, double x)
        {
            // Indexes before the first point or at or after the last point have no segment, so
            // they return DefaultValue.
            if (i < 0 || (i + 1 >= _limitXYParameters.Length))
                return _limitXYParameters.DefaultValue;
            double x0 = _limitXYParameters[i].X; double x1 = _limitXYParameters[i + 1].X;
            double y0 = _limitXYParameters[i].Y; double y1 = _limitXYParameters[i + 1].Y;
            // This is linear interpolation. For (0,-10) and (10,-20), x=5 gives -15.
            return (x-x0)*(y1-y0)/(x1-x0)+y0;
        }

        private void BuildMargin()
        {
            // With no limit points or a zero margin there is no margin line, and the array is
            // null.
            if (_limitTraceY == null || _limitTraceY.Length == 0 || Math.Abs(_margin) < double.Epsilon)
            {
                _marginY = null;
                return;
            }

            int count = _limitTraceY.Length;

            if (_marginY == null || _marginY.Length != count)
                _marginY = new double[count];
            double margin = _margin;

            // The margin line always lies on the inner side of the limit. For an upper limit -10
            // with margin 3 or -3 it sits at -13. For a lower limit it sits at -7.
            if (_upper && _margin >= 0 || (!_upper) && _margin < 0)
                margin = -_margin;
            
            for (int i = 0; i < count; i++)
            {
                _marginY[i] = (double)_limitTraceY[i] + margin;
            }
        }
        internal void CheckPassFail()
        {
            // Pass is the result whenever checking is off or the lengths differ.
            PassFail = BriroDor.GPSA.LimitPassEnum.Pass;

            // Should we check or leave the default judgment?
            if (!IsCheckPassFailOn)
                return;

            // Absolute check is always enforced, Margin may also be enforced.
            // Trace and limit points must match one-to-one
            float[] trace = (float[])TraceData.ToArray();
            double[] limit = _limitTraceY;
            // Trace and limit must have equal lengths, or the default Pass stands.
            if (limit == null || trace.Length != limit.Length)
                return;

            // Check trace against limit.
            bool marginOk = true;
            for (int i = 0; i < trace.Length; i++)
            {
                // After the sign flip for a lower limit, a positive dy always means the trace is
                // beyond the limit.
                double dy = trace[i] - limit[i];
                // Invert sign for lower limit
                if (!_upper)
                    dy = -dy;
                // Ignore NaN (as well as +/- Infinity) trace and limit values.
                if (double.IsInfinity(dy))
                    continue;
                // Any point above the limit fails:
                if (dy > 0.0)
                {
                    // The first point beyond the limit decides Fail, and the remaining points are
                    // not examined.
                    PassFail = BriroDor.GPSA.LimitPassEnum.Fail;
                    return;
                }
                // Any point above limit-margin doesn't pass, but doesn't yet fail ...
                if (dy > -_margin)
                    marginOk = false;
            }
            // If points didn't fail absolutely and there was no difficulty checking margin:
            PassFail =  (marginOk) ? BriroDor.GPSA.LimitPassEnum.Pass : BriroDor.GPSA.LimitPassEnum.Margin;
        }

        /// <summary>
        /// Calculates the limit trace and check passFail.
        /// </summary>
        public void ForceRebuildLimitTrace()
        {
            // The limit is rebuilt first so the check compares against current limit values.
            BuildLimitTrace();
            CheckPassFail();
        }

    }
    #endregion
}
