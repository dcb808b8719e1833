/*
 * Copies the LTE bandwidth held by the preset-to-standard-state parameter into each active
 * carrier's entry of the demod bandwidth array.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using LteMeasureCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class DemodLteBWDepInfo : ParameterArrayDepInfo
    {
        public DemodLteBWDepInfo(IDataDictionary dict) : base(dict, LteDefinitions.ModeDemodLTEBW, _superiors, null)
        {
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Only a change started by the preset-to-standard parameter rewrites the array. Any
            // other instigator, or none, returns early.
            if (_dependencyResolver.Instigator.Name != LteDefinitions.ModeLTEPresetToStandardState)
            {
                return;
            }
            
            base.Adjust();

            // SuperiorList[0] is the preset parameter named in _superiors.
            IEnumParameter demodLteBW = _data.SafeGet<IEnumParameter>(SuperiorList[0]);

            IIntParameter ccNum = _data.SafeGet<IIntParameter>(LteDefinitions.NumComponentCarriers);
            // Only the first NumComponentCarriers entries are written. For example, 2 carriers set
            // indices 0 and 1.
            for (int i = 0; i < ccNum.Value; i++)
            {
                _externalObj[i].Value = (LteBWType)demodLteBW.Value;
            }
        }

        private static string[] _superiors = new string[] { LteDefinitions.ModeLTEPresetToStandardState };
    }
}
