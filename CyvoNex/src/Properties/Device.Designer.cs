namespace CyvoNex.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Device {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Device() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyvoNex.Properties.Device", typeof(Device).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   「AT」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_AT {
            get {
                return ResourceManager.GetString("Header_AT", resourceCulture);
            }
        }

        /// <summary>
        ///   「自動/手動」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_AutoManual {
            get {
                return ResourceManager.GetString("Header_AutoManual", resourceCulture);
            }
        }

        /// <summary>
        ///   「エベント」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Event {
            get {
                return ResourceManager.GetString("Header_Event", resourceCulture);
            }
        }

        /// <summary>
        ///   「エベント状態」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_EventStatus {
            get {
                return ResourceManager.GetString("Header_EventStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   「MV」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_MV {
            get {
                return ResourceManager.GetString("Header_MV", resourceCulture);
            }
        }

        /// <summary>
        ///   「MV状態」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_MVStatus {
            get {
                return ResourceManager.GetString("Header_MVStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   「稼働日数」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_OperatingDays {
            get {
                return ResourceManager.GetString("Header_OperatingDays", resourceCulture);
            }
        }

        /// <summary>
        ///   「PV」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PV {
            get {
                return ResourceManager.GetString("Header_PV", resourceCulture);
            }
        }

        /// <summary>
        ///   「PV状態」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PVStatus {
            get {
                return ResourceManager.GetString("Header_PVStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   「SV(ﾘｱﾙ)」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RealSV {
            get {
                return ResourceManager.GetString("Header_RealSV", resourceCulture);
            }
        }

        /// <summary>
        ///   「運転準備」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RunReady {
            get {
                return ResourceManager.GetString("Header_RunReady", resourceCulture);
            }
        }

        /// <summary>
        ///   「SV(設定)」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_SettingSV {
            get {
                return ResourceManager.GetString("Header_SettingSV", resourceCulture);
            }
        }

        /// <summary>
        ///   「SV状態」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_SVStatus {
            get {
                return ResourceManager.GetString("Header_SVStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   「自動チョーニングを停止しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmATEnd {
            get {
                return ResourceManager.GetString("Message_ConfirmATEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   「自動チョーニングを開始しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmATStart {
            get {
                return ResourceManager.GetString("Message_ConfirmATStart", resourceCulture);
            }
        }

        /// <summary>
        ///   「PIDモードを自動に設定しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmAuto {
            get {
                return ResourceManager.GetString("Message_ConfirmAuto", resourceCulture);
            }
        }

        /// <summary>
        ///   「PIDモードを手動に設定しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmManual {
            get {
                return ResourceManager.GetString("Message_ConfirmManual", resourceCulture);
            }
        }

        /// <summary>
        ///   「運転を停止しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmReady {
            get {
                return ResourceManager.GetString("Message_ConfirmReady", resourceCulture);
            }
        }

        /// <summary>
        ///   「運転を開始しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmRun {
            get {
                return ResourceManager.GetString("Message_ConfirmRun", resourceCulture);
            }
        }

        /// <summary>
        ///   「入力した値で登録しますか？」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ConfirmWrite {
            get {
                return ResourceManager.GetString("Message_ConfirmWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   「モニタリング状態ではないため、オペレーションの読み込みを実行しませんでした。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_NotMonitorWarning {
            get {
                return ResourceManager.GetString("Message_NotMonitorWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   「監視開始」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MonitorButton_Start {
            get {
                return ResourceManager.GetString("MonitorButton_Start", resourceCulture);
            }
        }

        /// <summary>
        ///   「モニタリングを開始します。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MonitorButton_StartTooltip {
            get {
                return ResourceManager.GetString("MonitorButton_StartTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   「監視停止」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MonitorButton_Stop {
            get {
                return ResourceManager.GetString("MonitorButton_Stop", resourceCulture);
            }
        }

        /// <summary>
        ///   「モニタリングを終了します。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MonitorButton_StopTooltip {
            get {
                return ResourceManager.GetString("MonitorButton_StopTooltip", resourceCulture);
            }
        }
    }
}
