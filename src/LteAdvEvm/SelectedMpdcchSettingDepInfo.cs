/*
 * Copies the element of an enum parameter array chosen by "SelectedMpdcchIndex" into a single enum
 * parameter, so one setting shows the selected MPDCCH's value. The parameter and array keys are
 * passed in, so one class serves several setting pairs.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class SelectedMpdcchSettingDepInfo : DataObjDepInfo
    {
        private IntParameter _selectedMpdcchIndex;

        private EnumParameter _enumParameter;
        private EnumParameterArray _enumParamArray;

        public SelectedMpdcchSettingDepInfo(IDataDictionary data, string keyEnum, string keyEnumArray, string depInfoName, string[] superiorNames)
                : base(data.SafeGet<IEnumParameter>(keyEnum),
                    superiorNames,
                    depInfoName)
        {
            // The fields are fetched again as concrete types, because indexing the array and
            // reading Size need EnumParameterArray.
            _enumParameter = data.SafeGet<EnumParameter>(keyEnum) ;
            _enumParamArray = data.SafeGet<EnumParameterArray>(keyEnumArray);
            _selectedMpdcchIndex = data.SafeGet<IntParameter>("SelectedMpdcchIndex");
        }

        public override void Adjust()
        {
            base.Adjust();

            // An index past the end leaves the single parameter unchanged; with Size 4, index 2
            // copies element 2 and index 4 copies nothing.
            if (_selectedMpdcchIndex.Value >= _enumParamArray.Size)
            {
                return;
            }

            _enumParameter.Value = _enumParamArray[_selectedMpdcchIndex.Value].Value;
        }
    }
}
