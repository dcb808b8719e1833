/*
 * Registers RefFilterType under an empty superior list. On its first change it sets FilterAlpha to
 * 0.9 when the reference filter is HalfSine, and the base FirstChange is not called. The private
 * conflict check mirrors the measurement filter class. A cosine reference with a Gaussian
 * measurement filter, or a Gaussian reference with a cosine measurement filter, reverts
 * RefFilterType to its previous value and posts the same warning.
 */
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class RefFilterTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static string[] _sups = new string[] { };
        private IEnumParameter _measFilter;
        private IEnumParameter _refFilter;
        private IDoubleParameter _filterAlpha;
        private IListParameter _udRefFilterCoef;
        private List<RefFilterType> _allowableFilters;
        public RefFilterTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("RefFilterType"), _sups, "RefFilterType")
        {
            _measFilter = (dict["MeasFilterType"]) as IEnumParameter;
            _refFilter = (dict["RefFilterType"]) as IEnumParameter;
            _filterAlpha = (dict["FilterAlpha"]) as IDoubleParameter;
            _udRefFilterCoef = dict["UserDefinedRefFilterCoef"] as IListParameter;
            _allowableFilters = new List<RefFilterType>();
        }
        public override void FirstChange()
        {
            // Any reference filter other than HalfSine leaves FilterAlpha at its current value.
            if ((RefFilterType)_refFilter.Value == RefFilterType.HalfSine)
            {
                _filterAlpha.Value = 0.9;
            }
        }
        private void HandleConflict()
        {
            RefFilterType refFilter = (RefFilterType)_refFilter.Value;
            // The roles are reversed from the measurement filter check. Here the measurement
            // filter is compared with Gaussian exactly, while the reference filter goes through
            // the family tests.
            if ((DDemodMeasUtils.IsCosineRefFilter(refFilter)
                && (_measFilter.Value).Equals(MeasFilterType.Gaussian)) ||
                DDemodMeasUtils.IsGaussianRefFilter(refFilter)
                && DDemodMeasUtils.IsCosineMeasFilter((MeasFilterType)(_measFilter.Value)))
            {
                _refFilter.Value = _refFilter.PreviousValue;
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.RF_IN_SA_MODE_INVALID_CONFIGURATION, "The Meas/Ref Filter combination is not allowable!");
            }
        }
        private void ApplyRule()
        {
        }
        private bool IsAllowed(RefFilterType inputType, List<RefFilterType> allowableList)
        {
            return allowableList.Contains(inputType);
        }
    }
}
