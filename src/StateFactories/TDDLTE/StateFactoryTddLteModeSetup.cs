/*
 * Gives typed static access to localized display strings for this mode setup: ResourceManager
 * builds one manager over the resource named after this class on first use and keeps it in a
 * static field, and each string property looks up its key through it using the culture held in
 * Culture.
 */
namespace BriroDor.Measurements.StateFactories.TDDLTE
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class StateFactoryTddLteModeSetup
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StateFactoryTddLteModeSetup()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created only on first access and reused by every later lookup.
                if (resourceMan == null)
                {
                    global::System.Resources.ResourceManager tmp = new global::System.Resources.ResourceManager("BriroDor.Measurements.StateFactories.TDDLTE.StateFactoryTddLteModeSetup", typeof(StateFactoryTddLteModeSetup).Assembly);
                    resourceMan = tmp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            // While this stays null, ResourceManager picks the current UI culture for each lookup.
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        internal static string _MeasIntSlot_DisplayName
        {
            // GetString returns null when the key is not present in the resources.
            get { return ResourceManager.GetString("_MeasIntSlot_DisplayName", resourceCulture); }
        }
        internal static string _MeasIntSlot_FormattedValueSuffix
        {
            get { return ResourceManager.GetString("_MeasIntSlot_FormattedValueSuffix", resourceCulture); }
        }
        internal static string _MeasIntSym_FormattedValueSuffix
        {
            get { return ResourceManager.GetString("_MeasIntSym_FormattedValueSuffix", resourceCulture); }
        }
    }
}
