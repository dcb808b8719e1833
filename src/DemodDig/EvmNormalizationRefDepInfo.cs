/*
 * Enables the ReferenceRms choice of the EVM normalization reference only while the demod format
 * is one of the listed QAM, APSK or DVB-QAM formats, and disables it otherwise.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DemodDig
{
    public class EvmNormalizationRefDepInfo : VsaDepInfoBase
    {


        public EvmNormalizationRefDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        {
        }

        public override void Adjust()
        {
            // Both parameters are fetched by key rather than through the superior list. If either
            // is missing, Adjust leaves the choice as it is.
            IEnumParameter normRef = _data.SafeGet<IEnumParameter>(NameStringDemod.EvmNormalizeRef);
            IEnumParameter type = _data.SafeGet<IEnumParameter>(NameStringDemod.Type);
            if ((normRef == null) || (type == null))
            {
                return;
            }

            Format format = (Format)type.Value;
            switch (format)
            {
                case Format.QAM16:
                case Format.QAM32:
                case Format.QAM64:
                case Format.QAM256:
                case Format.APSK16:
                case Format.APSK16DVB:
                case Format.APSK32:
                case Format.APSK32DVB:
                case Format.DVBQAM16:
                case Format.DVBQAM32:
                case Format.DVBQAM64:
                case Format.DVBQAM128:
                case Format.DVBQAM256:
                case Format.QAM128:
                case Format.QAM512:
                case Format.QAM1024:
                    normRef.Members[NormalizationReference.ReferenceRms].Enabled = true;
                    return;
            }
            // Only the member's Enabled flag changes, never the selected value. QAM64 enables
            // ReferenceRms, while QPSK and the MQAM formats disable it.
            normRef.Members[NormalizationReference.ReferenceRms].Enabled = false;
        }

    }
}
