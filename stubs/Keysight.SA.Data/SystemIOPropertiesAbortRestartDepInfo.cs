// Stand-in for the host platform's data model: SystemIOPropertiesAbortRestartDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// Adjust only raises OnAdjust, and the constructor ignores its measurement argument.
    /// </summary>
    public class SystemIOPropertiesAbortRestartDepInfo : global::Common.DR.DependencyInfo
    {
        public SystemIOPropertiesAbortRestartDepInfo(global::BriroDor.Application.IMeasurement measurement) { }
        public event global::System.EventHandler OnAdjust;
        public override void Adjust() { OnAdjust?.Invoke(this, global::System.EventArgs.Empty); }
    }
}
