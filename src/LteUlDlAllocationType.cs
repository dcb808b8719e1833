using System;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Determines the Config index for an UL grant
	/// </summary>
	/// <remarks>
	/// Per 36.213, config0 determines the mapping of CCE in DL, and also adds
	/// 1 to PUCCH Index and 9 to nNRB for PUCCH.
	/// </remarks>
	public enum LteUlDlAllocationType
	{
		/// <summary>
		/// Config index / mapping zero
		/// </summary>
		[ScpiName("CONF0")]
		[EnumGuiName(UIUsage.Wide, "Alloc0Long", UIUsage.Narrow, "Alloc0Short")]
		Alloc0 = 0,
		/// <summary>
		/// Config index / mapping one
		/// </summary>
		[ScpiName("CONF1")]
		[EnumGuiName(UIUsage.Wide, "Alloc1Long", UIUsage.Narrow, "Alloc1Short")]
		Alloc1 = 1,
		/// <summary>
		/// Config index / mapping two
		/// </summary>
		[ScpiName("CONF2")]
		[EnumGuiName(UIUsage.Wide, "Alloc2Long", UIUsage.Narrow, "Alloc2Short")]
		Alloc2 = 2,
		/// <summary>
		/// Config index / mapping three
		/// </summary>
		[ScpiName("CONF3")]
		[EnumGuiName(UIUsage.Wide, "Alloc3Long", UIUsage.Narrow, "Alloc3Short")]
		Alloc3 = 3,
		/// <summary>
		/// Config index / mapping four
		/// </summary>
		[ScpiName("CONF4")]
		[EnumGuiName(UIUsage.Wide, "Alloc4Long", UIUsage.Narrow, "Alloc4Short")]
		Alloc4 = 4,
		/// <summary>
		/// Config index / mapping five
		/// </summary>
		[ScpiName("CONF5")]
		[EnumGuiName(UIUsage.Wide, "Alloc5Long", UIUsage.Narrow, "Alloc5Short")]
		Alloc5 = 5,
		/// <summary>
		/// Config index / mapping six
		/// </summary>
		[ScpiName("CONF6")]
		[EnumGuiName(UIUsage.Wide, "Alloc6Long", UIUsage.Narrow, "Alloc6Short")]
		Alloc6 = 6,
	}
}
