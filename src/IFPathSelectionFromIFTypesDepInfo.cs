/*
 * Sets the "IFPathSelection" enum parameter from the current "IFType" value when IFTypeDepInfo,
 * its only superior, triggers it. Adjust maps each IF type through a switch to an N9030 path
 * value. IF12 shares the IF50 path. A type with no case is reported through
 * AssertUtil.DebugAssert, and the selection keeps its previous value.
 * TriggerSourceEnabledStateDepInfo lists this type as its superior, so the enabled trigger sources
 * follow the path chosen here.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Class defines the dependency between IF type and IF path selection.
    /// </summary>
    public class IFPathSelectionFromIFTypesDepInfo : DataObjDepInfo
    { 
        private static Type[] _superiors = new Type[] {
            typeof (IFTypeDepInfo),
        };

        public IFPathSelectionFromIFTypesDepInfo(IDataDictionary dic)
            : base((IEnumParameter)dic.SafeGet("IFPathSelection"), dic, _superiors)
        {
        }

        /// <summary>
        /// Sets the IF path selection from the current IF type
        /// </summary> 
        public override void Adjust()
        {
            // The IF type is read fresh from the dictionary on each call rather than cached in a
            // field.
            var ifType = _data.SafeGetValue<IFTypes>("IFType");
            switch (ifType)
            {
                case IFTypes.IF50:
                    ExternalObject.Value = IFPathSelection.N9030IF50;
                    break;
                case IFTypes.IF200_12:
                    ExternalObject.Value = IFPathSelection.N9030IF200_12;
                    break;
                case IFTypes.IF140:
                    ExternalObject.Value = IFPathSelection.N9030IF140;
                    break;
                case IFTypes.IF800:
                    ExternalObject.Value = IFPathSelection.N9030IF800;
                    break;
                case IFTypes.IF12:
                    // IF12 has no path of its own in this mapping and reuses N9030IF50.
                    ExternalObject.Value = IFPathSelection.N9030IF50;
                    break;
                case IFTypes.IF300_40_3:
                    ExternalObject.Value = IFPathSelection.N9030IF300;
                    break;
                case IFTypes.IF600_100:
                    ExternalObject.Value = IFPathSelection.N9030IF600;
                    break;
                default:
                    // ExternalObject is not written on this branch, so it keeps whatever path it
                    // held before.
                    AssertUtil.DebugAssert(
                                "IFPathSelectionFromIFTypesDepInfo.Adjust",
                                false,
                                "Current IFTypes can't convert to IFPathSelection value."
                                );
                    break;
            }
        }
    }
}
