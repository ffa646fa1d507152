namespace LH7Device.Properties
{
    /// <summary>
    ///   Strongly typed resource class for the texts of the FactoryMode panel.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FactoryMode
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal FactoryMode()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LH7Device.Properties.FactoryMode", typeof(FactoryMode).Assembly);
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

        internal static string Header_FactoryMode
        {
            get
            {
                return ResourceManager.GetString("Header_FactoryMode", resourceCulture);
            }
        }

        internal static string Header_RomProtect
        {
            get
            {
                return ResourceManager.GetString("Header_RomProtect", resourceCulture);
            }
        }

        internal static string Header_Initialize
        {
            get
            {
                return ResourceManager.GetString("Header_Initialize", resourceCulture);
            }
        }

        internal static string Header_CPUReset
        {
            get
            {
                return ResourceManager.GetString("Header_CPUReset", resourceCulture);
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

        internal static string Message_WriteSuccessful
        {
            get
            {
                return ResourceManager.GetString("Message_WriteSuccessful", resourceCulture);
            }
        }

        internal static string Message_WriteFailed
        {
            get
            {
                return ResourceManager.GetString("Message_WriteFailed", resourceCulture);
            }
        }

        internal static string Message_InvalidModel
        {
            get
            {
                return ResourceManager.GetString("Message_InvalidModel", resourceCulture);
            }
        }

        internal static string Message_InvalidSerial
        {
            get
            {
                return ResourceManager.GetString("Message_InvalidSerial", resourceCulture);
            }
        }
    }
}
