/*
 * Couples two parameters that express the same quantity in two scales: tan alpha is linear and
 * SCPIR is in dB. Each type lists the other as its dependency. Tan alpha is computed as
 * 10^(SCPIR/20), and SCPIR as 20·log10(tan alpha).
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements
{
    public class TanAqpskAlphaDepInfo:global::Common.DR.DataObjDepInfo
    {
        private IRelativeAmplitudeParameter _scpir;
        public TanAqpskAlphaDepInfo(IDataDictionary dict):base(dict.SafeGet<IDoubleParameter>("TanAqpskAlpha"),new System.Type[]{
            typeof(AqpskAlphaScpirDepInfo)
        })
        {
            _scpir = dict.SafeGet<IRelativeAmplitudeParameter>("AqpskScpir");
        }

        public override void Adjust()
        {
            // Tan alpha is recomputed only when the instigator is a DataObjDepInfo. Example: an
            // SCPIR of 6 dB gives about 1.995.
            if (_dependencyResolver.Instigator as global::Common.DR.DataObjDepInfo != null)
            {
                ExternalObject.Value = System.Math.Pow(10, _scpir.Value / 20);
            }
        }
    }

    public class AqpskAlphaScpirDepInfo:global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter _tanAqpskAlpha;
        public AqpskAlphaScpirDepInfo(IDataDictionary dict):base(dict.SafeGet<IRelativeAmplitudeParameter>("AqpskScpir"),new System.Type[]{
            typeof(TanAqpskAlphaDepInfo)
        })
        {
            _tanAqpskAlpha = dict.SafeGet<IDoubleParameter>("TanAqpskAlpha");
        }

        public override void Adjust()
        {
            // SCPIR is recomputed on every Adjust. Example: a tan alpha of 1 gives 0 dB, and 10
            // gives 20 dB.
            ExternalObject.Value = 20 * System.Math.Log10(_tanAqpskAlpha.Value);
        }
    }
}
