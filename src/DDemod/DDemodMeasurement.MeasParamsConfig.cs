/*
 * Exposes marker readouts and an X-axis autoscale trigger for the digital demodulation
 * measurement, and defines a cloneable set of feature-availability flags for its measurement
 * parameters. The marker methods pass an index straight to MarkerDataHandler and return its
 * values. MeasParamsConfig's constructor sets the flags' defaults, and Clone copies them through
 * two virtual steps that subclasses can extend.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod {

    #region MarkerDataHandler

    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler {


        #region Marker

        /// <summary>
        /// Calculate marker real/imag number based on the updated data.
        /// </summary>
        public double GetMarkerPosition(int index, bool isReal)
        {
            // The correction factor is fixed at 1, so the division leaves the handler's value
            // unchanged; a real part of 0.7 comes back as 0.7.
            double localMkrDisplayScaleCorrection = 1;

            // When isReal is false the imaginary part is returned; when it is true the real part
            // is returned.
            if (false == isReal)
                return (MarkerDataHandler.GetMarkerComplexImag(index) / localMkrDisplayScaleCorrection);
            else
                return (MarkerDataHandler.GetMarkerComplexReal(index) / localMkrDisplayScaleCorrection);
        }

        /// <summary>
        /// Unlike GetMarkerPosition, this value is returned with no scale correction applied.
        /// </summary>
        public double GetMarkerXPositionInEyeDiagram(int index) {
            return MarkerDataHandler.GetMarkerXPosInEyeDiagram(index);
        }

        public void DoXAxisAutoScale ()
        {
            IBooleanParameterArray doAutoScale = DataDictionary.SafeGet<IBooleanParameterArray>("XScaleAuto");
            // The first pass clears every element of XScaleAuto, so the second pass moves each one
            // from false to true, even if it was already true.
            for (int p = 0; p < doAutoScale.Size; p++)
                doAutoScale[p].Value = false;
            for (int p = 0; p < doAutoScale.Size; p++)
                doAutoScale[p].Value = true;
        }

        #endregion
    }
    #endregion

    #region MeasParamsConfig 

    /// <summary>
    /// Holds one availability flag per optional measurement-parameter feature.
    /// </summary>
    public class MeasParamsConfig : IMeasParamsConfig, ICloneable {
        public bool IsUserDefinedFilterAvailable { get; set; }
        public bool IsMeasFiltersAvailable { get; set; }
        public bool IsSyncSearchAvailable { get; set; }
        public bool IsArbitrarySamplingAvailable { get; set; }
        public bool IsClientCodeWordAvailable { get; set; }
        public bool IsOffsetEvmLimitAvailable { get; set; }
        public bool IsFreqErrorLimitUnitAvailable { get; set; }
        public bool IsFreqErrorLimitInHzAvailable { get; set; }
        public bool IsFreqErrorLimitInPpmAvailable { get; set; }
        public bool IsClockErrorLimitUnitAvailable { get; set; }
        public bool IsClockErrorLimitInHzAvailable { get; set; }
        public bool IsClockErrorLimitInPpmAvailable { get; set; }
        public bool IsFreqDeviationOffsetLimitAvailable { get; set; }
        public bool IsLimitLineAvailable { get; set; }
        public bool IsDecodeAvailable { get; set; }

        public MeasParamsConfig() {
            IsUserDefinedFilterAvailable = true;
            IsMeasFiltersAvailable = true;
            IsSyncSearchAvailable = true;
            IsArbitrarySamplingAvailable = true;
            IsClientCodeWordAvailable = true;
            IsOffsetEvmLimitAvailable = true;
            IsFreqErrorLimitUnitAvailable = true;
            IsFreqErrorLimitInHzAvailable = true;
            IsFreqErrorLimitInPpmAvailable = true;
            IsClockErrorLimitUnitAvailable = true;
            IsClockErrorLimitInHzAvailable = true;
            IsClockErrorLimitInPpmAvailable = true;
            IsFreqDeviationOffsetLimitAvailable = true;
            IsLimitLineAvailable = true;
            // Decode is the only flag that starts unavailable; the other fourteen default to true.
            IsDecodeAvailable = false;
        }

        /// <summary>
        /// CreateInstance supplies the object and CloneCore fills it, so a subclass that overrides
        /// both gets a clone of its own type with its extra fields copied.
        /// </summary>
        public object Clone() {
            var obj = CreateInstance();
            obj.CloneCore(this);
            return obj;
        }

        protected virtual MeasParamsConfig CreateInstance() {
            return new MeasParamsConfig();
        }

        /// <summary>
        /// Every property must be copied here. A property added to the class but left out of this
        /// method keeps its constructor default in the clone, not the source's value.
        /// </summary>
        protected virtual void CloneCore(MeasParamsConfig source) {
            this.IsUserDefinedFilterAvailable = source.IsUserDefinedFilterAvailable;
            this.IsMeasFiltersAvailable = source.IsMeasFiltersAvailable;
            this.IsSyncSearchAvailable = source.IsSyncSearchAvailable;
            this.IsArbitrarySamplingAvailable = source.IsArbitrarySamplingAvailable;
            this.IsClientCodeWordAvailable = source.IsClientCodeWordAvailable;
            this.IsOffsetEvmLimitAvailable = source.IsOffsetEvmLimitAvailable;
            this.IsFreqErrorLimitUnitAvailable = source.IsFreqErrorLimitUnitAvailable;
            this.IsFreqErrorLimitInHzAvailable = source.IsFreqErrorLimitInHzAvailable;
            this.IsFreqErrorLimitInPpmAvailable = source.IsFreqErrorLimitInPpmAvailable;
            this.IsClockErrorLimitUnitAvailable = source.IsClockErrorLimitUnitAvailable;
            this.IsClockErrorLimitInHzAvailable = source.IsClockErrorLimitInHzAvailable;
            this.IsClockErrorLimitInPpmAvailable = source.IsClockErrorLimitInPpmAvailable;
            this.IsFreqDeviationOffsetLimitAvailable = source.IsFreqDeviationOffsetLimitAvailable;
            this.IsLimitLineAvailable = source.IsLimitLineAvailable;
            this.IsDecodeAvailable = source.IsDecodeAvailable;
        }
    }

    #endregion
}
