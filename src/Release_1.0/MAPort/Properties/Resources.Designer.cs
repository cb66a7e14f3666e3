namespace HILAPI.torneTec.MAPort.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("HILAPI.torneTec.MAPort.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CAPTURE_COULD_NOT_FETCH_DATA
        {
            get
            {
                return ResourceManager.GetString("CAPTURE_COULD_NOT_FETCH_DATA", resourceCulture);
            }
        }

        internal static string CAPTURE_COULD_NOT_SET_VARIABLES
        {
            get
            {
                return ResourceManager.GetString("CAPTURE_COULD_NOT_SET_VARIABLES", resourceCulture);
            }
        }

        internal static string CAPTURE_COULD_NOT_START_CAPTURE
        {
            get
            {
                return ResourceManager.GetString("CAPTURE_COULD_NOT_START_CAPTURE", resourceCulture);
            }
        }

        internal static string CAPTURE_COULD_NOT_STOP_CAPTURE
        {
            get
            {
                return ResourceManager.GetString("CAPTURE_COULD_NOT_STOP_CAPTURE", resourceCulture);
            }
        }

        internal static string configuration
        {
            get
            {
                return ResourceManager.GetString("configuration", resourceCulture);
            }
        }

        internal static string COULD_NOT_CREATE_CAPTURE
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_CREATE_CAPTURE", resourceCulture);
            }
        }

        internal static string COULD_NOT_CREATE_PORT_INSTANCE
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_CREATE_PORT_INSTANCE", resourceCulture);
            }
        }

        internal static string COULD_NOT_EXTRACT_SIGNALVALUE
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_EXTRACT_SIGNALVALUE", resourceCulture);
            }
        }

        internal static string COULD_NOT_GET_AVAILABLE_TASKS
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_GET_AVAILABLE_TASKS", resourceCulture);
            }
        }

        internal static string COULD_NOT_GET_AVAILABLE_VARIABLES
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_GET_AVAILABLE_VARIABLES", resourceCulture);
            }
        }

        internal static string COULD_NOT_GET_DATA_TYPE
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_GET_DATA_TYPE", resourceCulture);
            }
        }

        internal static string COULD_NOT_READ_VARIABLE_S
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_READ_VARIABLE_S", resourceCulture);
            }
        }

        internal static string COULD_NOT_WRITE_VARIABLE_S
        {
            get
            {
                return ResourceManager.GetString("COULD_NOT_WRITE_VARIABLE_S", resourceCulture);
            }
        }

        internal static string CRYPT_STRING
        {
            get
            {
                return ResourceManager.GetString("CRYPT_STRING", resourceCulture);
            }
        }

        internal static string eCOMMON_IDENTIFIER_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("eCOMMON_IDENTIFIER_NOT_FOUND", resourceCulture);
            }
        }

        internal static string eCOMMON_TASK_MP_MC_WRONG_FORMAT
        {
            get
            {
                return ResourceManager.GetString("eCOMMON_TASK_MP_MC_WRONG_FORMAT", resourceCulture);
            }
        }

        internal static string eCOMMON_VARIABLE_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("eCOMMON_VARIABLE_NOT_FOUND", resourceCulture);
            }
        }

        internal static string INTERNAL_ERROR
        {
            get
            {
                return ResourceManager.GetString("INTERNAL_ERROR", resourceCulture);
            }
        }

        internal static string MAPORT_SYSTEMTYPE_NOT_SUPPORTED_S
        {
            get
            {
                return ResourceManager.GetString("MAPORT_SYSTEMTYPE_NOT_SUPPORTED_S", resourceCulture);
            }
        }

        internal static string NO_VALID_LICENSE
        {
            get
            {
                return ResourceManager.GetString("NO_VALID_LICENSE", resourceCulture);
            }
        }
    }
}
