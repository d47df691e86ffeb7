/*
 * Adds the 0xFFF2 format's 320-byte static route table at offset 303588, guarded by a sum at
 * 303908. It also handles a per-camera HTTP authentication byte stored in the older part of the
 * file. Each override calls the DataFileNx40v21x version first, so a load checks every older
 * section's sum before copying this layer's fields into RecProperties ids 1003 to 1007. Saving
 * writes those bytes back, then refreshes this section's sum and the whole-buffer sum. Text
 * reading appends records for the route table and the camera setting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Lorvolin.Bus.AdminConsole.AcDocument;
using System.Management;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX-V2.2 以降文件操作类.
	/// </summary>
	public class DataFileNx40v22x : DataFileNx40v21x
	{
		#region コンストラクタ

		/// <summary>
		/// DataFileNx40v22x クラスの新しいインスタンスを初期化します.
		/// </summary>
		public DataFileNx40v22x() : base()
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
			int	i;

			//親の処理を実行する
			int nRet = base.LoadBinNx(pDat, nFileSize, propRec);
			if(nRet != RetKindConst.RET_COMMPLETE)
			{
				// 处理NG的场合
				return nRet;	// 战败
			}

			// Twenty 16-byte route entries fill the 320 bytes from 303588 exactly, and the sum
			// follows at 303908.
			ushort	calcSum = SETUP_SumValue((byte*)pDat + 303588, 320);
			ushort	filSum = *((ushort*)((byte*)pDat + 303908));
			if(calcSum != filSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, calcSum, filSum));
				return 3023;
			}

			for(i = 0; i < 192; i++)
			{
				// The 192 bytes are spaced 376 apart from offset 421, so the last one is at 72237.
				// They lie in the older part of the file, so the checksum above does not cover
				// them.
				propRec.SetValue(1003, i, *((byte*)pDat + 421 + (i * 376)));					// bHttpAuth
			}

			for(i = 0; i < 20; i++)
			{
				// Each route entry has an on/off byte at +0, then an IP address, a net mask and a
				// gateway as 4 raw bytes each at +4, +8 and +12. Bytes 1 to 3 are not read.
				propRec.SetValue(1004, i, *((byte*)pDat + 303588 + (i * 16)));					// bRootOnOff
				byte[] arrUint1 = new byte[4];
				for(int j = 0; j < 4; j++)
				{
					arrUint1[j] = *((byte*)pDat + 303588 + 4 + (i * 16) + j);
				}
				propRec.SetValue(1005, i, arrUint1);														// bIpAdr
				byte[] arrUint2 = new byte[4];
				for(int j = 0; j < 4; j++)
				{
					arrUint2[j] = *((byte*)pDat + 303588 + 8 + (i * 16) + j);
				}
				propRec.SetValue(1006, i, arrUint2);														// bNetMask
				byte[] arrUint3 = new byte[4];
				for(int j = 0; j < 4; j++)
				{
					arrUint3[j] = *((byte*)pDat + 303588 + 12 + (i * 16) + j);
				}
				propRec.SetValue(1007, i, arrUint3);														// bGateWay
			}

			// 返却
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

			System.Text.Encoding oEncode = System.Text.Encoding.GetEncoding("utf-8");

			// Magic Number設定
			*((int*)pDat) = AcConst.LIC_ID;

			int iVal = 0;

			for(i = 0; i < 192; i++)
			{
				// These writes land in the older part of the file after the parent has already
				// saved it. That is why this method recomputes the whole-buffer sum at the end.
				propRec.GetValue(1003, i, ref iVal);
				*((byte*)pDat + 421 + (i * 376)) = (byte)iVal;				//bHttpAuth
			}

			for(i = 0; i < 20; i++)
			{
				propRec.GetValue(1004, i, ref iVal);
				*((byte*)pDat + 303588 + (i * 16)) = (byte)iVal;		//bRootOnOff
				byte[] arrUint1 = new byte[4];
				// Only the first 4 bytes of each returned array are copied, so each address
				// property must supply at least 4.
				propRec.GetValue(1005, i, ref arrUint1);
				for(int j = 0; j < 4; j++)
				{
					*((byte*)pDat + 303588 + 4 + (i * 16) + j) = arrUint1[j];	//bIpAdr[4]
				}
				arrUint1 = null;
				byte[] arrUint2 = new byte[4];
				propRec.GetValue(1006, i, ref arrUint2);
				for(int j = 0; j < 4; j++)
				{
					*((byte*)pDat + 303588 + 8 + (i * 16) + j) = arrUint2[j];	//bNetMask[4]
				}
				arrUint2 = null;

				byte[] arrUint3 = new byte[4];
				propRec.GetValue(1007, i, ref arrUint3);
				for(int j = 0; j < 4; j++)
				{
					*((byte*)pDat + 303588 + 12 + (i * 16) + j) = arrUint3[j];	//bGateWay[4]
				}
				arrUint3 = null;
			}

			/* 申請ＣＲＣを取る */
			*((ushort*)((byte*)pDat + 303908)) = SETUP_SumValue((byte*)pDat + 303588, 320);

			/* 全体のＣＲＣを取る */
			*((ushort*)((byte*)pDat + 301912)) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);

			// Reached after the route section's sum is written and then the whole-buffer sum at
			// 301912, both after every field byte here.
			return RetKindConst.RET_COMMPLETE;	// 正常終了
		}

		/// <summary>
		/// 读取设定文件(ＴＸＴ).
		/// </summary>
		/// <param name="pDat">保持画面设定文件的缓冲区地址</param>
		/// <param name="nFileSize">设定文件的大小</param>
		/// <param name="recProp">次の処理に渡す為の配列情報</param>
		unsafe protected override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, String model)
		{
			string	strWk = null;

			int	iRet = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				return iRet;
			}

			/* 追加分CSV処理 */
			if(*((ushort*)pDat + 2) <= 0xFFF2)
			{
				// Runs only when the file version is 0xFFF2 or smaller. For an older file this
				// block is skipped, though the parent may still have added its own records.
				RecProperties prop = new RecPropertiesNx4V22x();
				prop.InitFuncs(true);

				/* 追加分をチェック */
				strWk = null;

				/* チェックサムのチェック */
				ushort	calcSum = SETUP_SumValue((byte*)pDat + 303588, 320);
				ushort	filSum = *((ushort*)((byte*)pDat + 303908));
				// A bad route-section sum returns 3023 even though the parent's records are
				// already in recProp.
				if(calcSum != filSum)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 449, calcSum, filSum));
					return 3023;
				}

				for(int i = 0; i < 192; i++)
				{
					// Each camera's raw byte becomes display text through the property table, and
					// a non-zero result blanks it. The record path includes the index, for example
					// sNW_Cam.sNWCamSet[5].bHttpAuth.
					if(prop.GetString(1003, *((byte*)pDat + 421 + (i * 376)), ref strWk) != 0)
					{
						strWk = string.Empty;
					}
					RecStructData instNWCameraHttpAuth = new RecStructData("sNW_Cam.sNWCamSet[" + i + "].bHttpAuth", strWk, 6010012, 6030000, 6000184, -1, i, -1, 1);
					recProp.Add(instNWCameraHttpAuth);
					DisposeRecord(instNWCameraHttpAuth);
				}

				for(int i = 0; i < 20; i++)
				{
					int iVal;

					// ROOT使用
					if(prop.GetString(1004, *((byte*)pDat + 303588 + (i * 16)), ref strWk) != 0)
					{
						strWk = string.Empty;
					}
					RecStructData instRoot = new RecStructData("sStaticRoot.sRoot[" + i + "].bRootOnOff", strWk, 6010015, 6060106, -1, -1, -1);
					recProp.Add(instRoot);
					DisposeRecord(instRoot);

					// IP ADR
					strWk = string.Empty;
					// Builds dotted decimal text, adding a dot after each of the first three
					// bytes: bytes 192, 168, 0, 1 give 192.168.0.1.
					for(int j = 0; j < 4; j++)
					{
						iVal = *((byte*)pDat + 303588 + 4 + (i * 16) + j);
						strWk += iVal;
						if(j < 3)
						{
							strWk += ".";
						}
					}
					RecStructData instRootIpAdr = new RecStructData("sStaticRoot.sRoot[" + i + "].bIpAdr", strWk, 6010015, 6060106, 6060012, -1, -1);
					recProp.Add(instRootIpAdr);
					DisposeRecord(instRootIpAdr);

					// NET MASK
					strWk = string.Empty;
					// Builds the mask in the same dotted form from bytes +8 to +11 of the entry.
					for(int j = 0; j < 4; j++)
					{
						iVal = *((byte*)pDat + 303588 + 8 + (i * 16) + j);
						strWk += iVal;
						if(j < 3)
						{
							strWk += ".";
						}
					}
					RecStructData instRootNetMask = new RecStructData("sStaticRoot.sRoot[" + i + "].bNetMask", strWk, 6010015, 6060106, 6060013, -1, -1);
					recProp.Add(instRootNetMask);
					DisposeRecord(instRootNetMask);

					// GATE WAY
					strWk = string.Empty;
					// Builds the gateway the same way from bytes +12 to +15.
					for(int j = 0; j < 4; j++)
					{
						iVal = *((byte*)pDat + 303588 + 12 + (i * 16) + j);
						strWk += iVal;
						if(j < 3)
						{
							strWk += ".";
						}
					}
					RecStructData instRootGateWay = new RecStructData("sStaticRoot.sRoot[" + i + "].bGateWay", strWk, 6010015, 6060106, 6060014, -1, -1);
					recProp.Add(instRootGateWay);
					DisposeRecord(instRootGateWay);
				}
			}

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
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				// バージョンが違う
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 258, *((ushort*)pFileBuf + 2)));
				return iRet;
			}

			/* サイズ確認 */
			iRet = CheckSizeBin(dwFileLen);
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				// サイズが違う
				AppLog.Write("Size Error!:" + 266);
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
			// One step below the parent's 0xFFF3.
			return (0xFFF2);
		}

		/// <summary>
		/// 设定文件のサイズを取得す.
		/// </summary>
		/// <returns>サイズ</returns>
		protected override int GeFileSizeNx4()
		{
			// 303912 = 303588 + 320 route bytes + 2-byte sum + 2 more bytes.
			return (303912);
		}

		/// <summary>
		/// 实际存在的版本编号（Ａ＋Ｇ）を作成す.
		/// </summary>
		/// <param name="pDat">保持画面设定文件的缓冲区地址</param>
		unsafe protected override int SetupVerBin(void* pDat)
		{
			// For 0xFFF2 the stamp at offset 6 is 0xF2 + 0xFF = 497.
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
				return 3014;	// 機種エラー
			}

			/* バージョンをチェック */
			ushort usCurVer = *((ushort*)pFileBuf + 2);
			// The full version and size checks apply only to files tagged 0xFFF2 or higher, which
			// covers every format in this chain.
			if(GetSoftwareVersion() <= usCurVer)
			{
				/* バージョン確認 */
				int	iRet = CheckVerBinAll(*((ushort*)pFileBuf + 2));
				if(iRet != RetKindConst.RET_COMMPLETE)
				{
					// バージョンが違う
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 339, *((ushort*)pFileBuf + 2)));
					return iRet;
				}

				/* サイズ確認 */
				iRet = CheckSizeBinAll(dwFileLen);
				if(iRet != RetKindConst.RET_COMMPLETE)
				{
					// サイズが違う
					AppLog.Write("Size Error!:" + 347);
					return iRet;
				}
			}

			return RetKindConst.RET_COMMPLETE;
		}

		protected override int CheckVerBinAll(ushort fileVersion)
		{
			// Accepts 0xFFF2 and passes every other version down to the 0xFFF3 and 0xFFF4 layers.
			if(0xFFF2 != fileVersion)
			{
				return base.CheckVerBinAll(fileVersion);
			}

			return RetKindConst.RET_COMMPLETE;	// 処理を終了する
		}

		protected override int CheckSizeBinAll(int len)
		{
			// Accepts 303912 here; 303588 and 303544 are accepted further down the chain.
			if(303912 != len)
			{
				return base.CheckSizeBinAll(len);
			}

			return RetKindConst.RET_COMMPLETE;	// 処理を終了する
		}
		#endregion	//protected・internal メソッド
	}
}
