using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Infomration for Gate View Switch
    /// </summary>
    public abstract class WpfGateViewSwitchDepInfoBase : WpfViewSwitchDepInfoBase
    {
        /// <summary>
        /// Gate On&amp;Off param
        /// </summary>
        protected IBooleanParameter _gateViewOnOff;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WpfGateViewSwitchDepInfoBase"/> class.
        /// </summary>
        /// <param name="data">dictionary</param>
        /// <param name="superiorNames">strings</param>
        public WpfGateViewSwitchDepInfoBase(IDataDictionary data, string[] superiorNames)
            : base(data, superiorNames)
        {
        }

        /// <summary>
        /// Gets or sets the GateViewName for GateView
        /// </summary>
        public string GateViewName { get; set; }
    }

    /// <summary>
    /// Dependency Infomration for Gate View Switch
    /// </summary>
    public class WpfGateViewSwitchDepInfo : WpfGateViewSwitchDepInfoBase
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
        /// Initializes a new instance of the <see cref="WpfGateViewSwitchDepInfo"/> class.
        /// </summary>
        /// <param name="data">dictionary</param>
        /// <param name="superiorNames">strings</param>
        public WpfGateViewSwitchDepInfo(IDataDictionary data, string[] superiorNames)
            : base(data, superiorNames)
        {
            _gateViewOnOff = _data.SafeGet<IBooleanParameter>("GateView");
        }

        /// <summary>
        /// Turn Gate View OFF
        /// </summary>
        protected virtual void TurnGateViewOff()
        {
            // This is virtual so subclasses can change how gate view is turned off.
            _gateViewOnOff.Value = false;
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            // change _gateViewOnOff accordingly
            string viewName = (string)_externalObj.Value;
            // A gate view selection sets GateView to true. Any other view turns it off and, if the
            // view appears in ViewNameTable, records its enum as the normal view selection.
            if (viewName.Equals(this.GateViewName))
            {
                _gateViewOnOff.Value = true;
            }
            else
            {
                this.TurnGateViewOff();

                // change the user's normal view selection
                if (this.ViewNameTable.ContainsValue(viewName))
                {
                    IEnumParameter normalViewSelectionParm = _data.SafeGet<IEnumParameter>(this.ViewSwitchDataKey);
                    // If several enum entries map to the same name, the first match is used.
                    normalViewSelectionParm.Value = this.ViewNameTable.First(pair => pair.Value.Equals(viewName)).Key;
                }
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

            if (_gateViewOnOff.Value)
            {
                this.SetViewName(this.GateViewName);
            }
            else
            {
                // With gating off, a normal selection that is not in ViewNameTable leaves the view
                // unchanged.
                Enum normalViewSelection = (Enum)_data.SafeGet<IEnumParameter>(this.ViewSwitchDataKey).Value;
                if (ViewNameTable.ContainsKey(normalViewSelection))
                {
                    this.SetViewName(ViewNameTable[normalViewSelection]);
                }
            }
        }
    }

    /// <summary>
    /// Dependency Infomration for Gate View Switch
    /// </summary>
    public class WpfGateViewOnlySwitchDepInfo : WpfGateViewSwitchDepInfoBase
    {
        /// <summary>
        /// Gets or sets the Normal View Name
        /// </summary>
        public string NormalViewName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfGateViewOnlySwitchDepInfo"/> class.
        /// </summary>
        /// <param name="data">dictionary</param>
        /// <param name="superiorNames">strings</param>
        public WpfGateViewOnlySwitchDepInfo(IDataDictionary data, string[] superiorNames)
            : base(data, superiorNames)
        {
            _gateViewOnOff = _data.SafeGet<IBooleanParameter>("GateView");
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            // change _gateViewOnOff accordingly
            object viewName = (object)_externalObj.Value;
            // The value is compared as an object, so a GateViewName of null or a non-string value
            // never matches.
            if (viewName.Equals(this.GateViewName))
            {
                _gateViewOnOff.Value = true;
            }
            else
            {
                _gateViewOnOff.Value = false;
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

            if (_gateViewOnOff.Value)
            {
                this.SetViewName(this.GateViewName);
            }
            else
            {
                this.SetViewName(this.NormalViewName);
            }
        }
    }

    /// <summary>
    /// Dependency Infomration for Gate View Switch that takes in a string array of pairs of 2
    /// Assumptions are that the front is normal and back is gate view for this.
    /// </summary>
    public class WpfGateViewPairSwitchDepInfo : WpfViewSwitchDepInfoBase
    {
        /// <summary>
        /// Gate On&amp;Off param
        /// </summary>
        protected IBooleanParameter _gateViewOnOff;

        /// <summary>
        /// The view name pair table.
        /// </summary>
        protected string[] _viewPairs;

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfGateViewPairSwitchDepInfo"/> class.
        /// </summary>
        /// <param name="data">dictionary</param>
        /// <param name="viewPairs">string array of view pairs</param>
        /// <param name="superiorNames">strings</param>
        public WpfGateViewPairSwitchDepInfo(IDataDictionary data, string[] viewPairs, string[] superiorNames) :
            base(data, superiorNames)
        {
            // assuming the number of views is even
            _viewPairs = viewPairs;
            _gateViewOnOff = _data.SafeGet<IBooleanParameter>("GateView");
        }

        /// <summary>
        /// determining which index the pair is at
        /// </summary>
        /// <param name="viewName">view name </param>
        /// <returns>the index the current view is at </returns>
        private int ViewIndex(string viewName)
        {
            int size = _viewPairs.Length;
            for (int i = 0; i < size; i++)
            {
                // view pairs
                if (string.Compare(viewName.Trim(), _viewPairs[i].Trim(), true) == 0)
                {
                    return i;
                }
            }

            // An unknown name returns 0, the first normal view. That name is then treated as a
            // normal view, and gating on switches to _viewPairs[1].
            return 0;
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            // change _gateViewOnOff accordingly
            string viewName = _externalObj.Value as string;

            int index = this.ViewIndex(viewName);
            // Odd indexes are gate views and even indexes are normal views, paired as (normal,
            // gate) at (2k, 2k+1).
            if ((index % 2) == 1)
            {
                _gateViewOnOff.Value = true;
            }
            else
            {
                _gateViewOnOff.Value = false;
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

            string viewName = _externalObj.Value as string;
            int index = this.ViewIndex(viewName);

            if (_gateViewOnOff.Value)
            {
                // An even index is only followed by index+1 when the view is known. An unmatched
                // name falls back to index 0.
                if ((index % 2) == 0)
                {
                    this.SetViewName(_viewPairs[index + 1]);
                }
            }
            else
            {
                if ((index % 2) == 1)
                {
                    this.SetViewName(_viewPairs[index - 1]);
                }
            }
        }
    }

    /// <summary>
    /// Dependency Information for the switching between alternate views
    /// </summary>
    public abstract class WpfViewSwitchDepInfoBase : DataObjDepInfo
    {
        /// <summary>
        /// Gets or sets the measinfo
        /// </summary>
        public IMeasurementInfo Measinfo { get; set; }

        /// <summary>
        /// Constructor for this depinfo.
        /// </summary>
        /// <param name="data">dictionary</param>
        /// <param name="superiorNames">superiors</param>
        public WpfViewSwitchDepInfoBase(IDataDictionary data, string[] superiorNames) :
            base(data.SafeGet<IStringParameter>("ActiveViewName"), superiorNames)
        {
            // The base is built without the dictionary, so it is stored here for the lookups done
            // by subclasses.
            _data = data;
        }

        /// <summary>
        /// Switches the view to specified name
        /// </summary>
        /// <param name="viewName">name of the view to switch to</param>
        protected void SetViewName(string viewName)
        {
            // Measinfo must be set before any switch. If no view matches, only ActiveViewName
            // changes and the active view info stays the same.
            IViewInfo viewInfo = Measinfo.ViewInfos.FirstOrDefault(view => view.Name == viewName);

            if (viewInfo != null)
            {
                this.Measinfo.ActiveViewInfo = viewInfo;
            }

            _externalObj.Value = viewName;
        }

        /// <summary>
        /// Determines whether the currently active view is a user view.
        /// Returns true if the active view is a user view
        /// </summary>
        /// <returns>bool</returns>
        protected bool IsActiveViewAUserView()
        {
            bool isUserView = false;

            IStringParameter activeViewName = _data.SafeGet<IStringParameter>("ActiveViewName");
            // An active name that matches no view counts as not a user view.
            IViewInfo activeViewInfo = Measinfo.ViewInfos.FirstOrDefault(view => view.Name == activeViewName.Value);
            if (activeViewInfo != null)
            {
                isUserView = activeViewInfo.IsUserGen;
            }

            return isUserView;
        }
    }
}
