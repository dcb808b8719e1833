/*
 * Sets "PbchRepetitionActive" from the bandwidth type while eMTC analysis is on. The only superior
 * is "DemodEMTCAnalysis"; the "DemodLTEBW" value is read at Adjust time and is not among the
 * superior names. Nothing is written when there is no instigator or eMTC is off, so the flag then
 * keeps its last value.
 */
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using BriroDor.Types;
using AppData = BriroDor.AppData;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// PbchRepetitionActiveDepInfo
    /// </summary>
    public class PbchRepetitionActiveDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _pbchRepActive;
        private IBooleanParameter _emtcEnabled;
        private IEnumParameter _bwType;

        public PbchRepetitionActiveDepInfo(IDataDictionary data, string suffixStr
            )
                : base(data.SafeGet<IParameter>("PbchRepetitionActive"),
                    data,
                    new string[]
                         {
                            "DemodEMTCAnalysis",
                        },
                        "PbchRepetitionActiveDepInfo" + suffixStr)
        {
            // A direct cast, so "PbchRepetitionActive" must be a boolean parameter or construction
            // throws.
            _pbchRepActive = (IBooleanParameter)_externalObj;
            _emtcEnabled = data.SafeGet<IBooleanParameter>("DemodEMTCAnalysis");
            _bwType = data.SafeGet<IEnumParameter>("DemodLTEBW");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (Instigator == null)
            {
                return;
            }

            if (_emtcEnabled.Value == true)
            {
                // For example, with eMTC on and bandwidth type LteMbwsfNb the flag becomes false;
                // with any other bandwidth type it becomes true.
                _pbchRepActive.Value = IsActive();
            }        
        }

        private bool IsActive()
        {
            // The two bandwidth types that turn repetition off; every other value counts as
            // active.
            if ((LteBWType)_bwType.Value == LteBWType.LteMbwsfNb || (LteBWType)_bwType.Value == LteBWType.LteMbwsfBoth)
            {
                return false;
            }

            return true;
        }
    }
}
