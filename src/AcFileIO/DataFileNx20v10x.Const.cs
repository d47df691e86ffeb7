namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// nx20v10x用setupファイルの処理サブクラス（NX200 各バージョン共通の定数）
	/// </summary>
	public partial class DataFileNx20v10x
	{
		#region 処理結果

		/// <summary>正常</summary>
		protected const int _TM_3000 = 3000;
		/// <summary>機種不一致</summary>
		protected const int _TM_3014 = 3014;
		/// <summary>ファイルサイズ不正</summary>
		protected const int _TM_3022 = 3022;
		/// <summary>ファイルバージョン不正</summary>
		protected const int _TM_3024 = 3024;

		/// <summary>正常</summary>
		protected const int RET_OK = 3000;
		/// <summary>チェックサム不正</summary>
		protected const int RET_ERR_SJFILE = 3023;
		/// <summary>機種不一致</summary>
		protected const int RET_ERR_NOMODEL = 3014;

		#endregion

		#region ファイル定義

		/// <summary>機種コード(NX200)</summary>
		protected const int MODEL_TYPE_NX2 = 18;
		/// <summary>ファイル識別子</summary>
		protected const int DSO_BIN_SIGN = unchecked((int)0xE77EE77E);

		/// <summary>ソフトバージョン(v1.1)</summary>
		protected const ushort VER_11X = 65269;
		/// <summary>ソフトバージョン(v2.0)</summary>
		protected const ushort VER_20X = 65268;
		/// <summary>ソフトバージョン(v2.2)</summary>
		protected const ushort NX2_VER_BIN_FLE022 = 65267;
		/// <summary>ソフトバージョン(v2.2)</summary>
		protected const ushort NX2_VER_BIN_ALL022 = NX2_VER_BIN_FLE022;
		/// <summary>ソフトバージョン(v2.3)</summary>
		protected const ushort NX2_VER_BIN_FLE023 = 65266;
		/// <summary>ソフトバージョン(v2.3)</summary>
		protected const ushort NX2_VER_BIN_ALL023 = NX2_VER_BIN_FLE023;
		/// <summary>ソフトバージョン(v2.4)</summary>
		protected const ushort NX2_VER_BIN_FLE024 = 65265;
		/// <summary>ソフトバージョン(v2.4)</summary>
		protected const ushort NX2_VER_BIN_ALL024 = NX2_VER_BIN_FLE024;

		/// <summary>ファイルサイズ(v2.2)</summary>
		protected const int DSO_BIN_DAT_NX2_V22_FILE_SIZE = 121224;
		/// <summary>ファイルサイズ(v2.2)</summary>
		protected const int DSO_BIN_DAT_NX2_V22_FILE_SIZE_ALL = DSO_BIN_DAT_NX2_V22_FILE_SIZE;
		/// <summary>v2.3 追加領域の終わり(チェックサムの位置)</summary>
		protected const int DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE = 125320;
		/// <summary>ファイルサイズ(v2.3)</summary>
		protected const int DSO_BIN_DAT_NX2_V23_FILE_SIZE = 125324;
		/// <summary>ファイルサイズ(v2.3)</summary>
		protected const int DSO_BIN_DAT_NX2_V23_FILE_SIZE_ALL = DSO_BIN_DAT_NX2_V23_FILE_SIZE;
		/// <summary>ファイルサイズ(v2.3)</summary>
		protected const int DSO_BIN_DAT_NX2_V23x_FILE_SIZE = DSO_BIN_DAT_NX2_V23_FILE_SIZE;
		/// <summary>v2.4 追加領域の終わり(チェックサムの位置)</summary>
		protected const int DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE = 125332;
		/// <summary>ファイルサイズ(v2.4)</summary>
		protected const int DSO_BIN_DAT_NX2_V24_FILE_SIZE = 125336;
		/// <summary>ファイルサイズ(v2.4)</summary>
		protected const int DSO_BIN_DAT_NX2_V24_FILE_SIZE_ALL = DSO_BIN_DAT_NX2_V24_FILE_SIZE;

		#endregion

		#region 設定キー(v2.2～v2.4)

		/// <summary>HTTP ID/パスワード</summary>
		protected const int APP_NWSETUP_HTTPIDPW = 1003;
		/// <summary>ルーター設定 ON</summary>
		protected const int APP_NWSETUP_ROUTERON = 1004;
		/// <summary>ルーター IP</summary>
		protected const int APP_NWSETUP_ROUTERIP = 1005;
		/// <summary>ルーターサブネットマスク</summary>
		protected const int APP_NWSETUP_ROUTERMASK = 1006;
		/// <summary>ルーターゲートウェイ</summary>
		protected const int APP_NWSETUP_ROUTERGATE = 1007;
		/// <summary>追加ユーザー</summary>
		protected const int APP_COMMON_ADDUSER = 1008;
		/// <summary>カメラ操作権限</summary>
		protected const int APP_CAMPARTI_INFO = 1009;
		/// <summary>追加管理者</summary>
		protected const int APP_COMMON_ADDADMIN = 1010;
		/// <summary>緊急音声</summary>
		protected const int APP_ALARMEV_EMGAUDIO = 1012;
		/// <summary>フィットモード全画面なし</summary>
		protected const int APP_DISPLAY_NOFITMODEFULL = 1013;
		/// <summary>アラーム高画質</summary>
		protected const int APP_ALARM_HIGHQUALITY = 1014;

		#endregion
	}
}
