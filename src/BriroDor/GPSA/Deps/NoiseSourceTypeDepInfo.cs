/*
 * Enables or disables the SNS member of "NoiseSourceType" to match the "SNS Attached" flag, which
 * is its only superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class NoiseSourceTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _noiseSourceType;
        private IBooleanParameter _snsAttached;
        private EnumMemberInfo _sns;

        public NoiseSourceTypeDepInfo(IDataDictionary info)
            : base((IParameter)info["NoiseSourceType"], info, _superiors)
        {
            // The `as` cast yields null for a non-enum entry, and the next line would then throw.
            _noiseSourceType = ExternalObject as IEnumParameter;
            // The SNS member info is looked up once. Adjust toggles its Enabled flag without
            // looking it up again.
            _sns = _noiseSourceType.GetEnumMemberInfo(NoiseSourceEnumType.SNS);
            _snsAttached = _data.SafeGet<IBooleanParameter>("SNS Attached");  
            ConnectDataTouchedEvent();                      
        }

        //
        // The SNS choice is only enabled while an SNS is attached.
        //
        public override void Adjust() {

            // Enabled mirrors the flag exactly: attached means enabled, otherwise disabled.
            if (_snsAttached.Value == true) {               
                _sns.Enabled = true;                                
            } else {               
                _sns.Enabled = false; 
            }

        }
        private static string[] _superiors = {"SNS Attached"};
    }
    
}
