using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using System.Globalization;
using Keysight.SA.Data.CdfExtensions;
using System.ComponentModel;
// ReSharper disable CheckNamespace
namespace BriroDor.Measurements
{
    /// <summary>
    /// This class allows parameter array queries in the form 
    /// of sending a query of the form
    /// :DispliayName%5BOff.1%5D? 
    /// without needing to had a define a custom query
    /// 
    /// It also supports the query form %($IV$)
    /// to get a single value from the array based upon the current channel
    /// </summary>
    [DesignerCategory("")]
    public class ExtendedFrequencyParameterArray : FrequencyParameterArray
    {
        /// <summary>
        /// The delegate is shared with every parameter and copy this array creates.
        /// </summary>
        private readonly DoubleParameterArrayQuery _queryDelegate;

        // ReSharper disable once UnusedMember.Global
        public ExtendedFrequencyParameterArray(DoubleParameterArrayQuery del)
        {
            _queryDelegate = del;
        }

        /// <summary>
        /// Copies get the same delegate, so they fetch the same live values.
        /// </summary>
        protected override IParameterArray CreateSimilar()
        {
            var similar = new ExtendedFrequencyParameterArray(_queryDelegate);
            return similar;
        }

        // assume all parameters are of same type within array.
        protected override IParameter CreateParameter()
        {
            // Every element is an ExtendedFrequencyParameter built from the array's own range,
            // key, enabled state and default; it has no step or format provider of its own.
            ExtendedFrequencyParameter newParam =
              new ExtendedFrequencyParameter(_queryDelegate)
              {
                  StepProvider = null,
                  MaxValue = MaximumValue,
                  MinValue = MinimumValue,
                  Key = this.Key,
                  Enabled = this.Enabled,
                  FormatProvider = null,
                  DefaultValue = Convert.ToDouble(this.DefaultValue, NumberFormatInfo.InvariantInfo),
                  Value = Convert.ToDouble(this.DefaultValue, NumberFormatInfo.InvariantInfo),
              };

            return newParam;
        }

        /// <summary>
        /// The double query factory is reused here; it receives this array and the delegate and
        /// answers queries through the delegate.
        /// </summary>
        protected override Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(ScpiParameterArray parameterArray, SANumericSuffixDataElement numericSuffixDataElement)
        {
            ExtendedDoubleParameterArrayScpiQueryFactory factory = new ExtendedDoubleParameterArrayScpiQueryFactory(this, _queryDelegate);
            return factory.Create(parameterArray, numericSuffixDataElement);
        }
    }
}
