/*
 * Adds the 0xFFF3 format's 40-byte section at offset 303544, guarded by a sum at 303584, on top of
 * DataFileNx40v20x. Every override runs the parent first and returns its error unchanged, so load
 * and save go through each older section before this one. Besides binary load and save, it appends
 * display records for the section when the file is read as text. It also reports a 303588-byte,
 * 0xFFF3 file to the shared version and size checks.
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
	/// NX-V2.1 以降文件操作类.
	/// </summary>
	public class DataFileNx40v21x : DataFileNx40v20x
	{
		#region コンストラクタ

		/// <summary>
		/// DataFileNx40v21x クラスの新しいインスタンスを初期化します.
		/// </summary>
		public DataFileNx40v21x() : base()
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
			//親の処理を実行する
			int nRet = base.LoadBinNx(pDat, nFileSize, propRec);
			if(nRet != RetKindConst.RET_COMMPLETE)
			{
				// 处理NG的场合
				return nRet;	// 战败
			}

			/* 追加分をチェック */
			ushort	calcSum = SETUP_SumValue((byte*)pDat + 303544, 40);
			// The section holds a mode byte at 303544, 3 unread bytes, then a 33-byte UTF-8
			// password at 303548.
			ushort	filSum = *((ushort*)((byte*)pDat + 303584));
			if(calcSum != filSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, calcSum, filSum));
				return 3023;
			}

			// HDDVIEWER設定
			propRec.SetValue(1001, *((byte*)pDat + 303544));	// bMode

			string strPass = GetStringUtf8((byte*)pDat + 303548, 33);
			propRec.SetValue(1002, strPass);												// bPassword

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

			// Only this section's sum at 303584 is refreshed after the mode and password are
			// written; the whole-buffer sum is not rewritten here.
			int iVal = 0;

			// HDDVIEWER設定
			propRec.GetValue(1001, ref iVal);
			*((byte*)pDat + 303544) = (byte)iVal;	// bMode

			string strPass = null;
			propRec.GetValue(1002, ref strPass);
			byte[] arrPass = oEncode.GetBytes(strPass);
			// The password is cut to 33 encoded bytes. A shorter one leaves the rest of the field
			// as the buffer had it.
			for(i = 0; i < Math.Min(arrPass.Length, 33); i++)
			{
				*((byte*)pDat + 303544 + i + 4) = arrPass[i];	// bPassword								byte[33]
			}

			/* 申請ＣＲＣを取る */
			*((ushort*)((byte*)pDat + 303584)) = SETUP_SumValue((byte*)pDat + 303544, 40);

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
			string strWk = null;

			// These records are appended after all of the parent's records in the same list.
			int	iRet = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				return iRet;
			}

			/* 追加分CSV処理 */
			if(*((ushort*)pDat + 2) <= 0xFFF3)
			{
				/* チェックサムのチェック */
				ushort	calcSum = SETUP_SumValue((byte*)pDat + 303544, 40);
				// Runs only when the file version is 0xFFF3 or smaller, meaning this format or a
				// newer one. A 0xFFF4 file has no such bytes and adds nothing here.
				ushort	filSum = *((ushort*)((byte*)pDat + 303584));
				if(calcSum != filSum)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 358, calcSum, filSum));
					return 3023;
				}

				// A separate property table turns the raw mode byte into display text through
				// GetString. A non-zero result means no text was found, and the value is shown as
				// empty.
				RecProperties prop = new RecPropertiesNx4V21x();
				prop.InitFuncs(true);

				strWk = null;
				if(prop.GetString(1001, *((byte*)pDat + 303544), ref strWk) != 0)
				{
					strWk = string.Empty;
				}

				// The record carries the field path, its text and fixed numeric ids. DisposeRecord
				// then disposes it only if its type supports that.
				RecStructData instHddViewerMode = new RecStructData("sHddViewer.bMode", strWk, 6010017, 6080001, 6080203, -1, -1);
				recProp.Add(instHddViewerMode);
				DisposeRecord(instHddViewerMode);

				// The password text is read straight from the buffer, without the property table.
				strWk = GetStringUtf8((byte*)pDat + 303544 + 4, 33);
				RecStructData instHddViewerPass = new RecStructData("sHddViewer.bPassword", strWk, 6010017, 6080001, 6030015, -1, -1);
				recProp.Add(instHddViewerPass);
				DisposeRecord(instHddViewerPass);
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
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 172, *((ushort*)pFileBuf + 2)));
				return iRet;
			}

			/* サイズ確認 */
			iRet = CheckSizeBin(dwFileLen);
			if(iRet != RetKindConst.RET_COMMPLETE)
			{
				// サイズが違う
				AppLog.Write("Size Error!:" + 180);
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
			// One below the parent's 0xFFF4, marking the next format.
			return (0xFFF3);
		}

		/// <summary>
		/// 设定文件のサイズを取得す.
		/// </summary>
		/// <returns>サイズ</returns>
		protected override int GeFileSizeNx4()
		{
			// 303588 = 303544 + 40 section bytes + 2-byte sum + 2 more bytes.
			return (303588);
		}

		/// <summary>
		/// 实际存在的版本编号（Ａ＋Ｇ）を作成す.
		/// </summary>
		/// <param name="pDat">保持画面设定文件的缓冲区地址</param>
		unsafe protected override int SetupVerBin(void* pDat)
		{
			// For 0xFFF3 the stamp at offset 6 is 0xF3 + 0xFF = 498.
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
			// Checks run for files tagged 0xFFF3 or higher; a 0xFFF2 file, for example, passes
			// this method without them.
			if(GetSoftwareVersion() <= usCurVer)
			{
				/* バージョン確認 */
				int	iRet = CheckVerBinAll(*((ushort*)pFileBuf + 2));
				if(iRet != RetKindConst.RET_COMMPLETE)
				{
					// バージョンが違う
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 253, *((ushort*)pFileBuf + 2)));
					return iRet;
				}

				/* サイズ確認 */
				iRet = CheckSizeBinAll(dwFileLen);
				if(iRet != RetKindConst.RET_COMMPLETE)
				{
					// サイズが違う
					AppLog.Write("Size Error!:" + 261);
					return iRet;
				}
			}

			return RetKindConst.RET_COMMPLETE;
		}

		protected override int CheckVerBinAll(ushort fileVersion)
		{
			// Accepts 0xFFF3 and passes every other version on to the 0xFFF4 layer.
			if(0xFFF3 != fileVersion)
			{
				return base.CheckVerBinAll(fileVersion);
			}

			return RetKindConst.RET_COMMPLETE;	// 処理を終了する
		}

		protected override int CheckSizeBinAll(int len)
		{
			if(303588 != len)
			{
				return base.CheckSizeBinAll(len);
			}

			return RetKindConst.RET_COMMPLETE;	// 処理を終了する
		}

		/// <summary>
		/// 解放可能なレコードを解放す.
		/// </summary>
		/// <param name="rec">レコード</param>
		protected static void DisposeRecord(object rec)
		{
			// The as cast gives null for a null argument or a non-disposable object, so Dispose is
			// called only when the object supports it.
			IDisposable disposable = rec as IDisposable;
			if(disposable != null)
			{
				disposable.Dispose();
			}
		}
		#endregion	//protected・internal メソッド
	}
}
