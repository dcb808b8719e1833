using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Implements SCPI or UI specific functionality for the limit lines. Designed to 
    /// accommodate multiple limit lines. We are only using 1 limit line in EMI now.
    /// Would need to move CommentCommand/Query, DescriptionCommand/Query up to 
    /// AmplitudeDomainLimitLines().  Originally thought limits names would be User 
    /// settable, we used CommentCommand / Query to access the limit name field.  
    /// Now we use an extra limit for Description not saved in a limit file.
    /// </summary>
    public class EmiLimitUiFunctionality
    {
        private IDataDictionary _data;
        private IAmplitudeUnitParameter _yAxisUnit;
        private IImpedanceParameter _impedance;
        private IEnumParameterArray _freqInterpArray;
        private IEnumParameterArray _ampInterpArray;
        private IBooleanParameterArray _relativeToCFArray;
        private IBooleanParameterArray _relativeToRLArray;
        private IRelativeAmplitudeParameterArray _marginValArray;
        private IBooleanParameterArray _marginStateArray;
        private ITimeFreqParameterArray _xOffsetArray;
        private IRelativeAmplitudeParameterArray _yOffsetArray;
        private IListParameterArray _limitControlArray;
        private IListParameterArray _upperLimitArray;
        private IIntParameterArray _testTraceArray;
        private IBooleanParameterArray _limitStateArray;
        private IListParameter _description;
        private IListParameter _comment;



        /// <summary>
        /// Registers itself under "LimitFunctionality" so other code can reach it through the same
        /// data dictionary. Adding it twice to the same dictionary may fail.
        /// </summary>
        public EmiLimitUiFunctionality(IDataDictionary data)
        {
            _data =  data;
            InitializeDataObjects();
            _data.Add("LimitFunctionality",this);
        }

        /// <summary>
        /// Caches the parameter objects once. Every method below indexes these arrays with limit
        /// number minus 1, so limit numbers start at 1.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Units
            _yAxisUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            _impedance = _data.SafeGet<IImpedanceParameter>("Impedance");

            // Arrays
            _freqInterpArray = _data.SafeGet<IEnumParameterArray<EnumLogLin>>("LimitControlInterpolate");
            _ampInterpArray = _data.SafeGet<IEnumParameterArray<EnumLogLin>>("LimitAmplitudeInterpolate");
            _relativeToCFArray = _data.SafeGet<IBooleanParameterArray>("LimitRelToCF");
            _relativeToRLArray = _data.SafeGet<IBooleanParameterArray>("LimitRelToRL");
            _marginValArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
            _marginStateArray = _data.SafeGet<IBooleanParameterArray>("LimitMarginState");
            _xOffsetArray = _data.SafeGet<ITimeFreqParameterArray>("LimitXOffset");
            _yOffsetArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
            _limitControlArray = _data.SafeGet<IListParameterArray>("LimitX");
            _upperLimitArray = _data.SafeGet<IListParameterArray>("LimitUpper");
            _testTraceArray = _data.SafeGet<IIntParameterArray>("LimitTrace");
            _limitStateArray = _data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            _description = _data.SafeGet<IListParameter>("LimitDescription");
            _comment = _data.SafeGet<IListParameter>("LimitComment");
            
        }

        // SCPI UPPER COMMAND
        public void UpperCommand(int limitNum, ListValue lv)
        {
            // d can be in several different units, but we use dBm internally
            double[] d = (double [])lv.ToArray();            
            // Points relative to the reference level are already relative dB and are stored as
            // given. Absolute points are converted to dBm, the internal unit.
            if (!_relativeToRLArray[limitNum-1].Value)
            {
                YAxisConversion.ConvertToDbm(d, _yAxisUnit, _impedance);
            }
            _upperLimitArray[limitNum-1].Value = new ListValue(d);
        }

        // SCPI UPPER QUERY
        public ListValue UpperQuery(int limitNum)
        {
            // ToArray gives a copy, so the in-place unit conversion below does not change the
            // stored points.
            double[] d = (double [])_upperLimitArray[limitNum-1].Value.ToArray();
            if (d.Length==0)
            {
                // An empty limit returns a single NaN instead of an empty list.
                return new ListValue(new double[] { double.NaN });
            }
            //Limit points are dealt in 2 different ways.  If points are not relative to RefLevel, the value will be converted from dBm
            //to their current y-axis amplitude units.
            if (!_relativeToRLArray[limitNum-1].Value)
            {
                YAxisConversion.ConvertFromDbm(d, _yAxisUnit, _impedance);
            }
            return new ListValue(d);
        }
        

        // SCPI Xpoints()
        public int XPointsQuery(int limitNum)
        {
            return _limitControlArray[limitNum-1].Value.Length;
        }
        
        // SCPI Upoints()
        public int UpperPointsQuery(int limitNum)
        {
            return _upperLimitArray[limitNum-1].Value.Length;
        }


        /// <summary>
        /// Fits start and stop frequency to the selected limit's X points. It assumes the points
        /// are in ascending order, since only the first and last are read.
        /// </summary>
        public void ScaleXAxis()
        {
            int limitNum = _data.SafeGet<IIntParameter>("SelectedLimit").Value - 1;

            double[] xy;
            xy = (double[])_data.SafeGet<IListParameterArray>("LimitX")[limitNum].Value.ToArray();
            if (xy.Length == 0)
                return;
            double minValue = xy[0];
            double maxValue = xy[xy.Length - 1];
          
            ScaleTypeEnum scaleType = (ScaleTypeEnum )_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType).Value;
            IFrequencyParameter start = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter stop = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            // For a single-frequency limit the span is only widened to include that frequency,
            // never narrowed. At most one edge moves.
            if(minValue==maxValue)
            {
                //we use the current span to the absolute limit, if it is larger than that.
                if(start.Value > minValue )
                    start.Value = minValue;
                else if (stop.Value < maxValue )
                    stop.Value = maxValue;//Used for a single point limit.
   
                return;
            }
            if ((scaleType) == ScaleTypeEnum.Log )
            {
                // On a log scale the span snaps out to whole decades. For example, 150 kHz to 30
                // MHz gives 100 kHz to 100 MHz.
                double min = Math.Floor(Math.Log10(minValue));
                double max = Math.Ceiling(Math.Log10(maxValue));
                // Log10 of a negative frequency is NaN. In that case start goes to its minimum and
                // stop is left unchanged.
                if (double.IsNaN(min))
                {
                    start.Value = start.MinValue;
                    return;
                }
                start.Value = Math.Pow(10.0, min);
                stop.Value = Math.Pow(10.0, max);
            }
            else if (scaleType == ScaleTypeEnum.Lin )
            {
                // Pads each side by one eighth of the limit's width. For example, 100 to 900 MHz
                // gives 0 to 1000 MHz.
                double halfSpan = Math.Abs(maxValue - minValue) / 8;
                start.Value = minValue - halfSpan;
                stop.Value = maxValue + halfSpan;
            }
        }

        /// <summary>
        /// Copies the settings, points and description of one limit line to another.
        /// </summary>
        /// <param name="limitNumTo">Number of the limit line to copy to.</param>
        /// <param name="limitEnumFrom">Limit line to copy from.</param>
        public void CopyLimit(int limitNumTo, LimitLines limitEnumFrom)
        {
            // LimitLines is zero-based, while limit numbers start at 1.
            int limitNumFrom = (int)limitEnumFrom + 1;
            // Copying a limit onto itself does nothing and leaves its description unchanged.
            if (limitNumFrom == limitNumTo)
                return;

            int limitIndexTo = limitNumTo - 1;
            int limitIndexFrom = limitNumFrom - 1;

            // Copies the scalar settings of each limit by value, including the assigned trace and
            // the display state.
            IParameterArray[] parameterArray = new IParameterArray[] { this._marginValArray, 
				this._marginStateArray, 
				this._limitStateArray, 
				this._xOffsetArray, 
				this._yOffsetArray, 
				this._testTraceArray,
				this._ampInterpArray, 
				this._freqInterpArray,
				this._relativeToCFArray,
				this._relativeToRLArray };

            for (int i = 0; i < parameterArray.Length; i++)
            {
                parameterArray[i][limitIndexTo].Value = parameterArray[i][limitIndexFrom].Value;
            }

            // Need to deep copy List arrays.  Otherwise, UpperLimit state will change whenever LimitCtrl changes.
            _limitControlArray[limitIndexTo].Value = new ListValue(this._limitControlArray[limitIndexFrom].Value.ToArray());
            _upperLimitArray[limitIndexTo].Value = new ListValue(this._upperLimitArray[limitIndexFrom].Value.ToArray());

            // The description is stored in one shared list, outside the per-limit arrays, so it is
            // copied separately.
            DescriptionCommand(limitNumTo, DescriptionQuery(limitNumFrom));
        }


        /// <summary>
        /// Sets limit line to defaults.  This function is provided for multiple limit lines,
        /// but we may only need to support the 1 truly enabled limit line.
        /// </summary>
        /// <param name="limitNum">Limit number 1-6</param>
        public void DeleteLimit(int limitNum)
        {
            int index = limitNum -1 ;

            // The point lists are reset along with the settings, so the limit ends up with its
            // default points.
            IDataObject[] dObjects = new IDataObject[] { this._freqInterpArray[index], //these all need 'ResetValue'.
				    this._ampInterpArray[index], 
				    this._relativeToCFArray[index],
				    this._relativeToRLArray[index],
				    this._marginValArray[index], 
				    this._marginStateArray[index], 
				    this._xOffsetArray[index], 
				    this._yOffsetArray[index],
				    this._limitControlArray[index], 
				    this._upperLimitArray[index], 
				    this._testTraceArray[index],
				    this._limitStateArray[index]};
            foreach (IDataObject o in dObjects)
            {
                // Writes only the values that differ, so unchanged parameters are not set again.
                if (o.Value != o.DefaultValue)
                    o.Value = o.DefaultValue;
            }


            //Default limit name is blank.
            DescriptionCommand(limitNum, "");
            CommentCommand(limitNum, "");
        }

        /// <summary>
        /// Sets all 6 limit lines to defaults.
        /// </summary>
        public void DeleteAllLimits()
        {
            // Covers limit numbers 1 to 6, which must match the size of the limit arrays.
            for (int i = 1; i <= 6; i++)
            {
                DeleteLimit(i);
            }
        }

        /// <summary>
        /// 'Description' is a user defined string applied to a limit line.
        /// It does not get stored in a limit file.
        /// </summary>
        /// <param name="limitNum">Limit number 1-6</param>
        /// <param name="data">Description text, truncated to 60 characters.</param>
        public void DescriptionCommand(int limitNum, string data)
        {
            // Copies the whole list, replaces one entry and writes the list back, so every other
            // limit's description is kept.
            string[] stringArray = (string[])_description.Value.ToArray();
            // Text over 60 characters raises a "too much data" SCPI error, but the first 60
            // characters are still stored.
            if (data.Length > 60)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.TooMuchData, "");

                stringArray[limitNum - 1] = data.Substring(0, 60);
            }
            else
            {
                stringArray[limitNum - 1] = data;
            }

            _description.Value = new ListValue(stringArray);
        }

        /// <summary>
        /// 'Description' is a user defined string applied to a limit line.
        /// It does not get stored in a limit file.
        /// </summary>
        /// <param name="limitNum">Limit number 1-6</param>
        /// <returns>The description of the limit line.</returns>
        public string DescriptionQuery(int limitNum)
        {
            // Throws if limitNum is outside the list's range.
            return (string)_description.Value[limitNum - 1];
        }

        public void CommentCommand(int limitNum, string data)
        {
            // Same rules as the description: 60-character cap, error posted, text truncated and
            // stored.
            string[] stringArray = (string[])_comment.Value.ToArray();
            if (data.Length > 60)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.TooMuchData, "");

                stringArray[limitNum - 1] = data.Substring(0, 60);
            }
            else
            {
                stringArray[limitNum - 1] = data;
            }

            _comment.Value = new ListValue(stringArray);
        }

        public string CommentQuery(int limitNum)
        {
            return (string)_comment.Value[limitNum - 1];
        }

        /// <summary>
        /// Contains an implementation of the SCPI command Calculate:TLINe:XOFFset.
        /// Updates limit data according to offset values when offset values are changed.
        /// It is called at the beginning of a sweep in order to update the limits.
        /// </summary>
        /// <param name="limitNum">Loop number from 1 to 6</param>
        public void UpdateOffset(int limitNum)
        {
            UpdateOffset(_data, limitNum);
        }

        /// <summary>
        /// Contains an implementation of the SCPI command Calculate:TLINe:XOFFset.
        /// Updates limit data according to offset values when offset values are changed.
        /// It is called at the beginning of a sweep in order to update the limits.
        /// </summary>
        /// <param name="data">Data dictionary holding the limit parameters.</param>
        /// <param name="limitNum">Loop number from 1 to 6</param>
        public static void UpdateOffset(IDataDictionary data, int limitNum)
        {
            //X Offset
            ITimeFreqParameter xOffset = data.SafeGet<ITimeFreqParameterArray>("LimitXOffset")[limitNum - 1];
            // Folds a nonzero offset into the points and then sets it to zero, so it is applied
            // only once. Skipping zero leaves a set offset in place until it is applied.
            if (xOffset.Value != 0.0)	// XQUERY needs the exact nonzero value.
            {
                ApplyOffset(data.SafeGet<IListParameterArray>("LimitX")[limitNum - 1], xOffset.Value);
                xOffset.Value = 0.0;
            }

            //Y Offset
            IRelativeAmplitudeParameter yOffset = data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset")[limitNum - 1];
            if (yOffset.Value != 0.0)	// YQUERY needs the exact nonzero value.
            {
                // The Y offset shifts the stored upper values, whatever their unit: dBm or
                // relative to the reference level.
                ApplyOffset(data.SafeGet<IListParameterArray>("LimitUpper")[limitNum - 1], yOffset.Value);
                yOffset.Value = 0.0;
            }
        }

        //Adds offset to limit data, does not change offset parameter.
        public static void ApplyOffset(IListParameter lp, double offset)
        {
            double[] ld = (double[])lp.Value.ToArray();
            for (int i = 0; i < ld.Length; i++)
            {
                ld[i] += offset;
            }
            lp.Value = new ListValue(ld);
        }


        public void BuildFromTraceEnum(int limitNum, TraceWOAll fromTrace)
        {
            BuildFromTrace(limitNum, (int)fromTrace);
        }

/// <summary>
/// Creates limit line buildup around a given trace.  The trace values are already
/// in dBm, so they are stored without conversion.
/// </summary>
/// <param name="limitNum">Limit number 1-6</param>
/// <param name="fromTrace">Index of the trace to build the limit from.</param>
        public void BuildFromTrace(int limitNum, int fromTrace)
        {

            IListParameterArray dTraceArray;
            IListParameter dTraceXAxis;
            if (((ISaveRecallable)_data).Name.Equals("MONitor"))
            {
                dTraceArray = _data.SafeGet<IListParameterArray>(BriroDor.Measurements.IFMonitorSpectrum.NameStrings.DataTrace);
                dTraceXAxis = _data.SafeGet<IListParameter>(BriroDor.Measurements.IFMonitorSpectrum.NameStrings.TraceX);
            }
            else
            {
                dTraceArray = _data.SafeGet<IListParameterArray>(FrequencyScan.NameStrings.SpectrumTraceArray);
                dTraceXAxis = _data.SafeGet<IListParameter>(FrequencyScan.NameStrings.TraceX);
            }

            ListValue values = dTraceArray[fromTrace].Value; 
            ListValue xValues = dTraceXAxis.Value;
            const bool upper = true;
            // The starting value is +1000 for an upper limit and -1000 for a lower one, the clip
            // range used for infinite Y values.
            XYList array = new XYList(upper ? 1000 : -1000); //initial value of the Y pair.
            Build(array, values, xValues, upper);
                // The trace data is already in dBm, so the points are stored directly without
                // going through ConvertBuildFromXY.
                BuildFromXY(limitNum, array);  //Built already in dBm.  Storing value.  Don't do double conversion to/from dBm.
        }

        /// <summary>
        /// Builds a stepped envelope around the trace. Grid point i sits halfway between trace
        /// samples i-1 and i, with the two end points taken from the first and last trace X. Each
        /// grid Y is the larger (upper) or smaller (lower) neighbour plus or minus 0.2 dB.
        /// </summary>
        private void Build(XYList array, ListValue trace, ListValue traceX, bool upper)
        {
            double deltaYfixed = 1.0;
            // There is one more grid point than trace samples. With fewer than two samples nothing
            // is added.
            int count = System.Math.Min(trace.Length + 1, traceX.Length + 1);
            // The area budget for one flat segment grows with the square root of the point count.
            // For example, 401 samples give count 402 and a budget of about 401.
            double maxArea = 20.0 * System.Math.Sqrt((double)count);
            if (count <= 2)
            {
                return;
            }
            double[] x = new double[count];
            float[] y = new float[count];
            for (int i = 1; i < count - 1; i++)
            {
                x[i] = ((double)traceX[i - 1] + (double)traceX[i]) / 2.0;
                y[i] = (float)(upper ? (System.Math.Max((float)trace[i - 1], (float)trace[i]) + 0.2)
                    : (System.Math.Min((float)trace[i - 1], (float)trace[i]) - 0.2));
            }
            x[0] = (double)traceX[0];
            y[0] = y[1];
            x[count - 1] = (double)traceX[count - 2];
            y[count - 1] = y[count - 2];
            double[] xline = new double[count - 2];
            double[] yline = new double[count - 2];
            double[] deltaLinear = new double[count - 2];
            double[] deltadB = new double[count - 2];
            // Converts interior grid points from dB to linear power. For example, -30 dBm becomes
            // 0.001.
            for (int i = 0; i < count - 2; i++)
            {
                xline[i] = y[i + 1];
                yline[i] = System.Math.Pow(10.0, xline[i] / 10.0);
            }
            for (int i = 1; i < count - 3; i++)
            {
                // The local variation is the average size of the neighbouring changes in linear
                // power. The first and last points use only one side.
                deltaLinear[i] = (System.Math.Abs(yline[i + 1] - yline[i]) + System.Math.Abs(yline[i] - yline[i - 1])) / 2.0;
            }
            if (count > 3)
            {
                deltaLinear[0] = System.Math.Abs(yline[1] - yline[0]);
                // Needs count of at least 4. With count 3 this index is -1.
                deltaLinear[count - 3] = System.Math.Abs(yline[count - 3] - yline[count - 4]);
            }
            for (int i = 0; i < count - 2; i++)
            {
                // Sets a floor of 1% of the local power, so Log10 never sees 0 and flat traces
                // still get a finite weight.
                if (deltaLinear[i] < 0.01 * yline[i])
                {
                    deltaLinear[i] = 0.01 * yline[i];
                }
                deltadB[i] = 10.0 * System.Math.Log10(deltaLinear[i]);
            }
            LinearRegression linReg = new LinearRegression(xline, deltadB);
            if (linReg.Degenerate)
            {
                array.Add(new XYPair(x[0], y[0]));
                array.Add(new XYPair(x[x.Length - 1], y[x.Length - 1]));
                return;
            }
            // Caps the fitted slope of variation (in dB) against level at 1.
            if (linReg.Slope > 1.0)
            {
                linReg.SetSlope(1.0, xline, deltadB);
            }
            double[] weight = new double[count];
            for (int i = 0; i < count; i++)
            {
                // Weight is 1 / (10*log10(1 + 10^((fit - y)/10))). Where the fitted variation is
                // small compared with the level, the weight is large, so deviations there use up
                // more of the area budget.
                double dyt = 10.0 * System.Math.Log10(1.0 + System.Math.Pow(10.0, (linReg.f(y[i]) - y[i]) / 10.0));
                weight[i] = 1.0 / dyt;
            }
            double[] newy = new double[count];
            for (int i = 0; i < count; i++)
            {
                newy[i] = double.NaN;
            }
            int n = 0;
            // Greedy pass: take the highest (or lowest) unassigned point, then spread its level
            // sideways over unassigned neighbours until the weighted gap, minus 1 dB credit per
            // point, uses up maxArea. Every pass assigns at least one point, so the loop ends.
            while (n < count)
            {
                int start = 0;
                double yPt;
                if (upper)
                {
                    yPt = double.MinValue;
                    for (int i = 0; i < count; i++)
                    {
                        if (double.IsNaN(newy[i]) && y[i] > yPt)
                        {
                            start = i;
                            yPt = y[i];
                        }
                    }
                }
                else
                {
                    yPt = double.MaxValue;
                    for (int i = 0; i < count; i++)
                    {
                        if (double.IsNaN(newy[i]) && y[i] < yPt)
                        {
                            start = i;
                            yPt = y[i];
                        }
                    }
                }
                int first = start;
                int last = start;
                double lastweight = upper ? weight[start] : -weight[start];
                bool down = true;
                last = first;
                double sumcl = 0.0;
                newy[start] = yPt;
                n++;
                while (true)
                {
                    if (sumcl >= maxArea)
                    {
                        break;
                    }
                    if (first > 0 && double.IsNaN(newy[first - 1]))
                    {
                        // Grows toward the side whose next point is nearer the plateau level, or
                        // left when the right side is blocked.
                        if (last == count - 1 || !double.IsNaN(newy[last + 1]) || (upper ? y[first - 1] > y[last + 1] : y[first - 1] < y[last + 1]))
                        {
                            sumcl += (yPt - y[first - 1]) * lastweight - deltaYfixed;
                            // Clamping at zero means stretches close to the plateau level build no
                            // credit for later gaps.
                            if (sumcl < 0.0)
                            {
                                sumcl = 0.0;
                            }
                            if (sumcl > maxArea)
                            {
                                break;
                            }
                            first--;
                            newy[first] = yPt;
                            n++;
                            continue;
                        }
                    }
                    if (last >= count - 1 || !double.IsNaN(newy[last + 1]))
                    {
                        break;
                    }
                    sumcl += (yPt - y[last + 1]) * lastweight - deltaYfixed;
                    if (sumcl < 0.0)
                    {
                        sumcl = 0.0;
                    }
                    if (sumcl > maxArea)
                    {
                        break;
                    }
                    last++;
                    newy[last] = yPt;
                    n++;
                }
            }
            // Smoothing passes. The first two pull a step back to the neighbouring plateau when
            // the trace there fits under it. The last two widen every local maximum by one point
            // on each side, so the envelope covers the trace between grid points.
            if (upper)
            {
                for (int i = 1; i < count; i++)
                {
                    if (newy[i] > newy[i - 1] && y[i] <= newy[i - 1])
                    {
                        newy[i] = newy[i - 1];
                    }
                }
                for (int i = count - 2; i >= 0; i--)
                {
                    if (newy[i] > newy[i + 1] && y[i] <= newy[i + 1])
                    {
                        newy[i] = newy[i + 1];
                    }
                }
                for (int i = 0; i < count - 1; i++)
                {
                    if (newy[i + 1] > newy[i])
                    {
                        newy[i] = newy[i + 1];
                    }
                }
                for (int i = count - 1; i > 0; i--)
                {
                    if (newy[i - 1] > newy[i])
                    {
                        newy[i] = newy[i - 1];
                    }
                }
            }
            else
            {
                for (int i = 1; i < count; i++)
                {
                    if (newy[i] < newy[i - 1] && y[i] >= newy[i - 1])
                    {
                        newy[i] = newy[i - 1];
                    }
                }
                for (int i = count - 2; i >= 0; i--)
                {
                    if (newy[i] < newy[i + 1] && y[i] >= newy[i + 1])
                    {
                        newy[i] = newy[i + 1];
                    }
                }
                for (int i = 0; i < count - 1; i++)
                {
                    if (newy[i + 1] < newy[i])
                    {
                        newy[i] = newy[i + 1];
                    }
                }
                for (int i = count - 1; i > 0; i--)
                {
                    if (newy[i - 1] < newy[i])
                    {
                        newy[i] = newy[i - 1];
                    }
                }
            }
            array.Add(new XYPair(x[0], newy[0]));
            for (int i = 1; i < count - 1; i++)
            {
                if (newy[i] != newy[i - 1])
                {
                    // For an upper limit, each step is placed at the X of the higher plateau, so
                    // the vertical edge stays on the outside of the trace.
                    double stepx = (upper ^ newy[i - 1] > newy[i]) ? x[i - 1] : x[i];
                    array.Add(new XYPair(stepx, newy[i - 1]));
                    array.Add(new XYPair(stepx, newy[i]));
                }
            }
            array.Add(new XYPair(x[count - 1], newy[count - 1]));
        }

        //For value clipping at graph edge.
        public void ConvertBuildFromXY(int limitNum1, XYList xy, AntennaAmplitudeUnit yUnit)
        {
            double[] xData, yData;
            xy.toArray(out xData, out yData);
            double[] yOriginal = (double[])yData.Clone();
            // Returns null if "Impedance" is not an impedance parameter. The conversion's handling
            // of null is not visible here.
            YAxisConversion.ConvertToDbm(yData, yUnit, _data["Impedance"] as IImpedanceParameter);

            for (int i = 0; i < yData.Length; i++)
            {
                if (yOriginal[i] == Double.PositiveInfinity)
                {
                    yData[i] = 1000; //value at the top of the valid Y value limits menu value clip range.
                }
                if (yOriginal[i] == Double.NegativeInfinity)
                {
                    yData[i] = -1000; //value at the bottom of the valid Y value limits menu value clip range.
                }
            }
            BuildFromXY(limitNum1, xData, yData);
        }


        //For value clipping at graph edge,  going to limitControlArray so that the value gets propogated to the other limits..
        private void BuildFromXY(int limitNum, double[] x, double[] y)
        {
            // Replaces the X and upper lists together, so both stay the same length.
            this._limitControlArray[limitNum - 1].Value = new ListValue(x);
            this._upperLimitArray[limitNum - 1].Value = new ListValue(y);
        }


        private void BuildFromXY(int limitNum, XYList xy)
        {
            double[] xArray;
            double[] yArray;
            xy.toArray(out xArray, out yArray);
            BuildFromXY(limitNum, xArray, yArray);
        }

    }
}
