/*
 * Derives the center frequency step from span or resolution bandwidth while auto is on. A user
 * edit of the step switches auto off.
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
    public class CFStepDepInfo : DataObjDepInfo
    {
        #region Public Methods
        public CFStepDepInfo(IDataDictionary info)
            : base(info["Center Frequency Step"], info, _superiors, null)
        {
            _cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _rbwx = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw"); 
        }
        #endregion

        #region IDependencyInfo Members
        public override void FirstChange()
        {
            // Any direct change to the step counts as manual, so auto is turned off and Adjust
            // stops recomputing the step.
            _cfStepAuto.Value = false;
        }

        public override void Adjust()
        {

            if (_cfStepAuto.Value.Equals(true))
            {
                // Zero span has no frequency width to divide, so the step falls back to the 3 dB
                // Gaussian RBW. For example, a 3 kHz RBW gives a 3 kHz step.
                if (_span.Value.Equals(0.0))
                {
                    _externalObj.Value = _rbwx.Value;
                }
                else
                {
                    // The step is one tenth of the span. For example, a 1 MHz span gives a 100 kHz
                    // step.
                    _externalObj.Value = _span.Value / 10.0;

                }
            }
        }
        #endregion

        #region Private Methods

        #endregion

        #region Fields
        /// <summary>
        /// These are the span, auto state and RBW dependencies whose values Adjust reads.
        /// </summary>
        static Type[] _superiors = 
            new Type[] 
                { 
                typeof(SpanDepInfo),
                typeof(CFStepAutoDepInfo),
                typeof(RbwDepInfo),
                };

        IBooleanParameter _cfStepAuto;
        IFrequencyParameter _span;
        IFrequencyParameter _rbwx;


        #endregion
    }
}
