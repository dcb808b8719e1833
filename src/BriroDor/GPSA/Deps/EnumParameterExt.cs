/*
 * Extension methods on enum and general parameters. One tests an enum value against a typed
 * expected value. The others change an enabled flag only when it differs, and write the disable
 * message only when disabling.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.GPSA.Deps
{
	public static class EnumParameterExt
	{
		public static bool ValueEquals<T>(this IEnumParameter ths, T expected) where T : struct, IComparable, IFormattable
		{
			if (ths.Value == null)
			{
				return false; // not expecting any value to be passed as null.
			}
			// The boxed value must be exactly of type T, so a value of a different enum type with
			// the same number still returns false.
			if (ths.Value.GetType() != typeof(T))
			{
				return false;
			}
			return ((T)ths.Value).Equals(expected);
		}

		public static void SetEnableIfNeeded(this IParameter parm, bool newEnable, string disableMessage)
		{
			StateHelpers.SetEnableIfNeeded(parm, newEnable, disableMessage);
		}

		public static void SetElementEnableIfNeeded(this IEnumParameter parm, Enum val, bool newEnable, string disableMessage)
		{
			EnumMemberInfo info = parm.GetEnumMemberInfo(val);
			if (info.Enabled == newEnable)
			{
				return;
			}
			info.Enabled = newEnable;
			if (!newEnable)
			{
				info.DisabledErrorMessage = disableMessage;
			}
		}
	}
}
