using System;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

namespace BriroDor.Measurements.MeasurementOperation
{
    /// <summary>
    /// This class defines the Range Info that is used by the Measurement.
    /// </summary>
    public class RangeInfo
    {
        #region Fields
        /// <summary>
        /// The range
        /// </summary>
        private double _range;

        /// <summary>
        /// The mixer level
        /// </summary>
        private double _mixerLevel;

        /// <summary>
        /// The m attenuation
        /// </summary>
        private double _mAttenuation;

        /// <summary>
        /// The RF preamp freq maximum
        /// </summary>
        private double _rfPreampFreqMax;

        /// <summary>
        /// The RF preamp gain
        /// </summary>
        private double _rfPreampGain;

        /// <summary>
        /// The if gain
        /// </summary>
        private double _ifGain;

        /// <summary>
        /// is rf preamp on?
        /// </summary>
        private bool _isRfPreampOn;

        /// <summary>
        /// The preamp band
        /// </summary>
        private PreampBand _preampBand;

        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RangeInfo" /> class.
        /// </summary>
        public RangeInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeInfo" /> class.
        /// </summary>
        /// <param name="range">The range.</param>
        public RangeInfo(double range)
        {
            // All other fields stay at their default values.
            _range = range;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the range, in dBm.
        /// </summary>
        /// <value>The range.</value>
        public double Range
        {
            get { return _range; }
            set { _range = value; }
        }

        /// <summary>
        /// Gets or sets the mixer Level, in dBm.
        /// </summary>
        /// <value>The mixer Level.</value>
        public double MixerLevel
        {
            get { return _mixerLevel; }
            set { _mixerLevel = value; }
        }

        /// <summary>
        /// Gets or sets the mechanical attenuator value, in dB.
        /// </summary>
        /// <value>The mechanical attenuator value.</value>
        public double MAttenuation
        {
            // Values come rounded to the mechanical attenuator step by the range builder.
            get { return _mAttenuation; }
            set { _mAttenuation = value; }
        }

        /// <summary>
        /// Gets or sets the RF preamplifier gain, in dB.
        /// </summary>
        /// <value>The RF preamplifier gain.</value>
        public double RfPreampGain
        {
            get { return _rfPreampGain; }
            set { _rfPreampGain = value; }
        }

        /// <summary>
        /// Gets or sets the maximum RF preamplifier frequency (Hz) used for this range.
        /// </summary>
        public double RfPreampFreqMax
        {
            get { return _rfPreampFreqMax; }
            set { _rfPreampFreqMax = value; }
        }


        /// <summary>
        /// Gets or sets the IF gain value, in dB.
        /// </summary>
        /// <value>The IF gain value.</value>
        public double IfGain
        {
            get { return _ifGain; }
            set { _ifGain = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this RF preamp is on state.
        /// </summary>
        /// <value><c>true</c> if RF preamp is on; otherwise, <c>false</c>.</value>
        public bool IsPreampOn
        {
            // Stored separately and not derived from RfPreampGain; the builder sets it true when
            // that gain is above zero.
            get { return _isRfPreampOn; }
            set { _isRfPreampOn = value; }
        }

        /// <summary>
        /// Gets or sets the preamp band.
        /// </summary>
        /// <value>The preamp band.</value>
        public PreampBand PreampBand
        {
            get { return _preampBand; }
            set { _preampBand = value; }
        }


        #endregion
    }
}
