namespace jalvano.Properties {
    /// <summary>
    ///   En strongly-typed ressourceklasse til at foretage s¯gninger i lokaliserede strenge mv.
    /// </summary>
    // Denne klasse blev genereret automatisk af klassen StronglyTypedResourceBuilder
    // via v‘rkt¯jet ResGen eller Visual Studio.
    // Hvis du vil ÷ge eller fjerne medlemmer, skal du redigere .ResX-filen 
    // og derefter genk¯re ResGen med parameteren /str eller helt regenerere dit VS-projekt.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Filled on first use of ResourceManager and reused after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// When this is null, lookups use the current UI culture of the thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returnerer den cachelagrede ResourceManager-forekomst, der anvendes af denne klasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // There is no lock, so two threads that race here may each build a manager. Both
                // load the same resources, so either one works.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the namespace and file of the embedded .resx, or
                    // every lookup returns null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ipoffice.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Tilsides¾tter CurrentUICulture-egenskaben for den aktuelle trÕd for alle
        ///   ressource¿j hvor ressourcen ikke kunne findes.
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
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Calender {
            get {
                // Each getter reads the bitmap through the shared manager with the culture set in
                // Culture. A missing name gives null, and a resource of another type makes the
                // cast throw.
                object obj = ResourceManager.GetObject("Calender", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Cancel_Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Cancel_Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap cancel_porting {
            get {
                object obj = ResourceManager.GetObject("cancel_porting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap contacts {
            get {
                object obj = ResourceManager.GetObject("contacts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap copy {
            get {
                object obj = ResourceManager.GetObject("copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Csv_16 {
            get {
                object obj = ResourceManager.GetObject("Csv_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Debug {
            get {
                object obj = ResourceManager.GetObject("Debug", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap del1 {
            get {
                object obj = ResourceManager.GetObject("del1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap document_settings32x32 {
            get {
                object obj = ResourceManager.GetObject("document_settings32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Email_icon {
            get {
                object obj = ResourceManager.GetObject("Email_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap ezgif_com_crop {
            get {
                object obj = ResourceManager.GetObject("ezgif_com_crop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap fail_icon {
            get {
                object obj = ResourceManager.GetObject("fail_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap garfi {
            get {
                object obj = ResourceManager.GetObject("garfi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap icon_loading {
            get {
                // The resource name has a hyphen, so it differs from the property name; renaming
                // one without the other breaks the lookup.
                object obj = ResourceManager.GetObject("icon-loading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Login {
            get {
                object obj = ResourceManager.GetObject("Login", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Ok_icon {
            get {
                object obj = ResourceManager.GetObject("Ok_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap paste_32x32 {
            get {
                object obj = ResourceManager.GetObject("paste_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Pause_Normal_Red_icon {
            get {
                object obj = ResourceManager.GetObject("Pause_Normal_Red_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Play_1_Hot_icon {
            get {
                object obj = ResourceManager.GetObject("Play_1_Hot_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap reschedule {
            get {
                object obj = ResourceManager.GetObject("reschedule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap SaveAs {
            get {
                object obj = ResourceManager.GetObject("SaveAs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap settings {
            get {
                object obj = ResourceManager.GetObject("settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap Setup {
            get {
                object obj = ResourceManager.GetObject("Setup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap StatusOK_cyan_256x {
            get {
                object obj = ResourceManager.GetObject("StatusOK_cyan_256x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap User_Group_2x {
            get {
                // The resource name has a space and an at sign that the property name cannot hold;
                // the two names must stay in step.
                object obj = ResourceManager.GetObject("User Group@2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SŠger en tidligere ikke kendt ressource, som tilder 
        ///   &lt;System.Drawing.Bitmap&gt;.
        /// </summary>
        internal static System.Drawing.Bitmap waiting {
            get {
                object obj = ResourceManager.GetObject("waiting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
