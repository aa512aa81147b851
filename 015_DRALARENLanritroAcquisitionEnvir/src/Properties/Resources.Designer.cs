namespace DRALAREN.Lanritro.AcquisitionEnvironment.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRALAREN.Lanritro.AcquisitionEnvironment.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel delay changed to {0}.
        /// </summary>
        internal static string ChannelDelayChanged {
            get {
                return ResourceManager.GetString("ChannelDelayChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acquisition profile {0} created.
        /// </summary>
        internal static string CreateAcquisitionProfile {
            get {
                return ResourceManager.GetString("CreateAcquisitionProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exhaust delay changed to {0}.
        /// </summary>
        internal static string ExhaustDelayChanged {
            get {
                return ResourceManager.GetString("ExhaustDelayChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flow delay of acquisition profile {0} changed to {1}.
        /// </summary>
        internal static string FlowDelayChanged {
            get {
                return ResourceManager.GetString("FlowDelayChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressurize delay changed to {0}.
        /// </summary>
        internal static string PressurizeDelayChanged {
            get {
                return ResourceManager.GetString("PressurizeDelayChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acquisition profile {0} removed.
        /// </summary>
        internal static string RemoveAcquisitionProfile {
            get {
                return ResourceManager.GetString("RemoveAcquisitionProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settling delay of acquisition profile {0} changed to {1}.
        /// </summary>
        internal static string SettlingDelayChanged {
            get {
                return ResourceManager.GetString("SettlingDelayChanged", resourceCulture);
            }
        }
    }
}
