namespace BriroDor.Measurements.CodeDomainWcdma
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Contains static string names for measurement data.
	/// </summary>
	[DesignerCategory("")]
	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public class DisplayNameStrings
	{
		/// <summary>
		/// YScaleDiv string
		/// </summary>
		public static readonly string YScaleDiv = "CdpYScaleDiv";
		/// <summary>
		/// YScaleRef string
		/// </summary>
		public static readonly string YScaleRef = "CdpYScaleRef";
		/// <summary>
		/// YScaleRefPos string
		/// </summary>
		public static readonly string YScaleRefPos = "CdpYScaleRefPos";
		/// <summary>
		/// YScaleAuto string
		/// </summary>
		public static readonly string YScaleAuto = "CdpYScaleAuto";
		/// <summary>
		/// XScaleDiv string
		/// </summary>
		public static readonly string XScaleDiv = "CdpXScaleDiv";
		/// <summary>
		/// XScaleRef string
		/// </summary>
		public static readonly string XScaleRef = "CdpXScaleRef";
		/// <summary>
		/// XScaleRefPos string
		/// </summary>
		public static readonly string XScaleRefPos = "CdpXScaleRefPos";
		/// <summary>
		/// XScaleAuto string
		/// </summary>
		public static readonly string XScaleAuto = "CdpXScaleAuto";
		/// <summary>
		/// CodeSpan string
		/// </summary>
		public static readonly string CodeSpan = "CdpCodeSpan";
		/// <summary>
		/// StartCodeNumber string
		/// </summary>
		public static readonly string StartCodeNumber = "CdpStartCodeNumber";
		/// <summary>
		/// StopCodeNumber string
		/// </summary>
		public static readonly string StopCodeNumber = "CdpStopCodeNumber";
		/// <summary>
		/// Expand string
		/// </summary>
		public static readonly string Expand = "CdpExpand";
		/// <summary>
		/// "NONE" string
		/// </summary>
		public static readonly string NONE = "NONE";
		/// <summary>
		/// CodeDomainPower1 string
		/// </summary>
		public static readonly string CodeDomainPower1 = "CodeDomainPower1";
		/// <summary>
		/// CodeDomainPower2 string
		/// </summary>
		public static readonly string CodeDomainPower2 = "CodeDomainPower2";
		/// <summary>
		/// CodeDomainPower3 string
		/// </summary>
		public static readonly string CodeDomainPower3 = "CodeDomainPower3";
		/// <summary>
		/// CodeDomainPower4 string
		/// </summary>
		public static readonly string CodeDomainPower4 = "CodeDomainPower4";
		/// <summary>
		/// CodeDomainError string
		/// </summary>
		public static readonly string CodeDomainError = "CodeDomainError";
		/// <summary>
		/// MagErrorInSymbol string
		/// </summary>
		public static readonly string MagErrorInSymbol = "MagErrorInSymbol";
		/// <summary>
		/// PhaseErrorInSymbol string
		/// </summary>
		public static readonly string PhaseErrorInSymbol = "PhaseErrorInSymbol";
		/// <summary>
		/// EvmInSymbol string
		/// </summary>
		public static readonly string EvmInSymbol = "EvmInSymbol";
		/// <summary>
		/// SymbolPower1 string
		/// </summary>
		public static readonly string SymbolPower1 = "SymbolPower1";
		/// <summary>
		/// SymbolPower2 string
		/// </summary>
		public static readonly string SymbolPower2 = "SymbolPower2";
		/// <summary>
		/// SymbolPower3 string
		/// </summary>
		public static readonly string SymbolPower3 = "SymbolPower3";
		/// <summary>
		/// CodeDomainComposite string
		/// </summary>
		public static readonly string CodeDomainComposite = "CodeDomainComposite";
        /// <summary>
        /// CodeDomainCompositeSymbolRate string
        /// </summary>
        public static readonly string CodeDomainCompositeSymbolRate = "CodeDomainCompositeSymbolRate";
        /// <summary>
        /// ChipPowerComposite string
        /// </summary>
        public static readonly string ChipPowerComposite = "ChipPowerComposite";
	}
}
