/*
 * Builds the eight result parameters of an audio measurement, keyed AudioFreq, AudioLevel,
 * AudioDist and AudioSinad, plus a matching AudioRatio key for each. The constructor hands a name
 * to the base factory and then runs ConfigureComponent, which fills the private fields; until it
 * runs, those fields are null. Every parameter starts with INVALID_RESULT as both its default and
 * its current value, spans the full double range and uses SaveRecallTypeEnum.None. The four ratio
 * parameters accept NaN while the four direct ones do not, and all but frequency and level share
 * one relative accuracy, a five-decimal format and a unit suffix.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Audio
{
    /// <summary>
    /// An empty DesignerCategory keeps the Visual Studio designer from opening this class in design
    /// view.
    /// </summary>
    [DesignerCategory("")]
    class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Sentinel that every result holds until a measurement writes it; it is a finite value
        /// inside the allowed range, so readers must compare against it rather than rely on a range
        /// check.
        /// </summary>
        public const double INVALID_RESULT = -999.0;
        /// <summary>
        /// Bounds are set to the extremes of double, so any finite measured value, including the
        /// sentinel, lies within range.
        /// </summary>
        public const double MAX_RESULT = double.MaxValue;
        public const double MIN_RESULT = double.MinValue;
        /// <summary>
        /// Suffixes shown after formatted values; distortion uses the percent one, and every other
        /// double result uses the decibel one.
        /// </summary>
        public const string dB_FORMAT = "dB";
        public const string PCT_FORMAT = "%";
        /// <summary>
        /// Passed to AccuracyFactory.Relative for each double result parameter; the frequency and
        /// level parameters get no Accuracy setting.
        /// </summary>
        const int RELATIVE_ACCURACY = 5;

        /// <summary>
        /// The string passed to the base constructor is the factory's own name; data and measNode
        /// are forwarded unchanged to ConfigureComponent.
        /// </summary>
        public ResultStateFactory(IDataDictionary data, string measNode)
            : base("ResultStateFactory")
        {
            ConfigureComponent(data, measNode);
        }

        /// <summary>
        /// Each field holds one result parameter created in ConfigureComponent and keeps it for the
        /// life of the factory.
        /// </summary>
        private FrequencyParameter _audioFreq;
        private AmplitudeParameter _audioLevel;
        private DoubleParameter _audioDist;
        private DoubleParameter _audioSinad;
        private DoubleParameter _audioRatioFreq;
        private DoubleParameter _audioRatioLevel;
        private DoubleParameter _audioRatioDist;
        private DoubleParameter _audioRatioSinad;

        /// <summary>
        /// Creates all eight parameters with object initializers; no parameter depends on another,
        /// so the order of the blocks does not matter.
        /// </summary>
        private void ConfigureComponent(IDataDictionary data, string measNode)
        {
            // NaN is not allowed for the frequency result, so the only marker of a missing reading
            // here is the -999 sentinel.
            _audioFreq = new FrequencyParameter
                             {
                                 CustomerVisible = true,
                                 DefaultValue = INVALID_RESULT,
                                 Value = INVALID_RESULT,
                                 MaxValue = MAX_RESULT,
                                 MinValue = MIN_RESULT,
                                 NanAllowed = false,
                                 Key = "AudioFreq",
                                 SaveRecallType = SaveRecallTypeEnum.None,
                             };

            // Ratio results allow NaN, unlike their direct counterparts; {0:F5} prints five
            // decimals, so the initial value appears as -999.00000 followed by the dB suffix.
            _audioRatioFreq = new DoubleParameter
                                  {
                                      CustomerVisible = true,
                                      DefaultValue = INVALID_RESULT,
                                      Value = INVALID_RESULT,
                                      MaxValue = MAX_RESULT,
                                      MinValue = MIN_RESULT,
                                      NanAllowed = true,
                                      Key = "AudioRatioFreq",
                                      SaveRecallType = SaveRecallTypeEnum.None,
                                      Accuracy = AccuracyFactory.Relative(RELATIVE_ACCURACY),
                                      FormatString = "{0:F5}",
                                      FormattedValueSuffix = dB_FORMAT,
                                  };

            // The level result is stored internally in dBm, and its nested unit parameter also
            // starts at dBm, so both unit settings agree at the start.
            _audioLevel = new AmplitudeParameter
                              {
                                  CustomerVisible = true,
                                  DefaultValue = INVALID_RESULT,
                                  Value = INVALID_RESULT,
                                  MaxValue = MAX_RESULT,
                                  MinValue = MIN_RESULT,
                                  NanAllowed = false,
                                  InternalUnit = AntennaAmplitudeUnit.dBm,
                                  AmplitudeUnit = new AmplitudeUnitParameter
                                                      {
                                                          DefaultValue = AntennaAmplitudeUnit.dBm,
                                                          Value = AntennaAmplitudeUnit.dBm,
                                                      },

                                  Key = "AudioLevel",
                                  SaveRecallType = SaveRecallTypeEnum.None,
                              };

            // Uses the same settings as the frequency ratio, under its own key.
            _audioRatioLevel = new DoubleParameter
                                   {
                                       CustomerVisible = true,
                                       DefaultValue = INVALID_RESULT,
                                       Value = INVALID_RESULT,
                                       MaxValue = MAX_RESULT,
                                       MinValue = MIN_RESULT,
                                       NanAllowed = true,
                                       Key = "AudioRatioLevel",
                                       SaveRecallType = SaveRecallTypeEnum.None,
                                       Accuracy = AccuracyFactory.Relative(RELATIVE_ACCURACY),
                                       FormatString = "{0:F5}",
                                       FormattedValueSuffix = dB_FORMAT,
                                   };

            // Distortion takes the percent suffix while its ratio below takes dB; like the other
            // direct results, it does not allow NaN.
            _audioDist = new DoubleParameter
                             {
                                 CustomerVisible = true,
                                 DefaultValue = INVALID_RESULT,
                                 Value = INVALID_RESULT,
                                 MaxValue = MAX_RESULT,
                                 MinValue = MIN_RESULT,
                                 NanAllowed = false,
                                 Key = "AudioDist",
                                 SaveRecallType = SaveRecallTypeEnum.None,
                                 Accuracy = AccuracyFactory.Relative(RELATIVE_ACCURACY),
                                 FormatString = "{0:F5}",
                                 FormattedValueSuffix = PCT_FORMAT,
                             };

            _audioRatioDist = new DoubleParameter
                                  {
                                      CustomerVisible = true,
                                      DefaultValue = INVALID_RESULT,
                                      Value = INVALID_RESULT,
                                      MaxValue = MAX_RESULT,
                                      MinValue = MIN_RESULT,
                                      NanAllowed = true,
                                      Key = "AudioRatioDist",
                                      SaveRecallType = SaveRecallTypeEnum.None,
                                      Accuracy = AccuracyFactory.Relative(RELATIVE_ACCURACY),
                                      FormatString = "{0:F5}",
                                      FormattedValueSuffix = dB_FORMAT,
                                  };

            // The SINAD result is formatted like the ratio parameters but refuses NaN.
            _audioSinad = new DoubleParameter
                              {
                                  CustomerVisible = true,
                                  DefaultValue = INVALID_RESULT,
                                  Value = INVALID_RESULT,
                                  MaxValue = MAX_RESULT,
                                  MinValue = MIN_RESULT,
                                  NanAllowed = false,
                                  Key = "AudioSinad",
                                  SaveRecallType = SaveRecallTypeEnum.None,
                                  Accuracy = AccuracyFactory.Relative(RELATIVE_ACCURACY),
                                  FormatString = "{0:F5}",
                                  FormattedValueSuffix = dB_FORMAT,
                              };

            // Its settings are identical to the other three ratio blocks, so the four stay
            // consistent only if they are edited together.
            _audioRatioSinad = new DoubleParameter
                                   {
                                       CustomerVisible = true,
                                       DefaultValue = INVALID_RESULT,
                                       Value = INVALID_RESULT,
                                       MaxValue = MAX_RESULT,
                                       MinValue = MIN_RESULT,
                                       NanAllowed = true,
                                       Key = "AudioRatioSinad",
                                       SaveRecallType = SaveRecallTypeEnum.None,
                                       Accuracy = AccuracyFactory.Relative(RELATIVE_ACCURACY),
                                       FormatString = "{0:F5}",
                                       FormattedValueSuffix = dB_FORMAT,
                                   };
        }
    }
}
