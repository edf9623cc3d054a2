namespace Quabelix.MasterSlave {
    /// <summary>
    ///   一個強型別的資源類別，用以查詢當地語系化的字串等等。
    /// </summary>
    // 這個類別是自動利用 StronglyTypedResourceBuilder
    // 類別透過 ResGen 或 Visual Studio 這類工具自動產生。
    // 若要新增或移除成員，請編輯 .ResX 檔，然後重新執行 ResGen
    // (以 /str 作為命令選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DiagButtonParaListTable {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DiagButtonParaListTable() {
        }
        
        /// <summary>
        ///   傳回這個類別所使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quabelix.MasterSlave.DiagButtonParaListTable", typeof(DiagButtonParaListTable).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   對每個資源查閱
        ///   使用此強型別資源類別的目前執行緒 CurrentUICulture 屬性。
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
        ///   查詢類似 Recall sequence information 的當地語系化字串。
        /// </summary>
        internal static string SlotType1 {
            get {
                return ResourceManager.GetString("SlotType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Store input points 的當地語系化字串。
        /// </summary>
        internal static string SlotType100 {
            get {
                return ResourceManager.GetString("SlotType100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Store output points 的當地語系化字串。
        /// </summary>
        internal static string SlotType101 {
            get {
                return ResourceManager.GetString("SlotType101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Recall number and IP addresses of all living slaves 的當地語系化字串。
        /// </summary>
        internal static string SlotType102 {
            get {
                return ResourceManager.GetString("SlotType102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Recall of retry and receive in last 16 requests 的當地語系化字串。
        /// </summary>
        internal static string SlotType13 {
            get {
                return ResourceManager.GetString("SlotType13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Start Wireless 的當地語系化字串。
        /// </summary>
        internal static string SlotType20 {
            get {
                return ResourceManager.GetString("SlotType20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Stop Wireless 的當地語系化字串。
        /// </summary>
        internal static string SlotType21 {
            get {
                return ResourceManager.GetString("SlotType21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 PreStart Drag 的當地語系化字串。
        /// </summary>
        internal static string SlotType22 {
            get {
                return ResourceManager.GetString("SlotType22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Wireless data to Files 的當地語系化字串。
        /// </summary>
        internal static string SlotType23 {
            get {
                return ResourceManager.GetString("SlotType23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Deactivate all inputs of master 的當地語系化字串。
        /// </summary>
        internal static string SlotType24 {
            get {
                return ResourceManager.GetString("SlotType24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Load from Master 的當地語系化字串。
        /// </summary>
        internal static string SlotType25 {
            get {
                return ResourceManager.GetString("SlotType25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Load from Files 的當地語系化字串。
        /// </summary>
        internal static string SlotType26 {
            get {
                return ResourceManager.GetString("SlotType26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Start Diag 的當地語系化字串。
        /// </summary>
        internal static string SlotType27 {
            get {
                return ResourceManager.GetString("SlotType27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Stop Diag 的當地語系化字串。
        /// </summary>
        internal static string SlotType28 {
            get {
                return ResourceManager.GetString("SlotType28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Switch to Available 的當地語系化字串。
        /// </summary>
        internal static string SlotType29 {
            get {
                return ResourceManager.GetString("SlotType29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Activate all inputs of master 的當地語系化字串。
        /// </summary>
        internal static string SlotType3 {
            get {
                return ResourceManager.GetString("SlotType3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Switch to Profibus 的當地語系化字串。
        /// </summary>
        internal static string SlotType30 {
            get {
                return ResourceManager.GetString("SlotType30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Switch to Loop 的當地語系化字串。
        /// </summary>
        internal static string SlotType31 {
            get {
                return ResourceManager.GetString("SlotType31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Emercency Stop (Master) 的當地語系化字串。
        /// </summary>
        internal static string SlotType5 {
            get {
                return ResourceManager.GetString("SlotType5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Restart slave 的當地語系化字串。
        /// </summary>
        internal static string SlotType69 {
            get {
                return ResourceManager.GetString("SlotType69", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Cyclic input output to slave 的當地語系化字串。
        /// </summary>
        internal static string SlotType70 {
            get {
                return ResourceManager.GetString("SlotType70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Start writing 的當地語系化字串。
        /// </summary>
        internal static string SlotType73 {
            get {
                return ResourceManager.GetString("SlotType73", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Emercency Stop (slave) 的當地語系化字串。
        /// </summary>
        internal static string SlotType8 {
            get {
                return ResourceManager.GetString("SlotType8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Emercency Stop (all) 的當地語系化字串。
        /// </summary>
        internal static string SlotType80 {
            get {
                return ResourceManager.GetString("SlotType80", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Add one input points to slave and recall 的當地語系化字串。
        /// </summary>
        internal static string SlotType99 {
            get {
                return ResourceManager.GetString("SlotType99", resourceCulture);
            }
        }
    }
}
