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
    internal class EventMode {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EventMode() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyvoNex.Properties.EventMode", typeof(EventMode).Assembly);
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
        ///   &quot;PV 上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ADV_H {
            get {
                return ResourceManager.GetString("ADV_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV 下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ADV_L {
            get {
                return ResourceManager.GetString("ADV_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;DV 上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DV_H {
            get {
                return ResourceManager.GetString("DV_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;DV 下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DV_L {
            get {
                return ResourceManager.GetString("DV_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;FAIL&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FAIL {
            get {
                return ResourceManager.GetString("FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;LOOP&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LOOP {
            get {
                return ResourceManager.GetString("LOOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;NONE&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SV 上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PV_H {
            get {
                return ResourceManager.GetString("PV_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SV 下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PV_L {
            get {
                return ResourceManager.GetString("PV_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV 待機 上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WAITADV_H {
            get {
                return ResourceManager.GetString("WAITADV_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;PV 待機 下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WAITADV_L {
            get {
                return ResourceManager.GetString("WAITADV_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;DV 待機 上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WAITDV_H {
            get {
                return ResourceManager.GetString("WAITDV_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;DV 待機 下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WAITDV_L {
            get {
                return ResourceManager.GetString("WAITDV_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SV 待機 上限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WAITPV_H {
            get {
                return ResourceManager.GetString("WAITPV_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;SV 待機 下限&quot; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WAITPV_L {
            get {
                return ResourceManager.GetString("WAITPV_L", resourceCulture);
            }
        }
    }
}
