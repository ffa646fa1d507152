namespace RalveTor.Communicator.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalveTor.Communicator.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Category_EngineerDevice {
            get {
                return ResourceManager.GetString("Category_EngineerDevice", resourceCulture);
            }
        }
        
        internal static string Category_EngineerPort {
            get {
                return ResourceManager.GetString("Category_EngineerPort", resourceCulture);
            }
        }
        
        internal static string Category_EthernetCommunication {
            get {
                return ResourceManager.GetString("Category_EthernetCommunication", resourceCulture);
            }
        }
        
        internal static string Category_EthernetDevice {
            get {
                return ResourceManager.GetString("Category_EthernetDevice", resourceCulture);
            }
        }
        
        internal static string Category_SerialCommunication {
            get {
                return ResourceManager.GetString("Category_SerialCommunication", resourceCulture);
            }
        }
        
        internal static string Category_SerialDevice {
            get {
                return ResourceManager.GetString("Category_SerialDevice", resourceCulture);
            }
        }
        
        internal static string Category_SerialPort {
            get {
                return ResourceManager.GetString("Category_SerialPort", resourceCulture);
            }
        }
        
        internal static string CommErrorType_CheckSumErrorMessage {
            get {
                return ResourceManager.GetString("CommErrorType_CheckSumErrorMessage", resourceCulture);
            }
        }
        
        internal static string CommErrorType_NAKErrorMessage {
            get {
                return ResourceManager.GetString("CommErrorType_NAKErrorMessage", resourceCulture);
            }
        }
        
        internal static string CommErrorType_ReadCommandErrorMessage {
            get {
                return ResourceManager.GetString("CommErrorType_ReadCommandErrorMessage", resourceCulture);
            }
        }
        
        internal static string CommErrorType_TimeoutErrorMessage {
            get {
                return ResourceManager.GetString("CommErrorType_TimeoutErrorMessage", resourceCulture);
            }
        }
        
        internal static string CommunicateType_Engineering {
            get {
                return ResourceManager.GetString("CommunicateType_Engineering", resourceCulture);
            }
        }
        
        internal static string CommunicateType_Ethernet {
            get {
                return ResourceManager.GetString("CommunicateType_Ethernet", resourceCulture);
            }
        }
        
        internal static string CommunicateType_Serial {
            get {
                return ResourceManager.GetString("CommunicateType_Serial", resourceCulture);
            }
        }
        
        internal static string CommunicateType_USB {
            get {
                return ResourceManager.GetString("CommunicateType_USB", resourceCulture);
            }
        }
        
        internal static string Communication_FailedRecivePortConnect {
            get {
                return ResourceManager.GetString("Communication_FailedRecivePortConnect", resourceCulture);
            }
        }
        
        internal static string Communication_FailedSendCommand {
            get {
                return ResourceManager.GetString("Communication_FailedSendCommand", resourceCulture);
            }
        }
        
        internal static string Communication_FailedSendPortConnect {
            get {
                return ResourceManager.GetString("Communication_FailedSendPortConnect", resourceCulture);
            }
        }
        
        internal static string Communication_FailedUSBConnect {
            get {
                return ResourceManager.GetString("Communication_FailedUSBConnect", resourceCulture);
            }
        }
        
        internal static string Description_Baudrate {
            get {
                return ResourceManager.GetString("Description_Baudrate", resourceCulture);
            }
        }
        
        internal static string Description_DataBits {
            get {
                return ResourceManager.GetString("Description_DataBits", resourceCulture);
            }
        }
        
        internal static string Description_DeviceNo {
            get {
                return ResourceManager.GetString("Description_DeviceNo", resourceCulture);
            }
        }
        
        internal static string Description_IPAddress {
            get {
                return ResourceManager.GetString("Description_IPAddress", resourceCulture);
            }
        }
        
        internal static string Description_Parity {
            get {
                return ResourceManager.GetString("Description_Parity", resourceCulture);
            }
        }
        
        internal static string Description_PortNo {
            get {
                return ResourceManager.GetString("Description_PortNo", resourceCulture);
            }
        }
        
        internal static string Description_Protocol {
            get {
                return ResourceManager.GetString("Description_Protocol", resourceCulture);
            }
        }
        
        internal static string Description_RetryCount {
            get {
                return ResourceManager.GetString("Description_RetryCount", resourceCulture);
            }
        }
        
        internal static string Description_StopBits {
            get {
                return ResourceManager.GetString("Description_StopBits", resourceCulture);
            }
        }
        
        internal static string Description_TCPPortNo {
            get {
                return ResourceManager.GetString("Description_TCPPortNo", resourceCulture);
            }
        }
        
        internal static string Description_Timeout {
            get {
                return ResourceManager.GetString("Description_Timeout", resourceCulture);
            }
        }
        
        internal static string Description_TimeoutTime {
            get {
                return ResourceManager.GetString("Description_TimeoutTime", resourceCulture);
            }
        }
        
        internal static string Ethernet_ReceiveCommandFormat {
            get {
                return ResourceManager.GetString("Ethernet_ReceiveCommandFormat", resourceCulture);
            }
        }
        
        internal static string Ethernet_SendCommandFormat {
            get {
                return ResourceManager.GetString("Ethernet_SendCommandFormat", resourceCulture);
            }
        }
        
        internal static string Property_Baudrate {
            get {
                return ResourceManager.GetString("Property_Baudrate", resourceCulture);
            }
        }
        
        internal static string Property_DataBits {
            get {
                return ResourceManager.GetString("Property_DataBits", resourceCulture);
            }
        }
        
        internal static string Property_IPAddress {
            get {
                return ResourceManager.GetString("Property_IPAddress", resourceCulture);
            }
        }
        
        internal static string Property_Parity {
            get {
                return ResourceManager.GetString("Property_Parity", resourceCulture);
            }
        }
        
        internal static string Property_PortNo {
            get {
                return ResourceManager.GetString("Property_PortNo", resourceCulture);
            }
        }
        
        internal static string Property_Protocol {
            get {
                return ResourceManager.GetString("Property_Protocol", resourceCulture);
            }
        }
        
        internal static string Property_RetryCount {
            get {
                return ResourceManager.GetString("Property_RetryCount", resourceCulture);
            }
        }
        
        internal static string Property_StopBits {
            get {
                return ResourceManager.GetString("Property_StopBits", resourceCulture);
            }
        }
        
        internal static string Property_TCPPortNo {
            get {
                return ResourceManager.GetString("Property_TCPPortNo", resourceCulture);
            }
        }
        
        internal static string Property_Timeout {
            get {
                return ResourceManager.GetString("Property_Timeout", resourceCulture);
            }
        }
        
        internal static string Property_TimeoutTime {
            get {
                return ResourceManager.GetString("Property_TimeoutTime", resourceCulture);
            }
        }
        
        internal static string Serial_ReceiveCommandFormat {
            get {
                return ResourceManager.GetString("Serial_ReceiveCommandFormat", resourceCulture);
            }
        }
        
        internal static string Serial_SendCommandFormat {
            get {
                return ResourceManager.GetString("Serial_SendCommandFormat", resourceCulture);
            }
        }
        
        internal static string USB_ReceiveCommandFormat {
            get {
                return ResourceManager.GetString("USB_ReceiveCommandFormat", resourceCulture);
            }
        }
        
        internal static string USB_SendCommandFormat {
            get {
                return ResourceManager.GetString("USB_SendCommandFormat", resourceCulture);
            }
        }
    }
}
