namespace SelleZo.Properties
{
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelleZo.Properties.Resources", typeof(Resources).Assembly);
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

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap closeHS
        {
            get
            {
                object obj = ResourceManager.GetObject("closeHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The current parameters will be replaced. Do you want to save them first?.
        /// </summary>
        internal static string Confirm_ClearParameter
        {
            get
            {
                return ResourceManager.GetString("Confirm_ClearParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workspace will be closed. Do you want to save it first?.
        /// </summary>
        internal static string Confirm_ClearWorkSpace
        {
            get
            {
                return ResourceManager.GetString("Confirm_ClearWorkSpace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A device with the same address exists. Do you want to replace it?.
        /// </summary>
        internal static string Confirm_OverwriteDevice
        {
            get
            {
                return ResourceManager.GetString("Confirm_OverwriteDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read the settings from the added devices?.
        /// </summary>
        internal static string Confirm_ReadAddDevice
        {
            get
            {
                return ResourceManager.GetString("Confirm_ReadAddDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read the settings from the device?.
        /// </summary>
        internal static string Confirm_ReadDevice
        {
            get
            {
                return ResourceManager.GetString("Confirm_ReadDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove {0}?.
        /// </summary>
        internal static string Confirm_RemoveDevice
        {
            get
            {
                return ResourceManager.GetString("Confirm_RemoveDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CopyHS
        {
            get
            {
                object obj = ResourceManager.GetObject("CopyHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CutHS
        {
            get
            {
                object obj = ResourceManager.GetObject("CutHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to WorkSpace.
        /// </summary>
        internal static string Default_WorkSpaceName
        {
            get
            {
                return ResourceManager.GetString("Default_WorkSpaceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DeleteHS
        {
            get
            {
                object obj = ResourceManager.GetObject("DeleteHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap device_add
        {
            get
            {
                object obj = ResourceManager.GetObject("device_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding address {0} ({1})....
        /// </summary>
        internal static string Device_Adding
        {
            get
            {
                return ResourceManager.GetString("Device_Adding", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The current devices will be replaced by the search results..
        /// </summary>
        internal static string Device_AllAddConfirm
        {
            get
            {
                return ResourceManager.GetString("Device_AllAddConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Communicating with the device. Please wait..
        /// </summary>
        internal static string Device_Creating
        {
            get
            {
                return ResourceManager.GetString("Device_Creating", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No device was found..
        /// </summary>
        internal static string Device_NotExist
        {
            get
            {
                return ResourceManager.GetString("Device_NotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap device_remove
        {
            get
            {
                object obj = ResourceManager.GetObject("device_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating address {0} ({1})....
        /// </summary>
        internal static string Device_Updating
        {
            get
            {
                return ResourceManager.GetString("Device_Updating", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap down
        {
            get
            {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap eng
        {
            get
            {
                object obj = ResourceManager.GetObject("eng", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The communication could not be stopped..
        /// </summary>
        internal static string Engineer_CannotStoped
        {
            get
            {
                return ResourceManager.GetString("Engineer_CannotStoped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monitoring stops while the engineering form is open. Do you want to continue?.
        /// </summary>
        internal static string Engineer_Confirm
        {
            get
            {
                return ResourceManager.GetString("Engineer_Confirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to read file..
        /// </summary>
        internal static string Exception_FileReadError
        {
            get
            {
                return ResourceManager.GetString("Exception_FileReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to write to file..
        /// </summary>
        internal static string Exception_FileWriteError
        {
            get
            {
                return ResourceManager.GetString("Exception_FileWriteError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The device refused an invalid parameter..
        /// </summary>
        internal static string Exception_InvalidParameter
        {
            get
            {
                return ResourceManager.GetString("Exception_InvalidParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The device refused a value that is out of range..
        /// </summary>
        internal static string Exception_OutofRangeParameter
        {
            get
            {
                return ResourceManager.GetString("Exception_OutofRangeParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The device is busy. Please try again..
        /// </summary>
        internal static string Exception_RetryDevice
        {
            get
            {
                return ResourceManager.GetString("Exception_RetryDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to .csv.
        /// </summary>
        internal static string Export_Extension
        {
            get
            {
                return ResourceManager.GetString("Export_Extension", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0:yyyyMMddHHmmss}.csv.
        /// </summary>
        internal static string Export_FileNameFormat
        {
            get
            {
                return ResourceManager.GetString("Export_FileNameFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CSV file (*.csv)|*.csv.
        /// </summary>
        internal static string Export_Filter
        {
            get
            {
                return ResourceManager.GetString("Export_Filter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string Export_Title
        {
            get
            {
                return ResourceManager.GetString("Export_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap exportHS
        {
            get
            {
                object obj = ResourceManager.GetObject("exportHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parameter file (*{0})|*{0}.
        /// </summary>
        internal static string FileDialog_Filter
        {
            get
            {
                return ResourceManager.GetString("FileDialog_Filter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to load the workspace..
        /// </summary>
        internal static string FileIO_ReadError
        {
            get
            {
                return ResourceManager.GetString("FileIO_ReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to save the workspace..
        /// </summary>
        internal static string FileIO_WriteError
        {
            get
            {
                return ResourceManager.GetString("FileIO_WriteError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SelleZo.
        /// </summary>
        internal static string General_ProductName
        {
            get
            {
                return ResourceManager.GetString("General_ProductName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application is already running for another series. Both cannot run at the same time..
        /// </summary>
        internal static string General_Simultaneous
        {
            get
            {
                return ResourceManager.GetString("General_Simultaneous", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application is already running..
        /// </summary>
        internal static string General_Started
        {
            get
            {
                return ResourceManager.GetString("General_Started", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Load_16px
        {
            get
            {
                object obj = ResourceManager.GetObject("Load_16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The operation was canceled..
        /// </summary>
        internal static string Loading_Canceled
        {
            get
            {
                return ResourceManager.GetString("Loading_Canceled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open {0}? The current workspace will be closed..
        /// </summary>
        internal static string Loading_ConfirmOpenFile
        {
            get
            {
                return ResourceManager.GetString("Loading_ConfirmOpenFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap manual
        {
            get
            {
                object obj = ResourceManager.GetObject("manual", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file was loaded..
        /// </summary>
        internal static string Message_FileLoaded
        {
            get
            {
                return ResourceManager.GetString("Message_FileLoaded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file was saved..
        /// </summary>
        internal static string Message_FileSaved
        {
            get
            {
                return ResourceManager.GetString("Message_FileSaved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The device settings will be overwritten with the current data. Do you want to continue?.
        /// </summary>
        internal static string Message_WriteConfirm
        {
            get
            {
                return ResourceManager.GetString("Message_WriteConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewDocumentHS
        {
            get
            {
                object obj = ResourceManager.GetObject("NewDocumentHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap newSaveHS
        {
            get
            {
                object obj = ResourceManager.GetObject("newSaveHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open parameter file.
        /// </summary>
        internal static string OpenFileDialog_Title
        {
            get
            {
                return ResourceManager.GetString("OpenFileDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap openHS
        {
            get
            {
                object obj = ResourceManager.GetObject("openHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Options
        {
            get
            {
                object obj = ResourceManager.GetObject("Options", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PasteHS
        {
            get
            {
                object obj = ResourceManager.GetObject("PasteHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pc
        {
            get
            {
                object obj = ResourceManager.GetObject("pc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PrintHS
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is nothing to print..
        /// </summary>
        internal static string Printing_NotfoundNode
        {
            get
            {
                return ResourceManager.GetString("Printing_NotfoundNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading address {0} ({1})....
        /// </summary>
        internal static string Progress_Reading
        {
            get
            {
                return ResourceManager.GetString("Progress_Reading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching for devices....
        /// </summary>
        internal static string Progress_Search
        {
            get
            {
                return ResourceManager.GetString("Progress_Search", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching address {0}....
        /// </summary>
        internal static string Progress_SearchStart
        {
            get
            {
                return ResourceManager.GetString("Progress_SearchStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Writing address {0} ({1})....
        /// </summary>
        internal static string Progress_Writing
        {
            get
            {
                return ResourceManager.GetString("Progress_Writing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap quit
        {
            get
            {
                object obj = ResourceManager.GetObject("quit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap recordingHS
        {
            get
            {
                object obj = ResourceManager.GetObject("recordingHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RefreshArrow
        {
            get
            {
                object obj = ResourceManager.GetObject("RefreshArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Save_16px
        {
            get
            {
                object obj = ResourceManager.GetObject("Save_16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save parameter file.
        /// </summary>
        internal static string SaveFileDialog_Title
        {
            get
            {
                return ResourceManager.GetString("SaveFileDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap saveHS
        {
            get
            {
                object obj = ResourceManager.GetObject("saveHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap search
        {
            get
            {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap sectionBG
        {
            get
            {
                object obj = ResourceManager.GetObject("sectionBG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap up
        {
            get
            {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap versionHS
        {
            get
            {
                object obj = ResourceManager.GetObject("versionHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to .LH.
        /// </summary>
        internal static string WorkSpace_Extension
        {
            get
            {
                return ResourceManager.GetString("WorkSpace_Extension", resourceCulture);
            }
        }
    }
}
