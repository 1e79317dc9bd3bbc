namespace VncGuiApp {
    /// <summary>
    ///   指定された型の厳密に型指定されたリソース クラスで、文字列を検索したりします。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder によって自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して
    // 再び ResGen を実行するか、Visual Studio プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class VncErrorMessage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VncErrorMessage() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VncGuiApp.VncErrorMessage", typeof(VncErrorMessage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   CurrentUI カルチャをオーバーライドします。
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
        ///   管理者権限ではありません。OS の UAC 機能が有効である場合、&quot;管理者として実行&quot; してください。
        /// </summary>
        internal static string E_ADMIN_AUTHORITY {
            get {
                return ResourceManager.GetString("E_ADMIN_AUTHORITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの読み込み権限がありません。ファイルのセキュリティ情報を確認してください。
        /// </summary>
        internal static string E_AUTHORITY_READ_FILE {
            get {
                return ResourceManager.GetString("E_AUTHORITY_READ_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   該当フォルダにアクセスする権限がありません。該当フォルダのセキュリティ情報を確認してください（構成定義ファイルの保存先：%ALLUSERSPROFILE%\Application Data\Virtual Network Client\App）。
        /// </summary>
        internal static string E_AUTHORITY_WRITE_FILE {
            get {
                return ResourceManager.GetString("E_AUTHORITY_WRITE_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コマンドの実行ができませんでした。管理者権限で実行しているかどうかを確認してください。
        /// </summary>
        internal static string E_CMD_EXECUTE {
            get {
                return ResourceManager.GetString("E_CMD_EXECUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   このアカウントに対する接続できない状態です。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_ACCESS_LIST {
            get {
                return ResourceManager.GetString("E_CPLANE_ACCESS_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すでにクライアントの接続処理を行っている状態です。
        /// </summary>
        internal static string E_CPLANE_ALREADY_CONNECTED {
            get {
                return ResourceManager.GetString("E_CPLANE_ALREADY_CONNECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証に失敗しました。ユーザー ID/パスワードを確認してください。
        /// </summary>
        internal static string E_CPLANE_AUTHENTICATION {
            get {
                return ResourceManager.GetString("E_CPLANE_AUTHENTICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーの要求が輻輳しています。時間がたってから再接続してください。
        /// </summary>
        internal static string E_CPLANE_BUSY {
            get {
                return ResourceManager.GetString("E_CPLANE_BUSY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーからの応答がありません。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_NO_RESPONSE {
            get {
                return ResourceManager.GetString("E_CPLANE_NO_RESPONSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライブラリで致命的なエラーが発生しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_OTHER {
            get {
                return ResourceManager.GetString("E_CPLANE_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーとの通信中にエラーが発生しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_PROC_TIMEOUT {
            get {
                return ResourceManager.GetString("E_CPLANE_PROC_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバー側に IP 資源が不足しています。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_SIP_OTHER {
            get {
                return ResourceManager.GetString("E_CPLANE_SIP_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーからの応答がありません。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_TIMEOUT {
            get {
                return ResourceManager.GetString("E_CPLANE_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバー上にクライアントの構成が作成されていません。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_VNC_CONFIG {
            get {
                return ResourceManager.GetString("E_CPLANE_VNC_CONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーからの応答がありません。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_VNS_NO_RESPONSE {
            get {
                return ResourceManager.GetString("E_CPLANE_VNS_NO_RESPONSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   該当ドメインの仮想サーバーがみつかりませんでした。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_VNS_NOT_FOUND {
            get {
                return ResourceManager.GetString("E_CPLANE_VNS_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーからの応答を解析できませんでした。管理者へご連絡ください。
        /// </summary>
        internal static string E_CPLANE_XML_PARSE {
            get {
                return ResourceManager.GetString("E_CPLANE_XML_PARSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   自プロセス内で内部スレッドを作成できません。OS の ulimit の調整が必要です。
        /// </summary>
        internal static string E_CREATE_THREAD {
            get {
                return ResourceManager.GetString("E_CREATE_THREAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ログファイルの削除に失敗しました。ファイルパスを確認してください。
        /// </summary>
        internal static string E_DELETE_LOG {
            get {
                return ResourceManager.GetString("E_DELETE_LOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ドメイン名が入力されていませんでした。
        /// </summary>
        internal static string E_DOMAIN_FORM {
            get {
                return ResourceManager.GetString("E_DOMAIN_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すでにアプリケーションが起動しています。タスクマネージャで vna.exe プロセスを確認してください。
        /// </summary>
        internal static string E_DUPPLICATE_PROCESS {
            get {
                return ResourceManager.GetString("E_DUPPLICATE_PROCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すでに構成名と同じ名前が存在しています。
        /// </summary>
        internal static string E_EXIST_NAME {
            get {
                return ResourceManager.GetString("E_EXIST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー ID はすでに登録されています。
        /// </summary>
        internal static string E_EXIST_USERID {
            get {
                return ResourceManager.GetString("E_EXIST_USERID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コマンドの実行結果が取得できませんでした。管理者へご連絡ください。
        /// </summary>
        internal static string E_GET_CMD_OUTPUT {
            get {
                return ResourceManager.GetString("E_GET_CMD_OUTPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   システムパス情報が取得できませんでした。システムの異常が考えられるので管理者へ連絡してください。
        /// </summary>
        internal static string E_GET_COMSPEC {
            get {
                return ResourceManager.GetString("E_GET_COMSPEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インタフェース情報の取得に失敗しました。組み込みシステム情報を確認してください。
        /// </summary>
        internal static string E_GET_IF_INFO {
            get {
                return ResourceManager.GetString("E_GET_IF_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   構成定義ファイルの読み込みに失敗しました。該当ファイルの内容を確認してください。
        /// </summary>
        internal static string E_LOAD_CONFIG {
            get {
                return ResourceManager.GetString("E_LOAD_CONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの取得に失敗しました。
        /// </summary>
        internal static string E_LOAD_VNMG_LIST {
            get {
                return ResourceManager.GetString("E_LOAD_VNMG_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ログ保存日数が入力されていませんでした。
        /// </summary>
        internal static string E_LOG_DAYS_FORM {
            get {
                return ResourceManager.GetString("E_LOG_DAYS_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すでにクライアントの接続処理が登録されています。タスクマネージャで vna.exe プロセスを確認してください。
        /// </summary>
        internal static string E_MPLANE_ALREADY_CONNECTED {
            get {
                return ResourceManager.GetString("E_MPLANE_ALREADY_CONNECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーでこのクライアントが未登録、または無効化されています。
        /// </summary>
        internal static string E_MPLANE_AUTHENTICATION {
            get {
                return ResourceManager.GetString("E_MPLANE_AUTHENTICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーと通信できません。組立システム内部のエラーです。
        /// </summary>
        internal static string E_MPLANE_CREATE_MSG {
            get {
                return ResourceManager.GetString("E_MPLANE_CREATE_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーへのパラメータが不正です。
        /// </summary>
        internal static string E_MPLANE_CREATE_VNAP_BAD_PARAMETER {
            get {
                return ResourceManager.GetString("E_MPLANE_CREATE_VNAP_BAD_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーからの応答がありません。管理者へご連絡ください。
        /// </summary>
        internal static string E_MPLANE_NO_RESPONSE {
            get {
                return ResourceManager.GetString("E_MPLANE_NO_RESPONSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーとの通信ができないか登録ができません。管理者へご連絡ください。
        /// </summary>
        internal static string E_MPLANE_OTHER {
            get {
                return ResourceManager.GetString("E_MPLANE_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの実行でプロックタイムアウトが発生しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_MPLANE_PROC_TIMEOUT {
            get {
                return ResourceManager.GetString("E_MPLANE_PROC_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーへのリクエストがエラーになりました。
        /// </summary>
        internal static string E_MPLANE_REQUEST {
            get {
                return ResourceManager.GetString("E_MPLANE_REQUEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーへの送信がエラーになりました。
        /// </summary>
        internal static string E_MPLANE_SEND {
            get {
                return ResourceManager.GetString("E_MPLANE_SEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーと通信できません。管理者へご連絡ください。
        /// </summary>
        internal static string E_MPLANE_TIMEOUT {
            get {
                return ResourceManager.GetString("E_MPLANE_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの応答が解析できません。
        /// </summary>
        internal static string E_MPLANE_VNAP_PARSE {
            get {
                return ResourceManager.GetString("E_MPLANE_VNAP_PARSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーと通信できません。組立システム内部のエラーです。
        /// </summary>
        internal static string E_MPLANE_VNAPM_MARSHALL {
            get {
                return ResourceManager.GetString("E_MPLANE_VNAPM_MARSHALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CA 証明書ファイルが登録されていません。
        /// </summary>
        internal static string E_NO_CA_CERT {
            get {
                return ResourceManager.GetString("E_NO_CA_CERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続先ドメイン名の取得に失敗しました。
        /// </summary>
        internal static string E_NO_DOMAIN {
            get {
                return ResourceManager.GetString("E_NO_DOMAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ログ追加ライブラリ(vnclog.dll)がみつかりません。ファイル配置を確認してください。
        /// </summary>
        internal static string E_NO_LOG_DLL {
            get {
                return ResourceManager.GetString("E_NO_LOG_DLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   内部のメモリ資源が足りません。組み込みシステムの状態を確認してください。
        /// </summary>
        internal static string E_NO_MEMORY {
            get {
                return ResourceManager.GetString("E_NO_MEMORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続名称が入力されていませんでした。
        /// </summary>
        internal static string E_NO_NAME {
            get {
                return ResourceManager.GetString("E_NO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   パスワードが入力されていませんでした。
        /// </summary>
        internal static string E_NO_PASSWORD {
            get {
                return ResourceManager.GetString("E_NO_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー ID が入力されていませんでした。
        /// </summary>
        internal static string E_NO_USERID {
            get {
                return ResourceManager.GetString("E_NO_USERID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インストールに失敗しています。C ランタイムのインストール状況を確認してください。
        /// </summary>
        internal static string E_NO_VNC32_DLL {
            get {
                return ResourceManager.GetString("E_NO_VNC32_DLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続コンポーネント(vncc.dll)がみつかりません。ファイル配置を確認してください。
        /// </summary>
        internal static string E_NO_VNCC_DLL {
            get {
                return ResourceManager.GetString("E_NO_VNCC_DLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インストールに失敗しています。組込システム内部の状態を確認してください。
        /// </summary>
        internal static string E_NO_VNCM_DLL {
            get {
                return ResourceManager.GetString("E_NO_VNCM_DLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーカスポイント名の取得に失敗しました。
        /// </summary>
        internal static string E_NO_VNG_HOST {
            get {
                return ResourceManager.GetString("E_NO_VNG_HOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ポート番号の取得に失敗しました。
        /// </summary>
        internal static string E_NO_VNG_PORT {
            get {
                return ResourceManager.GetString("E_NO_VNG_PORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インストールに失敗しました。再度実行してください。
        /// </summary>
        internal static string E_NO_VNIC {
            get {
                return ResourceManager.GetString("E_NO_VNIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの名称が入力されていませんでした。
        /// </summary>
        internal static string E_NO_VNMG {
            get {
                return ResourceManager.GetString("E_NO_VNMG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想 NIC ドライバと OS のシステムファイルのバージョンが異なります。OS を再インストールしてください。
        /// </summary>
        internal static string E_OS_VERSION_UNCORRESPONDED {
            get {
                return ResourceManager.GetString("E_OS_VERSION_UNCORRESPONDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ログファイルの書き込みに失敗しました。ファイルパス(%APPDATA%\Virtual Network Client\log)のディスク容量を確認してください。管理者権限があるかどうかを確認してください。
        /// </summary>
        internal static string E_OUTPUT_LOG {
            get {
                return ResourceManager.GetString("E_OUTPUT_LOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーのパスワード登録に失敗しました
        /// </summary>
        internal static string E_PASSWORD_FROM {
            get {
                return ResourceManager.GetString("E_PASSWORD_FROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの読み込みに失敗しました。ファイルパスを確認してください。
        /// </summary>
        internal static string E_READ_FILE {
            get {
                return ResourceManager.GetString("E_READ_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   構成定義ファイルの保存に失敗しました。
        /// </summary>
        internal static string E_SAVE_CONFIG {
            get {
                return ResourceManager.GetString("E_SAVE_CONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   VNA サービスセンターからのエラーが発生しました。サービスプロセスを確認してください。
        /// </summary>
        internal static string E_SERVICE_RPC {
            get {
                return ResourceManager.GetString("E_SERVICE_RPC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   自装置の DNS 設定に失敗しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_SET_DNS_SERVER {
            get {
                return ResourceManager.GetString("E_SET_DNS_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   IP アドレスの設定に失敗しました。組込システム情報を確認してください。
        /// </summary>
        internal static string E_SET_IP_ADDRESS {
            get {
                return ResourceManager.GetString("E_SET_IP_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ルーティングの設定に失敗しました。組込システム情報を確認してください。
        /// </summary>
        internal static string E_SET_IP_ROUTE {
            get {
                return ResourceManager.GetString("E_SET_IP_ROUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表示レベルが指定されていませんでした。
        /// </summary>
        internal static string E_SET_LOGLEVEL {
            get {
                return ResourceManager.GetString("E_SET_LOGLEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブラウザの起動に失敗しました。管理者へお問い合わせください。
        /// </summary>
        internal static string E_START_BROWSER {
            get {
                return ResourceManager.GetString("E_START_BROWSER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新ファイルの生成に失敗したか、入出力エラーが発生しました。
        /// </summary>
        internal static string E_UPDATE_FAILED {
            get {
                return ResourceManager.GetString("E_UPDATE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー ID が不正です。
        /// </summary>
        internal static string E_UPLANE_ACCESS_LIST {
            get {
                return ResourceManager.GetString("E_UPLANE_ACCESS_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証に失敗しました。ユーザー ID/パスワードを確認してください。
        /// </summary>
        internal static string E_UPLANE_AUTHENTICATION {
            get {
                return ResourceManager.GetString("E_UPLANE_AUTHENTICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーの認証要求がタイムアウトしました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_AUTHENTICATION_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_AUTHENTICATION_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザーアカウントがサーバーに存在しません。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_AUTHORITY {
            get {
                return ResourceManager.GetString("E_UPLANE_AUTHORITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーからの認可がタイムアウトしました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_AUTHORITY_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_AUTHORITY_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーから切断されました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_DISCONNECT_BY_VNS {
            get {
                return ResourceManager.GetString("E_UPLANE_DISCONNECT_BY_VNS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバー登録要求がタイムアウトしました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_INDEX_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_INDEX_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   暗号化方式の設定に失敗しました。該当アルゴリズムの有効化設定を確認してください。（Triple DES, AES）
        /// </summary>
        internal static string E_UPLANE_INIT_CRYPT {
            get {
                return ResourceManager.GetString("E_UPLANE_INIT_CRYPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーから暗号鍵の登録ができない状態です。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_INITIAL_KEY {
            get {
                return ResourceManager.GetString("E_UPLANE_INITIAL_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   暗号化エンジンの初期化に失敗しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_INITIALIZE_UDP {
            get {
                return ResourceManager.GetString("E_UPLANE_INITIALIZE_UDP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーからキープアライブ応答がありません。
        /// </summary>
        internal static string E_UPLANE_KEEPALIVE_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_KEEPALIVE_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバー側に MTU 値の不足があります。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_MTU_INVALIED {
            get {
                return ResourceManager.GetString("E_UPLANE_MTU_INVALIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続装置との MTU 計算処理がタイムアウトしました。
        /// </summary>
        internal static string E_UPLANE_MTU_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_MTU_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーからの応答がありません。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_NO_RESPONSE {
            get {
                return ResourceManager.GetString("E_UPLANE_NO_RESPONSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライブラリで致命的なエラーが発生しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_OTHER {
            get {
                return ResourceManager.GetString("E_UPLANE_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーとの通信中にエラーが発生しました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_PROC_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_PROC_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーとの UDP ポートの接続ができない状態です。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_REGISTER_UDP {
            get {
                return ResourceManager.GetString("E_UPLANE_REGISTER_UDP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーから暗号鍵更新ができない状態です。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_REKEY {
            get {
                return ResourceManager.GetString("E_UPLANE_REKEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   当社サーバーからの暗号鍵更新要求がタイムアウトしました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_REKEY_TIMEOUT {
            get {
                return ResourceManager.GetString("E_UPLANE_REKEY_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想サーバーへの送信がエラーになりました。管理者へご連絡ください。
        /// </summary>
        internal static string E_UPLANE_SEND {
            get {
                return ResourceManager.GetString("E_UPLANE_SEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー ID が入力されていませんでした。
        /// </summary>
        internal static string E_USERID_FORM {
            get {
                return ResourceManager.GetString("E_USERID_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイの CA 署名証明書ファイルが登録されていません。
        /// </summary>
        internal static string E_VNG__CA_CERT {
            get {
                return ResourceManager.GetString("E_VNG__CA_CERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーカスポイント名が入力されていませんでした。
        /// </summary>
        internal static string E_VNG_HOST_FROM {
            get {
                return ResourceManager.GetString("E_VNG_HOST_FROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイと通信できませんでした。管理者へご連絡ください。
        /// </summary>
        internal static string E_VNG_IP_COMM {
            get {
                return ResourceManager.GetString("E_VNG_IP_COMM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ポート番号が入力されていませんでした。入力値はオプションです。
        /// </summary>
        internal static string E_VNG_PORT_FORM {
            get {
                return ResourceManager.GetString("E_VNG_PORT_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイが提示したサーバー証明書がみつかりません。
        /// </summary>
        internal static string E_VNG_SERVER_CERT {
            get {
                return ResourceManager.GetString("E_VNG_SERVER_CERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイの証明書を登録されていません。
        /// </summary>
        internal static string E_VNG_SERVER_CERT_AUTH {
            get {
                return ResourceManager.GetString("E_VNG_SERVER_CERT_AUTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイと TLS 通信ができませんでした。
        /// </summary>
        internal static string E_VNG_TLS_NO_RESPONSE {
            get {
                return ResourceManager.GetString("E_VNG_TLS_NO_RESPONSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイとの通信ができませんでした。管理者にご連絡ください。
        /// </summary>
        internal static string E_VNG_TLS_SEND {
            get {
                return ResourceManager.GetString("E_VNG_TLS_SEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークゲートウエイと TLS 通信ができませんでした。
        /// </summary>
        internal static string E_VNG_TLS_TIMEOUT {
            get {
                return ResourceManager.GetString("E_VNG_TLS_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想 NIC は、無効になっていません。
        /// </summary>
        internal static string E_VNIC_CLOSE {
            get {
                return ResourceManager.GetString("E_VNIC_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リンク層が接続できない状態です。組み込み機能を確認してください。
        /// </summary>
        internal static string E_VNIC_LINKDOWN {
            get {
                return ResourceManager.GetString("E_VNIC_LINKDOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リンク層が接続状態です。
        /// </summary>
        internal static string E_VNIC_LINKUP {
            get {
                return ResourceManager.GetString("E_VNIC_LINKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想 NIC のハンドラを取得できませんでした。アプリケーションを再起動してください。
        /// </summary>
        internal static string E_VNIC_OPEN {
            get {
                return ResourceManager.GetString("E_VNIC_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの CA 署名証明書ファイルが登録されていません。
        /// </summary>
        internal static string E_VNM_CA_CERT {
            get {
                return ResourceManager.GetString("E_VNM_CA_CERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの名称が入力されていませんでした。
        /// </summary>
        internal static string E_VNM_HOST_FORM {
            get {
                return ResourceManager.GetString("E_VNM_HOST_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーと通信できませんでした。管理者へご連絡ください。
        /// </summary>
        internal static string E_VNM_IP_COMM {
            get {
                return ResourceManager.GetString("E_VNM_IP_COMM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの証明書がみつかりません。
        /// </summary>
        internal static string E_VNM_SERVER_CERT {
            get {
                return ResourceManager.GetString("E_VNM_SERVER_CERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーの証明書を登録してください。
        /// </summary>
        internal static string E_VNM_SERVER_CERT_AUTH {
            get {
                return ResourceManager.GetString("E_VNM_SERVER_CERT_AUTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーと TLS 通信ができませんでした。
        /// </summary>
        internal static string E_VNM_TLS_NO_RESPONSE {
            get {
                return ResourceManager.GetString("E_VNM_TLS_NO_RESPONSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーとの通信ができませんでした。管理者にご連絡ください。
        /// </summary>
        internal static string E_VNM_TLS_SEND {
            get {
                return ResourceManager.GetString("E_VNM_TLS_SEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワーク管理サーバーと TLS 通信ができませんでした。
        /// </summary>
        internal static string E_VNM_TLS_TIMEOUT {
            get {
                return ResourceManager.GetString("E_VNM_TLS_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークサーバーと通信できませんでした。管理者へご連絡ください。
        /// </summary>
        internal static string E_VNS_IP_COMM {
            get {
                return ResourceManager.GetString("E_VNS_IP_COMM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仮想ネットワークサーバーの SIP URI が正しくありません。
        /// </summary>
        internal static string E_VNS_SIP_URI_FORM {
            get {
                return ResourceManager.GetString("E_VNS_SIP_URI_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   構成定義ファイルの保存ができませんでした。ファイルパスを確認してください（保存先：%ALLUSERSPROFILE%\Application Data\Virtual Network Client\App）。
        /// </summary>
        internal static string E_WRITE_FILE {
            get {
                return ResourceManager.GetString("E_WRITE_FILE", resourceCulture);
            }
        }
    }
}
