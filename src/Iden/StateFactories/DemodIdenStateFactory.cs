/*
 * Looks up localized display-name strings from a resource set named after this class, in the same
 * assembly. ResourceManager creates its manager on first use and reuses it afterwards. Every
 * string property passes the Culture value to GetString, so setting Culture changes the language
 * of all later lookups. Leaving Culture null lets the resource manager use the current UI culture.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.Iden.StateFactories {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DemodIdenStateFactory {
        
        /// <summary>
        /// Stays null until ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, in which case GetString resolves against the current thread's UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DemodIdenStateFactory() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built once, on the first read, and the same instance is returned
                // on every later read.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's full name, otherwise the
                    // string lookups below find no resource set.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.Measurements.Iden.StateFactories.DemodIdenStateFactory", typeof(DemodIdenStateFactory).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so a value set here applies to every property below and for all
            // callers.
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _BerLimit_DisplayName {
            get {
                // GetString returns null when the key is absent from both the chosen culture and
                // its fallbacks; the other properties below behave the same way.
                return ResourceManager.GetString("_BerLimit_DisplayName", resourceCulture);
            }
        }
        
        internal static string _FilterAlpha_DisplayName {
            get {
                return ResourceManager.GetString("_FilterAlpha_DisplayName", resourceCulture);
            }
        }
        
        internal static string _MqualLimit_DisplayName {
            get {
                return ResourceManager.GetString("_MqualLimit_DisplayName", resourceCulture);
            }
        }
        
        internal static string _ResLen_DisplayName {
            get {
                return ResourceManager.GetString("_ResLen_DisplayName", resourceCulture);
            }
        }
        
        internal static string _SearchLen_DisplayName {
            get {
                return ResourceManager.GetString("_SearchLen_DisplayName", resourceCulture);
            }
        }
        
        internal static string _Slot_DisplayName {
            get {
                return ResourceManager.GetString("_Slot_DisplayName", resourceCulture);
            }
        }
        
        internal static string _TimeScaleFactor_DisplayName {
            get {
                return ResourceManager.GetString("_TimeScaleFactor_DisplayName", resourceCulture);
            }
        }
        
        internal static string _WCarrier_DisplayName {
            get {
                return ResourceManager.GetString("_WCarrier_DisplayName", resourceCulture);
            }
        }
    }
}
