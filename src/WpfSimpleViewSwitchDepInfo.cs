using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Infomration for Simple View Switch
    /// </summary>
    internal class WpfSimpleViewSwitchDepInfo : WpfViewSwitchDepInfoBase
    {
        /// <summary>
        /// Gets or sets the Normal View Selection Data Key
        /// </summary>
        public string ViewSwitchDataKey { get; set; }

        /// <summary>
        /// Gets or sets the View Name table, mapping view ID to view name
        /// </summary>
        public Dictionary<Enum, string> ViewNameTable { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfSimpleViewSwitchDepInfo"/> class.
        /// </summary>
        /// <param name="data">dictionary</param>
        /// <param name="superiors">strings</param>
        public WpfSimpleViewSwitchDepInfo(IDataDictionary data, params string[] superiors) : base(data, superiors)
        {
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            // change the user's normal view selection
            string viewName = (string)_externalObj.Value;

            if (this.ViewNameTable.ContainsValue(viewName))
            {
                IEnumParameter normalViewSelectionParm = _data.SafeGet<IEnumParameter>(this.ViewSwitchDataKey);
                normalViewSelectionParm.Value = this.ViewNameTable.First(pair => pair.Value.Equals(viewName)).Key;
            }
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            // Skip the adjustment while user view is active and user-triggered change is not detected
            if (this.IsActiveViewAUserView() && this._dependencyResolver.Instigator == null)
            {
                return;
            }

            IEnumParameter viewSwitchParm = _data.SafeGet<IEnumParameter>(this.ViewSwitchDataKey);
            Enum normalViewSelection = (Enum)viewSwitchParm.Value;
            // With an empty table there is nothing to switch to. Note that the selection has
            // already been read before this check.
            if (ViewNameTable.Count == 0)
            {
                return;
            }
            // A selection that is not in the table leaves the current view unchanged.
            if (ViewNameTable.ContainsKey(normalViewSelection))
            {
                this.SetViewName(ViewNameTable[normalViewSelection]);
            }
        }
    }
}
