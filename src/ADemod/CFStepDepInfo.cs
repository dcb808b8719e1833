using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of Center Frequency Step  
    /// </summary>
    public class CFStepDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for CFStep dependency
        /// </summary>
        IFrequencyParameter _cfStep;
        /// <summary>
        /// object for Span dependency
        /// </summary>
        IFrequencyParameter _span;

        /// <summary>
        /// object for CFStep auto dependency
        /// </summary>
        IBooleanParameter _cfStepAuto;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public CFStepDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Center Frequency Step"), _sups, "Center Frequency Step")
        {
            _cfStep = dict.SafeGet<IFrequencyParameter>("Center Frequency Step");
            _cfStepAuto = dict.SafeGet<IBooleanParameter>("Center Frequency Step State");
            _span = dict.SafeGet<IFrequencyParameter>("Span");
        }

        /// <summary>
        /// Method to turn CF Step auto off when CF Step is changed
        /// </summary>
        public override void FirstChange()
        {
            _cfStepAuto.Value = false;
        }

        /// <summary>
        /// Method to Adjust CF Step based on Span
        /// </summary>
        public override void Adjust()
        {
            if (_cfStepAuto.Value == true)
            {
                // Auto CF Step is a tenth of the span. Example: 1 MHz span gives a 100 kHz step.
                _cfStep.Value = _span.Value / 10;
            }
        }

        static String[] _sups = new String[] { "Center Frequency Step State", "Span" };
    }

}
