/*
 * Keeps one component carrier's "DemodLTECarrierAllocated" flag in line with the carrier chosen as
 * the TDD configuration reference. FirstChange and Adjust run the same check: the carrier whose
 * index matches the value of "TddConfigRelativeToComponentCarrier" is forced to allocated and
 * locked, and every other carrier is left editable. The instance depends on the superior
 * "TddConfigRelativeToComponentCarrierDepInfo", so a change of reference carrier reaches each
 * carrier's instance.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using AppData = BriroDor.AppData;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class CarrierNonAllocatedDepInfo : DataObjDepInfo
    {
        private int ccIndex;

        /// <summary>
        /// suffixStr must be an integer string such as "1", because it is parsed into ccIndex; it
        /// also makes each carrier's dependency name unique, for example
        /// "CarrierNonAllocatedDepInfo1".
        /// </summary>
        public CarrierNonAllocatedDepInfo(IDataDictionary dicCC, IDataDictionary dic, string suffixStr)
            : base(dicCC.SafeGet<IBooleanParameter>("DemodLTECarrierAllocated"), dic, new string[] { "TddConfigRelativeToComponentCarrierDepInfo" }, "CarrierNonAllocatedDepInfo" + suffixStr)
        {
            ccIndex = Convert.ToInt32(suffixStr);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            LteAdvComponentCarrier ccAtSelectedTDDConfig = (LteAdvComponentCarrier)_data.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier").Value;
            IBooleanParameter fccParam = _externalObj as IBooleanParameter;
            // ccIndex is cast straight to LteAdvComponentCarrier, so this match holds only when
            // that enum's underlying value equals the carrier index.
            if (ccAtSelectedTDDConfig == (LteAdvComponentCarrier)ccIndex)
            {
                // Enabling, writing true and then disabling leaves the reference carrier allocated
                // and not editable.
                fccParam.Enabled = true;
                fccParam.Value = true;
                fccParam.Enabled = false;
            }
            else
            {
                // A non-reference carrier becomes editable again, and its allocated value is kept
                // as it was.
                fccParam.Enabled = true;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            LteAdvComponentCarrier ccAtSelectedTDDConfig = (LteAdvComponentCarrier)_data.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier").Value;
            IBooleanParameter fccParam = _externalObj as IBooleanParameter;
            if (ccAtSelectedTDDConfig == (LteAdvComponentCarrier)ccIndex)
            {
                fccParam.Enabled = true;
                fccParam.Value = true;
                fccParam.Enabled = false;
            }
            else
            {
                fccParam.Enabled = true;
            }
        }
    }
}
