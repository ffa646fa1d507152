namespace LH7Device.Properties
{
    /// <summary>
    ///   Strongly typed resource class for the texts of the Device panel.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Device
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Device()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LH7Device.Properties.Device", typeof(Device).Assembly);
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

        internal static string Header_Model
        {
            get
            {
                return ResourceManager.GetString("Header_Model", resourceCulture);
            }
        }

        internal static string Header_Serial
        {
            get
            {
                return ResourceManager.GetString("Header_Serial", resourceCulture);
            }
        }

        internal static string Header_Hardware
        {
            get
            {
                return ResourceManager.GetString("Header_Hardware", resourceCulture);
            }
        }

        internal static string Header_Software
        {
            get
            {
                return ResourceManager.GetString("Header_Software", resourceCulture);
            }
        }

        internal static string Header_MainCPU
        {
            get
            {
                return ResourceManager.GetString("Header_MainCPU", resourceCulture);
            }
        }

        internal static string Header_SubCPU
        {
            get
            {
                return ResourceManager.GetString("Header_SubCPU", resourceCulture);
            }
        }
    }
}
