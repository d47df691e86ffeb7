/*
 * Adds a larger area to the previous version's setup file and moves it between the raw buffer and
 * the property store in the same base-first way: each load or save calls the base override, which
 * handles every older area, and only then works on the bytes from 0x1D2AC on. Two new checksums
 * guard this area, one over a 1384-byte block and one over a 40-byte block, and loading checks
 * both before copying values. Saving writes all added fields and then recomputes both sums. The
 * version, size and validation overrides accept a file whose version word and length match this
 * layout and leave other values to the base checks.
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
	public class DataFileNx20v20x : DataFileNx20v11x
	{
		#region コンストラクタ

		public DataFileNx20v20x()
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
			int i;
			string value;
			byte [] value2;
			// The base load checks and converts all older areas, including the second checksum,
			// before this area is read.
			int netres = base.LoadBinNx(pDat, nFileSize, propRec);
			if (((int)Define.DataFileError.OK) != netres)
			{
				return netres;
			}

			#region 追加したエリアのチェック部分(20x用はoverride)
			// チェックサム3
			UInt16 checksum3 = SETUP_SumValue((byte*)pDat + 0x1D2AC, (120852 - 119468));
			// The third checksum covers 1384 bytes from 0x1D2AC (119468, where the previous layout
			// ends) up to the stored sum at 0x1D814 (120852).
			UInt16 r_checksum3 = *(UInt16*)((byte*)pDat + 0x1D814);
			if (checksum3 != r_checksum3)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 78, checksum3, r_checksum3));
				return (Int32)Define.DataFileError.SETUP_CHECKSUM_ERROR;
			}

			// チェックサム4
			UInt16 checksum4 = SETUP_SumValue((byte*)pDat + 0x1D818, (120896 - 120856));
			// The fourth checksum covers the 40 bytes 0x1D818..0x1D83F, which hold ids 1001 and
			// 1002; the stored sum follows at 0x1D840.
			UInt16 r_checksum4 = *(UInt16*)((byte*)pDat + 0x1D840);
			if (checksum4 != r_checksum4)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 88, checksum4, r_checksum4));
				return (Int32)Define.DataFileError.SETUP_CHECKSUM_ERROR;
			}
			#endregion

			#region 領域データコンバート
			// Ids 986–988 are single bytes at 0x1D2AC..0x1D2AE; id 989 is a 32-byte array from
			// 0x1D2B0, stored element by element.
			propRec.SetValue(986, *((byte*)pDat + 0x1D2AC));
			propRec.SetValue(987, *((byte*)pDat + 0x1D2AD));
			propRec.SetValue(988, *((byte*)pDat + 0x1D2AE));

			for (i = 0; 32 > i; ++i)
			{
				propRec.SetValue(989, i, *((byte*)pDat + 0x1D2B0 + i));
			}
			// Two 324-byte records start at 0x1D2D0, each with a byte at +0 (id 990), 64 raw bytes
			// at +4 (id 991) and a 256-byte UTF-8 text at +0x44 (id 992); 0x44 + 256 = 324, so
			// record 1 starts at 0x1D414.
			for (i = 0; 2 > i; ++i)
			{
				propRec.SetValue(990, i, *((byte*)pDat + 0x1D2D0 + ((uint)324 * i)));

				// A new array for each record gives each index its own copy of the 64 bytes.
				value2 = new byte[64];
				for (int j = 0; 64 > j; ++j)
				{
					value2[j] = *((byte*)pDat + 0x1D2D4 + ((uint)324 * i) + (uint)j);
				}
				propRec.SetValue(991, i, value2);

				value = GetStringUtf8((byte*)pDat + 0x1D314 + ((uint)324 * i), 256);
				propRec.SetValue(992, i, value);
			}
			// Two 8-byte records from 0x1D558 hold ids 993 and 994 at +0 and +1 and ids 995 and
			// 996 at +4 and +5; the other bytes are not read.
			for (i = 0; 2 > i; ++i)
			{
				propRec.SetValue(993, i, *((byte*)pDat + 0x1D558 + ((uint)8 * i)));
				propRec.SetValue(994, i, *((byte*)pDat + 0x1D559 + ((uint)8 * i)));
				propRec.SetValue(995, i, *((byte*)pDat + 0x1D55C + ((uint)8 * i)));
				propRec.SetValue(996, i, *((byte*)pDat + 0x1D55D + ((uint)8 * i)));
			}
			propRec.SetValue(997, *((byte*)pDat + 0x1D568));

			// Five 136-byte records from 0x1D56C hold 64 raw bytes (id 998) and two 33-byte UTF-8
			// texts at +0x40 and +0x64 (ids 999, 1000); 5 × 136 = 680 bytes, ending exactly at the
			// third checksum at 0x1D814.
			for (i = 0; 5 > i; ++i)
			{
				value2 = new byte[64];
				for (int j = 0; 64 > j; ++j)
				{
					value2[j] = *((byte*)pDat + 0x1D56C + ((uint)136 * i) + (uint)j);
				}
				propRec.SetValue(998, i, value2);

				value = GetStringUtf8((byte*)pDat + 0x1D5AC + ((uint)136 * i), 33);
				propRec.SetValue(999, i, value);

				value = GetStringUtf8((byte*)pDat + 0x1D5D0 + ((uint)136 * i), 33);
				propRec.SetValue(1000, i, value);
			}
			// Id 1001 and the 33-byte text for id 1002 lie in the block covered by the fourth
			// checksum.
			propRec.SetValue(1001, *((byte*)pDat + 0x1D818));

			value = GetStringUtf8((byte*)pDat + 0x1D81C, 33);
			propRec.SetValue(1002, value);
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
			int i;
			int value = 0;
			// The base save writes all older areas and their checksums first; its error code is
			// passed through unchanged.
			int netres = base.SaveBinNx(pDat, nFileSize, propRec);
			if (((int)Define.DataFileError.OK) != netres)
			{
				return netres;
			}

			byte [] value4;
			byte [] value2 = null;
			string value3 = null;
			// UTF-8 matches the decoding the load uses for these texts.
			Encoding enc = Encoding.GetEncoding("utf-8");

			#region 追加データコンバート
			// バージョン
			*(int*)pDat = DSO_BIN_SIGN;

			// Each byte field keeps only the low byte of its int value, so 300 would be stored as
			// 44 (300 - 256).
			propRec.GetValue(986, ref value);
			*((SByte*)((byte*)pDat + 0x1D2AC)) = (SByte)value;
			propRec.GetValue(987, ref value);
			*((SByte*)((byte*)pDat + 0x1D2AD)) = (SByte)value;
			propRec.GetValue(988, ref value);
			*((SByte*)((byte*)pDat + 0x1D2AE)) = (SByte)value;

			for (i = 0; 32 > i; ++i)
			{
				propRec.GetValue(989, i, ref value);
				*((SByte*)((byte*)pDat + 0x1D2B0 + i)) = (SByte)value;
			}
			for (i = 0; 2 > i; ++i)
			{
				propRec.GetValue(990, i, ref value);
				*((SByte*)((byte*)pDat + 0x1D2D0 + ((uint)324 * i))) = (SByte)value;

				value2 = new byte[64];
				// The store fills value2 by ref, and the first 64 bytes of the array it gives back
				// are copied into the record.
				propRec.GetValue(991, i, ref value2);
				for (int j = 0; 64 > j; ++j)
				{
					*((byte*)pDat + 0x1D2D4 + ((uint)324 * i) + (uint)j) = value2[j];
				}

				propRec.GetValue(992, i, ref value3);
				// At most 256 encoded bytes are written; an empty string writes nothing and leaves
				// those buffer bytes as they were.
				value4 = enc.GetBytes(value3);
				if (0 < value4.Length)
				{
					for (int j = 0; j < Math.Min(value4.Length, 256); j++)
					{
						*((byte*)pDat + 0x1D314 + ((uint)324 * i) + (uint)j) = value4[j];
					}
				}
			}
			for (i = 0; 2 > i; ++i)
			{
				propRec.GetValue(993, i, ref value);
				*((SByte*)((byte*)pDat + 0x1D558 + ((uint)8 * i))) = (SByte)value;
				propRec.GetValue(994, i, ref value);
				*((SByte*)((byte*)pDat + 0x1D559 + ((uint)8 * i))) = (SByte)value;
				propRec.GetValue(995, i, ref value);
				*((SByte*)((byte*)pDat + 0x1D55C + ((uint)8 * i))) = (SByte)value;
				propRec.GetValue(996, i, ref value);
				*((SByte*)((byte*)pDat + 0x1D55D + ((uint)8 * i))) = (SByte)value;
			}
			propRec.GetValue(997, ref value);
			*((SByte*)((byte*)pDat + 0x1D568)) = (SByte)value;

			for (i = 0; 5 > i; ++i)
			{
				value2 = new byte[64];
				propRec.GetValue(998, i, ref value2);
				for (int j = 0; 64 > j; ++j)
				{
					*((byte*)pDat + 0x1D56C + ((uint)136 * i) + (uint)j) = value2[j];
				}

				propRec.GetValue(999, i, ref value3);
				// Each text of a record is limited to 33 bytes; the two text offsets are 0x64 -
				// 0x40 = 36 bytes apart.
				value4 = enc.GetBytes(value3);
				if (0 < value4.Length)
				{
					for (int j = 0; j < Math.Min(value4.Length, 33); j++)
					{
						*((byte*)pDat + 0x1D5AC + ((uint)136 * i) + (uint)j) = value4[j];
					}
				}

				propRec.GetValue(1000, i, ref value3);
				value4 = enc.GetBytes(value3);
				if (0 < value4.Length)
				{
					for (int j = 0; j < Math.Min(value4.Length, 33); j++)
					{
						*((byte*)pDat + 0x1D5D0 + ((uint)136 * i) + (uint)j) = value4[j];
					}
				}
			}
			propRec.GetValue(1001, ref value);
			*((SByte*)((byte*)pDat + 0x1D818)) = (SByte)value;

			propRec.GetValue(1002, ref value3);
			// The id 1002 text is limited to 33 bytes too, ending at 0x1D83C, inside the 40-byte
			// block.
			value4 = enc.GetBytes(value3);
			if (0 < value4.Length)
			{
				for (int j = 0; j < Math.Min(value4.Length, 33); j++)
				{
					*((byte*)pDat + 0x1D81C + (uint)j) = value4[j];
				}
			}
			#endregion

			#region チェックサム計算

			// チェックサム3
			*((UInt16*)((byte*)pDat + 0x1D814)) = SETUP_SumValue((byte*)pDat + 0x1D2AC, (120852 - 119468));
			// チェックサム4
			*((UInt16*)((byte*)pDat + 0x1D840)) = SETUP_SumValue((byte*)pDat + 0x1D818, 40);

			#endregion

			// Both sums are taken after all field writes: the third over the same 1384 bytes the
			// load checks, the fourth over the 40 bytes from 0x1D818.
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

			#region 追加したエリアのチェック部分(20x用はoverride)

			// Added entries are exported only when the version word at offset 4 is not above
			// VER_20X.
			if (VER_20X >= *(UInt16*)((byte*)pDat + 0x04))
			{
				RecProperties prop = new RecPropertiesNx2V20x();
				prop.InitFuncs(true);

				// チェックサムはoverride前に処理されているようだが、一応処理しておきます
				// チェックサム3
				UInt16 checksum3 = SETUP_SumValue((byte*)pDat + 119468, (120852 - 119468));
				// The start 119468 equals 0x1D2AC, so this repeats the binary load's third and
				// fourth checks before any entry is added.
				UInt16 r_checksum3 = *(UInt16*)((byte*)pDat + 0x1D814);
				if (checksum3 != r_checksum3)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 577, checksum3, r_checksum3));
					return (Int32)Define.DataFileError.SETUP_CHECKSUM_ERROR;
				}

				// チェックサム4
				UInt16 checksum4 = SETUP_SumValue((byte*)pDat + 0x1D818, (120896 - 120856));
				UInt16 r_checksum4 = *(UInt16*)((byte*)pDat + 0x1D840);
				if (checksum4 != r_checksum4)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 587, checksum4, r_checksum4));
					return (Int32)Define.DataFileError.SETUP_CHECKSUM_ERROR;
				}

				// Id 1001 goes through this version's property set; a non-zero result leaves the
				// entry with an empty value.
				if (0 != prop.GetString(1001, *((byte*)pDat + 0x1D818), ref value))
				{
					value = string.Empty;
				}
				RecStructData data = new RecStructData("sHddViewer.bMode", value, 6010017, 6080001, 6080203, -1, -1);
				recProp.Add(data);
				(data as IDisposable)?.Dispose();

				// The id 1002 text is taken directly as UTF-8 from its 33 bytes, without going
				// through the property set.
				value = GetStringUtf8((byte*)pDat + 0x1D81C, 33);
				RecStructData data2 = new RecStructData("sHddViewer.bPassword", value, 6010017, 6080001, 6030015, -1, -1);
				recProp.Add(data2);
				(data2 as IDisposable)?.Dispose();
			}
			#endregion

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
			// The version word is checked before the length; the first failure is logged and its
			// code returned.
			int bRet = CheckVerBin(*(UInt16*)(pFileBuf + 4));
			if (((int)Define.DataFileError.OK) != bRet)
			{
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 380, *(UInt16*)(pFileBuf + 4)));
				return bRet;
			}

			bRet = CheckSizeBin(dwFileLen);
			if (((int)Define.DataFileError.OK) != bRet)
			{
				AppLog.Write("Size Error!:" + 388);
				return bRet;
			}

			return (int)Define.DataFileError.OK;
		}

		/// <summary>
		/// システムバージョン取得
		/// </summary>
		protected override UInt16 GetSoftwareVersion()
		{
			return VER_20X;
		}

		#endregion

		#region ファイルサイズ取得

		protected override Int32 GeFileSizeNx4()
		{
			// 120900 is 0x1D844, four bytes past the fourth checksum at 0x1D840.
			return 120900;	// sizeof(NX4_SETUP_DAT);
		}
		#endregion

		#region バージョン登録ユーティリティ

		/// <summary>
		/// バージョン登録ユーティリティ
		/// </summary>
		protected override unsafe int SetupVerBin(void* pDat)
		{
			// Offset 6 gets the sum of the version's two bytes, for example 0x03 + 0x02 = 5 for
			// version 0x0203.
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
			byte category = *(pFileBuf + 8);
			if (category != MODEL_TYPE_NX2)
			{
				return (int)Define.DataFileError.INVALID_SETUP_CATEGORY;
			}
			#endregion

			int bRet;
			UInt16 fileVersion = *(UInt16*)(pFileBuf + 4);
			// A file whose version is lower than VER_20X skips both checks here and is accepted.
			if (GetSoftwareVersion() <= fileVersion)
			{
				bRet = CheckVerBinAll(fileVersion);
				if (((int)Define.DataFileError.OK) != bRet)
				{
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 421, *(UInt16*)(pFileBuf + 4)));
					return bRet;
				}

				bRet = CheckSizeBinAll(dwFileLen);
				if (((int)Define.DataFileError.OK) != bRet)
				{
					AppLog.Write("Size Error!:" + 429);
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
			// Only an exact VER_20X match is accepted here; the base classes decide for other
			// values.
			if (VER_20X != fileVersion)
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
			// Only the exact 120900-byte size is accepted here; other lengths go to the base
			// check.
			if (120900 != len) //sizeof(NX4_SETUP_DAT))
			{
				return base.CheckSizeBinAll(len);
			}
			return (int)Define.DataFileError.OK;
		}
		#endregion

	}
}
