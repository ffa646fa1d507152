namespace CyvoNex.Properties {
    /// <summary>
    ///   指定された型の、ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen
    // を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SettingPanel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SettingPanel() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyvoNex.Properties.SettingPanel", typeof(SettingPanel).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        ///   &quot;詳細設定&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Advanced {
            get {
                return ResourceManager.GetString("Header_Advanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;オートチューニング&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_AT {
            get {
                return ResourceManager.GetString("Header_AT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;ボーレート[BPS]&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Baudrate {
            get {
                return ResourceManager.GetString("Header_Baudrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;文字フォント&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Character {
            get {
                return ResourceManager.GetString("Header_Character", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;通信機能&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_ComFunction {
            get {
                return ResourceManager.GetString("Header_ComFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV補正&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Correction {
            get {
                return ResourceManager.GetString("Header_Correction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;D&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_D {
            get {
                return ResourceManager.GetString("Header_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV不感帯&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Deadzone {
            get {
                return ResourceManager.GetString("Header_Deadzone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;機器番号&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_DeviceNo {
            get {
                return ResourceManager.GetString("Header_DeviceNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV表示位置&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_DisplayPos {
            get {
                return ResourceManager.GetString("Header_DisplayPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;イベント&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Event {
            get {
                return ResourceManager.GetString("Header_Event", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;EV不感帯&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_EventDeadzone {
            get {
                return ResourceManager.GetString("Header_EventDeadzone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;EVモード&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_EventMode {
            get {
                return ResourceManager.GetString("Header_EventMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;EV出力相&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_EventOutputPhase {
            get {
                return ResourceManager.GetString("Header_EventOutputPhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;外部入力&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_ExternalInput {
            get {
                return ResourceManager.GetString("Header_ExternalInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PVフィルタ&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Filter {
            get {
                return ResourceManager.GetString("Header_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;I&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_I {
            get {
                return ResourceManager.GetString("Header_I", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;入力タイプ&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_InputType {
            get {
                return ResourceManager.GetString("Header_InputType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;操作禁止&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_KeyLock {
            get {
                return ResourceManager.GetString("Header_KeyLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;H出力リミッタ&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_LimitH {
            get {
                return ResourceManager.GetString("Header_LimitH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;L出力リミッタ&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_LimitL {
            get {
                return ResourceManager.GetString("Header_LimitL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;ループ断線時間(O/H時)&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_LoopAlartTime {
            get {
                return ResourceManager.GetString("Header_LoopAlartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;操作量&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_MV {
            get {
                return ResourceManager.GetString("Header_MV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;プリセット操作切替&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_OperationSwitch {
            get {
                return ResourceManager.GetString("Header_OperationSwitch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;プリセット操作量&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_OutputPreset {
            get {
                return ResourceManager.GetString("Header_OutputPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;H出力速度リミッタ(rpm)&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_OutputRateLimitH {
            get {
                return ResourceManager.GetString("Header_OutputRateLimitH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;L出力速度リミッタ(rpm)&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_OutputRateLimitL {
            get {
                return ResourceManager.GetString("Header_OutputRateLimitL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;P&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_P {
            get {
                return ResourceManager.GetString("Header_P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;パラメータ保存&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_ParameterStore {
            get {
                return ResourceManager.GetString("Header_ParameterStore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;POWERON時動作&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PowerOnAction {
            get {
                return ResourceManager.GetString("Header_PowerOnAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;プリセット操作/マニュアル切替&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PresetManual {
            get {
                return ResourceManager.GetString("Header_PresetManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;プロトコル&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_Protocol {
            get {
                return ResourceManager.GetString("Header_Protocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;パルス周期[秒]&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PulseCycle {
            get {
                return ResourceManager.GetString("Header_PulseCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV警報出力&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PVAlartOutput {
            get {
                return ResourceManager.GetString("Header_PVAlartOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV始動&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_PVStart {
            get {
                return ResourceManager.GetString("Header_PVStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;レンジ上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RangeH {
            get {
                return ResourceManager.GetString("Header_RangeH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;レンジ下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RangeL {
            get {
                return ResourceManager.GetString("Header_RangeL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;READY動作&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_ReadyAction {
            get {
                return ResourceManager.GetString("Header_ReadyAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;リレー切替&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RelaySwitch {
            get {
                return ResourceManager.GetString("Header_RelaySwitch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;設定値バイアス&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RemoteShift {
            get {
                return ResourceManager.GetString("Header_RemoteShift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;RUN/READY&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_RUNREADY {
            get {
                return ResourceManager.GetString("Header_RUNREADY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SV&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_SV {
            get {
                return ResourceManager.GetString("Header_SV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SVレート上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_SVRateH {
            get {
                return ResourceManager.GetString("Header_SVRateH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SVレート下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_SVRateL {
            get {
                return ResourceManager.GetString("Header_SVRateL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SVレート単位時間&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Header_SVRateUnit {
            get {
                return ResourceManager.GetString("Header_SVRateUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;設定パラメータ&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Node_Title {
            get {
                return ResourceManager.GetString("Node_Title", resourceCulture);
            }
        }
    }
}
