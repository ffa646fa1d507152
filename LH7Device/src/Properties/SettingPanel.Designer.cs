namespace LH7Device.Properties
{
    /// <summary>
    ///   Strongly typed resource class for the texts of the SettingPanel panel.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SettingPanel
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SettingPanel()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LH7Device.Properties.SettingPanel", typeof(SettingPanel).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string Node_Title
        {
            get
            {
                return ResourceManager.GetString("Node_Title", resourceCulture);
            }
        }

        internal static string Header_Protocol
        {
            get
            {
                return ResourceManager.GetString("Header_Protocol", resourceCulture);
            }
        }

        internal static string Header_Baudrate
        {
            get
            {
                return ResourceManager.GetString("Header_Baudrate", resourceCulture);
            }
        }

        internal static string Header_Character
        {
            get
            {
                return ResourceManager.GetString("Header_Character", resourceCulture);
            }
        }

        internal static string Header_SetDeviceID
        {
            get
            {
                return ResourceManager.GetString("Header_SetDeviceID", resourceCulture);
            }
        }

        internal static string Header_DeviceID
        {
            get
            {
                return ResourceManager.GetString("Header_DeviceID", resourceCulture);
            }
        }

        internal static string Header_Use
        {
            get
            {
                return ResourceManager.GetString("Header_Use", resourceCulture);
            }
        }

        internal static string Header_DeviceNo
        {
            get
            {
                return ResourceManager.GetString("Header_DeviceNo", resourceCulture);
            }
        }

        internal static string Header_CH
        {
            get
            {
                return ResourceManager.GetString("Header_CH", resourceCulture);
            }
        }

        internal static string Exception_Intermittent
        {
            get
            {
                return ResourceManager.GetString("Exception_Intermittent", resourceCulture);
            }
        }
    }
}
