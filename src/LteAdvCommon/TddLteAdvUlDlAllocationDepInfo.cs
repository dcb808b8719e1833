/*
 * When a change has an instigator, copies the preset UL/DL configuration value into each active
 * carrier's entry of the UL/DL allocation array.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using LteMeasureCommon;
using BriroDor.Utils;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// For Allocate UL DL config
    /// </summary>
    public class TddLteAdvUlDlAllocationDepInfo : ParameterArrayDepInfo
    {
        public TddLteAdvUlDlAllocationDepInfo(IDataDictionary data) : base(data, LteDefinitions.ModeUlDlAlloc, _superiors, null)
        {
        }

        public override void Adjust()
        {
            // Without an instigator the array is left as it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            base.Adjust();

            // SuperiorList[0] is PresetToUlDlConfig from _superiors.
            IEnumParameter ulDlConfigParameter = _data.SafeGet<IEnumParameter>(SuperiorList[0]);

            IIntParameter ccNum = _data.SafeGet<IIntParameter>(LteDefinitions.NumComponentCarriers);
            // Only the first NumComponentCarriers entries are written. For example, 3 carriers set
            // indices 0–2, and later entries are untouched.
            for (int i = 0; i < ccNum.Value; i++)
            {
                _externalObj[i].Value = (LteUlDlAllocationType)ulDlConfigParameter.Value;
            }
        }

        private static string[] _superiors = new string[]
        {
            LteDefinitions.PresetToUlDlConfig,
        };
    }
}
