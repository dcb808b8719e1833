/*
 * Derives the frequency knob increment from span, or from RBW in zero span.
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
    public class FreqRpgDepInfo : DataObjDepInfo
    {
        #region Public Methods
        public FreqRpgDepInfo(IDataDictionary info)
            : base(info["FreqRpg"], info, _superiors, null)
        {

            _zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _rbwx = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw"); 
        }
        #endregion

        #region IDependencyInfo Members

        public override void Adjust()
        {
            if (_zeroSpan.Value.Equals(false))
            {
                // The step is one two-hundredth of the span. For example, a 10 MHz span gives a 50
                // kHz step.
                _externalObj.Value = _span.Value / 200.0;
            }
            else if (_zeroSpan.Value.Equals(true))
            {
                // In zero span the step is RBW/20. For example, a 1 kHz RBW gives 50 Hz.
                _externalObj.Value = (_rbwx.Value / 20);
            }
        }
        #endregion

        #region Private Methods

        #endregion

        #region Fields
        /// <summary>
        /// These are the span, zero-span and RBW dependencies whose values feed the increment.
        /// </summary>
        static Type[] _superiors = 
            new Type[] 
                { 
                typeof(SpanDepInfo), 
                typeof(ZeroSpanDepInfo),
                typeof(RbwDepInfo)
                };

        IBooleanParameter _zeroSpan;
        IFrequencyParameter _span;
        IFrequencyParameter _rbwx;
        
        #endregion
    }
}
