/*
 * Holds a fixed set of string keys: one per marker setting or marker-related flag, and one per
 * graph. Each value is spelled exactly like its field name. The class has only static readonly
 * string fields and no methods, so callers read the keys directly without creating an instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows.Forms;

namespace BriroDor.Measurements.Cdp1xEvdo
{
[DesignerCategory("")]
public class RLNameStringMarker
{
	#region Marker name strings
	/// <summary>
	/// Because these are static readonly rather than const, other assemblies read the value at run
	/// time instead of copying it in at build time, so changing a string here reaches them without
	/// rebuilding them.
	/// </summary>
	public static readonly string MarkerXPosition = "MarkerXPosition";
	public static readonly string MarkerAbsXPosition = "MarkerAbsXPosition";
	public static readonly string MarkerXIndex =  "MarkerXIndex";
	public static readonly string MarkerYPosition = "MarkerYPosition";
	public static readonly string MarkerState = "MarkerState";
	public static readonly string SelectedMarker = "SelectedMarker";
	public static readonly string MarkerType = "MarkerType";
	public static readonly string MarkerTrace = "MarkerTrace";
	public static readonly string MarkerRefTrace = "MarkerRefTrace";
	public static readonly string MarkerCoupling = "MarkerCoupling";
	public static readonly string MarkerAOff = "MarkerAOff";
	public static readonly string MarkerInSymbol = "MarkerInSymbol";
	public static readonly string IsAnyMarkerOn = "IsAnyMarkerOn";
	public static readonly string IsMarkerFctnOn = "IsMarkerFctnOn";
	public static readonly string FakeCenterFreq = "FakeCenterFreq";
	public static readonly string FakeSpan = "FakeSpan";
	public static readonly string FakeMarkerTrace = "FakeMarkerTrace";
	public static readonly string ContinuousPeakSearch = "ContinuousPeakSearch";
	//graph names
	public static readonly string GraphCodeDomainPower = "GraphCodeDomainPower";
	/// <summary>
	/// Renaming one of these fields leaves its string unchanged, so the field name and its value
	/// can drift apart unless both are edited together.
	/// </summary>
	public static readonly string GraphCodeDomainMetrics = "GraphCodeDomainMetrics";
	public static readonly string GraphCodeDomainError = "GraphCodeDomainError";
	public static readonly string GraphSymbolMagError = "GraphSymbolMagError";
	public static readonly string GraphSymbolPhaseError = "GraphSymbolPhaseError";
	public static readonly string GraphSymbolEvm = "GraphSymbolEvm";
	public static readonly string GraphSymbolMetrics = "GraphSymbolMetrics";
	public static readonly string GraphSymbolPower = "GraphSymbolPower";
	public static readonly string GraphSlotPower = "GraphSlotPower";
	public static readonly string GraphChipPower = "GraphChipPower";
	public static readonly string GraphIqPolar = "GraphIqPolar";
	public static readonly string GraphDemodBits = "GraphDemodBits";
	#endregion // Marker name strings
}
}
