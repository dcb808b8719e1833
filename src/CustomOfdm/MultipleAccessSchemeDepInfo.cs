/*
 * Keeps the multiple-access scheme and the DFT-spread flag consistent with each other, in both
 * directions, as dependency handlers over the data dictionary. Each class passes DataObjDepInfo
 * one of the two parameters together with the other's name suffixed with the carrier index. On
 * first change and on each adjustment it sets the other parameter from its own: the DFT scheme
 * turns spreading on, spreading on selects the DFT scheme, and any other state gives false or
 * None.
 */
using BriroDor.Data;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    public class MultipleAccessSchemeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _multiAccessScheme;
        private IBooleanParameter _dftSpread;

        public MultipleAccessSchemeDepInfo(IDataDictionary dic, int ccIndex) :
            base(dic.SafeGet<IEnumParameter>("DemodFlexOfdmMultiAccessScheme"), dic,
                new[] { "DemodFlexOfdmDftSpread" + ccIndex }, "DemodFlexOfdmMultiAccessScheme" + ccIndex)
        {
            _multiAccessScheme = dic.SafeGet<IEnumParameter>("DemodFlexOfdmMultiAccessScheme");
            _dftSpread = dic.SafeGet<IBooleanParameter>("DemodFlexOfdmDftSpread");
        }

        /// <summary>
        /// The first change and later adjustments run the same update.
        /// </summary>
        public override void FirstChange()
        {
            UpdateDft();
        }
        public override void Adjust()
        {
            UpdateDft();
        }

        private void UpdateDft()
        {
            // Only the Dft scheme turns spreading on; every other scheme value clears it.
            if ((MultipleAccessScheme)_multiAccessScheme.Value == MultipleAccessScheme.Dft)
            {
               _dftSpread.Value = true;
            }
            else
            {
               _dftSpread.Value = false;
            }
        }
    }

    public class DftSpreadDepInfo : DataObjDepInfo
    {
        private IEnumParameter _multiAccessScheme;
        private IBooleanParameter _dftSpread;

        public DftSpreadDepInfo(IDataDictionary dic, int ccIndex) :
            base(dic.SafeGet<IBooleanParameter>("DemodFlexOfdmDftSpread"), dic,
                new[] { "DemodFlexOfdmMultiAccessScheme" + ccIndex }, "DemodFlexOfdmDftSpread" + ccIndex)
        {
            _multiAccessScheme = dic.SafeGet<IEnumParameter>("DemodFlexOfdmMultiAccessScheme");
            _dftSpread = dic.SafeGet<IBooleanParameter>("DemodFlexOfdmDftSpread");
        }

        public override void FirstChange()
        {
            UpdateMultiAccessScheme();
        }
        public override void Adjust()
        {
            UpdateMultiAccessScheme();
        }

        private void UpdateMultiAccessScheme()
        {
            // Spreading on selects Dft and off selects None, so a scheme other than those two is
            // replaced by None whenever this runs.
            if (_dftSpread.Value)
            {
                _multiAccessScheme.Value = MultipleAccessScheme.Dft;
            }
            else
            {
                _multiAccessScheme.Value = MultipleAccessScheme.None;
            }
        }
    }
}
