/*
 * Gives typed access to the string resources stored in this assembly under the name
 * ServerLib.Properties.Resources. ResourceManager is built on first use and reused, Culture
 * chooses the culture for lookups, and UpdateInfo reads the entry named UpdateInfo through both.
 */
namespace ServerLib.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Built on first access and kept in resourceMan, so later reads return the same
                // manager.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ServerLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Null until set, in which case ResourceManager looks up strings with the current
                // UI culture.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string UpdateInfo {
            get {
                // Returns null when no UpdateInfo entry exists for the culture or its fallbacks.
                return ResourceManager.GetString("UpdateInfo", resourceCulture);
            }
        }
    }
}
