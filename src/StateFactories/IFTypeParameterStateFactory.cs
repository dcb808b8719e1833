/*
 * Creates the three enum parameters describing the IF path: the IF type, its automation type and
 * the path selection scheme. Each parameter's default and current value start out the same.
 */
using Common.DR;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Application;
using BriroDor.Measurements.StateFactories;
using BriroDor.Msr;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using Agilent.Physics;

namespace BriroDor.Measurements.StateFactories
{
    public class IFTypeParameterStateFactory : StateFactoryBase
    {
        protected IEnumParameter _ifType;
        protected IEnumParameter _ifTypeAuto;
        protected IEnumParameter _ifPathSelectionScheme;

        public IFTypeParameterStateFactory() : base("IFTypeParameterStateFactory")
        {
            _ifType = new EnumParameter<IFTypes>(true) { Key = "IFType", DefaultValue = IFTypes.FourResolution, 
                                                                            Value = IFTypes.FourResolution };
            // Both the default and the initial value come from
            // IFPathStateHelpers.SetIfAutomationType. It is called twice, each time with
            // DataDictionary as it stands when this constructor runs.
            _ifTypeAuto = new EnumParameter<IFAutomationType>(true) { Key = "IFTypeAuto",
                DefaultValue = IFPathStateHelpers.SetIfAutomationType(DataDictionary, true),  Value = IFPathStateHelpers.SetIfAutomationType(DataDictionary, true)};
            _ifPathSelectionScheme = new EnumParameter<IFPathSelectionScheme>(true) { Key = "IFPathSelectionScheme",
                DefaultValue = IFPathSelectionScheme.IFScheme1, Value = IFPathSelectionScheme.IFScheme1 };

        }
    }
}
