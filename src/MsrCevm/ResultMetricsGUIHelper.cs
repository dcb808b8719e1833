/*
 * Defines a tree of categories and rows for the result metrics table, in which a carrier category
 * holds format categories and those hold result items. A carrier is shown when its index is below
 * the carrier count and its measure flag is on. A format category is shown when the carrier's
 * radio format matches, and the device-aware variant also requires the radio device to match the
 * link direction. Each result item finds its number in a flat ScalarResults list: it starts at the
 * carrier's offset from ResultIndexes and counts the selected items before it, so Parent must be
 * set from carrier to format to item for a value to appear.
 */
using System;
using System.Linq;
using System.Text;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MsrCevm
{
    #region CarrierCategory
    class CarrierCategory : CategoryBase
    {
        readonly IIntParameter _numberOfCarriers;
        readonly IBooleanParameterArray _carrierStateArray;
        /// <summary>
        /// Gets the zero-based carrier index.
        /// </summary>
        public int CarrierIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Only parameter references are kept, so Enabled reflects the live carrier count and
        /// measure flags each time it is read.
        /// </summary>
        public CarrierCategory(IDataDictionary data, int carrierIndex)
        {
            _numberOfCarriers = data.SafeGet<IIntParameter>("NumOfCarriers");
            _carrierStateArray = data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            CarrierIndex = carrierIndex;
        }

        public override string Name
        {
            get
            {
                // The display name is one-based, so index 0 becomes "Carrier 1"; assignments to
                // Name are ignored.
                return ("Carrier " + (this.CarrierIndex + 1));
            }
            set
            {
            }
        }

        public override bool Enabled
        {
            get
            {
                // The count check runs first, so the state array is never indexed for carriers
                // beyond NumOfCarriers; with 2 carriers, index 2 is disabled whatever its state
                // entry holds.
                return (this.CarrierIndex < _numberOfCarriers.Value && _carrierStateArray[CarrierIndex].Value);
            }
        }
    }
    #endregion

    #region FormatCategory
    class FormatCategory : CategoryBase
    {
        readonly IEnumParameterArray _carrierRadioFormatArray;

        public MsrRadioFormat RadioFormat
        {
            get;
            private set;
        }

        public override string Name
        {
            get
            {
                return EnumUtils.GetGuiName(RadioFormat, null);
            }
            set
            {
            }
        }

        public override bool Enabled
        {
            get
            {
                // A format category that is not placed under a carrier category is always
                // disabled.
                CarrierCategory carrierCategory = Parent as CarrierCategory;
                if (carrierCategory == null)
                    return false;

                return ((MsrRadioFormat)_carrierRadioFormatArray[carrierCategory.CarrierIndex].Value == this.RadioFormat);
            }
        }

        public FormatCategory(IDataDictionary data, MsrRadioFormat radioFormat)
        {
            _carrierRadioFormatArray = data.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            this.RadioFormat = radioFormat;
        }

        /// <summary>
        /// The rows as the list they are added to; the same list the category base holds.
        /// </summary>
        public new System.Collections.Generic.List<IRowDefinition> Items
        {
            // The cast succeeds only when base.Items holds a List<IRowDefinition>; any other list
            // type throws InvalidCastException.
            get { return (System.Collections.Generic.List<IRowDefinition>)base.Items; }
            set { base.Items = value; }
        }
    }
    #endregion

    #region RadioDeviceFormatCategory
    class RadioDeviceFormatCategory : FormatCategory
    {
        readonly bool _isDownlink;
        readonly IEnumParameter<RadioDevice> _radioDevice;

        public RadioDeviceFormatCategory(IDataDictionary data, MsrRadioFormat radioFormat, bool isDownlink)
            : base(data, radioFormat)
        {
            _isDownlink = isDownlink;
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        public override bool Enabled
        {
            get
            {
                bool isEnabled = base.Enabled;

                // A BTS hides uplink categories and an MS hides downlink ones; any other device
                // value leaves the base result unchanged.
                if ((_radioDevice.Value == RadioDevice.BTS && !_isDownlink) ||
                    (_radioDevice.Value == RadioDevice.MS && _isDownlink))
                {
                    isEnabled = false;
                }

                return isEnabled;
            }
        }
    }
    #endregion

    #region MsrCevmResultItem
    class MsrCevmResultItem : IRowDefinition
    {
        protected readonly IDataDictionary _data;
        protected readonly int _index;
        protected readonly IListParameter _resultSelectionList;
        protected readonly IListParameter _displayResultSelectionList;

        #region Result Item Data
        public ICategory Parent
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string FormatString
        {
            get;
            set;
        }

        public string UnitString
        {
            get;
            set;
        }

        public Func<double, string> StringFormatFunc
        {
            get;
            set;
        }
        #endregion

        #region IRowDefinition Members

        public string CategoryName
        {
            get
            {
                // Walks two levels up to form text such as "Carrier 1 (" + format name + ")"; it
                // returns an empty string when either parent is missing.
                ICategory formatCategory = this.Parent;
                if (formatCategory == null)
                    return string.Empty;

                ICategory carrierCategory = formatCategory.Parent;
                if (carrierCategory == null)
                    return string.Empty;

                StringBuilder sb = new StringBuilder();
                sb.Append(carrierCategory.Name);
                sb.Append(" (");
                sb.Append(formatCategory.Name);
                sb.Append(")");

                return sb.ToString();
            }
        }

        /// <summary>
        /// An item is enabled only when it is selected in both the result list and the display
        /// list, each read through SafeGetBooleanElement so that an index past either list's end
        /// does not throw.
        /// </summary>
        public bool Enabled
        {
            get
            {
                //Enabled depends on test Enabled and display Enabled
                return (MsrCevmResultItem.SafeGetBooleanElement(_resultSelectionList, _index)
                     && MsrCevmResultItem.SafeGetBooleanElement(_displayResultSelectionList, _index));
            }
        }

        public string Value
        {
            get
            {
                // While DirtyMarker is set, every item shows "---" without looking up the parents
                // or results.
                if (_data.SafeGet<IBooleanParameter>("DirtyMarker").Value)
                {
                    return "---";
                }

                FormatCategory formatCategory = this.Parent as FormatCategory;
                if (formatCategory == null)
                    return "---";

                CarrierCategory carrierCategory = formatCategory.Parent as CarrierCategory;
                if (carrierCategory == null)
                    return "---";

                //Result carrier index.
                ListValue carrierResultIndexes = _data.SafeGet<IListParameter>("ResultIndexes").Value;
                // The index stays -1 when the carrier lies outside ResultIndexes or its entry is
                // NaN, and both cases show "---".
                int resultCarrierIndex = -1;

                if (carrierCategory.CarrierIndex < carrierResultIndexes.Length)
                {
                    double dataCarrierIndex = (double)carrierResultIndexes[carrierCategory.CarrierIndex];

                    //We got Invalid values when the measurement has been preselected
                    if (!(double.IsNaN(dataCarrierIndex)))
                        resultCarrierIndex = Convert.ToInt32(dataCarrierIndex);

                }

                if (resultCarrierIndex < 0)
                {
                    return "---";
                }

                SAListValue<double> scalarResults = _data.SafeGet<SAListParameter<double>>("ScalarResults").Value;

                // With a carrier offset of 12 and items 0 and 2 selected, item 3 reads
                // ScalarResults[14]. Only the result selection list is counted, so items that are
                // selected but hidden from display still occupy slots.
                int resultIndex = resultCarrierIndex;
                for (int i = 0; i < _index; i++)
                {
                    // count how many enabled items before this one
                    if (SafeGetBooleanElement(_resultSelectionList, i))
                    {
                        resultIndex++;
                    }
                }
                // An index past the end of the list shows "---" rather than throwing.
                if (resultIndex >= scalarResults.Length)
                {
                    return "---";
                }

                //Return the string we format.
                return GetFormattedString(scalarResults[resultIndex], carrierCategory.CarrierIndex);
            }
        }
        #endregion

        public MsrCevmResultItem(IDataDictionary data, int index, string resultSelectionListKey, string displayResultSelectionListKey)
        {
            _data = data;
            _index = index;
            _resultSelectionList = data.SafeGet<IListParameter>(resultSelectionListKey);
            _displayResultSelectionList = data.SafeGet<IListParameter>(displayResultSelectionListKey);
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// The values -999.0 and NaN both show as "---". When StringFormatFunc is set, it replaces
        /// FormatString and UnitString entirely; otherwise 1.234 with "F2" and unit "%" gives "1.23
        /// %".
        /// </summary>
        protected virtual string GetFormattedString(double value, int carrierIndex)
        {
            //Check the invalid result
            if (value == -999.0 || Double.IsNaN(value))
            {
                return "---";
            }

            if (this.StringFormatFunc != null)
            {
                return this.StringFormatFunc(value);
            }

            //Just append the unit to value with a space required.
            string valueString;
            if (string.IsNullOrEmpty(this.FormatString))
            {
                valueString = value.ToString();
            }
            else
            {
                valueString = value.ToString(this.FormatString);
            }

            if (string.IsNullOrEmpty(this.UnitString))
            {
                return valueString;
            }

            return valueString + " " + this.UnitString;
        }

        //Safely get element from list.
        private static bool SafeGetBooleanElement(IListParameter listParameter, int index)
        {
            // An index past the current list falls back to PreviousValue, and the result is false
            // only if the index is past that list too.
            ListValue list = listParameter.Value;
            if (index < list.Length)
                return ((bool)list[index]);
            else
            {
                list = listParameter.PreviousValue;
                return (index < list.Length && (bool)list[index]);
            }
        }
    }
    #endregion

    #region MsrCevmLteIqImbCompResultItem
    class MsrCevmLteIqImbCompResultItem : MsrCevmResultItem
    {
        public MsrCevmLteIqImbCompResultItem(IDataDictionary data, int index, string resultSelectionListKey, string displayResultSelectionListKey)
            : base(data, index, resultSelectionListKey, displayResultSelectionListKey)
        {
        }

        protected override string GetFormattedString(double value, int carrierIndex)
        {
            // The " (IQ Comp)" suffix is added only to real values, and only when the carrier's
            // dictionary in the LteFdd parameter sets has IQ imbalance minimization switched on.
            string formattedString = base.GetFormattedString(value, carrierIndex);

            if (formattedString != "---")
            {
                IEnumParameterArray formatArray = _data.SafeGet<IEnumParameterArray>("LteFddFormatParamSet");
                MsrFormatParamSet dataFormat = (MsrFormatParamSet)formatArray[carrierIndex].Value;
                int dataFormatIndex = (int)dataFormat;

                DataDictionary data = _data[MsrKeyStrings.LteFddParamSet[dataFormatIndex]] as DataDictionary;

                if (data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationIQImb").Value)
                {
                    formattedString += " (IQ Comp)";
                }
            }

            return formattedString;
        }
    }
    #endregion
}
