/*
 * Holds the settings that describe one trace as public fields, and compares two such records for
 * matching settings. CompareTraceMetaData checks the listed spectrum settings plus the point
 * count, math mode, operands and offset, average count and axis units. The trace name, trace type
 * and segment fields are not compared.
 */
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    
    /// <summary>
    /// Being a struct, it is copied on assignment and when passed to CompareTraceMetaData.
    /// </summary>
    public struct TraceMetaData
    {
        /// <summary>
        /// Only the array reference is copied with the struct, so copies of one record share the
        /// same name array.
        /// </summary>
        public string[] _traceName;
        public string _xUnit;
        public AntennaAmplitudeUnit _yUnit;
        public TraceType _traceType;
        public TraceMathMode _math;
        public WhichTrace _mathOper1;
        public WhichTrace _mathOper2;
        public double _mathOffset;
        public int _averCount;
        public int _segment;
        public int _points;
        public SpectrumMetaData _spectrumMetaData;

        /// <summary>
        /// Both groups of checks always run, and any single differing field makes the result false.
        /// For example, records that are identical except for _points of 1001 versus 501 compare
        /// unequal, while records that differ only in _segment compare equal.
        /// </summary>
        public bool CompareTraceMetaData(TraceMetaData metaData)
        {   
            //Assume equality and if one of the data items is not equal then we know
            //that the two objects are not the same, break and return false
            bool equal = true;
           
            //Check Spectrum Data
            if (this._spectrumMetaData.sweepTime != metaData._spectrumMetaData.sweepTime ||
                this._spectrumMetaData.startFreq != metaData._spectrumMetaData.startFreq ||
                this._spectrumMetaData.stopFreq != metaData._spectrumMetaData.stopFreq ||
                this._spectrumMetaData.averType != metaData._spectrumMetaData.averType ||
                this._spectrumMetaData.rbw != metaData._spectrumMetaData.rbw ||
                this._spectrumMetaData.rbwShape != metaData._spectrumMetaData.rbwShape ||
                this._spectrumMetaData.vbw != metaData._spectrumMetaData.vbw ||
                this._spectrumMetaData.sweepType != metaData._spectrumMetaData.sweepType ||
                this._spectrumMetaData.rbwFilterBW != metaData._spectrumMetaData.rbwFilterBW ||
                this._spectrumMetaData.xscaleType != metaData._spectrumMetaData.xscaleType ||
                this._spectrumMetaData.atten != metaData._spectrumMetaData.atten ||
                this._spectrumMetaData.preampState != metaData._spectrumMetaData.preampState ||
                this._spectrumMetaData.preampBand != metaData._spectrumMetaData.preampBand ||
                this._spectrumMetaData.triggerSource != metaData._spectrumMetaData.triggerSource ||
                this._spectrumMetaData.triggerDelay != metaData._spectrumMetaData.triggerDelay ||
                this._spectrumMetaData.triggerLevel != metaData._spectrumMetaData.triggerLevel ||
                this._spectrumMetaData.triggerSlope != metaData._spectrumMetaData.triggerSlope ||
                this._spectrumMetaData.phaseNoiseOpt != metaData._spectrumMetaData.phaseNoiseOpt ||
                this._spectrumMetaData.sweptIfGain != metaData._spectrumMetaData.sweptIfGain ||
                this._spectrumMetaData.fftIfGain != metaData._spectrumMetaData.fftIfGain ||
                this._spectrumMetaData.inputCoupling != metaData._spectrumMetaData.inputCoupling ||
                this._spectrumMetaData.fftWidth != metaData._spectrumMetaData.fftWidth ||
                this._spectrumMetaData.extRefFreq != metaData._spectrumMetaData.extRefFreq ||
                this._spectrumMetaData.signalInput != metaData._spectrumMetaData.signalInput ||
                this._spectrumMetaData.rflOffset != metaData._spectrumMetaData.rflOffset ||
                this._spectrumMetaData.extAmpGain != metaData._spectrumMetaData.extAmpGain)
            
            {
                equal = false;
            }

            // Doubles such as _mathOffset are compared with exact !=, so a NaN offset makes two
            // records unequal even to a copy of themselves. _xUnit is compared by string content.
            if (this._points != metaData._points ||
                this._math != metaData._math ||
                this._mathOper1 != metaData._mathOper1 ||
                this._mathOper2 != metaData._mathOper2 ||
                this._mathOffset != metaData._mathOffset ||
                this._averCount != metaData._averCount ||
                this._xUnit != metaData._xUnit ||
                this._yUnit != metaData._yUnit)
            {
                equal = false;
            }

            return equal;
        }
    }
}
