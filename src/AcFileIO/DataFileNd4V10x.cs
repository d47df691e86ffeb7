using System;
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
	/// ND4用のセットアップファイル制御を行うクラスです。
	/// </summary>
	public class DataFileNd4V10x : DataFileNd400
	{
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
			return (fileVersion != 0xFFFE) ?
				EnAcErrorCode.DF_ERR_BIN_VERSION : EnAcErrorCode.DF_ERR_NONE;
		}

		/// <summary>
		/// ファイルのサイズをチェックします。
		/// </summary>
		/// <param name="len">ファイルのサイズ</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int CheckSizeBin(int len)
		{
			return (len == 93288) ? EnAcErrorCode.DF_ERR_NONE : EnAcErrorCode.DF_ERR_BIN_SIZE;
		}

		/// <summary>
		/// ポートフォワーディングを重複チェックします。
		/// </summary>
		/// <param name="index">設定変更されたインデックスのインデックス番号</param>
		/// <param name="value">設定変更されたインデックスの値</param>
		/// <param name="PropRec">プロパティクラス</param>
		/// <returns>設定が重複しているインデックス番号</returns>
		private int PortforwardRepetitionCheck(int index, UInt16 value, RecProperties PropRec)
		{
			int dupIndex = -1;
			int cpValue = 0;
			int cnt;

			// ポートフォワーディング要素数取得
			PropRec.GetArrayLength((int)RecPropertiesNd4.GcArrayId.GcArrayPortforwardPortNo, out cnt);
			UInt16[] src = new UInt16[cnt];

			// 比較する為の配列に値を格納する
			for (int k = 0; k < src.Length; k++)
			{
				PropRec.GetValue((int)RecPropertiesNd4.GcArrayId.GcArrayPortforwardPort, k, ref cpValue);
				src[k] = (UInt16)cpValue;
			}

			//	重複チェック
			//	設定した値と比較を行い格納されているか確認する。
			for (int i = 0; i < src.Length; i++)
			{
				if (index != i)
				{
					//	重複があった場合は、ループ脱出
					if (value == src[i])
					{
						dupIndex = i;
						break;
					}
				}
			}
			return dupIndex;
		}
	}
}
