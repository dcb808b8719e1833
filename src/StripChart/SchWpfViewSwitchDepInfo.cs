/*
 * Keeps the active view and the ExpandMeter flag consistent. FirstChange turns the flag off when
 * the Normal view is active. Adjust switches between the Normal and Expand Meter views to match
 * the flag and leaves other views as they are.
 */
using System;

using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Application;

using Common;
using Common.DR;


using Keysight.SA.Data;
using Keysight.SA.Hooks;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// This is called after we have switched views
    /// </summary>
    internal class SchWpfViewSwitchDepInfo : WpfViewSwitchDepInfoBase
    {
        IBooleanParameter _expandMeterOn;
        static string[] _sups = new string[] { NameStrings.ExpandMeter };
        public SchWpfViewSwitchDepInfo(IDataDictionary data)
            : base(data, _sups)
        {
            _expandMeterOn = data.SafeGet<IBooleanParameter>(NameStrings.ExpandMeter);
        }

        public override void FirstChange()
        {
            // The view names are compared exactly, with ordinal and case-sensitive matching.
            string viewName = Measinfo.ActiveViewInfo.Name;
            
            if (viewName.Equals("Normal"))
            {
                _expandMeterOn.Value = false;                    
            }
        }

        public override void Adjust()
        {
            // Skip if an instigator is null and user is switching the active view manually.
            if (IsActiveViewAUserView() && _dependencyResolver.Instigator == null)
            {
                return;
            }
  
            string viewName = Measinfo.ActiveViewInfo.Name;
            // Example: with the flag on and Normal shown, Expand Meter is selected. With the flag
            // off and Expand Meter shown, Normal is selected. With the flag on and Expand Meter
            // already shown, nothing changes.
            if (_expandMeterOn.Value)
            {
                if (viewName.Equals("Normal"))
                {
                    this.SetViewName("Expand Meter");
                }
            }
            else
            {
                if (viewName.Equals("Expand Meter"))
                {
                    this.SetViewName("Normal");
                }
            }
        }
    }
}
