/*
 * Base for dependency infos whose enum members stand for component carrier indices.
 * SetCarrierState enables each member by comparing its numeric value with the carrier count.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.LteAdvCommon
{
    public abstract class ComponentCarrierCommonDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// A null superior list defaults to depending on NumberOfComponentCarriersDepInfo.
        /// </summary>
        public ComponentCarrierCommonDepInfo(IParameter param, IDataDictionary dict, Type[] superiors = null) :
            base(param, dict, superiors ?? new Type[] { typeof(NumberOfComponentCarriersDepInfo) })
        {
        }

        public ComponentCarrierCommonDepInfo(IParameter param, IDataDictionary dict, string[] superiornames, string name) :
            base(param, dict, superiornames, name)
        {
        }

        public static void SetCarrierState(IEnumParameter ccParam, int numCC, bool includeDefaultState = false)
        {
            EnumMemberInfo member = null;
            foreach (System.Collections.DictionaryEntry value in ccParam.Members)
            {
                member = value.Value as EnumMemberInfo;
                // Example: numCC 2 enables members with values 0 and 1 and disables 2 and up.
                // numCC 0 disables every member.
                member.Enabled = Convert.ToInt32(member.EnumValue) < numCC;
                if (includeDefaultState)
                {
                    // With the flag set, the default enable state follows the new state.
                    member.DefaultEnableState = member.Enabled;
                }
            }
        }
    }
}
