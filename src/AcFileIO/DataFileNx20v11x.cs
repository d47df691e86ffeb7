/*
 * Converts the binary setup file of one version step between a raw byte buffer and the record
 * property store, adding six fields and a second checksum to the previous version's layout. Each
 * load and save override runs the base implementation first, so the older layout is handled and
 * checked before this class touches its added bytes, and any base error is returned unchanged.
 * Loading checks the second checksum before it copies values out; saving writes the values and
 * then recomputes the checksums. The version, size and validation overrides accept a file whose
 * version word and length match this layout, and leave other values to the base checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// DataFileNx
	/// </summary>
	public class DataFileNx20v11x : DataFileNx20v10x
	{
		#region コンストラクタ

		public DataFileNx20v11x()
			: base()
		{
		}
		#endregion

		#region BIN→システム領域用構造体＆プロパティ

		/// <summary>
		/// BIN→システム領域用構造体＆プロパティ
		/// </summary>
		protected override unsafe int LoadBinNx(
			void* pDat,
			int nFileSize,
			RecProperties propRec
			)
		{
			// The older layout is converted first; a non-OK code stops the method before any added
			// field is read.
			int netres = base.LoadBinNx(pDat, nFileSize, propRec);
			if (((int)Define.DataFileError.OK) != netres)
			{
				return netres;
			}

			#region 追加したエリアのチェック部分(20x用はoverride)
			// チェックサム2
			UInt16 checksum2 = SETUP_SumValue((byte*)pDat + 0x1D29C, (119464 - 119452));
			// The sum above covers the 12 bytes 0x1D29C..0x1D2A7 (119464 - 119452 = 12), which
			// hold exactly the four added numeric fields and end right where the stored sum sits
			// at 0x1D2A8.
			UInt16 r_checksum2 = *(UInt16*)((byte*)pDat + 0x1D2A8);
			if (checksum2 != r_checksum2)
			{
				// A mismatch is logged with both sums in hex and rejects the whole file; 71 marks
				// this check in the log.
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 71, checksum2, r_checksum2));
				return (Int32)Define.DataFileError.SETUP_CHECKSUM_ERROR;
			}
			#endregion

			#region 領域データコンバート
			// Ids 980–983 take the checksummed fields in file order: two unsigned 16-bit values at
			// 0x1D29C and 0x1D29E, then two 32-bit values at 0x1D2A0 and 0x1D2A4.
			propRec.SetValue(980, *(UInt16*)((byte*)pDat + 0x1D29C));
			propRec.SetValue(981, *(UInt16*)((byte*)pDat + 0x1D29E));
			propRec.SetValue(982, *(Int32*)((byte*)pDat + 0x1D2A0));
			propRec.SetValue(983, *(Int32*)((byte*)pDat + 0x1D2A4));
			// Ids 984 and 985 are single bytes inside the older main area, so the main checksum
			// covers them, not the second one.
			propRec.SetValue(984, *((byte*)pDat + 0x195F4));
			propRec.SetValue(985, *((byte*)pDat + 0x1980F));
			#endregion

			return (int)Define.DataFileError.OK;
		}
		#endregion

		#region システム領域→BIN用構造体＆プロパティ

		/// <summary>
		/// システム領域→BIN用構造体＆プロパティ
		///		リングバッファの保存日時、BUとのリンク、専用サーバステータスは変更なし
		///		スケジュール関連は供給されないが、エンコーダのスケジュールは保存する
		///		シリアル番号、カスタムフォルダ名は変更なし
		///		ポートマップのシリアル番号、形式、転送、転送形式、録画モードは変更なし
		///		INIT用に保存しているデータは変更しない
		/// </summary>
		protected override unsafe int SaveBinNx(
			void* pDat,
			int nFileSize,
			RecProperties propRec
			)
		{
			// The base save fills the older layout first; on error none of this version's fields
			// is written.
			int netres = base.SaveBinNx(pDat, nFileSize, propRec);
			if (((int)Define.DataFileError.OK) != netres)
			{
				return netres;
			}

			int value = 0;

			#region 追加データコンバート
			// バージョン
			*(int*)pDat = DSO_BIN_SIGN;

			// Values leave the store as int and are narrowed on write: ids 980 and 981 keep their
			// low 16 bits, so 70000 would be stored as 4464 (70000 - 65536).
			propRec.GetValue(980, ref value);
			*((Int16*)((byte*)pDat + 0x1D29C)) = (Int16)value;
			propRec.GetValue(981, ref value);
			*((Int16*)((byte*)pDat + 0x1D29E)) = (Int16)value;
			propRec.GetValue(982, ref value);
			*((Int32*)((byte*)pDat + 0x1D2A0)) = (Int32)value;
			propRec.GetValue(983, ref value);
			*((Int32*)((byte*)pDat + 0x1D2A4)) = (Int32)value;
			// Ids 984 and 985 keep only their low byte, written back to the same main-area offsets
			// the load reads.
			propRec.GetValue(984, ref value);
			*((SByte*)((byte*)pDat + 0x195F4)) = (SByte)value;
			propRec.GetValue(985, ref value);
			*((SByte*)((byte*)pDat + 0x1980F)) = (SByte)value;
			#endregion

			#region チェックサム計算

			// チェックサム2
			*((UInt16*)((byte*)pDat + 0x1D2A8)) = SETUP_SumValue((byte*)pDat + 0x1D29C, (119464 - 119452));
			// チェックサム
			*((UInt16*)((byte*)pDat + 0x1D298)) = SETUP_SumValue((byte*)pDat, 0x1D298);

			#endregion

			// Both sums were taken after every field write: the second over the 12 new bytes, the
			// main one at 0x1D298 over bytes 0..0x1D297, which include the signature at offset 0
			// and the bytes at 0x195F4 and 0x1980F; a write after them would make the load's
			// checksum test fail.
			return (int)Define.DataFileError.OK;
		}
		#endregion

		#region BINCSV→システム領域用構造体＆プロパティ

		/// <summary>
		/// BINCSV→システム領域用構造体＆プロパティ
		/// </summary>
		protected override unsafe int LoadBinCsvNx(
			void* pDat,
			int nFileSize,
			ref List<RecStructData> recProp,
			string model
			)
		{
			string value = null;
			int netres;
			netres = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
			if (((int)Define.DataFileError.OK) != netres)
			{
				return netres;
			}

			// Added entries are exported only when the version word at offset 4 is not above
			// VER_11X; for a larger value only the base entries are returned, with OK.
			if (VER_11X >= *(UInt16*)((byte*)pDat + 0x04))
			{
				// This version's property set turns each raw value into its display string through
				// GetString.
				RecProperties prop = new RecPropertiesNx2V11x();
				prop.InitFuncs(true);
				value = null;

				#region 追加したエリアのチェック部分(20x用はoverride)

				// チェックサム2
				UInt16 checksum2 = SETUP_SumValue((byte*)pDat + 0x1D29C, (119464 - 119452));
				// Same 12-byte second-checksum test as in the binary load, so a damaged file is
				// rejected before any entry is added.
				UInt16 r_checksum2 = *(UInt16*)((byte*)pDat + 0x1D2A8);
				if (checksum2 != r_checksum2)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 399, checksum2, r_checksum2));
					return (Int32)Define.DataFileError.SETUP_CHECKSUM_ERROR;
				}
				#endregion

				// A non-zero result from GetString means no string was produced; the entry is
				// still added, with an empty value.
				if (0 != prop.GetString(980, *(UInt16*)((byte*)pDat + 0x1D29C), ref value))
				{
					value = string.Empty;
				}
				// Each entry pairs a field path with its string and a fixed list of numeric ids;
				// entries are appended in the order of ids 980 to 985.
				RecStructData data0 = new RecStructData("sSubStream.wFrameRate_H264", value, 6040000, 6040260, 6040021, 6000508, -1);
				recProp.Add(data0);
				(data0 as IDisposable)?.Dispose();

				if (0 != prop.GetString(981, *(UInt16*)((byte*)pDat + 0x1D29E), ref value))
				{
					value = string.Empty;
				}
				RecStructData data1 = new RecStructData("sSubStream.wFrameRate_H265", value, 6040000, 6040260, 6040021, 6000512, -1);
				recProp.Add(data1);
				(data1 as IDisposable)?.Dispose();

				if (0 != prop.GetString(982, *(Int32*)((byte*)pDat + 0x1D2A0), ref value))
				{
					value = string.Empty;
				}
				RecStructData data2 = new RecStructData("sSubStream.uiBandwidth_H264", value, 6040000, 6040260, 6040323, 6000508, -1);
				recProp.Add(data2);
				(data2 as IDisposable)?.Dispose();

				if (0 != prop.GetString(983, *(Int32*)((byte*)pDat + 0x1D2A4), ref value))
				{
					value = string.Empty;
				}
				RecStructData data3 = new RecStructData("sSubStream.uiBandwidth_H265", value, 6040000, 6040260, 6040323, 6000512, -1);
				recProp.Add(data3);
				(data3 as IDisposable)?.Dispose();

				if (0 != prop.GetString(984, *((byte*)pDat + 0x195F4), ref value))
				{
					value = string.Empty;
				}
				RecStructData data4 = new RecStructData("sDisplay.sMainMoni.sExt.bTimeSavePlay", value, 6010014, 6050000, 6050074, -1, -1, -1);
				recProp.Add(data4);
				(data4 as IDisposable)?.Dispose();

				if (0 != prop.GetString(985, *((byte*)pDat + 0x1980F), ref value))
				{
					value = string.Empty;
				}
				RecStructData data5 = new RecStructData("sDisplay.sCommon.bSpot2nd", value, 6010014, 6050002, 6050075, -1, -1, -1);
				recProp.Add(data5);
				(data5 as IDisposable)?.Dispose();

			}
			return (int)Define.DataFileError.OK;
		}
		#endregion
		#region 設定ファイル存在チェック

		/// <summary>
		/// BINファイル存在チェック
		/// </summary>
		protected override unsafe int ValidSetupFileBin(
			byte* pFileBuf,
			int dwFileLen
			)
		{
			// The version word is checked before the length; the first failing check is logged and
			// its code returned.
			int bRet = CheckVerBin(*(UInt16*)(pFileBuf + 4));
			if (((int)Define.DataFileError.OK) != bRet)
			{
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 207, *(UInt16*)(pFileBuf + 4)));
				return bRet;
			}

			bRet = CheckSizeBin(dwFileLen);
			if (((int)Define.DataFileError.OK) != bRet)
			{
				AppLog.Write("Size Error!:" + 215);
				return bRet;
			}

			return (int)Define.DataFileError.OK;
		}

		/// <summary>
		/// システムバージョン取得
		/// </summary>
		protected override UInt16 GetSoftwareVersion()
		{
			return VER_11X;
		}

		#endregion

		#region ファイルサイズ取得

		protected override Int32 GeFileSizeNx4()
		{
			// 119468 is 0x1D2AC, four bytes past the stored second checksum at 0x1D2A8.
			return 119468;	// sizeof(NX2_SETUP_DAT);
		}
		#endregion

		#region バージョン登録ユーティリティ

		/// <summary>
		/// バージョン登録ユーティリティ
		/// </summary>
		protected override unsafe int SetupVerBin(void* pDat)
		{
			// The version goes to offset 4 and the sum of its two bytes to offset 6; for a version
			// of 0x0203 that sum is 0x03 + 0x02 = 5.
			UInt16 ver = GetSoftwareVersion();
			*((UInt16*)((byte*)pDat + 4)) = ver;
			*((Int16*)((byte*)pDat + 6)) = (Int16)((ver & 0x00FF) + (ver >> 8));
			return (int)Define.DataFileError.OK;
		}
		#endregion

		#region 設定ファイルチェックユーティリティ

		/// <summary>
		/// 設定ファイル存在チェック
		/// </summary>
		protected override unsafe int ValidSetupFileBinCsv(
			byte* pFileBuf,
			int dwFileLen
			)
		{
			#region 20外付けチェックで使う項目の妥当性確認
			// The model category byte at offset 8 must match before any version or size test runs.
			byte category = *(pFileBuf + 8);
			if (category != MODEL_TYPE_NX2)
			{
				return (int)Define.DataFileError.INVALID_SETUP_CATEGORY;
			}
			#endregion

			int bRet;
			UInt16 fileVersion = *(UInt16*)(pFileBuf + 4);
			// A file whose version is lower than this class's version skips both checks and is
			// accepted here; only equal or newer versions are checked.
			if (GetSoftwareVersion() <= fileVersion)
			{
				bRet = CheckVerBinAll(fileVersion);
				if (((int)Define.DataFileError.OK) != bRet)
				{
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 248, *(UInt16*)(pFileBuf + 4)));
					return bRet;
				}

				bRet = CheckSizeBinAll(dwFileLen);
				if (((int)Define.DataFileError.OK) != bRet)
				{
					AppLog.Write("Size Error!:" + 256);
					return bRet;
				}
			}

			return (int)Define.DataFileError.OK;
		}

		/// <summary>
		/// バージョンチェック（基本ファイルのみ）
		/// </summary>
		protected override int CheckVerBinAll(UInt16 fileVersion)
		{
			// An exact match with this version is accepted; for any other value the base classes
			// decide.
			if (VER_11X != fileVersion)
			{
				return base.CheckVerBinAll(fileVersion);
			}
			return (int)Define.DataFileError.OK;
		}

		/// <summary>
		/// サイズチェック（基本ファイルのみ）
		/// </summary>
		protected override int CheckSizeBinAll(int len)
		{
			// The exact size of this layout is accepted; any other length is passed to the base
			// check.
			if (119468 != len)	//sizeof(NX2_SETUP_DAT))
			{
				return base.CheckSizeBinAll(len);
			}
			return (int)Define.DataFileError.OK;
		}
		#endregion

	}
}
