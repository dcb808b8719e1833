/*
 * Step providers compute the next value of a numeric setting from its current value and a signed
 * step count. Each overrides GetNextValue on VsaStepBase, which looks up the current application
 * and measurement through the instrument service provider on every access. Because of that, sizes
 * read from the measurement's data dictionary, the platform table or the selected marker follow
 * the live state. Some add a fixed or derived increment times the count, some use only the count's
 * sign, and the trigger-level provider steps in dB; most shrink the step when IsRPG was set at
 * construction.
 */
namespace BriroDor.Measurements.VSA
{
    using System;
    using System.Collections;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    using Double = System.Double;

    public class RangeStepProvider : VsaStepBase
    {
        public RangeStepProvider()
        {
        }

        /// <summary>
        /// The increment is the platform database's MechAttenStepSize entry times stepCount; with
        /// an entry of 2, curVal 10 and stepCount −3 the result is 4.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            Hashtable platformTable =
                DataDictionary["PlatformDatabase"] as Hashtable;

            double incrStep = (double) platformTable ["MechAttenStepSize"];

            return curVal + incrStep * stepCount;
        }
    }

    public class CFStepProvider : VsaStepBase
    {
        public CFStepProvider() { }
        public CFStepProvider(bool isRPG)
             : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            // The base increment is the measurement's center step parameter, divided by 20 with
            // IsRPG, so a center step of 1e6 moves 5e4 per count.
            double incrStep = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputCenterStep)).Value;

            if (IsRPG)
                incrStep /= 20.0;
            return curVal + stepCount * incrStep;
        }
    }

    public class DecadeStepProvider : VsaStepBase
    {
        /// <summary>
        /// Fallback increment used when the magnitude-derived one comes out zero; it defaults to
        /// 1/scale.
        /// </summary>
        private double _minIncr;
        private double _scale;

        public DecadeStepProvider()
            :this(10.0)
        {
        }
        public DecadeStepProvider(double scale)
            :this(scale, 1/scale)
        {
        }
        public DecadeStepProvider(double scale, bool isRpg)
            :this(scale, 1/scale, isRpg)
        {
        }
        public DecadeStepProvider(double scale, double minIncr)
            :this(scale, minIncr, false)
        {
        }

        public DecadeStepProvider(double scale, double minIncr, bool isRpg)
            : base (isRpg)
        {
            _minIncr = minIncr;
            _scale = scale;
        }

        protected double Scale
        {
            get { return _scale; }
        }

        protected double MinIncr
        {
            get { return _minIncr; }
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            double newVal = curVal;
            curVal = Math.Abs(curVal);
        
            // The increment comes from the decade of |curVal|: floor(log10) gives the exponent,
            // raised by one only when positive. With scale 10, 350 gives exponent 2 and 10^3/10 =
            // 100, so one step yields 450; 5 gives 10^0/10 = 0.1; 0.05 gives 0.001.
            double pow = Math.Floor(Math.Log10(curVal));
            double incr  = Math.Pow(10, pow + (pow>0 ? 1 : 0)) / _scale;

            // A curVal of zero makes Log10 return negative infinity and Pow return 0, so the
            // minimum increment takes over.
            if (incr == 0.0)
                incr = _minIncr;

            // newVal still holds the signed original, so the magnitude-based increment is applied
            // to the signed value.
            newVal = newVal + stepCount * incr;

            return newVal;
        }
        
       
    }

    public class XEyeLengthStepProvider : VsaStepBase
    {
        public XEyeLengthStepProvider()
        {
        }

        /// <summary>
        /// Steps by 1 at or above 1.0 and by 0.1 below, using only the sign of stepCount. Going
        /// down from 1.0 gives 0.9 rather than 0.0, and going up from 0.95 gives 1.95 rather than
        /// 1.05. Landing exactly on 1.0, as from 0.9, is kept.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            double dir = stepCount > 0 ? 1.0 : -1.0;
            double delta = dir * (curVal >= 1.0 ? 1.0 : 0.1);
            double new_ = curVal + delta;
            if (curVal >= 1.0 && new_ < 1.0)
            {
                new_ = curVal - 0.1;
            }
            else if (curVal < 1.0 && new_ > 1.0)
            {
                new_ = curVal + 1.0;
            }
            return new_;
        }
    }

    public class FreqPointsStepProvider : VsaStepBase
    {
        public FreqPointsStepProvider()
        {
        }

        /// <summary>
        /// Only the sign counts: a negative count halves, anything else doubles and subtracts one,
        /// so 513 goes up to 1025 and 1025 down to 512.5.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            if (stepCount < 0)
                return curVal / 2.0;
            else
                return curVal * 2.0 - 1;
        }
    }

    public class GateStepProvider : VsaStepBase
    {
        public GateStepProvider(bool isRPG)
            : base (isRPG)
        {

        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            int dir = stepCount >= 0 ? 1 : -1;
            // A tenth of the measurement's main time length per call, with its sign from stepCount
            // and the count's size ignored; a zero count steps up. IsRPG divides it by a further
            // 20, so a length of 1e-3 gives 1e-4, or 5e-6 with IsRPG.
            double incrStep = dir * ((IParameter<double>)DataDictionary.SafeGet<ITimeParameter>(NameStringMeas.TimeMainLength)).Value  / 10.0;
            
            if (IsRPG)
                incrStep /= 20.0;

            return curVal + incrStep;
        }
    }

    public class MarkerXStepProvider : VsaStepBase
    {
        public MarkerXStepProvider(bool isRPG)
            : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            // SelectedMarker is one-based, hence the −1 index into Markers; the marker view does
            // the stepping, given !IsRPG, and the three marker providers that follow work the same
            // way.
            IIntParameter selectedMarker = DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            IMarkerView markerView = VsaMeasurement.Markers[selectedMarker.Value - 1];
            return markerView.XStep(stepCount, !IsRPG);
        }
    }

    public class MarkerYStepProvider : VsaStepBase
    {
        public MarkerYStepProvider(bool isRPG)
            : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            IIntParameter selectedMarker = DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            IMarkerView markerView = VsaMeasurement.Markers[selectedMarker.Value - 1];
            return markerView.YStep(stepCount, !IsRPG);
        }
    }

    public class MarkerYImagStepProvider : VsaStepBase
    {
        public MarkerYImagStepProvider(bool isRPG)
            : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            IIntParameter selectedMarker = DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            IMarkerView markerView = VsaMeasurement.Markers[selectedMarker.Value - 1];
            return markerView.YImagStep(stepCount, !IsRPG);
        }
    }

    public class MarkerZStepProvider : VsaStepBase
    {
        public MarkerZStepProvider(bool isRPG)
            : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            IIntParameter selectedMarker = DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            IMarkerView markerView = VsaMeasurement.Markers[selectedMarker.Value - 1];
            return markerView.ZStep(stepCount, !IsRPG);
        }
    }

    public class MarkerBandStepProvider : VsaStepBase
    {
        public MarkerBandStepProvider(bool isRPG)
             : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            IIntParameter selectedMarker = DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            IMarkerView markerView = VsaMeasurement.Markers[selectedMarker.Value - 1];

            // width of x axis
            double xrange = markerView.Trace.XAxisRight - markerView.Trace.XAxisLeft;

            double newVal;

            // The step is a tenth of the trace's visible x span, or a hundredth with IsRPG, times
            // stepCount; an axis from 0 to 1e6 gives 1e5 per count, or 1e4.
            double incrStep = xrange / (IsRPG ? 100.0 : 10.0);
            newVal = curVal + stepCount * incrStep;

            return newVal;
        }
    }
    public class ObwStepProvider : VsaStepBase
    {
        public ObwStepProvider(bool isRPG)
             : base (isRPG)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            // 10 per count, or 1 per count with IsRPG.
            double stepSize = stepCount * (IsRPG ? 1 : 10);

            double newVal = curVal + stepSize;
            
            return newVal;
        }
    }

    /// <summary>
    /// The ticks from an RPG are dB, however the trigger level is in voltage
    /// </summary>
    public class TrigLevelStepProvider : VsaStepBase
    {
        public TrigLevelStepProvider(bool isRpg)
            :base (isRpg)
        { }

        public override double GetNextValue(double curVal, int rawTicks)
        {
            const double MinPowerMw = 1E-06;
            
            // The value is treated as a voltage and stepped in dB; non-positive values have no
            // logarithm, so they are clamped to 1e-6, which is −120 dB.
            if (curVal <= 0.0)
                curVal = MinPowerMw;
            
            double newVal = 20.0 * Math.Log10(curVal);
            // Ticks are divided by 6 with IsRPG or by 0.6 otherwise: 6 ticks from 1.0 (0 dB) add 1
            // dB and return about 1.122, while one non-RPG tick adds about 1.67 dB.
            double newValStep = rawTicks / (IsRPG ? 6.0 : 0.6);

            newVal += newValStep;
            
            // Convert back to voltage
            return Math.Pow(10.0, newVal / 20.0);
        }

    }

    public class TrigTimeStepProvider : VsaStepBase
    {
        public TrigTimeStepProvider()
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            // Only the direction of stepCount is used, and a zero count steps forward.
            int dir = stepCount >= 0 ? 1 : -1;

            double span = (Double)((IParameter<double>) (DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter)).Value;
            bool fZoom = ((IParameter<bool>) (DataDictionary[NameStringMeas.InputZoom] as IBooleanParameter)).Value;
            // The step is 10 / (span × 2.56), or 10 / (span × 1.28) with zoom on; a span of 1e6
            // without zoom gives about 3.9e-6 per call.
            double incrStep = dir * (10.0 / (span * (fZoom ? 1.28 : 2.56)));

            double newVal = curVal + incrStep;
            return newVal;
        }
    }

    public class TrigTimeRpgProvider : VsaStepBase
    {
        public TrigTimeRpgProvider()
        {
        }

        public override double GetNextValue(double curVal, int rawTicks)
        {
            double span = (Double)((IParameter<double>)(DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter)).Value;
            bool fZoom = ((IParameter<bool>)(DataDictionary[NameStringMeas.InputZoom] as IBooleanParameter)).Value;

            // Uses the same span-based unit as the non-RPG provider but one tenth of it,
            // multiplied by the tick count; span 1e6 without zoom gives about 3.9e-7 per tick.
            double incrStep = 1.0 / (span * (fZoom ? 1.28 : 2.56));

            double newVal = curVal + rawTicks * incrStep;
            return newVal;
        }
    }

    public abstract class VsaStepBase : INumericStepProvider, INumericStepProvider<double>
    {
        private bool _isRPG;

        /// <summary>
        /// Resolved on every access, so the providers follow whichever application is current; null
        /// when that application is not a BriroDor IApplication.
        /// </summary>
        private BriroDor.Application.IApplication Application
        {
            get
            {
                var dc = InstrumentServiceProvider.GetService<IApplicationContainer>();
                var app = dc.CurrentApplication as BriroDor.Application.IApplication;
                return app;
            }
        }

        protected bool IsRPG
        {
            get { return _isRPG; }
        }

        protected IDataDictionary AppDictionary
        {
            get
            {
                if (Application != null)
                    return Application.DataDictionary;
                return null;
            }
        }

        // set/get objects from current measurement
        protected IDataDictionary DataDictionary
        {
            // The current measurement's dictionary, or null when there is no application or no
            // current measurement.
            get
            {
                var meas = Measurement;
                if (meas != null)
                    return meas.DataDictionary;
                return null;
            }
        }

        protected BriroDor.Application.IMeasurement Measurement
        {
            get
            {
                if (Application != null)
                    return Application.CurrentMeasurement;
                return null;
            }
        }

        /// <summary>
        /// Null when the current measurement does not implement IVsaMeasurementBase; the marker
        /// providers read Markers from it.
        /// </summary>
        protected IVsaMeasurementBase VsaMeasurement
        {
            get
            {
                return Measurement as IVsaMeasurementBase;
            }
        }

        /// <summary>
        /// The parameterless constructor leaves IsRPG false.
        /// </summary>
        protected VsaStepBase() { }

        protected VsaStepBase(bool isRPG)
        {
            this._isRPG = isRPG;
        }

        public abstract double GetNextValue(double curVal, int stepCount);
    }



}
