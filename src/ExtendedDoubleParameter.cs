/*
 * Extends a plain double parameter so that value reads and text come from a query delegate, called
 * with this parameter's index in its array, instead of the stored value. The constructor builds a
 * private numeric adapter from a copy of the inherited data element's limits and settings, plus
 * the current format and suffix. The overrides push later Accuracy, NanAllowed, format and suffix
 * changes into that copy. The getter and ToString lock SyncRoot and call the delegate; ToString
 * formats through the private adapter so the stored value is left alone.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
// ReSharper disable LocalizableElement
// ReSharper disable CheckNamespace
namespace BriroDor.Measurements
{
    /// <summary>
    /// Add support for extended query
    /// </summary>
    [DesignerCategory("")]
    public class ExtendedDoubleParameter : DoubleParameter
    {
        /// <summary>
        /// Numeric adapter with no unit, since the copied element carries no UnitType; used only by
        /// ToString.
        /// </summary>
        private readonly SANumericUIAdapter _localAdapter;
        /// <summary>
        /// Shared with the owning array, which passes the same delegate to every parameter it
        /// creates.
        /// </summary>
        private readonly DoubleParameterArrayQuery _queryDelegate;
        /// <summary>
        /// Guards against the delegate reading this value again on the same thread while the getter
        /// is running it.
        /// </summary>
        private volatile bool _getterInProgress;

        // ReSharper disable once UnusedMember.Global
        public ExtendedDoubleParameter(DoubleParameterArrayQuery queryDelegate)
        {
            // The delegate is kept before the copies are made; the copies read only the base's
            // state, not the delegate.
            _queryDelegate = queryDelegate;
            // Create new instances of data element and formatting adapter besed on copy of parent ones
            SADoubleDataElement localDataElement = new SADoubleDataElement
                {
                    Accuracy = DataElement.Accuracy,
                    EntryQuantizer = DataElement.EntryQuantizer,
                    FactoryDefaultValue = DataElement.FactoryDefaultValue,
                    MaxValue = DataElement.MaxValue,
                    MaxValueDataElement = DataElement.MaxValueDataElement,
                    MinValue = DataElement.MinValue,
                    MinValueDataElement = DataElement.MinValueDataElement,
                    NanAllowed = DataElement.NanAllowed,
                    StepProvider = DataElement.StepProvider,
                };
           // Only Format and SuffixText are copied here; the FormatString and FormattedValueSuffix
           // overrides refresh them later.
           _localAdapter = new SANumericUIAdapter(localDataElement)
                {
                    Format = FormattingUIAdapter.Format,
					SuffixText = FormattingUIAdapter.SuffixText          
                };
        }

        #region Overrides
        public override Accuracy Accuracy
        {
            get { return base.Accuracy; }
            set
            {
                // Kept equal on both elements so the private copy rounds like the base.
                _localAdapter.DataElement.Accuracy = value;
                base.Accuracy = value;
            }
        }

        public override bool NanAllowed
        {
            get { return base.NanAllowed; }
            set
            {
                _localAdapter.DataElement.NanAllowed = value;
                base.NanAllowed = value;
            }
        }

        public override string FormatString
        { 
            get { return base.FormatString; }
            set
            {
                base.FormatString = value;
                // Copied from FormattingUIAdapter after the base setter, so the private adapter
                // picks up the format the base applied.
                _localAdapter.Format = FormattingUIAdapter.Format;
            }
        }

        public override string FormattedValueSuffix
        { 
            get { return base.FormattedValueSuffix; }
            set
            {
                base.FormattedValueSuffix = value;
                // Unlike the quantity parameters, no unit exists here, so the suffix is copied
                // without any unit suppression.
                _localAdapter.SuffixText = FormattingUIAdapter.SuffixText;
            }
        }
        #endregion

        protected override object ValueAsObject
        {
            get
            {
                lock (SyncRoot)
                {
                    // Either case returns the stored value: a data event in progress, or a nested
                    // read from inside the delegate call.
                    if (DataEventInProgress || _getterInProgress)
                    {
                        return base.ValueAsObject;
                    }
                    _getterInProgress = true;
                    try
                    {
                        // Index lookup and delegate call both happen under SyncRoot, so two
                        // threads never query this parameter at once.
                        var index = ParameterArray.FindIndex(this);
                        // If the delegate throws, the flag is still cleared, so later reads fetch
                        // the live value again.
                        double value = _queryDelegate(Convert.ToInt32(index));
                        // The live value is returned without updating the stored one.
                        return value;
                    }
                    finally
                    {
                        _getterInProgress = false;
                    }
                }
            }
            set { base.ValueAsObject = value; }
        }

        public override string ToString()
        {
            lock (SyncRoot)
            {
                var index = ParameterArray.FindIndex(this);
                // Writes only the private element, so formatting a query result leaves the
                // parameter's stored value unchanged.
                _localAdapter.DataElement.Value = _queryDelegate(Convert.ToInt32(index));
                return _localAdapter.FormattedValue;
            }
        }

        public override void Step(int count)
        {
            // populate the value so the Parameters logic can work for lldt cumulative ref
            ValueAsObject = Value;
            // The stored value is set through the setter just before base.Step runs.
            base.Step(count);
        }
    }
}
