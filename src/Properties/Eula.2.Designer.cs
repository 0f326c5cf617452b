namespace MdtEnvironmentAutomation.Properties {
    /// <summary>
    ///   The rest of the Eula resource class, whose other part is in Eula.Designer.cs.
    /// </summary>
    public partial class Eula {
        
        public static string accept_agreement {
            get {
                return ResourceManager.GetString("accept_agreement", resourceCulture);
            }
        }
        
        public static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        public static string content_p1 {
            get {
                return ResourceManager.GetString("content.p1", resourceCulture);
            }
        }
        
        public static string content_p2 {
            get {
                return ResourceManager.GetString("content.p2", resourceCulture);
            }
        }
        
        public static string license_terms {
            get {
                return ResourceManager.GetString("license_terms", resourceCulture);
            }
        }
        
        public static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }
    }
}
