/*
 * Registers MeasFilterType with the resolver under an empty superior list. FirstChange is
 * overridden with an empty body, so the base first-change work does not run, and Adjust is not
 * overridden. The private conflict check rejects a cosine measurement filter paired with a
 * Gaussian reference filter. It also rejects a Gaussian measurement filter paired with a cosine
 * reference filter.
 */
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class MeasFilterTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static string[] _sups = new string[] { };
        private IEnumParameter _measFilter;
        private IEnumParameter _refFilter;
        private List<MeasFilterType> _allowableFilters;
        private IListParameter _udMeasFilterCoef;
        public MeasFilterTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("MeasFilterType"), _sups, "MeasFilterType")
        {
            _measFilter = (dict["MeasFilterType"]) as IEnumParameter;
            _refFilter = (dict["RefFilterType"]) as IEnumParameter;
            _udMeasFilterCoef = dict["UserDefinedMeasFilterCoef"] as IListParameter;
            _allowableFilters = new List<MeasFilterType>();
        }
        public override void FirstChange()
        {
        }
        private void HandleConflict()
        {
            MeasFilterType inputType = (MeasFilterType)_measFilter.Value;
            // && binds tighter than ||, so the two pairings are tested separately. The first
            // compares the reference filter with Gaussian exactly, and the second uses the cosine
            // reference family test.
            if ((DDemodMeasUtils.IsCosineMeasFilter(inputType)
                && (_refFilter.Value).Equals(RefFilterType.Gaussian)) ||
                DDemodMeasUtils.IsGaussianMeasFilter(inputType)
                && DDemodMeasUtils.IsCosineRefFilter((RefFilterType)(_refFilter.Value)))
            {
                // Only the measurement filter is undone, back to its previous value; the reference
                // filter keeps its setting, and a warning with the invalid-configuration status is
                // posted.
                _measFilter.Value = _measFilter.PreviousValue;
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.RF_IN_SA_MODE_INVALID_CONFIGURATION, "The Meas/Ref Filter combination is not allowable!");
            }
        }
        private void ApplyRules()
        {
        }
        private bool IsAllowed(MeasFilterType inputType, List<MeasFilterType> allowableList)
        {
            return allowableList.Contains(inputType);
        }
    }
}
