/*
 * Marks members of an enum parameter as disabled, either by naming the members to switch off or by
 * naming the only members to keep. Both methods set Enabled and DefaultEnableState to false and
 * attach the same error message to each affected member, and neither re-enables a member that was
 * already off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class DisableHelper
    {
        /// <summary>
        /// Throws ArgumentException at the first value the parameter has no member info for, and
        /// members handled before it stay disabled, so a bad list can leave the parameter partly
        /// changed.
        /// </summary>
        public static void BlacklistValues(IEnumParameter parm, IEnumerable<Enum> disabledValues, string errorMessage)
        {
            foreach (Enum val in disabledValues)
            {
                EnumMemberInfo info = parm.GetEnumMemberInfo(val);
                if (info == null)
                {
                    throw new ArgumentException("disabledValies - " + val);
                }
                info.Enabled = false;
                info.DefaultEnableState = false;
                info.DisabledErrorMessage = errorMessage;
            }
        }

        public static void WhitelistValues(IEnumParameter parm, IEnumerable<Enum> enableList, string errorMessage)
        {
            Enum[] whiteList = enableList.ToArray();
            // An empty list changes nothing, because the enum type is taken from the first
            // element.
            if (!whiteList.Any()) return;
            Type enumType = whiteList.First().GetType();
            // Every member of the enum type outside the list that the parameter lists is disabled,
            // including ones not named by the caller.
            var toDisable =
                from Enum possibleVal in enumType.GetEnumValues()
                where !whiteList.Contains(possibleVal)
                select parm.GetEnumMemberInfo(possibleVal);
            foreach(EnumMemberInfo disableVal in toDisable)
            {
                // Enum values the parameter has no member info for are skipped here rather than
                // rejected.
                if (disableVal == null) continue;
                disableVal.Enabled = false;
                disableVal.DefaultEnableState = false;
                disableVal.DisabledErrorMessage = errorMessage;
            }
            
        }
    }
}
