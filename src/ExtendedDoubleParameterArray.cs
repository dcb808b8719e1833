/*
 * Builds arrays of ExtendedDoubleParameter that all share one query delegate, so every element,
 * every similar array and the SCPI query read values through that same delegate.
 */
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
    /// Add support for extended query
    /// </summary>
    [DesignerCategory("")]
    public class ExtendedDoubleParameterArray : DoubleParameterArray
    {
        /// <summary>
        /// Passed unchanged to each created parameter, to similar arrays and to the SCPI query
        /// factory.
        /// </summary>
        private readonly DoubleParameterArrayQuery _queryDelegate;

        // ReSharper disable once UnusedMember.Global
        public ExtendedDoubleParameterArray(DoubleParameterArrayQuery del)
        {
            _queryDelegate = del;
        }

        protected override IParameterArray CreateSimilar()
        {
            // The copy keeps the same delegate, so it queries the same source as this array.
            var similar = new ExtendedDoubleParameterArray(_queryDelegate);
            return similar;
        }

        // assume all parameters are of same type within array.
        protected override IParameter CreateParameter()
        {
            // Each element takes the array's limits, key and enabled state. Its DefaultValue and
            // Value are both converted from the array's DefaultValue with the invariant culture,
            // so a string default parses the same whatever the current culture. StepProvider and
            // FormatProvider are cleared.
            ExtendedDoubleParameter newParam =
              new ExtendedDoubleParameter(_queryDelegate)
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

        protected override Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(ScpiParameterArray parameterArray, SANumericSuffixDataElement numericSuffixDataElement)
        {
            // The factory receives both this array and the delegate, so SCPI queries on the array
            // read through the same delegate as its elements.
            ExtendedDoubleParameterArrayScpiQueryFactory factory = new ExtendedDoubleParameterArrayScpiQueryFactory(this, _queryDelegate);
            return factory.Create(parameterArray, numericSuffixDataElement);
        }
    }
}
