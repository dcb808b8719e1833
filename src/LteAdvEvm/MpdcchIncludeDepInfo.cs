/*
 * Enables the "MpdcchInclude" setting only while eMTC analysis ("DemodEMTCAnalysis") is on. The
 * include value itself is never changed; only whether it can be edited.
 */
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using AppData = BriroDor.AppData;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// MpdcchIncludeDepInfo
    /// </summary>
    public class MpdcchIncludeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _emtcEnabled;
        private IEnumParameter _mpdcchInclude;

        public MpdcchIncludeDepInfo(IDataDictionary data, string suffixStr
            )
                : base(data.SafeGet<IParameter>("MpdcchInclude"),
                    data,
                    new string[]
                         {
                            "DemodEMTCAnalysis",
                        },
                        "MpdcchIncludeDepInfo" + suffixStr)
        {
            // A direct cast, so the parameter stored under "MpdcchInclude" must be an enum
            // parameter or construction throws.
            _mpdcchInclude = (IEnumParameter)_externalObj;
            _emtcEnabled = data.SafeGet<IBooleanParameter>("DemodEMTCAnalysis");
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator, Adjust does nothing and the enable state stays as it was.
            if (Instigator == null)
            {
                return;
            }

            if (_emtcEnabled.Value == true)
            {
                _mpdcchInclude.Enabled = true;
            }

            else
            {
                _mpdcchInclude.Enabled = false;
            }

        }
    }
}
