using System;
using System.Collections;
using Common.DR;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Couples the RBW filter bandwidth to preset, filter shape, wideband and the EMC standard.
    /// </summary>
    public class RbwFilterBWDepInfo : DataObjDepInfo
    {
        private RbwFilterBwEnumParam _rbwFilterBw;
        private IEnumParameter _rbwShape;
        private IBooleanParameter _wideBandwidth;
        private RbwFilterBwEnumParam _rbwFilterSavedBw;
        private Hashtable _pdb;

        private static System.Type[] _sups = new System.Type[]
        {
            typeof(PresetEventDepInfo),
            typeof(RbwShapeDepInfo),
            typeof(EmcStandardDepInfo)
        };
        public RbwFilterBWDepInfo(IDataDictionary info) :
            base(info["Resolution Bandwidth Filter Bandwidth"], info, _sups)
        {
            _rbwFilterBw = _data.SafeGet<RbwFilterBwEnumParam>("Resolution Bandwidth Filter Bandwidth");
            _rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            _rbwFilterSavedBw = _data.SafeGetIfExists<RbwFilterBwEnumParam>("RbwFilterBwSavedWbw");
            _pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
            _wideBandwidth = _data.SafeGetIfExists<IBooleanParameter>("WideBandwidth");
        }

        public override void FirstChange()
        {
            //do nothing. For EMC standard, check out other RBW related Deps
        }

        public override void Adjust()
        {
            DependencyInfo ins = _dependencyResolver.Instigator;

            // rbwFilterBw goes back to 0 on Preset
            if (ins != null)
            {
                // Preset resets the bandwidth to Auto0. The EMC rule below still runs after it.
                if (ins is PresetEventDepInfo)
                {
                    //reset RBW to default value: Auto
                    _rbwFilterBw.Value = RbwFilterBw.Auto0;
                }
                else
                {
                    if (WideBandwidthDepInfo.HasWideBandwidthChanged(ins, this._data))
                    {
                        //WARNING: The firmware has the responsability to "remember" when
                        // RBW settings are changed between RBW Normal filters and RBW Wideband.
                        // If this stops working in the future, please revert back to the
                        // original attempt to save and restore this setting.

                        // GT9139 - should keep RBW filter bandwidth on change between wideband/normal bandwidth setting

                        if (_wideBandwidth.Value)
                        {
                            // The value can only be written while enabled. It is set to Auto0 and
                            // then locked for as long as wideband is on.
                            _rbwFilterBw.Enabled = true;
                            _rbwFilterSavedBw.Value = _rbwFilterSavedBw.Value; //Writes the value on the physical layer
                            _rbwFilterBw.Value = RbwFilterBw.Auto0;
                            _rbwFilterBw.Enabled = false;
                        }
                        else
                        {
                            _rbwFilterBw.Enabled = true;
                            // This relies on the saved bandwidth holding the pre-wideband value.
                            _rbwFilterBw.Value = _rbwFilterSavedBw.Value; //Writes the value on the physical layer
                        }
                    }
                }
            }

            IEnumParameter emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            // An EMC standard pins the bandwidth: CISPR gets MHz_Point_1 and any other standard
            // gets MHz_Point_2. Each value is written while enabled and then the parameter is
            // locked.
            if (!emcStd.Value.Equals(EmcStandard.None))	//EMC standard is on
            {
                if (emcStd.Value.Equals(EmcStandard.CISPR))
                {
                    _rbwFilterBw.Enabled = true;
                    _rbwFilterBw.Value = RbwFilterBw.MHz_Point_1; //NB:(1 Part of ENUM)
                }
                else
                {
                    _rbwFilterBw.Enabled = true;
                    _rbwFilterBw.Value = RbwFilterBw.MHz_Point_2; //NB:(2 Part of ENUM)
                }
                _rbwFilterBw.Enabled = false;
            }
            else
            {
                IBooleanParameter emcMonitor = _data.SafeGet<IBooleanParameter>(BriroDor.Names.EmcStandardMonitor);
                // Only the Sweep shape allows a user bandwidth. Any other shape disables it with
                // an explanatory message.
                if (_rbwShape.Value.Equals(RbwShape.Sweep))
                {
                    _rbwFilterBw.Enabled = true;
                    // When the EMC monitor flag is set, the bandwidth is reset to Auto0.
                    if (emcMonitor.Value) //Reset an error raised in VBR-EMC coupling
                        _rbwFilterBw.Value = RbwFilterBw.Auto0;
                }
                else
                {
                    _rbwFilterBw.Enabled = false; //physical layer
                    _rbwFilterBw.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(CommonResources.RBW_WIDE_DISABLED_MSG);
                }
            }

        }	//END OF "Adjust" FUNCTION

    }   /* RbwFilterBWDepInfo */ 

}
