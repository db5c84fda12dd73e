namespace xAnime.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("xAnime.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string EncodingAudio1pass {
            get {
                return ResourceManager.GetString("EncodingAudio1pass", resourceCulture);
            }
        }

        internal static string EncodingAudio2pass {
            get {
                return ResourceManager.GetString("EncodingAudio2pass", resourceCulture);
            }
        }
        
        internal static string EncodingCanceled {
            get {
                return ResourceManager.GetString("EncodingCanceled", resourceCulture);
            }
        }
        
        internal static string EncodingCompleted {
            get {
                return ResourceManager.GetString("EncodingCompleted", resourceCulture);
            }
        }
        
        internal static string EncodingFormatNotSupported {
            get {
                return ResourceManager.GetString("EncodingFormatNotSupported", resourceCulture);
            }
        }
        
        internal static string EncodingMuxing {
            get {
                return ResourceManager.GetString("EncodingMuxing", resourceCulture);
            }
        }
        
        internal static string EncodingStarted {
            get {
                return ResourceManager.GetString("EncodingStarted", resourceCulture);
            }
        }
        
        internal static string EncodingVideo1pass {
            get {
                return ResourceManager.GetString("EncodingVideo1pass", resourceCulture);
            }
        }
        
        internal static string EncodingVideo2pass {
            get {
                return ResourceManager.GetString("EncodingVideo2pass", resourceCulture);
            }
        }
        
        internal static string ErrorAudio {
            get {
                return ResourceManager.GetString("ErrorAudio", resourceCulture);
            }
        }
        
        internal static string ErrorEncoding {
            get {
                return ResourceManager.GetString("ErrorEncoding", resourceCulture);
            }
        }
        
        internal static string ErrorVideo {
            get {
                return ResourceManager.GetString("ErrorVideo", resourceCulture);
            }
        }
        
        internal static string FileListEmpty {
            get {
                return ResourceManager.GetString("FileListEmpty", resourceCulture);
            }
        }
        
        internal static string FileListProcessed {
            get {
                return ResourceManager.GetString("FileListProcessed", resourceCulture);
            }
        }
        
        internal static string FileMissing {
            get {
                return ResourceManager.GetString("FileMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon xAnime_ico {
            get {
                object obj = ResourceManager.GetObject("xAnime_ico", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
