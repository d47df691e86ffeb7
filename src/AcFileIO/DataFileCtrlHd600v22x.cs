using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

#region ACSiCloud追加機能用のDLL参照
#if ACS
    using Lorvolin.Solmevia.ACS.Common;
    using Lorvolin.Solmevia.ACS.AcCommon.Document;
#endif
#endregion

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// HD600v22x用のセットアップファイル制御を行うクラスです。
	/// </summary>
	public partial class DataFileCtrlHd600v22x : DataFileCtrlHd600v10x
	{
		/// <summary>
		/// NDR識別コード取得プロパティ
		/// </summary>
		protected override int NdrModelNo
		{
			get { return 9; }
		}

		/// <summary>
		/// RecProperties作成
		/// </summary>
		/// <returns>RecProperties</returns>
		protected override RecProperties CreateRecProperties()
		{
			return new RecPropertiesHd600v22x();
		}

		/// <summary>
		/// バイナリファイルからセットアップ情報を読み込みます。
		/// </summary>
		/// <param name="fileName">読み込むファイル名</param>
		/// <param name="propRec">設定保持クラス</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int LoadBin(string fileName, RecProperties propRec)
		{
			int retCode;

			retCode = base.LoadBin(fileName, propRec);
			if (EnAcErrorCode.DF_ERR_NONE != retCode)
			{
				return retCode;
			}

			// DDNS設定の読み込みを行う
			retCode = LoadDdns(fileName, propRec);

			return retCode;
		}

		/// <summary>
		/// セットアップ情報をバイナリファイルに保存します。
		/// </summary>
		/// <param name="propRec">設定保持クラス</param>
		/// <param name="strFileName">保存先ファイル名</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int SaveBin(RecProperties propRec, string strFileName)
		{
			int retCode;

			retCode = base.SaveBin(propRec, strFileName);
			if (EnAcErrorCode.DF_ERR_NONE != retCode)
			{
				return retCode;
			}

			// DDNS設定の保存を行う
			retCode = SaveDdns(propRec, strFileName);

			return retCode;
		}

		/// <summary>
		/// セットアップ情報を保持したバッファの整合性をチェックします。
		/// </summary>
		/// <param name="pFileBuf">セットアップ情報を格納したバッファ</param>
		/// <param name="dwFileLen">ファイルのサイズ</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			int retCode;
			// ファイルバージョンチェック
			retCode = CheckVerBin(Endian(*(UInt16*)(pFileBuf + 4)));
			if (EnAcErrorCode.DF_ERR_NONE != retCode)
			{
				return retCode;
			}

			// ファイルサイズチェック
			retCode = CheckSizeBin(dwFileLen);

			return retCode;
		}

		/// <summary>
		/// ファイルバージョンをチェックします。
		/// </summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int CheckVerBin(ushort fileVersion)
		{
			if ((fileVersion != (ushort)DataFileHd600v22x.FileFixedNum_HD6V22.SetupVersion) &&
					(EnAcErrorCode.DF_ERR_NONE != base.CheckVerBin(fileVersion)))
			{
				return EnAcErrorCode.DF_ERR_BIN_VERSION;
			}
			return EnAcErrorCode.DF_ERR_NONE;
		}

		/// <summary>
		/// ファイルのサイズをチェックします。
		/// </summary>
		/// <param name="len">ファイルのサイズ</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int CheckSizeBin(int len)
		{
			// HD6x全てのバージョンから変更された場合（バイナリサイズを変更）
			if ((len != HD_FILE_SIZE_V22) &&
					(EnAcErrorCode.DF_ERR_NONE != base.CheckSizeBin(len)))
			{
				return EnAcErrorCode.DF_ERR_BIN_SIZE;
			}
			return EnAcErrorCode.DF_ERR_NONE;
		}
	}

	/// <summary>
	/// HD700v22x用のセットアップファイル制御を行うクラスです。
	/// </summary>
	public class DataFileCtrlHd700v22x : DataFileCtrlHd700v10x
	{
		/// <summary>
		/// NDR識別コード取得プロパティ
		/// </summary>
		protected override int NdrModelNo
		{
			get { return 10; }
		}

		/// <summary>
		/// RecProperties作成
		/// </summary>
		/// <returns>RecProperties</returns>
		protected override RecProperties CreateRecProperties()
		{
			return new RecPropertiesHd700v22x();
		}

		/// <summary>
		/// バイナリファイルからセットアップ情報を読み込みます。
		/// </summary>
		/// <param name="fileName">読み込むファイル名</param>
		/// <param name="propRec">設定保持クラス</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int LoadBin(string fileName, RecProperties propRec)
		{
			int retCode;

			retCode = base.LoadBin(fileName, propRec);
			if (EnAcErrorCode.DF_ERR_NONE != retCode)
			{
				return retCode;
			}

			// DDNS設定の読み込みを行う
			retCode = (new DataFileCtrlHd600v22x()).LoadDdns(fileName, propRec);

			return retCode;
		}

		/// <summary>
		/// セットアップ情報をバイナリファイルに保存します。
		/// </summary>
		/// <param name="propRec">設定保持クラス</param>
		/// <param name="strFileName">保存先ファイル名</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int SaveBin(RecProperties propRec, string strFileName)
		{
			int retCode;

			// 通信設定ファイルの作成を行う
			retCode = base.SaveBin(propRec, strFileName);
			if (EnAcErrorCode.DF_ERR_NONE != retCode)
			{
				return retCode;
			}

			// DDNS設定の保存を行う
			retCode = (new DataFileCtrlHd600v22x()).SaveDdns(propRec, strFileName);

			return retCode;
		}

		/// <summary>
		/// ファイルバージョンをチェックします。
		/// </summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int CheckVerBin(ushort fileVersion)
		{
			if ((fileVersion != (ushort)DataFileHd600v22x.FileFixedNum_HD6V22.SetupVersion) &&
					(EnAcErrorCode.DF_ERR_NONE != base.CheckVerBin(fileVersion)))
			{
				return EnAcErrorCode.DF_ERR_BIN_VERSION;
			}
			return EnAcErrorCode.DF_ERR_NONE;
		}

		/// <summary>
		/// ファイルのサイズをチェックします。
		/// </summary>
		/// <param name="len">ファイルのサイズ</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int CheckSizeBin(int len)
		{
			// HD6x全てのバージョンから変更された場合（バイナリサイズを変更）
			if ((len != HD_FILE_SIZE_V22) &&
					(EnAcErrorCode.DF_ERR_NONE != base.CheckSizeBin(len)))
			{
				return EnAcErrorCode.DF_ERR_BIN_SIZE;
			}
			return EnAcErrorCode.DF_ERR_NONE;
		}

		/// <summary>
		/// ドキュメントのマージし、保存を行います。
		/// </summary>
		/// <param name="baseFile">マージ元ファイル名(バイナリ保存先名)の文字列</param>
		/// <param name="copyFile">マージ先ファイル名(バイナリ保存先名)の文字列</param>
		/// <param name="newFile">マージ先ファイル名(バイナリ保存先名)の文字列</param>
		/// <param name="mergeFlg">書き込みするデータの条件</param>
		/// <returns>3000:OK　その他NG</returns>
		protected internal override int MergeFileBin(string baseFile, string copyFile, string newFile, Int64 mergeFlg)
		{
			int retCode = (new DataFileCtrlHd600v22x()).MergeFileBin(baseFile, copyFile, newFile, mergeFlg);

			return retCode;
		}
	}
}
