/*
 * Holds the per-range settings of a spurious emission measurement as typed parameter objects
 * inside a state factory. The constructor runs InitializeComponent and then ConfigureComponent
 * with the data dictionary and measurement mode. Most settings pair a list parameter with a typed
 * array parameter, and many also carry a matching Mode list and boolean array. Start, stop and
 * center frequency each keep a UI array beside a second array.
 */
using System.Windows;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using BriroDor.GpsaTypes;
using BriroDor.BackusDsp;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using Keysight.NativeMemory;
using BriroDor.Measurements;
using BriroDor.Vsa;
using Database = BriroDor.PlatformDatabase.Database;

namespace BriroDor.Measurements.SpuriousEmission
{
    #region SpuriousEmissionRangeParamStateFactory

    [DesignerCategory("")] // important! prevents component from appearing in visual designer
    public partial class SpuriousEmissionRangeParamStateFactory : BriroDor.Application.StateFactoryBase
    {
        // Return a new instance of the component.
        public SpuriousEmissionRangeParamStateFactory(BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Measurements.MeasMode measMode) : base("SpuriousEmissionRangeParamStateFactory")
        {
            // Runs before ConfigureComponent, so whatever InitializeComponent sets up already
            // exists when the data dictionary and measurement mode are applied.
            InitializeComponent();

            // Receives the caller's data dictionary and measurement mode; the base constructor has
            // already named this factory.
            ConfigureComponent(data, measMode);
        }

        #region state variables for component
        // Define any special controller state/event variables here.

        private IIntParameter _selectedRangeNumber;
        /// <summary>
        /// The list parameter and the boolean array below form one pair for range state, a pattern
        /// repeated for most settings that follow.
        /// </summary>
        private IListParameter _rangeStateList;
        private IBooleanParameterArray _rangeStateArray;
        /// <summary>
        /// Start frequency keeps a UI array and a separate array, and stop and center frequency do
        /// the same, so each has two values per range.
        /// </summary>
        private IFrequencyParameterArray _rangeStartFrequencyUIArray;
        private IFrequencyParameterArray _rangeStartFrequencyArray;
        private IFrequencyParameterArray _rangeStopFrequencyUIArray;
        private IFrequencyParameterArray _rangeStopFrequencyArray;
        private IFrequencyParameterArray _rangeCenterFrequencyUIArray;
        private IFrequencyParameterArray _rangeCenterFrequencyArray;
        private IFrequencyParameterArray _rangeSpanArray;
        private IFrequencyParameterArray _rangeRbwArray;
        /// <summary>
        /// Each Mode list and boolean array sits beside the setting it belongs to, here resolution
        /// bandwidth.
        /// </summary>
        private IListParameter _rangeRbwModeList;
        private IBooleanParameterArray _rangeRbwModeArray;
        private IFrequencyParameterArray _rangeVbwArray;
        private IListParameter _rangeVbwModeList;
        private IBooleanParameterArray _rangeVbwModeArray;
        private IDoubleParameterArray _rangeVbwRbwRatioArray;
        /// <summary>
        /// VBW average type and its mode are single parameters, not arrays, so one value covers
        /// every range.
        /// </summary>
        private IEnumParameter _rangeVbwAvgType;
        private IBooleanParameter _rangeVbwAvgTypeMode;
        private IListParameter _rangeFilterTypeList;
        private IEnumParameterArray _rangeFilterTypeArray;
        private IAmplitudeParameterArray _rangeStartLimitArray;
        private IAmplitudeParameterArray _rangeStopLimitArray;
        private IListParameter _rangeLimitModeList;
        private IBooleanParameterArray _rangeLimitModeArray;
        private IRelativeAmplitudeParameterArray _rangePeakExcursionArray;
        private IAmplitudeParameterArray _rangePeakThresholdArray;
        private IRelativeAmplitudeParameterArray _rangeAttenuationArray;
        private IListParameter _rangeAttenuationModeList;
        private IBooleanParameterArray _rangeAttenuationModeArray;
        private IAmplitudeParameterArray _rangeRfPowerRangeArray;
        private IListParameter _rangeRfPowerRangeModeList;
        private IBooleanParameterArray _rangeRfPowerRangeModeArray;
        /// <summary>
        /// Two detector settings are kept per range, each as a list and enum array pair.
        /// </summary>
        private IListParameter _rangeDetector1List;
        private IEnumParameterArray _rangeDetector1Array;
        private IListParameter _rangeDetector2List;
        private IEnumParameterArray _rangeDetector2Array;
        private ITimeParameterArray _rangeSweepTimeArray;
        private IListParameter _rangeSweepTimeModeList;
        private IBooleanParameterArray _rangeSweepTimeModeArray;
        private IListParameter _rangePointsList;
        private IIntParameterArray _rangePointsArray;
        private IListParameter _rangePointsModeList;
        private IBooleanParameterArray _rangePointsModeArray;
        private IListParameter _rangeIfGainAutoList;
        private IBooleanParameterArray _rangeIfGainAutoArray;
        private IListParameter _rangeIfGainStateList;
        private IBooleanParameterArray _rangeIfGainStateArray;
        /// <summary>
        /// Minimum start and maximum stop frequency are single values, not arrays, so they are not
        /// indexed by range.
        /// </summary>
        private IFrequencyParameter _minStartFreq;
        private IFrequencyParameter _maxStopFreq;
        /// <summary>
        /// Unlike the other fields, this one uses the m_ prefix; it is a single enum, not an array.
        /// </summary>
        private IEnumParameter m_sweepTypeUI;

        #endregion
    }
    #endregion
}
