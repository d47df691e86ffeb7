/*
 * Reads and writes the settings section that the 0xFFF4 file format adds on top of the parent's
 * binary settings file. Each override runs the parent version first and stops on any result other
 * than RET_COMMPLETE. Loading checks two additive checksums over fixed byte ranges, then copies
 * each field into the RecProperties record under ids 979 to 1000. Saving writes the fields back,
 * then rewrites those two sums and the whole-buffer sum. The version, size and stamp overrides
 * describe a 303544-byte file tagged 0xFFF4 and pass any other version or size on to the parent's
 * checks.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX-V2.00 以降文件操作类.
	/// </summary>
	public class DataFileNx40v20x : DataFileNx40v11x
	{
		#region コンストラクタ

		/// <summary>
		/// DataFileNx40v20x クラスの新しいインスタンスを初期化します.
		/// </summary>
		public DataFileNx40v20x() : base()
		{
		}
		#endregion // コンストラクタ

		#region protected・internal メソッド

		/// <summary>
		/// 设定文件载入.
		/// </summary>
		/// <param name="pDat">保持设定文件的缓冲区地址</param>
		/// <param name="nFileSize">设定文件的大小</param>
		/// <param name="propRec">数据的结构体</param>
		/// <returns>正常终了：3000</returns>
		unsafe protected override int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			int			i;

			//親の処理を実行する
			int nRet = base.LoadBinNx(pDat, nFileSize, propRec);
			// Leaves this class's section untouched when the parent part fails, so the caller gets
			// the parent's error code unchanged.
			if(nRet != RetKindConst.RET_COMMPLETE)
			{
				// 处理NG的场合
				return nRet;	// 战败
			}

			// The first section runs from 301916 for 140 bytes: 128 icon bytes, two ushorts and
			// two ints. Its sum is stored right after it, at 302056.
			ushort	calcSum = SETUP_SumValue((byte*)pDat + 301916, 140);
			ushort	filSum = *((ushort*)((byte*)pDat + 302056));
			if(calcSum != filSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 77, calcSum, filSum));
				// Both checksum mismatches return 3023; only the tag in the log text (77 or 88)
				// tells which section failed.
				return 3023;
			}

			// The second section runs from 302060 for 1480 bytes and ends at 303540, where its sum
			// is stored.
			calcSum = SETUP_SumValue((byte*)pDat + 302060, 1480);
			filSum = *((ushort*)((byte*)pDat + 303540));
			if(calcSum != filSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 88, calcSum, filSum));
				return 3023;
			}

			// 共通定型アイコン
			for(i = 0; i < 128; i++)
			{
				propRec.SetValue(979, i, *((byte*)pDat + 301916 + i));
			}
			// After the loop i is 128, so these two ushorts are read from offsets 302044 and
			// 302046, just before the ints at 302048 and 302052.
			propRec.SetValue(980, *((ushort*)((byte*)pDat + 301916 + i)));		// bDefTemp
			propRec.SetValue(981, *((ushort*)((byte*)pDat + 301916 + i + 2)));	// bDefIcon
			propRec.SetValue(982, *((int*)((byte*)pDat + 302048)));						// bIconCnt
			propRec.SetValue(983, *((int*)((byte*)pDat + 302052)));				// dwTemplCnt

			// These two bytes lie before offset 301916, so neither section checksum covers them.
			propRec.SetValue(984, *((byte*)pDat + 284500));				// wDispSplitA
			propRec.SetValue(985, *((byte*)pDat + 285231));				// wDispSplitG

			// NW設定 W
			propRec.SetValue(986, *((byte*)pDat + 302060));				//bTimeSync
			propRec.SetValue(987, *((byte*)pDat + 302061));				//bTimeSyncTim
			propRec.SetValue(988, *((byte*)pDat + 302062));				//bTimeZone
			for(i = 0; i < 128; i++)
			{
				propRec.SetValue(989, i, *((byte*)pDat + 302064 + i));	//bTimeSynAdr
			}

			// NW Icubeカメラ画像取込
			for(i = 0; i < 2; i++)
			{
				// Each camera entry is 324 bytes: a rate byte, 3 unread bytes, a 64-byte raw block
				// and a 256-byte UTF-8 string. Entry 1 starts at 302516, and its string ends at
				// 302839, just before the line entries.
				propRec.SetValue(990, i, *((byte*)pDat + 302192 + (i * 324)));		//bIcamSnapRate
				byte[] arrUintByRecIcam = new byte[64];
				for(int j = 0; j < 64; j++)
				{
					arrUintByRecIcam[j] = *((byte*)pDat + 302196 + (i * 324) + j);
				}
				propRec.SetValue(991, i, arrUintByRecIcam);									//bIcamSnapAdr
				string strIcamSnapId = GetStringUtf8((byte*)pDat + 302196 + 64 + (i * 324), 256);
				propRec.SetValue(992, i, strIcamSnapId);									//bIcamSnapId
			}

			// NW Line
			for(i = 0; i < 2; i++)
			{
				// Two 8-byte entries start at 302840 and 302848; bytes 2, 3, 6 and 7 of each entry
				// are not read.
				propRec.SetValue(993, i, *((byte*)pDat + 302840 + (i * 8)));			// bUse
				propRec.SetValue(994, i, *((byte*)pDat + 302841 + (i * 8)));			// bPort
				propRec.SetValue(995, i, *((byte*)pDat + 302844 + (i * 8)));			// bSendAd
				propRec.SetValue(996, i, *((byte*)pDat + 302845 + (i * 8)));			// bDstCode
			}

			// NW 表示開始IP
			propRec.SetValue(997, *((byte*)pDat + 302856));

			// Five 136-byte entries start at 302860: a 64-byte raw block, then two UTF-8 strings
			// of up to 33 bytes at entry offsets 64 and 100. Entry 4 ends at 303540, the second
			// section's sum offset.
			for(i = 0; i < 5; i++)
			{
				byte[] arrUintIcubeAdr = new byte[64];
				for(int j = 0; j < 64; j++)
				{
					arrUintIcubeAdr[j] = *((byte*)pDat + 302860 + (i * 136) + j);
				}
				propRec.SetValue(998, i, arrUintIcubeAdr);												//bIcubeAdr
				string strGetIcubeAdr = GetStringUtf8((byte*)pDat + 302924 + (i * 136), 33);
				propRec.SetValue(999, i, strGetIcubeAdr);											//bIcubeAdr
				string strGetIcubePass = GetStringUtf8((byte*)pDat + 302924 + (i * 136) + 36, 33);
				propRec.SetValue(1000, i, strGetIcubePass);											//bIcubePass
			}
			
			return RetKindConst.RET_COMMPLETE;	// 正常终了
		}

		/// <summary>
		/// 设定文件セーブ.
		/// </summary>
		/// <param name="pDat">保持画面设定文件的缓冲区地址</param>
		/// <param name="nFileSize">设定文件的大小</param>
		/// <param name="propRec">数据的结构体</param>
		/// <returns>正常终了：3000</returns>
		unsafe protected override int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			int				i;

			//親の処理を実行する
			int	nRet = base.SaveBinNx(pDat, nFileSize, propRec);
			if(nRet != RetKindConst.RET_COMMPLETE)
			{
				// 处理NG的场合
				return nRet;	// 战败
			}

			// Used to encode the string properties as UTF-8. GetBytes throws on a null string, so
			// properties 992, 999 and 1000 must hand back a string.
			System.Text.Encoding oEncode = System.Text.Encoding.GetEncoding("utf-8");

			// Magic Number設定
			*((int*)pDat) = AcConst.LIC_ID;

			/* 共通定型アイコン */
			for(i = 0; i < 128; i++)
			{
				int	iValIcon = 0;
				propRec.GetValue(979, i, ref iValIcon);
				*((byte*)pDat + 301916 + i) = (byte)iValIcon;
			}

			// As in loading, i is 128 here, so these ushorts land at 302044 and 302046.
			int	iVal1 = 0;
			propRec.GetValue(980, ref iVal1);
			*((ushort*)((byte*)pDat + 301916 + i)) = (ushort)iVal1;	// bDefTemp
			propRec.GetValue(981, ref iVal1);
			*((ushort*)((byte*)pDat + 301916 + i + 2)) = (ushort)iVal1; // bDefIcon

			int iVal = 0;
			propRec.GetValue(982, ref iVal);
			*((int*)((byte*)pDat + 302048)) = iVal;	// bIconCnt
			propRec.GetValue(983, ref iVal);
			*((int*)((byte*)pDat + 302052)) = iVal;		// dwTemplCnt


			propRec.GetValue(984, ref iVal);
			*((byte*)pDat + 284500) = (byte)iVal;	//wDispSplitA
			propRec.GetValue(985, ref iVal);
			*((byte*)pDat + 285231) = (byte)iVal;	//wDispSplitG

			/* NW設定 W */
			propRec.GetValue(986, ref iVal);
			*((byte*)pDat + 302060) = (byte)iVal;	//bTimeSync
			propRec.GetValue(987, ref iVal);
			*((byte*)pDat + 302061) = (byte)iVal;	//bTimeSyncTim
			propRec.GetValue(988, ref iVal);
			*((byte*)pDat + 302062) = (byte)iVal;	//bTimeZone
			for(i = 0; i < 128; i++)
			{
				propRec.GetValue(989, i, ref iVal);
				*((byte*)pDat + 302064 + i) = (byte)iVal;	//bTimeSynAdr
			}

			/* NW Icubeカメラ画像取込 */
			for(i = 0; i < 2; i++)
			{
				propRec.GetValue(990, i, ref iVal);
				*((byte*)pDat + 302192 + (i * 324)) = (byte)iVal;	//	bIcamSnapRate
				// The array passed in is only a starting value. Exactly 64 bytes are copied from
				// whatever array GetValue returns, so that array must hold at least 64 elements.
				byte[] arrUint = new byte[64];
				propRec.GetValue(991, i, ref arrUint);
				for(int j = 0; j < 64; j++)
				{
					*((byte*)pDat + 302196 + (i * 324) + j) = arrUint[j];		//	bIcamSnapAdr						byte[64]
				}
				string strIcamSnapId = null;
				propRec.GetValue(992, i, ref strIcamSnapId);
				byte[] arrIcamSnapId = oEncode.GetBytes(strIcamSnapId);
				// Encoded bytes past 256 are dropped. A shorter string writes only its own bytes,
				// and the rest of the field keeps what the buffer already held.
				for(int j = 0; j < Math.Min(arrIcamSnapId.Length, 256); j++)
				{
					*((byte*)pDat + 302196 + 64 + (i * 324) + j) = arrIcamSnapId[j];		//	bIcamSnapId									byte[256]
				}
			}

			/* NW Line */
			for(i = 0; i < 2; i++)
			{

				propRec.GetValue(993, i, ref iVal);
				*((byte*)pDat + 302840 + (i * 8)) = (byte)iVal;	//	bUse
				propRec.GetValue(994, i, ref iVal);
				*((byte*)pDat + 302841 + (i * 8)) = (byte)iVal;	//	bPort
				propRec.GetValue(995, i, ref iVal);
				*((byte*)pDat + 302844 + (i * 8)) = (byte)iVal;	//	bSendAd
				propRec.GetValue(996, i, ref iVal);
				*((byte*)pDat + 302845 + (i * 8)) = (byte)iVal;	//	bDstCode
			}

			/* NW 表示開始IP */
			propRec.GetValue(997, ref iVal);
			*((byte*)pDat + 302856) = (byte)iVal;	// bIcubeIpAdr[4]

			for(i = 0; i < 5; i++)
			{
				byte[] arrUintIcubeAdr = new byte[64];
				propRec.GetValue(998, i, ref arrUintIcubeAdr);
				for(int j = 0; j < 64; j++)
				{
					*((byte*)pDat + 302860 + (i * 136) + j) = arrUintIcubeAdr[j];	//	bIcubeAdr[64]
				}
				string strGetIcubeAdr = null;
				propRec.GetValue(999, i, ref strGetIcubeAdr);
				byte[] arrIcubeAdr = oEncode.GetBytes(strGetIcubeAdr);
				for(int j = 0; j < Math.Min(arrIcubeAdr.Length, 33); j++)
				{
					*((byte*)pDat + 302924 + (i * 136) + j) = arrIcubeAdr[j];		//	bIcubeAdr								byte[33]
				}
				string strGetIcubePass = null;
				propRec.GetValue(1000, i, ref strGetIcubePass);
				byte[] arrIcubePass = oEncode.GetBytes(strGetIcubePass);
				for(int j = 0; j < Math.Min(arrIcubePass.Length, 33); j++)
				{
					*((byte*)pDat + 302924 + 36 + (i * 136) + j) = arrIcubePass[j];	//	bIcubePass								byte[33]
				}
			}

			/* 申請ＣＲＣを取る */
			*((ushort*)((byte*)pDat + 302056)) = SETUP_SumValue((byte*)pDat + 301916, 140);
			*((ushort*)((byte*)pDat + 303540)) = SETUP_SumValue((byte*)pDat + 302060, 1480);

			/* 全体のＣＲＣを取る */
			*((ushort*)((byte*)pDat + 301912)) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);

			// Reached only after the section sums and then the whole-buffer sum at 301912 have
			// been written. Those sums are written after every field byte, and the whole-buffer
			// sum comes last so that any section sum inside its range is already in place.
			return RetKindConst.RET_COMMPLETE;	// 正常終了
		}

		/// <summary>
		/// 设定文件检验(二进制).
		/// </summary>
		/// <param name="pFileBuf">保持画面设定文件的缓冲区地址</param>
		/// <param name="dwFileLen">文件大小</param>
		unsafe protected override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			/* バージョン確認 */
			int	iRet = CheckVerBin(*((ushort*)pFileBuf + 2));
			// The version is the ushort at byte offset 4, where SetupVerBin writes it. The first
			// failing check returns its code; the numbers in the log text only tell the checks
			// apart.
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				// バージョンが違う
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 433, *((ushort*)pFileBuf + 2)));
				return iRet;
			}

			/* サイズ確認 */
			iRet = CheckSizeBin(dwFileLen);
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				// サイズが違う
				AppLog.Write("Size Error!:" + 441);
				return iRet;
			}

			return RetKindConst.RET_COMMPLETE;
		}

		/// <summary>
		/// ソフトのバージョンを取得す.
		/// </summary>
		/// <returns>ソフトのバージョン</returns>
		protected override ushort GetSoftwareVersion()
		{
			// Format versions count downward: this layer is 0xFFF4, and each later layer in the
			// chain returns a smaller value.
			return (0xFFF4);
		}

		/// <summary>
		/// 设定文件のサイズを取得す.
		/// </summary>
		/// <returns>サイズ</returns>
		protected override int GeFileSizeNx4()
		{
			return (303544);
		}

		/// <summary>
		/// 实际存在的版本编号（Ａ＋Ｇ）を作成す.
		/// </summary>
		/// <param name="pDat">保持画面设定文件的缓冲区地址</param>
		unsafe protected override int SetupVerBin(void* pDat)
		{
			// Writes the version at byte offset 4. At offset 6 it writes the sum of the version's
			// low and high bytes: for 0xFFF4 that is 0xF4 + 0xFF = 499.
			ushort	usVer = GetSoftwareVersion();

			*((ushort*)pDat + 2) = usVer;
			*((short*)pDat + 3) = (short)((byte)usVer + (usVer >> 8));

			return RetKindConst.RET_COMMPLETE;
		}

		/// <summary>
		/// 设定値の妥当性をチェックす(二进制ＴＸＴ).
		/// </summary>
		/// <param name="pFileBuf">保持画面设定文件的缓冲区地址</param>
		/// <param name="dwFileLen">文件大小</param>
		/// <returns>正常终了：3000</returns>
		unsafe protected override int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
		{

			/* 機種 SP-1 U-1 NX-1 NX-A1 A+G6以降以外 */
			if(*(pFileBuf + 8) != AcConst.AGENCY_CODE)
			{
				// The byte at offset 8 must equal AcConst.AGENCY_CODE before any version test is
				// made.
				return 3014;	// 機種エラー
			}

			/* バージョンをチェック */
			ushort usCurVer = *((ushort*)pFileBuf + 2);
			// Because versions count downward, the checks run only for this format or an older
			// one, such as 0xFFF4 or 0xFFF5. A file with a smaller, newer number skips them and is
			// accepted here.
			if(GetSoftwareVersion() <= usCurVer)
			{
				/* バージョン確認 */
				int	iRet = CheckVerBinAll(*((ushort*)pFileBuf + 2));
				if(iRet != RetKindConst.RET_COMMPLETE)
				{
					// バージョンが違う
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 514, *((ushort*)pFileBuf + 2)));
					return iRet;
				}

				/* サイズ確認 */
				iRet = CheckSizeBinAll(dwFileLen);
				if(iRet != RetKindConst.RET_COMMPLETE)
				{
					// サイズが違う
					AppLog.Write("Size Error!:" + 522);
					return iRet;
				}
			}

			return RetKindConst.RET_COMMPLETE;
		}

		protected override int CheckVerBinAll(ushort fileVersion)
		{
			// Accepts exactly 0xFFF4 and passes any other value to the parent, so each layer adds
			// one accepted version.
			if(0xFFF4 != fileVersion)
			{
				return base.CheckVerBinAll(fileVersion);
			}

			return RetKindConst.RET_COMMPLETE;	// 処理を終了する
		}

		protected override int CheckSizeBinAll(int len)
		{
			// Accepts only 303544 here and leaves other lengths to the parent. Version and length
			// are each matched against the whole chain on their own.
			if(303544 != len)
			{
				return base.CheckSizeBinAll(len);
			}

			return RetKindConst.RET_COMMPLETE;	// 処理を終了する
		}
		#endregion	//protected・internal メソッド
	}
}
