/*
 * Keeps per-carrier radio format settings consistent. Each carrier has one combined
 * format-and-parameter-set value in CarrierRadioFormatAndSet. A direct edit is checked against
 * that array's enum members and reverted with an error if the value is not among them. The
 * radio-format array and one parameter-set array per format are then derived from the combined
 * values through MsrUtils. Each derived info is built with CarrierRadioFormatAndPSetDepInfo as its
 * dependency.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using BriroDor.Msr;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;


namespace BriroDor.Measurements.Msr
{
    public class CarrierRadioFormatAndPSetDepInfo : ParameterArrayDepInfo
    {
        private readonly IEnumParameterArray _radioFormatAndSet;

        public CarrierRadioFormatAndPSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet"))
        {
            _radioFormatAndSet = dict.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");
        }

        /// <summary>
        /// Only the changed element is checked. Its index comes from the resolver's registered info
        /// for this same type, and index 0 is used if that lookup does not return a
        /// ParameterArrayDepInfo.
        /// </summary>
        public override void FirstChange()
        {            
            var instigatorIndex = 0;
            var radioFormatDepInfo =
                _dependencyResolver.GetDependencyInfo(typeof (CarrierRadioFormatAndPSetDepInfo)) as ParameterArrayDepInfo;
            if (radioFormatDepInfo != null)
            {
                instigatorIndex = radioFormatDepInfo.ChangedIndex;
            }

            var isSetOk = false;
            // The allowed values are the enum members reported by GetEnumMemberInfo; a value not
            // among them leaves isSetOk false.
            var cellInfo = _radioFormatAndSet.Members.GetEnumMemberInfo();
            for (var j = 0; j < cellInfo.Length; j++)
            {
                var radioFormatAndParamSet = (MsrRadioFormatAndPSet)_radioFormatAndSet[instigatorIndex].Value;
                var enumVal = (MsrRadioFormatAndPSet)cellInfo[j].EnumValue;
                if (radioFormatAndParamSet == enumVal)
                {
                    isSetOk = true;
                    break;
                }
            }

            if (!isSetOk)
            {
                // Without a message service no error is posted, but the value is still reverted.
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                if (messageService != null)
                {
                    var message = ApplicationResourceHelper.GetMessage(CommonResources.CouldNotCompleteTheRequest);
                    var errMsg = string.Format(message, _radioFormatAndSet[instigatorIndex].Value);
                    messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, errMsg);
                }
                // Restoring PreviousValue undoes the edit for that carrier only; the other
                // carriers keep their values.
                _radioFormatAndSet[instigatorIndex].Value = _radioFormatAndSet[instigatorIndex].PreviousValue;
            }
        }
    }

    /// <summary>
    /// Derives each carrier's radio format from the combined format-and-set array.
    /// </summary>
    public class CarrierRadioFormatDepInfo : ParameterArrayDepInfo
    {        
        private readonly IEnumParameterArray _radioFormatAndSet;        

        public CarrierRadioFormatDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("CarrierRadioFormat"), dict, typeof(CarrierRadioFormatAndPSetDepInfo))
        {
            _radioFormatAndSet = dict.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");

        }

        public override void Adjust()
        {
            // Every slot is recomputed, not just the changed one. The combined array must have at
            // least as many elements as this one, and slots that are not enum parameters are
            // skipped.
            for (var i = 0; i < ExternalObject.Size; i++)
            {
                SetIndexedParam(i);
            }
        }

        private void SetIndexedParam(int index)
        {            
            var param = ExternalObject[index] as IEnumParameter;
            if (param != null)            
            {
                param.Value = MsrUtils.GetRadioFormat((MsrRadioFormatAndPSet)_radioFormatAndSet[index].Value);                
            }
        }
    }

    /// <summary>
    /// Base for the per-format parameter-set arrays: each subclass binds one array to one
    /// MsrRadioFormat.
    /// </summary>
    public class FormatParamSetDepInfo : ParameterArrayDepInfo                 
    {
        private readonly IEnumParameterArray _radioFormatAndSet;        
        private readonly MsrRadioFormat _thisFormat;
        

        public FormatParamSetDepInfo(IEnumParameterArray aryParam, IDataDictionary dict, MsrRadioFormat formatEnum) :
            base(aryParam, dict, typeof(CarrierRadioFormatAndPSetDepInfo))        
        {
            _radioFormatAndSet = dict.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");            
            _thisFormat = formatEnum;
        }

        public override void Adjust()
        {
            for (var i = 0; i < ExternalObject.Size; i++)
            {
                SetIndexedParam(i);
            }
        }

        private void SetIndexedParam(int index)
        {
            var param = ExternalObject[index] as IEnumParameter;
            if (param != null)
            {
                var curFormat = MsrUtils.GetRadioFormat((MsrRadioFormatAndPSet)_radioFormatAndSet[index].Value);
                // Only carriers of this format are written, and the others keep their old entry.
                // Example: with carrier 0 on LTE FDD and carrier 1 on WCDMA, slot 0 of the LTE FDD
                // array and slot 1 of the WCDMA array are updated, and the other slots are left
                // untouched.
                if (curFormat == _thisFormat)
                {
                    param.Value = MsrUtils.GetParamSet((MsrRadioFormatAndPSet)_radioFormatAndSet[index].Value);                    
                }                
            }
        }
    }

    /// <summary>
    /// Each subclass pairs one dictionary array name with its format. The two must match, since
    /// Adjust writes only the carriers whose format equals the one given.
    /// </summary>
    public class LteFddFormatParamSetDepInfo : FormatParamSetDepInfo
    {
        public LteFddFormatParamSetDepInfo(IDataDictionary dict) : 
            base(dict.SafeGet<IEnumParameterArray>("LteFddFormatParamSet"), dict, MsrRadioFormat.LteFdd)
        {
        }
    }

    public class WcdmaFormatParamSetDepInfo : FormatParamSetDepInfo
    {
        public WcdmaFormatParamSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("WcdmaFormatParamSet"), dict, MsrRadioFormat.WCDMA)
        {
        }
    }

    public class GsmFormatParamSetDepInfo : FormatParamSetDepInfo
    {        
        public GsmFormatParamSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("GsmFormatParamSet"), dict, MsrRadioFormat.GSM)
        {
            
        }
    }

    public class Cdma2kFormatParamSetDepInfo : FormatParamSetDepInfo
    {
        public Cdma2kFormatParamSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("Cdma2kFormatParamSet"), dict, MsrRadioFormat.Cdma2k)
        {
        }
    }

    public class EvdoFormatParamSetDepInfo : FormatParamSetDepInfo
    {
        public EvdoFormatParamSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("EvdoFormatParamSet"), dict, MsrRadioFormat.Evdo)
        {
        }
    }

    public class LteTddFormatParamSetDepInfo : FormatParamSetDepInfo
    {
        public LteTddFormatParamSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("LteTddFormatParamSet"), dict, MsrRadioFormat.LteTdd)
        {
        }
    }

    public class TdscdmaFormatParamSetDepInfo : FormatParamSetDepInfo
    {
        public TdscdmaFormatParamSetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("TdscdmaFormatParamSet"), dict, MsrRadioFormat.TDSCDMA)
        {
        }
    }
}
