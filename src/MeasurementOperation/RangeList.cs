using System.Collections.Generic;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

namespace BriroDor.Measurements.MeasurementOperation
{
    /// <summary>
    /// Holds the range entries; the nullable preamp fields are not read by the range builder.
    /// </summary>
    public class RangeList
    {
	    #region Fields
        /// <summary>
        /// The RF preamp gain
        /// </summary>
        private double? _rfPreampGain;

        /// <summary>
        /// The RF Freq Max
        /// </summary>
        private double? _rfFreqMax;
        #endregion

        public List<RangeInfo> Ranges
        {
            get
            {
                return _ranges;
            }
            set
            {
                // Replacing the list discards entries already built.
                _ranges = value; 
            }
        }
        private List<RangeInfo> _ranges = new List<RangeInfo>();

        /// <summary>
        /// RF preamp gain Value
        /// </summary>
        public double? RfPreampGain
        {
            get
            {
                return _rfPreampGain;
            }

            set
            {
                _rfPreampGain = value;
            }
        }

        /// <summary>
        /// The upper limit to be used for RF preamplifier in this range.
        /// </summary>
        public double? RfFreqMax
        {
            get
            {
                return _rfFreqMax;
            }

            set
            {
                _rfFreqMax = value;
            }
        }

        /// <summary>
        /// The lower limit to be used for the RF preamplifier in this range
        /// </summary>
        public double? RfFreqMin
        {
            get
            {
                return _rfFreqMin;
            }

            set
            {
                _rfFreqMin = value;
            }
        }
        /// <summary>
        /// Starts at 0 while the other nullable limits start null.
        /// </summary>
        private double? _rfFreqMin = 0.0;
    }
}
