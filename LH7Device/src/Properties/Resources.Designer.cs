namespace LH7Device.Properties
{
    using System;

    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを検索するメソッドを持つリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder という、ツールを使用して ResGen または Visual Studio により自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen を実行し直すか、
    // または VS プロジェクトをビルドし直します。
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
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LH7Device.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup のカレント スレッドの CurrentUICulture  プロパティをオーバーライドします。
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
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap AT
        {
            get
            {
                object obj = ResourceManager.GetObject("AT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap AutoManual
        {
            get
            {
                object obj = ResourceManager.GetObject("AutoManual", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   {&quot;Setting about communication.&quot;, &quot;ja-JP&quot;:&quot;通信に関する設定です。
        ///
        ///&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Category_Communication
        {
            get
            {
                return ResourceManager.GetString("Category_Communication", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Setting about device.&quot;, &quot;ja-JP&quot;:&quot;デバイスに関する設定です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Category_Device
        {
            get
            {
                return ResourceManager.GetString("Category_Device", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Information about device.&quot;, &quot;ja-JP&quot;:&quot;デバイスに関する情報です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Category_Infomation
        {
            get
            {
                return ResourceManager.GetString("Category_Infomation", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Setting about device.&quot;, &quot;ja-JP&quot;:&quot;シリアルに関する設定です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Category_Serial
        {
            get
            {
                return ResourceManager.GetString("Category_Serial", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Close
        {
            get
            {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap collapse
        {
            get
            {
                object obj = ResourceManager.GetObject("collapse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   {&quot;Configuration was been modified.\nYou forget to writing configuration to device?\n\nAre you sure you want to cancel now?&quot;, &quot;ja-JP&quot;:&quot;設定が変更されています。\n設定はデバイスへ書き込みましたか？\n\n本当に設定をキャンセルしますか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string CommunicationConfigForm_CancelConfirm
        {
            get
            {
                return ResourceManager.GetString("CommunicationConfigForm_CancelConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Communication error ocuured. Couldn&apos;t read the configuration from the device.&quot;, &quot;ja-JP&quot;:&quot;通信エラーが発生しました。
        ///デバイスから設定を読み込めませんでした。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string CommunicationConfigForm_ReadError
        {
            get
            {
                return ResourceManager.GetString("CommunicationConfigForm_ReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Communication error ocuured. Couldn&apos;t write the configuration to the device.&quot;, &quot;ja-JP&quot;:&quot;通信エラーが発生しました。
        ///デバイスに設定を書き込めませんでした。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string CommunicationConfigForm_WriteError
        {
            get
            {
                return ResourceManager.GetString("CommunicationConfigForm_WriteError", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Address does&apos;t match.\nDo you continue the operation now?&quot;, &quot;ja-JP&quot;:&quot;アドレスが一致していません。\n継続しますか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Confirm_MismatchAddress
        {
            get
            {
                return ResourceManager.GetString("Confirm_MismatchAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Device model does&apos;t match.\nDo you continue the operation now?&quot;, &quot;ja-JP&quot;:&quot;デバイスの機種が一致していません。\n継続しますか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Confirm_MismatchModel
        {
            get
            {
                return ResourceManager.GetString("Confirm_MismatchModel", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Engineering&quot;, &quot;ja-JP&quot;:&quot;エンジニア接続&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string ConnectionType_Engineer
        {
            get
            {
                return ResourceManager.GetString("ConnectionType_Engineer", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Serial&quot;, &quot;ja-JP&quot;:&quot;シリアル接続&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string ConnectionType_Serial
        {
            get
            {
                return ResourceManager.GetString("ConnectionType_Serial", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Device&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Default_DeviceName
        {
            get
            {
                return ResourceManager.GetString("Default_DeviceName", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;WorkSpace&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Default_WorkSpaceName
        {
            get
            {
                return ResourceManager.GetString("Default_WorkSpaceName", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Baudrate&quot;, &quot;ja-JP&quot;:&quot;ボーレート&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_BaudrateType
        {
            get
            {
                return ResourceManager.GetString("Description_BaudrateType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Character Type&quot;, &quot;ja-JP&quot;:&quot;ビットパリティストップビット&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_CharaType
        {
            get
            {
                return ResourceManager.GetString("Description_CharaType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Comm Mode&quot;, &quot;ja-JP&quot;:&quot;通信モード&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_CommMode
        {
            get
            {
                return ResourceManager.GetString("Description_CommMode", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Device No.&quot;, &quot;ja-JP&quot;:&quot;デバイス番号&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_DeviceNo
        {
            get
            {
                return ResourceManager.GetString("Description_DeviceNo", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Port No.&quot;, &quot;ja-JP&quot;:&quot;ポート番号&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_EngineerPortNo
        {
            get
            {
                return ResourceManager.GetString("Description_EngineerPortNo", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Model name&quot;, &quot;ja-JP&quot;:&quot;モデル名&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_ModelName
        {
            get
            {
                return ResourceManager.GetString("Description_ModelName", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Protocol&quot;, &quot;ja-JP&quot;:&quot;プロトコル&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_PortNo
        {
            get
            {
                return ResourceManager.GetString("Description_PortNo", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Protocol&quot;, &quot;ja-JP&quot;:&quot;プロトコル&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_ProtocolType
        {
            get
            {
                return ResourceManager.GetString("Description_ProtocolType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Retry Count&quot;, &quot;ja-JP&quot;:&quot;リトライ回数&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_RetryCount
        {
            get
            {
                return ResourceManager.GetString("Description_RetryCount", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;ROM version.&quot;, &quot;ja-JP&quot;:&quot;ROMバージョン&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_RomVersion
        {
            get
            {
                return ResourceManager.GetString("Description_RomVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Serial number&quot;, &quot;ja-JP&quot;:&quot;製造番号&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_SerialCode
        {
            get
            {
                return ResourceManager.GetString("Description_SerialCode", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Timeout&quot;, &quot;ja-JP&quot;:&quot;タイムアウト時間&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Description_Timeout
        {
            get
            {
                return ResourceManager.GetString("Description_Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Parameter&quot;, &quot;ja-JP&quot;:&quot;パラメータ&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Device_CSVHeader
        {
            get
            {
                return ResourceManager.GetString("Device_CSVHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;.pdf&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string DeviceInfo_Extension
        {
            get
            {
                return ResourceManager.GetString("DeviceInfo_Extension", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Help&quot;, &quot;ja-JP&quot;:&quot;Help&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string DeviceInfo_HelpFileName
        {
            get
            {
                return ResourceManager.GetString("DeviceInfo_HelpFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Manual&quot;, &quot;ja-JP&quot;:&quot;Manual&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string DeviceInfo_ManualFileName
        {
            get
            {
                return ResourceManager.GetString("DeviceInfo_ManualFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;LH7&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string DeviceInfo_SeriesCode
        {
            get
            {
                return ResourceManager.GetString("DeviceInfo_SeriesCode", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap DeviceLoad
        {
            get
            {
                object obj = ResourceManager.GetObject("DeviceLoad", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap DeviceSave
        {
            get
            {
                object obj = ResourceManager.GetObject("DeviceSave", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   {&quot;To start connection process to device.\nAre you sure you want to start now?&quot;, &quot;ja-JP&quot;:&quot;デバイスを接続するための準備を行います。\n本当に実行しますか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string EngineerForm_ConnectConfirm
        {
            get
            {
                return ResourceManager.GetString("EngineerForm_ConnectConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;It will overwrite on the device parameter using currently value.\nAre your sure you want to write configuration now?&quot;, &quot;ja-JP&quot;:&quot;現在の値で、デバイスのパラメータを書き込みます。\n設定内容の書き込みを行ってもよろしいですか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string EngineerForm_WriteConfirm
        {
            get
            {
                return ResourceManager.GetString("EngineerForm_WriteConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Writing configuration is completed.&quot;, &quot;ja-JP&quot;:&quot;設定の書き込みが完了しました。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string EngineerForm_WriteFinished
        {
            get
            {
                return ResourceManager.GetString("EngineerForm_WriteFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ether
        {
            get
            {
                object obj = ResourceManager.GetObject("ether", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   {&quot;Not allowed characters of the middle bytes from start.&quot;, &quot;ja-JP&quot;:&quot;文字列の途中に制御文字が入っています。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_CharacterType
        {
            get
            {
                return ResourceManager.GetString("Exception_CharacterType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Couldn&apos;t found engineer&apos;s cable. Please check your connection port is correct.&quot;, &quot;ja-JP&quot;:&quot;エンジニアリングケーブルが接続されていません。
        ///接続ポートを間違えていないようご確認ください。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_EngineerCableNotFound
        {
            get
            {
                return ResourceManager.GetString("Exception_EngineerCableNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Failed to read file.&quot;, &quot;ja-JP&quot;:&quot;ファイルの読み込みに失敗しました。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_FileReadError
        {
            get
            {
                return ResourceManager.GetString("Exception_FileReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Failed to write to file.&quot;, &quot;ja-JP&quot;:&quot;ファイルへの書き込みに失敗しました。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_FileWriteError
        {
            get
            {
                return ResourceManager.GetString("Exception_FileWriteError", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Can&apos;t be pasted.&quot;, &quot;ja-JP&quot;:&quot;張り付けできません。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_InvalidatePaste
        {
            get
            {
                return ResourceManager.GetString("Exception_InvalidatePaste", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Difference device type.&quot;, &quot;ja-JP&quot;:&quot;機種が一致しません。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_MismatchDevice
        {
            get
            {
                return ResourceManager.GetString("Exception_MismatchDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Response data error occured.&quot;, &quot;ja-JP&quot;:&quot;応答データにエラーがあります。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_ReadError
        {
            get
            {
                return ResourceManager.GetString("Exception_ReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Timeout error occurred.&quot;, &quot;ja-JP&quot;:&quot;タイムアウトが発生しました。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_Timeout
        {
            get
            {
                return ResourceManager.GetString("Exception_Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Failed to write.&quot;, &quot;ja-JP&quot;:&quot;書き込みに失敗しました。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Exception_WriteError
        {
            get
            {
                return ResourceManager.GetString("Exception_WriteError", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap expand
        {
            get
            {
                object obj = ResourceManager.GetObject("expand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   {&quot;Genral&quot;, &quot;ja-JP&quot;:&quot;一般&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Genral_DeviceName
        {
            get
            {
                return ResourceManager.GetString("Genral_DeviceName", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap initialize
        {
            get
            {
                object obj = ResourceManager.GetObject("initialize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap led_off
        {
            get
            {
                object obj = ResourceManager.GetObject("led_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap led_on
        {
            get
            {
                object obj = ResourceManager.GetObject("led_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (アイコン) に類似した System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon lh7
        {
            get
            {
                object obj = ResourceManager.GetObject("lh7", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   {&quot;Engineer&quot;, &quot;ja-JP&quot;:&quot;エンジニアリング&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string MainMenu_Engineer
        {
            get
            {
                return ResourceManager.GetString("MainMenu_Engineer", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Serial&quot;, &quot;ja-JP&quot;:&quot;シリアル&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string MainMenu_Serial
        {
            get
            {
                return ResourceManager.GetString("MainMenu_Serial", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;It will clear the selected cell.\nAre you sure you want to proceed now?&quot;, &quot;ja-JP&quot;:&quot;選択行のセルをクリアします。\n本当によろしいですか。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmClearCell
        {
            get
            {
                return ResourceManager.GetString("Message_ConfirmClearCell", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;It will clear the selected row.\nAre you sure you want to proceed now?&quot;, &quot;ja-JP&quot;:&quot;選択行をクリアします。\n本当によろしいですか。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmClearRow
        {
            get
            {
                return ResourceManager.GetString("Message_ConfirmClearRow", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;It will initialize the device parameter.\nAll data will be reset to default value.\n\nAre you sure execute to init now?&quot;, &quot;ja-JP&quot;:&quot;デバイスのパラメータを初期化します。\nすべてのデータはデフォルト値にリセットされます。\n\n初期化を実行してもよろしいですか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Message_InitializeConfirm
        {
            get
            {
                return ResourceManager.GetString("Message_InitializeConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;It will overwrite configuration data of the device to current data.\nDo you continue?&quot;, &quot;ja-JP&quot;:&quot;デバイスの設定データを現在の設定で上書きを行います。\n書き込みを行ってもよろしいですか？&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Message_WriteConfirm
        {
            get
            {
                return ResourceManager.GetString("Message_WriteConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap play
        {
            get
            {
                object obj = ResourceManager.GetObject("play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   {&quot;Setting about baudrate.&quot;, &quot;ja-JP&quot;:&quot;通信速度の設定です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_BaudrateType
        {
            get
            {
                return ResourceManager.GetString("Property_BaudrateType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Setting about character type.&quot;, &quot;ja-JP&quot;:&quot;ビットパリティ、ストップビットの設定です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_CharaType
        {
            get
            {
                return ResourceManager.GetString("Property_CharaType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Setting abuout connection mode.&quot;, &quot;ja-JP&quot;:&quot;通信を行うモードの設定です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_CommMode
        {
            get
            {
                return ResourceManager.GetString("Property_CommMode", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Station number of LH-7&quot;, &quot;ja-JP&quot;:&quot;LH-7のステーション番号&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_DeviceNo
        {
            get
            {
                return ResourceManager.GetString("Property_DeviceNo", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Setting about connecting port number to device.&quot;, &quot;ja-JP&quot;:&quot;デバイスへ接続するポート番号の設定&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_EngineerPortNo
        {
            get
            {
                return ResourceManager.GetString("Property_EngineerPortNo", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Hardware model name.&quot;, &quot;ja-JP&quot;:&quot;ハードウェアの機種名。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_ModelName
        {
            get
            {
                return ResourceManager.GetString("Property_ModelName", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Protocol method to your network.&quot;, &quot;ja-JP&quot;:&quot;ネットワークで使用するプロトコルです。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_PortNo
        {
            get
            {
                return ResourceManager.GetString("Property_PortNo", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Protocol method to your network.&quot;, &quot;ja-JP&quot;:&quot;ネットワークで使用するプロトコルです。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_ProtocolType
        {
            get
            {
                return ResourceManager.GetString("Property_ProtocolType", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;The number of retries to be tried when a timeout occurs.&quot;, &quot;ja-JP&quot;:&quot;タイムアウトが発生した時に試行するリトライ回数です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_RetryCount
        {
            get
            {
                return ResourceManager.GetString("Property_RetryCount", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;Romware version number used in main area of memory.&quot;, &quot;ja-JP&quot;:&quot;メインエリアで使われているROMウェアのバージョンです&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_RomVersion
        {
            get
            {
                return ResourceManager.GetString("Property_RomVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;The device serial number of device.&quot;, &quot;ja-JP&quot;:&quot;デバイスの製造番号です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_SerialCode
        {
            get
            {
                return ResourceManager.GetString("Property_SerialCode", resourceCulture);
            }
        }

        /// <summary>
        ///   {&quot;The time to wait for the returned response when data is sent.&quot;, &quot;ja-JP&quot;:&quot;データの送信時に返въのレスポンスを待ち受ける時間です。&quot;} に類似した文字列を検索します。
        /// </summary>
        internal static string Property_Timeout
        {
            get
            {
                return ResourceManager.GetString("Property_Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap reboot
        {
            get
            {
                object obj = ResourceManager.GetObject("reboot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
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
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap stop
        {
            get
            {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap switch_1
        {
            get
            {
                object obj = ResourceManager.GetObject("switch_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
