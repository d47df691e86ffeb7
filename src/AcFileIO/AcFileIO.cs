using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;
using System.Windows.Forms;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	#region SetupDataConst

	/// <summary>CSVファイルに含まれるファームウェアバージョンの文字列</summary>
	public enum FileNameParts
	{
		/// <summary>モデル名のインデクス</summary>
		ModelName,
		/// <summary>製品（GXD40 系）のファームウェアバージョンのインデクス</summary>
		FirmVerGXD400 = ModelName,
		/// <summary>製品（GXH300/500 系、NV1 系、VJ200 シリーズの）のファームウェアバージョンのインデクス</summary>
		FirmVer,
		/// <summary>CSV ファイルのエレメント数</summary>
		Max
	}

	/// <summary>
	/// 機種ID列挙型
	/// </summary>
	public enum CsvDeviceModelId
	{
		/// <summary>NV300 機種</summary>
		Nv300 = 14,
		/// <summary>NV250 機種</summary>
		Nv250 = 15,
		/// <summary>NX400 機種</summary>
		Nx400 = 16,
		/// <summary>NX300 機種</summary>
		Nx300 = 17,
		/// <summary>NX200 機種</summary>
		Nx200 = 18,
		/// <summary>NX100 機種</summary>
		Nx100 = 19
	}

	#endregion
}
namespace Lorvolin.Bus.AdminConsole.AcFileIO.DataFileHd600v22x
{
	#region setupDataConst

	/// <summary>列挙子(DataFile_HD600V2.2.0用)</summary>
	public enum FileFixedNum_HD6V22 : uint
	{
		/// <summary>
		/// セットアップ情報フラグ
		/// </summary>
		SETUP_CHKFLG	= 3883853694,
		/// <summary>
		/// OFF and ON share this uint enum with the check flag and SetupVersion, so they are plain
		/// values, not bit flags. OFF is 0, which makes it the default of the type: an unset field
		/// of this type reads as OFF.
		/// </summary>
		SETUP_OFF		= 0,	// 機能 OFF
		/// <summary>
		/// Only 0 and 1 are named. Any other stored switch value still casts to this type but
		/// matches neither member.
		/// </summary>
		SETUP_ON		= 1,	// 機能 ON
		/// <summary>セットアップ情報 Version</summary>
		SetupVersion	= 65533
	}

	/// <summary>
	/// DATAFILE HD600 V22x用(モニター数、外部入力情報などバージョンによる)
	/// </summary>
	public enum DispScreen
	{
		/// <summary>
		/// 0:表示画面１分割ＯＳＤ低（GXD400 専用 4A 表示）
		/// </summary>
		SETUP_SCREEN_4A = 0,
		/// <summary>
		/// 1:表示画面１分割ＯＳＤ中（GXD400 専用 4B 表示）
		/// </summary>
		SETUP_SCREEN_4B = 1,
		/// <summary>
		/// 2:表示画面１分割ＯＳＤ高（GXD400 専用 4C 表示）
		/// </summary>
		SETUP_SCREEN_4C = 2,
		/// <summary>
		/// 3:表示画面２分割ＯＳＤ低（GXD400 専用 4D 表示）
		/// </summary>
		SETUP_SCREEN_4D = 3,
		/// <summary>
		/// 4:表示画面１２分割ＯＳＤ低（GXD400 専用 6 表示）
		/// </summary>
		SETUP_SCREEN_6 = 4,
		/// <summary>
		/// 5:表示画面１２分割ＯＳＤ高（GXD400 専用 8 表示）
		/// </summary>
		SETUP_SCREEN_8 = 5,
		/// <summary>
		/// 6:表示画面９分割ＯＳＤ低（GXD400 専用 9A 表示）
		/// </summary>
		SETUP_SCREEN_9A = 6,
		/// <summary>
		/// 7:表示画面９分割ＯＳＤ高（GXD400 専用 9B 表示）
		/// </summary>
		SETUP_SCREEN_9B = 7,
		/// <summary>
		/// 8:表示画面１６分割ＯＳＤ（GXD400 専用 16 表示）
		/// </summary>
		SETUP_SCREEN_16 = 8,
		/// <summary>
		/// 9:表示画面４分割ＯＳＤ（GXR200 専用 4WD 表示）
		/// </summary>
		SETUP_SCREEN_4WD = 9,
		/// <summary>
		/// 10:表示画面７分割ＯＳＤ（GXR200 専用 7WD 表示）
		/// </summary>
		SETUP_SCREEN_7WD = 10,
		/// <summary>
		/// 11:表示画面９分割ＯＳＤ（GXR200 専用 9WD 表示）
		/// </summary>
		SETUP_SCREEN_9WD = 11,
		/// <summary>
		/// 12:表示画面１２分割ＯＳＤA（GXR200 専用 12WDA 表示）
		/// </summary>
		SETUP_SCREEN_12WDA = 12,
		/// <summary>
		/// 13:表示画面１２分割ＯＳＤB（GXR200 専用 12WDB 表示）
		/// </summary>
		SETUP_SCREEN_12WDB = 13,
		/// <summary>
		/// MAX is the screen count, one past the last screen (13), and not a screen itself. Valid
		/// values run from 0 to 13, so adding a screen means raising this value.
		/// </summary>
		SETUP_SCREEN_MAX = 14
	}

	/// <summary>ネットワークポート（DATAFILE HD600 V22x用）</summary>
	public enum SetupNwPort
	{
		/// <summary>ネットワークポート１</summary>
		SETUP_NW_PORT1 = 0,
		/// <summary>ネットワークポート２</summary>
		SETUP_NW_PORT2 = 1,
		/// <summary>ネットワークポート数</summary>
		SETUP_NW_PORT_NUM = 2
	}

	#endregion
}
namespace Lorvolin.Bus.AdminConsole.AcFileIO.DataFileHd600v10x
{
	#region DataFile_HD600v10x

	/// <summary>列挙子(DataFile_HD600v10.x.x用)</summary>
	public enum FileFixedNum_HD6V10 : uint
	{
		/// <summary>
		/// セットアップ情報フラグ
		/// </summary>
		SETUP_CHKFLG	= 3883853694,
		/// <summary>
		/// These are the same switch values as the V22x enum. Here only SetupVersion differs, 65534
		/// against 65533.
		/// </summary>
		SETUP_OFF		= 0,	// 機能 OFF
		SETUP_ON		= 1,	// 機能 ON
		/// <summary>セットアップ情報 Version</summary>
		SetupVersion	= 65534
	}

	/// <summary>
	/// DATAFILE HD600 V10x用(モニター数、外部入力情報などバージョンによる)
	/// </summary>
	public enum DispScreen_HD6V10
	{
		/// <summary>
		/// 0:表示画面１分割ＯＳＤ低（GXD400 専用 4A 表示）
		/// </summary>
		SETUP_SCREEN_4A = 0,
		/// <summary>
		/// 1:表示画面１分割ＯＳＤ中（GXD400 専用 4B 表示）
		/// </summary>
		SETUP_SCREEN_4B = 1,
		/// <summary>
		/// 2:表示画面１分割ＯＳＤ高（GXD400 専用 4C 表示）
		/// </summary>
		SETUP_SCREEN_4C = 2,
		/// <summary>
		/// 3:表示画面２分割ＯＳＤ低（GXD400 専用 4D 表示）
		/// </summary>
		SETUP_SCREEN_4D = 3,
		/// <summary>
		/// 4:表示画面１２分割ＯＳＤ低（GXD400 専用 6 表示）
		/// </summary>
		SETUP_SCREEN_6 = 4,
		/// <summary>
		/// 5:表示画面１２分割ＯＳＤ高（GXD400 専用 8 表示）
		/// </summary>
		SETUP_SCREEN_8 = 5,
		/// <summary>
		/// 6:表示画面９分割ＯＳＤ低（GXD400 専用 9A 表示）
		/// </summary>
		SETUP_SCREEN_9A = 6,
		/// <summary>
		/// 7:表示画面９分割ＯＳＤ高（GXD400 専用 9B 表示）
		/// </summary>
		SETUP_SCREEN_9B = 7,
		/// <summary>
		/// 8:表示画面１６分割ＯＳＤ（GXD400 専用 16 表示）
		/// </summary>
		SETUP_SCREEN_16 = 8,
		/// <summary>
		/// 9:表示画面４分割ＯＳＤ（GXR200 専用 4WD 表示）
		/// </summary>
		SETUP_SCREEN_4WD = 9,
		/// <summary>
		/// 10:表示画面７分割ＯＳＤ（GXR200 専用 7WD 表示）
		/// </summary>
		SETUP_SCREEN_7WD = 10,
		/// <summary>
		/// 11:表示画面９分割ＯＳＤ（GXR200 専用 9WD 表示）
		/// </summary>
		SETUP_SCREEN_9WD = 11,
		/// <summary>
		/// 12:表示画面１２分割ＯＳＤA（GXR200 専用 12WDA 表示）
		/// </summary>
		SETUP_SCREEN_12WDA = 12,
		/// <summary>
		/// 13:表示画面１２分割ＯＳＤB（GXR200 専用 12WDB 表示）
		/// </summary>
		SETUP_SCREEN_12WDB = 13,
		/// <summary>
		/// This mirrors DispScreen value for value, including MAX as the count of 14 screens. The
		/// two are separate types, so passing a value between them needs a cast, and an edit to one
		/// list does not carry over to the other.
		/// </summary>
		SETUP_SCREEN_MAX = 14
	}

	/// <summary>ネットワークポート（DATAFILE HD600 V10x用）</summary>
	public enum SetupNwPort_HD6V10
	{
		/// <summary>ネットワークポート１</summary>
		SETUP_NW_PORT1 = 0,
		/// <summary>ネットワークポート２</summary>
		SETUP_NW_PORT2 = 1,
		/// <summary>ネットワークポート数</summary>
		SETUP_NW_PORT_NUM = 2
	}

	#endregion
}
