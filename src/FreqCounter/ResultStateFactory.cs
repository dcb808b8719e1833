/*
 * Creates the two result parameters, a counted frequency and its error, each with a fixed starting
 * value and SaveRecallType.Undefined. The constructor forwards the data dictionary and measNode to
 * ConfigureComponent, which uses neither and sets no SCPI command.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FreqCounter
{
    public class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// This value serves as both the default and the starting Value of the counted frequency;
        /// the error parameter starts at 0.0 instead.
        /// </summary>
        public const double INVALID_RESULT = -999.0;
        /// <summary>
        /// These limits, together with NanAllowed, leave both parameters bounded only by the full
        /// double range.
        /// </summary>
        public const double MAX_RESULT = Double.MaxValue;
        public const double MIN_RESULT = Double.MinValue;

        private IFrequencyParameter _freqCounter;
        private IFrequencyParameter _freqCounterError;

        public ResultStateFactory(IDataDictionary data, string measNode)
            : base("ResultStateFactory")
        {
            ConfigureComponent(data, measNode);
        }

        private void ConfigureComponent(IDataDictionary data, string measNode)
        {
            // Only the counted frequency sets accuracy, precision and format, with 3 fixed decimal
            // places; the error parameter sets none of these.
            _freqCounter = new FrequencyParameter
            {
                Accuracy = AccuracyFactory.Fixed(3),
                FormatString = "{0:A13}Hz",
                FormattedValue = "0.000 Hz",
                Precision = new Precision(11, 3),
                CustomerVisible = true,
                DefaultValue = INVALID_RESULT,
                Value = INVALID_RESULT,
                MaxValue = MAX_RESULT,
                MinValue = MIN_RESULT,
                NanAllowed = true,
                Key = "FreqCounter",
                SaveRecallType = SaveRecallType.Undefined
            };

            _freqCounterError = new FrequencyParameter
            {
                CustomerVisible = true,
                DefaultValue = 0.0,
                Value = 0.0,
                MaxValue = MAX_RESULT,
                MinValue = MIN_RESULT,
                NanAllowed = true,
                Key = "FreqCounterError",
                SaveRecallType = SaveRecallType.Undefined
            };
        }
    }
}
