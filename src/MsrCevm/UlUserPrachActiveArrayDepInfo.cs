/*
 * Clears per-user PRACH activation arrays when other uplink channels are active. The first class
 * empties the whole PRACH array whenever any element of the PUSCH, PUCCH or SRS arrays is true.
 * The second empties a caller-named array whenever any PRACH element is true. Each writes false to
 * every element of its own array, not just to matching indexes.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
namespace BriroDor.Measurements.MsrCevm
{
    public class UlUserPrachActiveArrayDepInfo : ParameterArrayDepInfo
    {
        public UlUserPrachActiveArrayDepInfo(IDataDictionary dic, string suffixStr)
            :base(dic, "DemodLTE_UL_U_PRACH_Active_Array", new String[] { "UlUserPuschActiveArrayDepInfo"+suffixStr, "UlUserPucchActiveArrayDepInfo" + suffixStr, "UlUserSRSActiveArrayDepInfo" + suffixStr }, "UlUserPrachActiveArrayDepInfo" + suffixStr)
        { 
        
        }

        public override void Adjust()
        {
            // The checks run in order and the first hit returns, since one clearing already sets
            // every element to false.
            if (checkAnyTrue("DemodLTE_UL_U_PUSCH_Active_Array"))
            {
                doPrachDisable();
                return;
            }
            if (checkAnyTrue("DemodLTE_UL_U_PUCCH_Active_Array"))
            {
                doPrachDisable();
                return;
            }
            if (checkAnyTrue("DemodLTE_UL_U_SRS_Active_Array"))
            {
                doPrachDisable();
                return;
            }
        }
        
        /// <summary>
        /// Returns true at the first true element, and an array of size zero yields false.
        /// </summary>
        private bool checkAnyTrue(string name)
        {
            bool active = false;
            IBooleanParameterArray doVal = _data.SafeGet<IBooleanParameterArray>(name);
            for (int i = 0; i < doVal.Size; ++i)
            {
                if (doVal[i].Value)
                {
                    active = true;
                    break;
                }
            }
            return active;
        }

        private void doPrachDisable()
        {
            IBooleanParameterArray doPrach = (IBooleanParameterArray)_externalObj;
            for (int i = 0; i < doPrach.Size; ++i)
            {
                doPrach[i].Value = false;
            }
        }
    }

    public class UlUserExtraPrachActiveArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Unlike the class above, this one appends the suffix to depInfoName, and its only related
        /// entry is the PRACH array entry.
        /// </summary>
        public UlUserExtraPrachActiveArrayDepInfo(IDataDictionary dic, string doName, string depInfoName, string suffixStr)
            : base(dic, doName, new String[] { "UlUserPrachActiveArrayDepInfo" + suffixStr }, depInfoName + suffixStr)
        { 
        
        }

        public override void Adjust()
        {
            bool active = false;
            IBooleanParameterArray doArrayVal = _data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PRACH_Active_Array");
            for (int i = 0; i < doArrayVal.Size; ++i)
            {
                if (doArrayVal[i].Value)
                {
                    active = true;
                    break;
                }
            }
            // Example: if PRACH element 2 is true, every element of the passed-in array becomes
            // false, including index 0.
            if (active)
            {
                IBooleanParameterArray doPassInByUser = (IBooleanParameterArray)_externalObj;
                for (int i = 0; i < doPassInByUser.Size; ++i)
                {
                    doPassInByUser[i].Value = false;
                }
            }
        }
    }
}
