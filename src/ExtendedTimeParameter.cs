/*
 * Extends a time parameter so that value reads and text come from a query delegate, called with
 * this parameter's index in its array, instead of the stored value. The constructor copies the
 * inherited data element's limits, settings and unit type, and the formatting adapter's format,
 * suffix, unit and external unit, into a private quantity adapter. The Accuracy, NanAllowed,
 * format and suffix overrides keep that copy in step. ToString formats the live value through the
 * private adapter under SyncRoot, so the stored value is never overwritten by a query.
 */
using Keysight.SA.Data;
using System;
using System.ComponentModel;
// ReSharper disable CheckNamespace
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements
{
    /// <summary>
    /// Add support for extended query
    /// </summary>
    [DesignerCategory("")]
    public class ExtendedTimeParameter : TimeParameter
    {
        /// <summary>
        /// Used only by ToString; its unit is copied once in the constructor, as no override here
        /// refreshes it.
        /// </summary>
        private readonly SAQuantityUIAdapter _localAdapter;
        /// <summary>
        /// Same delegate the owning array passes to every element; it gets this parameter's index.
        /// </summary>
        private readonly DoubleParameterArrayQuery _queryDelegate;
        /// <summary>
        /// Marks a running delegate call, so a nested read on the same thread falls back to the
        /// stored value.
        /// </summary>
        private volatile bool _getterInProgress;

        // ReSharper disable once UnusedMember.Global
        public ExtendedTimeParameter(DoubleParameterArrayQuery del)
        {
            _queryDelegate = del;
            // Values are taken from the inherited element once; later changes arrive only through
            // the overrides.
            SATimeDataElement localDataElement = new SATimeDataElement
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
                    UnitType = DataElement.UnitType,
                };
            // Unit and external unit are copied here, and nothing below updates them again.
            _localAdapter = new SAQuantityUIAdapter(localDataElement)
                {
                    ExternalUnitDataElement = FormattingUIAdapter.ExternalUnitDataElement,
                    Format = FormattingUIAdapter.Format,
					SuffixText = FormattingUIAdapter.SuffixText,
                    Unit = FormattingUIAdapter.Unit
                };
        }
        #region Overrides
        public override Accuracy Accuracy
        {
            get { return base.Accuracy; }
            set
            {
                // Kept on both elements so ToString rounds like the base.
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
                // Taken from FormattingUIAdapter after the base setter, so it matches what the
                // base applied.
                _localAdapter.Format = FormattingUIAdapter.Format;
            }
        }

        public override string FormattedValueSuffix
        {
            get { return base.FormattedValueSuffix; }
            set
            {
                base.FormattedValueSuffix = value;
                _localAdapter.SuffixText = FormattingUIAdapter.SuffixText;
                // A non-empty suffix replaces the unit text. For example, "x" gives true, and null
                // or "" gives false.
                if (string.IsNullOrEmpty(value))
                {
                    _localAdapter.SuppressUnitDisplay = false;
                }
                else
                {
                    _localAdapter.SuppressUnitDisplay = true;
                }
            }
        }
        #endregion

        protected override object ValueAsObject
        {
            get
            {
                lock (SyncRoot)
                {
                    // Either condition returns the stored value without calling the delegate.
                    if (DataEventInProgress || _getterInProgress)
                    {
                        return base.ValueAsObject;
                    }
                    _getterInProgress = true;
                    try
                    {
                        // Index of this parameter in its owning array; the delegate expects an
                        // int.
                        var index = ParameterArray.FindIndex(this);
                        // If the delegate throws, the flag is still cleared, so later reads fetch
                        // again.
                        double value = _queryDelegate(Convert.ToInt32(index));
                        // The value is returned boxed and not stored.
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
                // The query result goes only into the private element before formatting.
                var index = ParameterArray.FindIndex(this);
                _localAdapter.DataElement.Value = _queryDelegate(Convert.ToInt32(index));
                return _localAdapter.FormattedValue;
            }
        }

        public override void Step(int count)
        {
            // populate the value so the Parameters logic can work for lldt cumulative ref
            ValueAsObject = this.Value;
            // base.Step runs only after the stored value has been set from Value.
            base.Step(count);
        }
    }
}
