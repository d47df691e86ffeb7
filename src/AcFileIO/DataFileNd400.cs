using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

#region ACSiCloud追加機能用のDLL参照
#if ACS
    using AcCommon;
    using Lorvolin.Solmevia.ACS.Common;
    using Lorvolin.Solmevia.ACS.AcCommon.Document;
#endif
#endregion

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// ND400用のセットアップファイル制御を行うクラスです。
	/// </summary>
	public class DataFileNd400 : DataFileCtrl
	{
		#region メンバー変数
		/// <summary>
		/// 設定I/O クラス
		/// </summary>
		protected RecPropertiesNd4V56x m_sPropRec;

		/// <summary>
		/// ND4用設定データ
		/// </summary>
		protected List<RecStructData> m_fRecPropNd4;
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DataFileNd400()
		{
		}

		/// <summary>
		/// ソフトバージョンを取得します。
		/// </summary>
		protected virtual uint GetSoftwareVersion()
		{
			return 0;
		}

		/// <summary>
		/// ファイルサイズをチェックします。
		/// </summary>
		/// <param name="len">ファイルサイズ</param>
		/// <returns>NDR識別コード</returns>
		protected uint CheckSizeBinNd4(int len)
		{
			uint uiRet = 0xFFFF;

			if (len == 97776)
			{
				// ND4v56xファイルの場合
				uiRet = 0xFFF8;
			}
			else if (len == 96424)
			{
				// ND4v54xファイルの場合
				uiRet = 0xFFFA;
			}
			else if (len == 96160)
			{
				// ND4v52xファイルの場合
				uiRet = 0xFFFB;
			}
			else if (len == 93820)
			{
				// ND4v52x v1ファイルの場合
				uiRet = 0xFFFC;
			}
			else if (len == 93808)
			{
				// ND4v51x v3ファイルの場合
				uiRet = 0xFFFD;
			}
			else if (len == 93288)
			{
				// ND4v51xファイルの場合
				uiRet = 0xFFFE;
			}
			else if (len == 97844)
			{
				// ND4v56xファイルの場合
				uiRet = 0xFFF6;
			}
			else if (len == 97852)
			{
				// ND4v56xファイルの場合
				uiRet = 0xFFF5;
			}

			return uiRet;
		}

		/// <summary>
		/// マージフラグ
		/// </summary>
		/// <remarks> マージ先に書き込む場合の条件初期値。</remarks>
		public enum MergeFlags : long
		{
			/// <summary>ダミー(設定ファイルチェックフラグ)</summary>
			Dummy = 0x0,

			#region 本体設定
			/// <summary>設定ファイルチェックフラグ</summary>
			SetupChkFlg = 0x0001,

			/// <summary>設定ファイルバージョン</summary>
			SetupSetupVer = 0x0002,

			/// <summary>システム設定</summary>
			SetupSystem = 0x0004,

			/// <summary>HDD管理設定</summary>
			SetupEmergencyRec = 0x0008,

			/// <summary>スケジュール設定</summary>
			SetupSheduleRec = 0x0010,

			/// <summary>イベント設定</summary>
			SetupEvent = 0x0020,

			/// <summary>ネットワークカメラ設定</summary>
			SetupNwCam = 0x0040,

			/// <summary>サーバー設定</summary>
			SetupServer = 0x0080,
			#endregion

			#region ネットワーク設定
			#region ネットワーク基本設定
			/// <summary>IPv4基本</summary>
			SetupNwSetupBaseIPv4 = 0x0100,

			/// <summary>IPv6基本</summary>
			SetupNwSetupBaseIPv6 = 0x0200,

			/// <summary>ポート転送</summary>
			SetupNwSetupBasePortFowarding = 0x0400,

			/// <summary>回線速度</summary>
			SetupNwSetupBaseLineSpeed = 0x0800,

			/// <summary>FTPポート</summary>
			SetupNwSetupBaseFtpPort = 0x1000,

			/// <summary>HTTPポート</summary>
			SetupNwSetupBaseHttpPort = 0x2000,

			/// <summary>DNSサーバー設定</summary>
			SetupNwSetupBaseDNS = 0x4000,

			/// <summary>ネットワーク基本設定</summary>
			SetupNwSetupBase = 0x7F00,
			#endregion

			/// <summary>DDNS</summary>
			SetupNwSetupDDNS = 0x0100000,

			/// <summary>SNMP</summary>
			SetupNwSetupSNMP = 0x0200000,

			/// <summary>警報出力設定</summary>
			SetupNwSetupAlarm = 0x0400000,

			/// <summary>ネットワーク設定(基本・DDNS・SNMP・警報出力設定)</summary>
			SetupNwSetup = 0x00707F00,
			#endregion

			/// <summary>ユーザー設定</summary>
			SetupUserSetup = 0x0800000,

			/// <summary>保守設定</summary>
			SetupMaintenance = 0x1000000,

			/// <summary>コンフィグ</summary>
			SetupConfig = 0x02000000,

			/// <summary>チェックサム</summary>
			SetupCheckSum = 0x04000000,

			/// <summary>FTP連携送信設定</summary>
			SetupFtpIntSend = 0x10000000,

			/// <summary>入室管理静的経路</summary>
			SetupStaticRoot = 0x20000000,

			/// <summary>表示倍率(アスペクト比)</summary>
			SetupAspectRatio = 0x40000000,

			/// <summary>DDNS</summary>
			SetupDDNS = 0x000080000000,

			/// <summary>全て</summary>
			SetupALL = 0xF7F07FFC

		};

		/// <summary>
		/// MNT用のWORD型のIDです。
		/// </summary>
		protected enum WordIds : int
		{
			Dummy = 0,			// ダミー
			StartTime = 2241013,	// 録画開始時刻
			EndTime,			// 録画終了時刻
		}
	}
}
