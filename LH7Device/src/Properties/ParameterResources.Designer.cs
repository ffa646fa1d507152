namespace LH7Device.Properties {
    /// <summary>
    ///   字符串資源類別，用來尋找當地語系化等等的強型別資源。
    /// </summary>
    // 此類別是利用 StronglyTypedResourceBuilder
    // 類別透過 ResGen 或 Visual Studio 這類工具自動產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後執行 ResGen
    // (利用 /str 選項)，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ParameterResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ParameterResources() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LH7Device.Properties.ParameterResources", typeof(ParameterResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此強類型資源類別，為所有資源尋找
        ///   覆寫目前執行緒的 CurrentUICulture 屬性。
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
        
        internal static string PARAM_30001 {
            get {
                return ResourceManager.GetString("PARAM_30001", resourceCulture);
            }
        }
        
        internal static string PARAM_30002 {
            get {
                return ResourceManager.GetString("PARAM_30002", resourceCulture);
            }
        }
        
        internal static string PARAM_30003 {
            get {
                return ResourceManager.GetString("PARAM_30003", resourceCulture);
            }
        }
        
        internal static string PARAM_30004 {
            get {
                return ResourceManager.GetString("PARAM_30004", resourceCulture);
            }
        }
        
        internal static string PARAM_30005 {
            get {
                return ResourceManager.GetString("PARAM_30005", resourceCulture);
            }
        }
        
        internal static string PARAM_30006 {
            get {
                return ResourceManager.GetString("PARAM_30006", resourceCulture);
            }
        }
        
        internal static string PARAM_30007 {
            get {
                return ResourceManager.GetString("PARAM_30007", resourceCulture);
            }
        }
        
        internal static string PARAM_30008 {
            get {
                return ResourceManager.GetString("PARAM_30008", resourceCulture);
            }
        }
        
        internal static string PARAM_30009 {
            get {
                return ResourceManager.GetString("PARAM_30009", resourceCulture);
            }
        }
        
        internal static string PARAM_30010 {
            get {
                return ResourceManager.GetString("PARAM_30010", resourceCulture);
            }
        }
        
        internal static string PARAM_30011 {
            get {
                return ResourceManager.GetString("PARAM_30011", resourceCulture);
            }
        }
        
        internal static string PARAM_30012 {
            get {
                return ResourceManager.GetString("PARAM_30012", resourceCulture);
            }
        }
        
        internal static string PARAM_30013 {
            get {
                return ResourceManager.GetString("PARAM_30013", resourceCulture);
            }
        }
        
        internal static string PARAM_30014 {
            get {
                return ResourceManager.GetString("PARAM_30014", resourceCulture);
            }
        }
        
        internal static string PARAM_30015 {
            get {
                return ResourceManager.GetString("PARAM_30015", resourceCulture);
            }
        }
        
        internal static string PARAM_40001 {
            get {
                return ResourceManager.GetString("PARAM_40001", resourceCulture);
            }
        }
        
        internal static string PARAM_40002 {
            get {
                return ResourceManager.GetString("PARAM_40002", resourceCulture);
            }
        }
        
        internal static string PARAM_40003 {
            get {
                return ResourceManager.GetString("PARAM_40003", resourceCulture);
            }
        }
        
        internal static string PARAM_40004 {
            get {
                return ResourceManager.GetString("PARAM_40004", resourceCulture);
            }
        }
        
        internal static string PARAM_40005 {
            get {
                return ResourceManager.GetString("PARAM_40005", resourceCulture);
            }
        }
        
        internal static string PARAM_40006 {
            get {
                return ResourceManager.GetString("PARAM_40006", resourceCulture);
            }
        }
        
        internal static string PARAM_40007 {
            get {
                return ResourceManager.GetString("PARAM_40007", resourceCulture);
            }
        }
        
        internal static string PARAM_40008 {
            get {
                return ResourceManager.GetString("PARAM_40008", resourceCulture);
            }
        }
        
        internal static string PARAM_40009 {
            get {
                return ResourceManager.GetString("PARAM_40009", resourceCulture);
            }
        }
        
        internal static string PARAM_40101 {
            get {
                return ResourceManager.GetString("PARAM_40101", resourceCulture);
            }
        }
        
        internal static string PARAM_40102 {
            get {
                return ResourceManager.GetString("PARAM_40102", resourceCulture);
            }
        }
        
        internal static string PARAM_40103 {
            get {
                return ResourceManager.GetString("PARAM_40103", resourceCulture);
            }
        }
        
        internal static string PARAM_40106 {
            get {
                return ResourceManager.GetString("PARAM_40106", resourceCulture);
            }
        }
        
        internal static string PARAM_40107 {
            get {
                return ResourceManager.GetString("PARAM_40107", resourceCulture);
            }
        }
        
        internal static string PARAM_40108 {
            get {
                return ResourceManager.GetString("PARAM_40108", resourceCulture);
            }
        }
        
        internal static string PARAM_40111 {
            get {
                return ResourceManager.GetString("PARAM_40111", resourceCulture);
            }
        }
        
        internal static string PARAM_40112 {
            get {
                return ResourceManager.GetString("PARAM_40112", resourceCulture);
            }
        }
        
        internal static string PARAM_40113 {
            get {
                return ResourceManager.GetString("PARAM_40113", resourceCulture);
            }
        }
        
        internal static string PARAM_40116 {
            get {
                return ResourceManager.GetString("PARAM_40116", resourceCulture);
            }
        }
        
        internal static string PARAM_40117 {
            get {
                return ResourceManager.GetString("PARAM_40117", resourceCulture);
            }
        }
        
        internal static string PARAM_40118 {
            get {
                return ResourceManager.GetString("PARAM_40118", resourceCulture);
            }
        }
        
        internal static string PARAM_40121 {
            get {
                return ResourceManager.GetString("PARAM_40121", resourceCulture);
            }
        }
        
        internal static string PARAM_40122 {
            get {
                return ResourceManager.GetString("PARAM_40122", resourceCulture);
            }
        }
        
        internal static string PARAM_40123 {
            get {
                return ResourceManager.GetString("PARAM_40123", resourceCulture);
            }
        }
        
        internal static string PARAM_40126 {
            get {
                return ResourceManager.GetString("PARAM_40126", resourceCulture);
            }
        }
        
        internal static string PARAM_40127 {
            get {
                return ResourceManager.GetString("PARAM_40127", resourceCulture);
            }
        }
        
        internal static string PARAM_40128 {
            get {
                return ResourceManager.GetString("PARAM_40128", resourceCulture);
            }
        }
        
        internal static string PARAM_40131 {
            get {
                return ResourceManager.GetString("PARAM_40131", resourceCulture);
            }
        }
        
        internal static string PARAM_40132 {
            get {
                return ResourceManager.GetString("PARAM_40132", resourceCulture);
            }
        }
        
        internal static string PARAM_40133 {
            get {
                return ResourceManager.GetString("PARAM_40133", resourceCulture);
            }
        }
        
        internal static string PARAM_40136 {
            get {
                return ResourceManager.GetString("PARAM_40136", resourceCulture);
            }
        }
        
        internal static string PARAM_40137 {
            get {
                return ResourceManager.GetString("PARAM_40137", resourceCulture);
            }
        }
        
        internal static string PARAM_40138 {
            get {
                return ResourceManager.GetString("PARAM_40138", resourceCulture);
            }
        }
        
        internal static string PARAM_40141 {
            get {
                return ResourceManager.GetString("PARAM_40141", resourceCulture);
            }
        }
        
        internal static string PARAM_40142 {
            get {
                return ResourceManager.GetString("PARAM_40142", resourceCulture);
            }
        }
        
        internal static string PARAM_40143 {
            get {
                return ResourceManager.GetString("PARAM_40143", resourceCulture);
            }
        }
        
        internal static string PARAM_40146 {
            get {
                return ResourceManager.GetString("PARAM_40146", resourceCulture);
            }
        }
        
        internal static string PARAM_40147 {
            get {
                return ResourceManager.GetString("PARAM_40147", resourceCulture);
            }
        }
        
        internal static string PARAM_40148 {
            get {
                return ResourceManager.GetString("PARAM_40148", resourceCulture);
            }
        }
        
        internal static string PARAM_40151 {
            get {
                return ResourceManager.GetString("PARAM_40151", resourceCulture);
            }
        }
        
        internal static string PARAM_40152 {
            get {
                return ResourceManager.GetString("PARAM_40152", resourceCulture);
            }
        }
        
        internal static string PARAM_40153 {
            get {
                return ResourceManager.GetString("PARAM_40153", resourceCulture);
            }
        }
        
        internal static string PARAM_40156 {
            get {
                return ResourceManager.GetString("PARAM_40156", resourceCulture);
            }
        }
        
        internal static string PARAM_40157 {
            get {
                return ResourceManager.GetString("PARAM_40157", resourceCulture);
            }
        }
        
        internal static string PARAM_40158 {
            get {
                return ResourceManager.GetString("PARAM_40158", resourceCulture);
            }
        }
        
        internal static string PARAM_40161 {
            get {
                return ResourceManager.GetString("PARAM_40161", resourceCulture);
            }
        }
        
        internal static string PARAM_40162 {
            get {
                return ResourceManager.GetString("PARAM_40162", resourceCulture);
            }
        }
        
        internal static string PARAM_40163 {
            get {
                return ResourceManager.GetString("PARAM_40163", resourceCulture);
            }
        }
        
        internal static string PARAM_40166 {
            get {
                return ResourceManager.GetString("PARAM_40166", resourceCulture);
            }
        }
        
        internal static string PARAM_40167 {
            get {
                return ResourceManager.GetString("PARAM_40167", resourceCulture);
            }
        }
        
        internal static string PARAM_40168 {
            get {
                return ResourceManager.GetString("PARAM_40168", resourceCulture);
            }
        }
        
        internal static string PARAM_40171 {
            get {
                return ResourceManager.GetString("PARAM_40171", resourceCulture);
            }
        }
        
        internal static string PARAM_40172 {
            get {
                return ResourceManager.GetString("PARAM_40172", resourceCulture);
            }
        }
        
        internal static string PARAM_40173 {
            get {
                return ResourceManager.GetString("PARAM_40173", resourceCulture);
            }
        }
        
        internal static string PARAM_40176 {
            get {
                return ResourceManager.GetString("PARAM_40176", resourceCulture);
            }
        }
        
        internal static string PARAM_40177 {
            get {
                return ResourceManager.GetString("PARAM_40177", resourceCulture);
            }
        }
        
        internal static string PARAM_40178 {
            get {
                return ResourceManager.GetString("PARAM_40178", resourceCulture);
            }
        }
        
        internal static string PARAM_40181 {
            get {
                return ResourceManager.GetString("PARAM_40181", resourceCulture);
            }
        }
        
        internal static string PARAM_40182 {
            get {
                return ResourceManager.GetString("PARAM_40182", resourceCulture);
            }
        }
        
        internal static string PARAM_40183 {
            get {
                return ResourceManager.GetString("PARAM_40183", resourceCulture);
            }
        }
        
        internal static string PARAM_40186 {
            get {
                return ResourceManager.GetString("PARAM_40186", resourceCulture);
            }
        }
        
        internal static string PARAM_40187 {
            get {
                return ResourceManager.GetString("PARAM_40187", resourceCulture);
            }
        }
        
        internal static string PARAM_40188 {
            get {
                return ResourceManager.GetString("PARAM_40188", resourceCulture);
            }
        }
        
        internal static string PARAM_40191 {
            get {
                return ResourceManager.GetString("PARAM_40191", resourceCulture);
            }
        }
        
        internal static string PARAM_40192 {
            get {
                return ResourceManager.GetString("PARAM_40192", resourceCulture);
            }
        }
        
        internal static string PARAM_40193 {
            get {
                return ResourceManager.GetString("PARAM_40193", resourceCulture);
            }
        }
        
        internal static string PARAM_40196 {
            get {
                return ResourceManager.GetString("PARAM_40196", resourceCulture);
            }
        }
        
        internal static string PARAM_40197 {
            get {
                return ResourceManager.GetString("PARAM_40197", resourceCulture);
            }
        }
        
        internal static string PARAM_40198 {
            get {
                return ResourceManager.GetString("PARAM_40198", resourceCulture);
            }
        }
        
        internal static string PARAM_40201 {
            get {
                return ResourceManager.GetString("PARAM_40201", resourceCulture);
            }
        }
        
        internal static string PARAM_40202 {
            get {
                return ResourceManager.GetString("PARAM_40202", resourceCulture);
            }
        }
        
        internal static string PARAM_40203 {
            get {
                return ResourceManager.GetString("PARAM_40203", resourceCulture);
            }
        }
        
        internal static string PARAM_40206 {
            get {
                return ResourceManager.GetString("PARAM_40206", resourceCulture);
            }
        }
        
        internal static string PARAM_40207 {
            get {
                return ResourceManager.GetString("PARAM_40207", resourceCulture);
            }
        }
        
        internal static string PARAM_40208 {
            get {
                return ResourceManager.GetString("PARAM_40208", resourceCulture);
            }
        }
        
        internal static string PARAM_40211 {
            get {
                return ResourceManager.GetString("PARAM_40211", resourceCulture);
            }
        }
        
        internal static string PARAM_40212 {
            get {
                return ResourceManager.GetString("PARAM_40212", resourceCulture);
            }
        }
        
        internal static string PARAM_40213 {
            get {
                return ResourceManager.GetString("PARAM_40213", resourceCulture);
            }
        }
        
        internal static string PARAM_40216 {
            get {
                return ResourceManager.GetString("PARAM_40216", resourceCulture);
            }
        }
        
        internal static string PARAM_40217 {
            get {
                return ResourceManager.GetString("PARAM_40217", resourceCulture);
            }
        }
        
        internal static string PARAM_40218 {
            get {
                return ResourceManager.GetString("PARAM_40218", resourceCulture);
            }
        }
        
        internal static string PARAM_40221 {
            get {
                return ResourceManager.GetString("PARAM_40221", resourceCulture);
            }
        }
        
        internal static string PARAM_40222 {
            get {
                return ResourceManager.GetString("PARAM_40222", resourceCulture);
            }
        }
        
        internal static string PARAM_40223 {
            get {
                return ResourceManager.GetString("PARAM_40223", resourceCulture);
            }
        }
        
        internal static string PARAM_40226 {
            get {
                return ResourceManager.GetString("PARAM_40226", resourceCulture);
            }
        }
        
        internal static string PARAM_40227 {
            get {
                return ResourceManager.GetString("PARAM_40227", resourceCulture);
            }
        }
        
        internal static string PARAM_40228 {
            get {
                return ResourceManager.GetString("PARAM_40228", resourceCulture);
            }
        }
        
        internal static string PARAM_40231 {
            get {
                return ResourceManager.GetString("PARAM_40231", resourceCulture);
            }
        }
        
        internal static string PARAM_40232 {
            get {
                return ResourceManager.GetString("PARAM_40232", resourceCulture);
            }
        }
        
        internal static string PARAM_40233 {
            get {
                return ResourceManager.GetString("PARAM_40233", resourceCulture);
            }
        }
        
        internal static string PARAM_40236 {
            get {
                return ResourceManager.GetString("PARAM_40236", resourceCulture);
            }
        }
        
        internal static string PARAM_40237 {
            get {
                return ResourceManager.GetString("PARAM_40237", resourceCulture);
            }
        }
        
        internal static string PARAM_40238 {
            get {
                return ResourceManager.GetString("PARAM_40238", resourceCulture);
            }
        }
        
        internal static string PARAM_40241 {
            get {
                return ResourceManager.GetString("PARAM_40241", resourceCulture);
            }
        }
        
        internal static string PARAM_40242 {
            get {
                return ResourceManager.GetString("PARAM_40242", resourceCulture);
            }
        }
        
        internal static string PARAM_40243 {
            get {
                return ResourceManager.GetString("PARAM_40243", resourceCulture);
            }
        }
        
        internal static string PARAM_40246 {
            get {
                return ResourceManager.GetString("PARAM_40246", resourceCulture);
            }
        }
        
        internal static string PARAM_40247 {
            get {
                return ResourceManager.GetString("PARAM_40247", resourceCulture);
            }
        }
        
        internal static string PARAM_40248 {
            get {
                return ResourceManager.GetString("PARAM_40248", resourceCulture);
            }
        }
        
        internal static string PARAM_40251 {
            get {
                return ResourceManager.GetString("PARAM_40251", resourceCulture);
            }
        }
        
        internal static string PARAM_40252 {
            get {
                return ResourceManager.GetString("PARAM_40252", resourceCulture);
            }
        }
        
        internal static string PARAM_40253 {
            get {
                return ResourceManager.GetString("PARAM_40253", resourceCulture);
            }
        }
        
        internal static string PARAM_41101 {
            get {
                return ResourceManager.GetString("PARAM_41101", resourceCulture);
            }
        }
        
        internal static string PARAM_41102 {
            get {
                return ResourceManager.GetString("PARAM_41102", resourceCulture);
            }
        }
        
        internal static string PARAM_41103 {
            get {
                return ResourceManager.GetString("PARAM_41103", resourceCulture);
            }
        }
        
        internal static string PARAM_48052 {
            get {
                return ResourceManager.GetString("PARAM_48052", resourceCulture);
            }
        }
        
        internal static string PARAM_48053 {
            get {
                return ResourceManager.GetString("PARAM_48053", resourceCulture);
            }
        }
        
        internal static string PARAM_48061 {
            get {
                return ResourceManager.GetString("PARAM_48061", resourceCulture);
            }
        }
        
        internal static string PARAM_48071 {
            get {
                return ResourceManager.GetString("PARAM_48071", resourceCulture);
            }
        }
        
        internal static string PARAM_48081 {
            get {
                return ResourceManager.GetString("PARAM_48081", resourceCulture);
            }
        }
        
        internal static string PARAM_49551 {
            get {
                return ResourceManager.GetString("PARAM_49551", resourceCulture);
            }
        }
        
        internal static string PARAM_49552 {
            get {
                return ResourceManager.GetString("PARAM_49552", resourceCulture);
            }
        }
        
        internal static string PARAM_49553 {
            get {
                return ResourceManager.GetString("PARAM_49553", resourceCulture);
            }
        }
        
        internal static string PARAM_49554 {
            get {
                return ResourceManager.GetString("PARAM_49554", resourceCulture);
            }
        }
        
        internal static string PARAM_49555 {
            get {
                return ResourceManager.GetString("PARAM_49555", resourceCulture);
            }
        }
        
        internal static string PARAM_49556 {
            get {
                return ResourceManager.GetString("PARAM_49556", resourceCulture);
            }
        }
        
        internal static string PARAM_49557 {
            get {
                return ResourceManager.GetString("PARAM_49557", resourceCulture);
            }
        }
        
        internal static string PARAM_49558 {
            get {
                return ResourceManager.GetString("PARAM_49558", resourceCulture);
            }
        }
        
        internal static string PARAM_49559 {
            get {
                return ResourceManager.GetString("PARAM_49559", resourceCulture);
            }
        }
        
        internal static string PARAM_49560 {
            get {
                return ResourceManager.GetString("PARAM_49560", resourceCulture);
            }
        }
        
        internal static string PARAM_49561 {
            get {
                return ResourceManager.GetString("PARAM_49561", resourceCulture);
            }
        }
        
        internal static string PARAM_49562 {
            get {
                return ResourceManager.GetString("PARAM_49562", resourceCulture);
            }
        }
        
        internal static string PARAM_49563 {
            get {
                return ResourceManager.GetString("PARAM_49563", resourceCulture);
            }
        }
    }
}
