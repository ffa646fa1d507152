namespace CyvoNex.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the plug-in's texts and images (Resources.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CyvoNex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CommunicationConfigForm_CancelConfirm {
            get {
                return ResourceManager.GetString("CommunicationConfigForm_CancelConfirm", resourceCulture);
            }
        }

        internal static string CommunicationConfigForm_ReadError {
            get {
                return ResourceManager.GetString("CommunicationConfigForm_ReadError", resourceCulture);
            }
        }

        internal static string CommunicationConfigForm_WriteError {
            get {
                return ResourceManager.GetString("CommunicationConfigForm_WriteError", resourceCulture);
            }
        }

        internal static string Confirm_MismatchAddress {
            get {
                return ResourceManager.GetString("Confirm_MismatchAddress", resourceCulture);
            }
        }

        internal static string Confirm_MismatchModel {
            get {
                return ResourceManager.GetString("Confirm_MismatchModel", resourceCulture);
            }
        }

        internal static string Device_CSVHeader {
            get {
                return ResourceManager.GetString("Device_CSVHeader", resourceCulture);
            }
        }

        internal static string DeviceInfo_Extension {
            get {
                return ResourceManager.GetString("DeviceInfo_Extension", resourceCulture);
            }
        }

        internal static string DeviceInfo_HelpFileName {
            get {
                return ResourceManager.GetString("DeviceInfo_HelpFileName", resourceCulture);
            }
        }

        internal static string DeviceInfo_ManualFileName {
            get {
                return ResourceManager.GetString("DeviceInfo_ManualFileName", resourceCulture);
            }
        }

        internal static string EngineerForm_ConnectConfirm {
            get {
                return ResourceManager.GetString("EngineerForm_ConnectConfirm", resourceCulture);
            }
        }

        internal static string EngineerForm_WriteConfirm {
            get {
                return ResourceManager.GetString("EngineerForm_WriteConfirm", resourceCulture);
            }
        }

        internal static string EngineerForm_WriteFinished {
            get {
                return ResourceManager.GetString("EngineerForm_WriteFinished", resourceCulture);
            }
        }

        internal static string Exception_CharacterType {
            get {
                return ResourceManager.GetString("Exception_CharacterType", resourceCulture);
            }
        }

        internal static string Exception_EngineerCableNotFound {
            get {
                return ResourceManager.GetString("Exception_EngineerCableNotFound", resourceCulture);
            }
        }

        internal static string Exception_FileReadError {
            get {
                return ResourceManager.GetString("Exception_FileReadError", resourceCulture);
            }
        }

        internal static string Exception_FileWriteError {
            get {
                return ResourceManager.GetString("Exception_FileWriteError", resourceCulture);
            }
        }

        internal static string Exception_MismatchDevice {
            get {
                return ResourceManager.GetString("Exception_MismatchDevice", resourceCulture);
            }
        }

        internal static string Exception_Timeout {
            get {
                return ResourceManager.GetString("Exception_Timeout", resourceCulture);
            }
        }

        internal static string FactoryMode_NodeTitle {
            get {
                return ResourceManager.GetString("FactoryMode_NodeTitle", resourceCulture);
            }
        }

        internal static string Genral_DeviceName {
            get {
                return ResourceManager.GetString("Genral_DeviceName", resourceCulture);
            }
        }

        internal static string Message_InitializeConfirm {
            get {
                return ResourceManager.GetString("Message_InitializeConfirm", resourceCulture);
            }
        }

        internal static string Message_WriteConfirm {
            get {
                return ResourceManager.GetString("Message_WriteConfirm", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap AT {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("AT", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap AutoManual {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("AutoManual", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap collapse {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("collapse", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap DeviceLoad {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("DeviceLoad", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap DeviceSave {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("DeviceSave", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap expand {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("expand", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap initialize {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("initialize", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap lh {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("lh", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap play {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("play", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap sectionBG {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("sectionBG", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap stop {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("stop", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap switch_1 {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("switch_1", resourceCulture);
            }
        }

        internal static System.Drawing.Icon LH1 {
            get {
                return (System.Drawing.Icon)ResourceManager.GetObject("LH1", resourceCulture);
            }
        }
    }
}
