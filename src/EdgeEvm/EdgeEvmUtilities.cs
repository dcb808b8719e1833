/*
 * Reads and writes EDGE EVM limit parameters held in an IDataDictionary, choosing the parameter
 * key from a modulation scheme or from the AQPSK SCPIR value. Each setter and getter switches on
 * GsmModSchemeType, fetches the IDoubleParameter by key through SafeGet, and then writes or
 * returns its Value. Any scheme without a case goes to postIllegalParamVal, which throws an
 * InstrumentException. The SCPIR helpers read AqpskScpir and use IsAqpskScpirLow to choose between
 * the plain and ScpirHigh AQPSK limit. The class keeps no state, so all data lives in the
 * dictionary passed to each call.
 */
using System;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Utility class for post profile and limit updates
    /// </summary>
    public static class EdgeEvmUtilities
    {
        #region Methods
        #region BTS Normal NSR
        /// <summary>
        /// Set RMS EVM Limit for BTS Normal NSR test
        /// </summary>
        /// <param name="modScheme">Modulation Scheme parameter</param>
        /// <param name="limit">The limit to set</param>
        /// <param name="dic">IDataDictionary instance</param>
        public static void SetBtsNormalNsrRmsEvmLimit(GsmModSchemeType modScheme, double limit, IDataDictionary dic)
        {
            // Starts as null so that the write below is skipped when SafeGet yields null. The
            // default branch never reaches that write because postIllegalParamVal always throws.
            IDoubleParameter limitParam = null;
            switch (modScheme)
            {
                case GsmModSchemeType.QAM16:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam16");
                    break;
                case GsmModSchemeType.QAM32:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam32");
                    break;
                // DAQPSK and DBPSK fall through to one shared AQPSK limit, so setting either
                // overwrites the value the other reads.
                case GsmModSchemeType.DAQPSK:
                case GsmModSchemeType.DBPSK:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpsk");
                    break;                
                case GsmModSchemeType.AqpskScpirHigh:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpskScpirHigh");
                    break;                
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
            if (limitParam != null)
                limitParam.Value = limit;
        }
        /// <summary>
        /// Get RMS EVM Limit for BTS Normal NSR test
        /// </summary>
        /// <param name="modScheme">Modulation Scheme parameter</param>
        /// <param name="dic"> IDataDictionary instance </param>
        /// <return>the limit to get</return>
        public static double GetBtsNormalNsrRmsEvmLimit(GsmModSchemeType modScheme, IDataDictionary dic)
        {
            // Uses the same key mapping as the setter above, so a value written for one scheme is
            // read back through the same key. For example, writing 7.0 for DBPSK and then reading
            // for DAQPSK returns 7.0.
            IDoubleParameter limParam;
            switch (modScheme)
            {
                case GsmModSchemeType.QAM16:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam16");
                    break;
                case GsmModSchemeType.QAM32:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam32");
                    break;
                case GsmModSchemeType.DAQPSK:
                case GsmModSchemeType.DBPSK:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpsk");
                    break;
                case GsmModSchemeType.AqpskScpirHigh:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpskScpirHigh");
                    break;                
                // This return satisfies the compiler's definite-assignment check on limParam and
                // is never reached, since postIllegalParamVal always throws. Value is read below
                // without a null check.
                default:
                    postIllegalParamVal(modScheme);
                    return 0;
            }
            return limParam.Value;
        }
        #endregion

        #region BTS Extreme NSR
        /// <summary>
        /// Set RMS EVM Limit for BTS Extreme NSR test
        /// </summary>
        /// <param name="modScheme">Modulation Scheme parameter</param>
        /// <param name="limit">The limit to set</param>
        /// <param name="dic">IDataDictionary instance</param>
        public static void SetBtsExtremeNsrRmsEvmLimit(GsmModSchemeType modScheme, double limit, IDataDictionary dic)
        {
            // Same mapping as the Normal setter but with Extreme keys. The four switches here must
            // stay in step when a scheme is added.
            IDoubleParameter limitParam = null;
            switch (modScheme)
            {
                case GsmModSchemeType.QAM16:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam16");
                    break;
                case GsmModSchemeType.QAM32:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam32");
                    break;
                case GsmModSchemeType.DAQPSK:
                case GsmModSchemeType.DBPSK:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpsk");
                    break;                
                case GsmModSchemeType.AqpskScpirHigh:
                    limitParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpskScpirHigh");
                    break;                
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
            if (limitParam != null)
                limitParam.Value = limit;
        }
        /// <summary>
        /// Get RMS EVM Limit for BTS Extreme NSR test
        /// </summary>
        /// <param name="modScheme">Modulation Scheme parameter</param>
        /// <param name="dic"> IDataDictionary instance </param>
        /// <return>the limit to get</return>
        public static double GetBtsExtremeNsrRmsEvmLimit(GsmModSchemeType modScheme, IDataDictionary dic)
        {
            // Extreme getter, which pairs with the setter above through the same key table.
            IDoubleParameter limParam;
            switch (modScheme)
            {
                case GsmModSchemeType.QAM16:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam16");
                    break;
                case GsmModSchemeType.QAM32:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam32");
                    break;
                case GsmModSchemeType.DAQPSK:
                case GsmModSchemeType.DBPSK:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpsk");
                    break;
                case GsmModSchemeType.AqpskScpirHigh:
                    limParam = dic.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpskScpirHigh");
                    break;                
                default:
                    postIllegalParamVal(modScheme);
                    return 0;
            }
            return limParam.Value;
        }
        #endregion

        /// <summary>
        /// Treats SCPIR as low when its magnitude is at most 8, so the test is symmetric about
        /// zero: -8 and 8 give true, while 8.5 and -9 give false. Value is read with no null check.
        /// </summary>
        public static bool IsAqpskScpirLow(IDataDictionary dict)
        {
            IDoubleParameter ScpirValue =
                dict.SafeGet<IDoubleParameter>("AqpskScpir");
            return Math.Abs(ScpirValue.Value) <= 8;
        }
            
        /// <summary>
        /// Chooses the AQPSK limit from the SCPIR value alone, not from a modulation scheme. It
        /// returns the parameter object, so callers can read or write it. It reaches the same two
        /// keys that the Normal setter maps from DAQPSK/DBPSK and AqpskScpirHigh.
        /// </summary>
        public static IDoubleParameter GetLimitEvmRmsBtsNormalNsrAqpskParam(IDataDictionary dict)
        {
            if (IsAqpskScpirLow(dict))
                return dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpsk");
            return dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpskScpirHigh");
        }
            
        /// <summary>
        /// Extreme counterpart. For example, AqpskScpir = 10 gives |10| &gt; 8, so
        /// LimitEvmRmsBtsExtremeNsrAqpskScpirHigh is returned.
        /// </summary>
        public static IDoubleParameter GetLimitEvmRmsBtsExtremeNsrAqpskParam(IDataDictionary dict)
            {
                if (IsAqpskScpirLow(dict))
                    return dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpsk");
                return dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpskScpirHigh");
            }
        #region common functions
        /// <summary>
        /// Never returns normally because it always throws, which is why the callers' default
        /// branches need only a break or a placeholder return after it.
        /// </summary>
        public static void postIllegalParamVal(Enum enumObj)
        {
            // Looks up the enum field by the value's name to read its ScpiNameAttribute. A value
            // with no named member makes ToString give digits, so GetMember finds nothing and
            // member[0] throws first.
            System.Reflection.MemberInfo[] member = enumObj.GetType().GetMember(enumObj.ToString());
            ScpiNameAttribute scpiName = (ScpiNameAttribute)System.Attribute.GetCustomAttribute(member[0], typeof(ScpiNameAttribute));
            // Carries the IllegalParameterValue status, with an inner exception whose message is
            // the attribute's MixedName followed by " is not a valid choice".
            throw new Keysight.Ccl.Api.InstrumentException(Keysight.Ccl.Api.ScpiStatusNumber.IllegalParameterValue, new Exception(scpiName.MixedName + " is not a valid choice"));    
        }
        #endregion
        #endregion
    }
}
