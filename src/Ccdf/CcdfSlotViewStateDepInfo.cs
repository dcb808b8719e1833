using BriroDor.InstInterfaces;
using Keysight.SA.Data;

using NameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;

namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// Keeps the slot view flag and the displayed view in step, in both directions.
    /// </summary>
    class CcdfSlotViewStateDepInfo : WpfViewSwitchDepInfoBase
    {
        #region Properties

        public string ViewSwitchDataKey { get; set; }

        #endregion Properties

        #region Constructors

        public CcdfSlotViewStateDepInfo(IDataDictionary data, string[] superiors)
            : base(data, superiors)
        {
        }

        #endregion Constructors

        public override void FirstChange()
        {
            // Any view name other than "Normal" turns slot view on.
            string viewStr = (string)_externalObj.Value;

            IBooleanParameter slotViewEnabled = _data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            slotViewEnabled.Value = viewStr == "Normal" ? false : true;
        }

        /// <summary>
        /// Adjust Dependent on view
        /// </summary>
        public override void Adjust()
        {
            // A user view is left alone unless some setting change drove this adjustment.
            if (IsActiveViewAUserView() && _dependencyResolver.Instigator == null)
            {
                //do not update view if we were not instigated and if the current active view is a user view
                return;
            }

            bool viewEnabled = _data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState).Value;

            // The flag maps to exactly two view names, "Slot" and "Normal".
            SetViewName(viewEnabled ? "Slot" : "Normal");
        }
    } // class CcdfSlotViewStateDepInfo : WpfViewSwitchDepInfoBase
} // namespace BriroDor.Measurements.Ccdf
