/*
 * Builds three state parameters for legacy emulation: an enum model choice, a boolean flag and a
 * string. Each is created with a key and with its current value set equal to its default value.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]

    internal class SAAPIParamFactory : StateFactoryBase
    {
        private IEnumParameter _legacyModel;
        private IBooleanParameter _legacyUseDefaultString;
        private IStringParameter _legacyModelString;

        public SAAPIParamFactory(IDataDictionary state)
            : base("SAAPIParamFactory")
        {

            _legacyModel = new EnumParameter<LegacyEmulationMode>(true, null);
            _legacyModel.Key = "LegacyModel";
            _legacyModel.Value = LegacyEmulationMode.InstrumentE4440A;
            _legacyModel.DefaultValue = LegacyEmulationMode.InstrumentE4440A;
            // Only the model parameter is bound to a SCPI command. The boolean and string
            // parameters below get keys but no command.
            SetScpiCommand(_legacyModel, "DIAGnostic:SAPi:LMODel");

            _legacyUseDefaultString = new BooleanParameter();
            _legacyUseDefaultString.Key = "LegacyUseDefaultString";
            _legacyUseDefaultString.Value = true;
            _legacyUseDefaultString.DefaultValue = true;

            _legacyModelString = new StringParameter();
            _legacyModelString.Key = "LegacyModelString";
            _legacyModelString.Value = "";
            _legacyModelString.DefaultValue = "";
        }
    }
}
