/*
 * Runs when the X axis scale changes and whenever the resolver adjusts. It keeps the start
 * frequency positive for log scale. The X axis scale and zero-span state decide the center/span
 * mode flag.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Utils;
using BriroDor.Graph;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps center/span mode in step with the X axis scale. A log axis is shown by start and stop,
    /// so center/span mode is turned off outside zero span.
    /// </summary>
    public class ScaleTypeDepInfo : DataObjDepInfo
    {
        #region Public Methods
        public ScaleTypeDepInfo(IDataDictionary info)
            : base(info["X Axis Scale"], info, _superiors, null)
        {
            _isZeroSpan = info.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            // This reads the same "X Axis Scale" entry that the base receives as its parameter.
            _logScaleType = info.SafeGet<IEnumParameter>("X Axis Scale");
            _startFreq = info.SafeGet<IFrequencyParameter>("Start Frequency");
            _centerSpanMode = info.SafeGet<IBooleanParameter>("CenterSpanMode");
        }
		#endregion

        #region IDependencyInfo Members

        public override void FirstChange()
        {

            base.FirstChange();

            if((XAxisScale)_logScaleType.Value == XAxisScale.Log)
            {
                // A log axis cannot start at or below zero, so such a start is raised to 10.0.
                if (_startFreq.Value <= 0)
                {
                    _startFreq.Value = 10.0;
                }

                // On a switch to log, center/span mode stays on only in zero span.
                _centerSpanMode.Value = _isZeroSpan.Value;
            }
            else
            {
                // A linear scale turns center/span mode back on.
                _centerSpanMode.Value = true;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // Outside zero span, log scale turns center/span mode off and linear turns it on.
            if (!_isZeroSpan.Value)
            {
                XAxisScale newScale = (XAxisScale)_logScaleType.Value;

                if (newScale == XAxisScale.Log)
                {
                    _centerSpanMode.Value = false;
                }
                else
                {
                    _centerSpanMode.Value = true;
                }
            }
            else
            {
                // In zero span, center/span mode is on whatever the scale.
                _centerSpanMode.Value = true;
            }
        }
        #endregion

        #region Private Methods
        #endregion

        #region Fields
        /// <summary>
        /// Zero span is read in both methods, so its dependency is the only superior.
        /// </summary>
        static Type[] _superiors = 
            new Type[]
            {
                typeof(ZeroSpanDepInfo),
            };

        IBooleanParameter _isZeroSpan;
        IEnumParameter _logScaleType;
        IFrequencyParameter _startFreq;
        IBooleanParameter _centerSpanMode;
        #endregion
    }
}
