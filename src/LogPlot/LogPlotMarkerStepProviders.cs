/*
 * Provides knob (RPG) and step-key providers that compute the next marker X position or band span
 * value for one marker index. Every call reads StartOffset and StopOffset from the data dictionary
 * and turns rawTicks into a ratio, offsetDelta = (stop/start)^fraction, so motion is logarithmic
 * across the offset range. The RPG classes use rawTicks/(DISPLAY_POINTS-1) as the fraction, so one
 * tick moves one display point; the step classes use rawTicks times the resolution they were
 * given. For example, with start 10, stop 1e6 and resolution 0.01, one step gives a ratio of about
 * 1.122, so 1000 becomes about 1122. Normal markers are multiplied by the ratio and clamped to the
 * offset range. Other marker types move by an additive amount, and a NaN current value is returned
 * as it is.
 */
using System;

namespace BriroDor.Measurements.LogPlot
{
    #region XposRpgProvider
    /// <summary>
    /// Knob provider for a marker's X value; its result is the only one of the four that is
    /// rounded, and it also applies the delta marker scale.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotMarkerXRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider
    {
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        private int m_index;
        private LogPlotMarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// This marker's element of the DeltaMarkerScale array, looked up once so that later calls
        /// only read its Value.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_deltaMkrScale;

        /// <summary>
        /// The DeltaMarkerScale array must already be in the data dictionary when the provider is
        /// built, and it must hold an element at index.
        /// </summary>
        public LogPlotMarkerXRpgProvider(int index, BriroDor.InstInterfaces.IDataDictionary data, LogPlotMarkerDataHandler markerDataHandler)
        {
            m_index = index;
            m_data = data;
            m_markerDataHandler = markerDataHandler;
            m_deltaMkrScale = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>(NameStrings.DeltaMarkerScale)[index];
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            double retVal;

            // NaN, which is the band arrays' default, stays NaN, so turning the knob does not
            // invent a value.
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double startOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StartOffset).Value;
            double stopOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StopOffset).Value;
            // Turning the knob N = DISPLAY_POINTS-1 ticks gives exactly stop/start, which is the
            // whole span; a negative tick count gives a ratio below 1.
            double offsetDelta = Math.Pow((stopOffset / startOffset), ((double)rawTicks / (double)(LogPlotMeasurement.DISPLAY_POINTS-1)));
            if (m_markerDataHandler.GetMarkerType(m_index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal)
            {
                retVal = curVal * offsetDelta;

                // Results outside the offset range snap to the nearer end instead of being
                // rejected.
                if (retVal < startOffset)
                {
                    return startOffset;
                }
                else if (retVal > stopOffset)
                {
                    return stopOffset;
                }
                else
                {
                    // The in-range result is passed to RoundValue with 3.
                    return LogPlotMeasurement.RoundValue(retVal, 3);
                }                           
            }
            else
            {
                // For non-normal markers curVal is relative, so the change depends on the scale
                // that is selected.
                DeltaMarkerScale val = (DeltaMarkerScale)m_deltaMkrScale.Value;
                switch (val)
                {
                    case DeltaMarkerScale.Absolute:
                        // Moves the absolute position geometrically: with an absolute X of 1000
                        // and a ratio of 1.122, the new absolute X is 1122, so the relative value
                        // grows by 122.
                        double distance = m_markerDataHandler.GetMarkerAbsXPosition(m_index);
                        return curVal + distance * (offsetDelta - 1);
                    // The octave and decade slope scales both change linearly by 0.01 per tick,
                    // whatever the offset range.
                    case DeltaMarkerScale.OctaveSlope:
                        return curVal + 0.01*rawTicks;
                    case DeltaMarkerScale.DecadeSlope:
                        return curVal + 0.01*rawTicks;
                    // Any other scale leaves the value unchanged.
                    default:
                       return curVal;
                }
            }
        }
    }
    #endregion

    #region XposStepProvider
    /// <summary>
    /// Step-key provider for a marker's X value; it matches the knob provider except for the
    /// resolution-based ratio, the lack of rounding and 0.1 per step in the slope scales.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotMarkerXStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider
    {
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        private int m_index;
        private LogPlotMarkerDataHandler m_markerDataHandler;
        private double m_resolution;
        private Keysight.SA.Data.IEnumParameter m_deltaMkrScale;

        public LogPlotMarkerXStepProvider(int index, BriroDor.InstInterfaces.IDataDictionary data,
            LogPlotMarkerDataHandler markerDataHandler, double resolution)
        {
            m_index = index;
            m_data = data;
            m_markerDataHandler = markerDataHandler;
            m_resolution = resolution;
            m_deltaMkrScale = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>(
                NameStrings.DeltaMarkerScale)[index];
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            double retVal;

            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double startOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StartOffset).Value;
            double stopOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StopOffset).Value;
            // The resolution is the fraction of the log span covered per step, so 0.01 means 100
            // steps from start to stop.
            double offsetDelta = Math.Pow((stopOffset / startOffset), ((double)rawTicks * m_resolution));
            if (m_markerDataHandler.GetMarkerType(m_index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal)
            {
                retVal = curVal * offsetDelta;

                if (retVal < startOffset)
                {
                    return startOffset;
                }
                else if (retVal > stopOffset)
                {
                    return stopOffset;
                }
                else
                {
                    return retVal;
                }
            }
            else
            {
                DeltaMarkerScale val = (DeltaMarkerScale)m_deltaMkrScale.Value;
                switch (val)
                {
                    case DeltaMarkerScale.Absolute:
                        double distance = m_markerDataHandler.GetMarkerAbsXPosition(m_index);
                        return curVal + distance * (offsetDelta - 1);
                    case DeltaMarkerScale.OctaveSlope:
                        // The octave and decade slopes move ten times as far per step as per knob
                        // tick.
                        return curVal + 0.1 * rawTicks;
                    case DeltaMarkerScale.DecadeSlope:
                        return curVal + 0.1 * rawTicks;
                    default:
                        return curVal;
                }
            }

        }
    }
    #endregion

    #region BandspanRpgProvider
    /// <summary>
    /// Knob provider for a band span; unlike the X providers it has no delta scale and treats every
    /// non-normal marker the same way.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotBandSpanRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider
    {
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        private int m_index;
        private LogPlotMarkerDataHandler m_markerDataHandler;

        public LogPlotBandSpanRpgProvider(int index, BriroDor.InstInterfaces.IDataDictionary data, LogPlotMarkerDataHandler markerDataHandler)
        {
            m_index = index;
            m_data = data;
            m_markerDataHandler = markerDataHandler;
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            double retVal;

            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double startOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StartOffset).Value;
            double stopOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StopOffset).Value;
            // This is the same per-display-point ratio as the X knob provider.
            double offsetDelta = Math.Pow((stopOffset / startOffset), ((double)rawTicks / (double)(LogPlotMeasurement.DISPLAY_POINTS - 1)));
            if (m_markerDataHandler.GetMarkerType(m_index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal)
            {
                retVal = curVal * offsetDelta;

                if (retVal < startOffset)
                {
                    return startOffset;
                }
                else if (retVal > stopOffset)
                {
                    return stopOffset;
                }
                else
                {
                    return retVal;
                }
            }
            else
            {
                // For non-normal markers the span changes by the absolute X position times (ratio
                // - 1), the same geometric shift as the Absolute delta scale.
                double distance = m_markerDataHandler.GetMarkerAbsXPosition(m_index);
                return curVal + distance * (offsetDelta - 1);
            }
        }
    }

    #endregion

    #region BandspanStepProvider
    /// <summary>
    /// Step-key counterpart of the band span knob provider, using ticks times the resolution as the
    /// exponent.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotBandSpanStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider
    {
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        private int m_index;
        private LogPlotMarkerDataHandler m_markerDataHandler;
        private double m_resolution;

        public LogPlotBandSpanStepProvider(int index, BriroDor.InstInterfaces.IDataDictionary data,
            LogPlotMarkerDataHandler markerDataHandler, double resolution)
        {
            m_index = index;
            m_data = data;
            m_markerDataHandler = markerDataHandler;
            m_resolution = resolution;
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            double retVal;

            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double startOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StartOffset).Value;
            double stopOffset = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                NameStrings.StopOffset).Value;
            // With a resolution of 0.01 and ten ticks the ratio is (stop/start)^0.1.
            double offsetDelta = Math.Pow((stopOffset / startOffset), ((double)rawTicks * m_resolution));
            if (m_markerDataHandler.GetMarkerType(m_index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal)
            {
                retVal = curVal * offsetDelta;

                if (retVal < startOffset)
                {
                    return startOffset;
                }
                else if (retVal > stopOffset)
                {
                    return stopOffset;
                }
                else
                {
                    return retVal;
                }
            }
            else
            {
                // Non-normal markers move additively here as well, so the value is not clamped to
                // the offset range.
                double distance = m_markerDataHandler.GetMarkerAbsXPosition(m_index);
                return curVal + distance * (offsetDelta - 1);
            }

        }
    }
    #endregion
}
