/*
 * Checks LTE-Advanced licenses, each time choosing the TDD or FDD license type from the isTdd
 * flag, and applies the license result to the EVM parameter dictionary. The three Is...Licensed
 * methods each pass one feature type to LteAdvUtils.CheckEnhancedLicense and return its result.
 * DisableEvmParamsWithLteLicense checks the base LTE-Advanced feature license. When that check
 * returns true, it disables the CSI-RS settings and the PUCCH format 3 and n3 related settings,
 * both for the single auto user and for each of 50 multi-user entries. When it returns false,
 * nothing is changed.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCommon;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    /// <summary>
    /// LteAdvEvmParamsChecker class
    /// </summary>
    public static class LteAdvEvmParamsChecker
    {   
        public static bool IsLteAdvLicensed(bool isTdd)
        {
            return isTdd ?
                BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.TddLteAdvType.ENHANCED_FEATURES_GENERAL)
                : BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.FddLteAdvType.ENHANCED_FEATURES_GENERAL);
        }

        public static bool IsLteEhancedBLicensed(bool isTdd)
        {
            return isTdd ?
                BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.TddLteAdvType.EMTC)
                : BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.FddLteAdvType.EMTC);
        }

        public static bool IsNBIoT_eMTCLicensed(bool isTdd)
        {
            // NB-IoT/eMTC is treated as unavailable for TDD, so no license check is made in that
            // case.
            if (isTdd == true)
            {
                return false;
            }

            return BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.FddLteAdvType.CIOT);
        }

        public static void DisableEvmParamsWithLteLicense(IDataDictionary dataDic, bool isTdd)
        {
            // The initial true is always replaced by one of the two branches below.
            bool isAdvLicensed = true;
            if (isTdd)
            {
                isAdvLicensed = BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.TddLteAdvType.FEATURE_LTEADVTDD);
            }
            else
            {
                isAdvLicensed = BriroDor.LteAdv.LteAdvUtils.CheckEnhancedLicense(BriroDor.LogicalLicenseInterfaces.FddLteAdvType.FEATURE_LTEADVFDD);
            }

            if (isAdvLicensed)
            {
                // Hide CSIRS and PUCCH format related params
                dataDic.SafeGet<IEnumParameter>("CsiRsInclude").Enabled = false; // CSIRS simple version
                // Clearing DefaultEnableState as well as Enabled sets the parameter's default
                // enable state to disabled too, not just its current state.
                dataDic.SafeGet<IEnumParameter>("CsiRsInclude").DefaultEnableState = false; // CSIRS simple version
                dataDic.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").Enabled = false; // CSIRS simple version
                dataDic.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").DefaultEnableState = false; // CSIRS simple version
                dataDic.SafeGet<IEnumParameter>("DemodLTECSIRSNumPorts").Enabled = false; // CSIRS simple version
                dataDic.SafeGet<IEnumParameter>("DemodLTECSIRSNumPorts").DefaultEnableState = false; // CSIRS simple version
                dataDic.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroConfigIndex").Enabled = false; // CSIRS simple version
                dataDic.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroConfigIndex").DefaultEnableState = false; // CSIRS simple version
                dataDic.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroSubframeConfigIndex").Enabled = false; // CSIRS simple version
                dataDic.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroSubframeConfigIndex").DefaultEnableState = false; // CSIRS simple version
                dataDic.SafeGet<IDoubleParameter>("DemodLTECsiRscaleFactor").Enabled = false; // CSIRS simple version
                dataDic.SafeGet<IDoubleParameter>("DemodLTECsiRscaleFactor").DefaultEnableState = false;  // CSIRS simple version
                // CSI-RS is also switched off, both now and by default, so a disabled control
                // cannot keep CSI-RS active.
                dataDic.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").Value = false; // CSIRS simple version
                dataDic.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").DefaultValue = false; // CSIRS simple version

                dataDic.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N3").Enabled = false; // U1 n3
                dataDic.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N3").DefaultEnableState = false; // U1 n3

                // Hide PUCCH Format 3/3s Options if given basic license
                IEnumParameter singleUserEnum = dataDic.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUCCH_PucchFormat");
                // Only the Type3 and Type3Short members are disabled; the parameter stays enabled,
                // and its current value is not changed here.
                singleUserEnum.Members[BriroDor.Measurements.Lte.LteAFormatType.Type3].Enabled = false;
                singleUserEnum.Members[BriroDor.Measurements.Lte.LteAFormatType.Type3Short].Enabled = false;

                IEnumParameterArray multiPucchFormatArray = dataDic.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_PucchFormat_Array");
                IIntParameterArray multiN3Array = dataDic.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N3_Array");
                IBooleanParameterArray multiN3cplArray = dataDic.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N3Cpl_Array");
                IListParameterArray multiN3SplArray = dataDic.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_N3_Array");

                // The loop indexes all four arrays from 0 to 49, so each array must hold at least
                // 50 entries.
                const int maxUE = 50;

                for (int i = 0; i < maxUE; i++)
                {
                    // Each user's PUCCH format loses the same two members as the single-user enum
                    // above.
                    IEnumParameter multiEnum = multiPucchFormatArray[i];
                    multiEnum.Members[BriroDor.Measurements.Lte.LteAFormatType.Type3].Enabled = false;
                    multiEnum.Members[BriroDor.Measurements.Lte.LteAFormatType.Type3Short].Enabled = false;

                    // For each user, the n3 value, its N3Cpl flag and its per-slot n3 list are
                    // disabled, now and by default.
                    IIntParameter param = multiN3Array[i];
                    param.Enabled = false;
                    param.DefaultEnableState = false;

                    IBooleanParameter param1 = multiN3cplArray[i];
                    param1.Enabled = false;
                    param1.DefaultEnableState = false;

                    IListParameter param2 = multiN3SplArray[i];
                    param2.Enabled = false;
                    param2.DefaultEnableState = false;
                }
            }
        }
    }
}
