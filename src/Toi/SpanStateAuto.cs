/*
 * Defines the single span parameter of the TOI measurement, limited to 10 Hz through 26.5 GHz with
 * a default of 26.49 GHz. It is registered under both the :TOI: and :TOINtercept: span commands,
 * and unlike the other states it has no auto flag.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.Toi
{
    [DesignerCategory("")]
    public class SpanStateAuto : StateFactoryBase
    {
        #region Data Members
        /// <summary>
        /// Span
        /// </summary>
        protected IFrequencyParameter _Span;
        #endregion

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpanStateAuto(IDataDictionary state) : base("SpanStateAuto")
        {
            #region Span
            _Span = new FrequencyParameter();
            _Span.Key = "Span";
            // The display name comes from a delegate, so the text is looked up in the resource
            // catalog when it is read rather than fixed at construction.
            _Span.DisplayNameGetMethod = () => ResourceCatalog.SoftpanelResources.Span;
            _Span.MinValue = 10;
            _Span.MaxValue = 26.5e9;
            _Span.DefaultValue = 26.49e9;
            _Span.Value = _Span.DefaultValue;
            _Span.FormatString = "{0:A13}Hz";
            _Span.Accuracy = AccuracyFactory.Complex(12, 0);
            _Span.StepProvider = StepFactory.PPD(SequenceTypeEnum.ThreePPD);
            _Span.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            SetScpiCommand(_Span, "[:SENSe]:TOI:FREQuency:SPAN");
            SetScpiCommand(_Span, "[:SENSe]:TOINtercept:FREQuency:SPAN");
            #endregion
        }
        #endregion
    }
}
