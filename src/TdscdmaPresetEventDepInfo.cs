using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
/// <summary>
/// Control dependency class for corresponding dependency info
/// </summary>
public class TdscdmaPresetEventDepInfo : DependencyInfo
{
	/// <summary>
	/// Presetted drives OnChanged, letting the Y-axis unit dependency reset after a preset.
	/// </summary>
	public TdscdmaPresetEventDepInfo(MeasurementBase meas)
	{
		meas.ParentApplication.Presetted += OnChanged;
	}

	public TdscdmaPresetEventDepInfo(IApplication app)
	{
		app.Presetted += OnChanged;
	}
}

}
