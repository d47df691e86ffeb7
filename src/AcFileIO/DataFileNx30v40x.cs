/*
 * Adds two bytes to each of the 192 camera records, one byte at 76626, and a 448-byte block at
 * 125432 holding eight alarm entries, guarded by a 16-bit sum at 125880. Load checks that sum,
 * then reads the camera bytes, the single byte and the alarm names and numbers into propRec. Save
 * writes them back and rewrites both the whole-file sum at 119448 and the block sum. The CSV path
 * emits rows for the same fields, giving the camera bytes and alarm numbers as decimal text
 * instead of mapping them through GetString. Reports version 65005 and file size 125884.
 */
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx30v40x : DataFileNx30v31x
	{
		public DataFileNx30v40x()
			: base()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int ret;
			int i;
			string stemp;
			ushort csm;
			ushort val;
			void* pTemp;
			void* mTemp;
			

			ret = base.LoadBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}

			// The sum covers 448 bytes from 125432 up to the stored sum at 125880.
			csm = this.SETUP_SumValue((byte *)pDat + 125432, 448);
			val = *((ushort *)((byte *)pDat + 125880));
			if( csm != val )
			{
				AppLog.Write( string.Format( "CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, csm, val ) );
				return 3023;
			}

			/* SmemoryダウンモードOFF時のプライバシーマスク表示方法 */
			/* cam1～192 */
			i = 0;
			// Camera i's two bytes are at 423 + i*376 (mTemp) and 457 + i*376 (pTemp). These are 1
			// and 35 bytes past the byte DataFileNx30v30x uses at 422 + i*376.
			pTemp = ((byte *)pDat + 457);
			mTemp = ((byte *)pDat + 423);
			do
			{
				propRec.SetValue( 1023, i, *((byte *)mTemp) );	// モザイク cam1
				propRec.SetValue( 1024, i, *((byte *)pTemp) );	// ペア表示CH cam1
				i++;
				pTemp = ((byte *)pTemp + 376);
				mTemp = ((byte *)mTemp + 376);
			}while( i < 192 );

			/* プライバシーマスク　集計表示 */
			propRec.SetValue( 1025, *((byte *)pDat + 76626) );
			

			/* #79697  記録起動アラーム */
			/* cam1～8 */
			i = 0;
			// Each alarm entry spans 56 bytes: a 49-byte UTF-8 name 52 bytes before pTemp, then a
			// ushort number at pTemp. Entry 0's name starts at 125432, the block start. Entry 7's
			// number is at 125484 + 7*56 = 125876, which ends before the sum at 125880.
			pTemp = ((byte *)pDat + 125484);
			do
			{
				// The name is read 52 bytes back from pTemp, so pTemp can step straight from one
				// number to the next.
				stemp = GetStringUtf8((byte *)pTemp - 52, 49);
				propRec.SetValue( 1026, i, stemp );	// 名前cam1
				propRec.SetValue( 1027, i, *((ushort *)pTemp) );	// アラーム番号 cam1

				i++;
				pTemp = ((byte *)pTemp + 56);

			}while( i < 8 );

			return 3000;
		}



		protected override unsafe int SaveBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int ret;
			int i;
			int dat = 0;

			void* pTempBak;
			void* pTemp;
			void* mTemp;
			byte[] strBytes;
			System.Text.Encoding enc;

			string s = null;

			ret = base.SaveBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}

			enc = System.Text.Encoding.GetEncoding("utf-8");


			/* 情報 */
			*((int *)pDat + 0) = -411113602;

			/* SmemoryダウンモードOFF時のプライバシーマスク表示方法 */
			/* cam1～192 */
			i = 0;
			// Same offsets as LoadBinNx; both camera values are cut to one byte.
			pTemp = ((byte *)pDat + 457);
			mTemp = ((byte *)pDat + 423);
			do
			{
				propRec.GetValue( 1023, i, ref dat );
				*((byte *)mTemp) = (byte)dat;
				
				propRec.GetValue( 1024, i, ref dat );
				*((byte *)pTemp) = (byte)dat;

				i++;
				pTemp = ((byte *)pTemp + 376);
				mTemp = ((byte *)mTemp + 376);
			}while( i < 192 );

			/* プライバシーマスク　集計表示 */
			propRec.GetValue( 1025, ref dat );
			*((byte *)pDat + 76626) = (byte)dat;
			

			/* #79697  記録起動アラーム */
			/* cam1～8 */
			i = 0;
			pTemp = ((byte *)pDat + 125484);
			do
			{
				propRec.GetValue( 1026, i, ref s );
				pTempBak = ((byte *)pTemp - 52);
				strBytes = enc.GetBytes(s);
				// Names longer than 49 bytes are cut to 49. Shorter names leave the rest of the
				// field as it was in the buffer, and an empty one skips the copy.
				int copyLen = Math.Min(strBytes.Length, 49);
				int j = 0;
				if (0 < copyLen)
				{
					do
					{
						*((byte *)pTempBak + j) = strBytes[j];
						j++;
					}while (j < copyLen);
				}
				propRec.GetValue( 1027 , i, ref dat );
				*((short*)pTemp) = (short)dat;

				i++;
				pTemp = ((byte *)pTemp + 56);

			}while( i < 8 );


			*((ushort *)((byte *)pDat + 119448)) = this.SETUP_SumValue( (byte*)pDat, 119448);

			/*checksum*/
			*((ushort *)((byte *)pDat + 125880)) = this.SETUP_SumValue((byte *)pDat + 125432, 448);

			// The whole-file sum is rewritten after the camera bytes and offset 76626 change,
			// since all of them lie below 119448. The block sum is rewritten last, over the names
			// and numbers.
			return 3000;
		}



		/// <summary>
		///	setup.cgiの内部表現をCSV形式に変換するための処理
		/// </summary>
		protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
		{
			int ret;
			string strval = null;
			Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec;

			ret = base.LoadBinCsvNx( pDat, nFileSize, ref recProp, model );
			if( 3000 != ret )
			{
				return ret;
			}

			// Rows are added only when the version word at offset 4 is at most 65005.
			if( 65005 >= *((ushort *)((byte *)pDat + 4)) )
			{
				
				propRec = new AcDocument.RecPropertiesNx3V40x();
				propRec.InitFuncs(true);

				int  i;
				ushort val;
				ushort csm;
				void * pTemp;

				strval = null;

				// The sum is checked before any row is added, so a bad block returns 3023 with
				// only the base rows in recProp.
				csm = this.SETUP_SumValue((byte *)pDat + 125432, 448);
				val = *((ushort *)((byte *)pDat + 125880));
				if( csm != val )
				{
					AppLog.Write( string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 431, csm, val ));
					return 3023;
				}

				/* SmemoryダウンモードOFF時のプライバシーマスク表示方法 */
				/* cam1～192 */
				i = 0;
				// pTemp walks the 457 + i*376 bytes, and the other byte is read at pTemp - 34,
				// which is 423 + i*376 as in LoadBinNx.
				pTemp = ((byte *)pDat + 457);
				do
				{
					// Camera bytes are written as plain decimal, for example 3 becomes "3",
					// without GetString.
					int dat = *((byte *)pTemp - 34);
					strval = dat.ToString();
					RecStructData recData = new RecStructData("sNW_Cam.sNWCamSet[" + i + "].bPrivacyRecCam", strval,
						6010012, 6030246, 6030245, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
					recProp.Add(recData);

					dat = *((byte *)pTemp);
					strval = dat.ToString();

					recData = new RecStructData("sNW_Cam.sNWCamSet[" + i + "].bPrivacyPairCH " , strval,
						6010012, 6030246, 6030245, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
					recProp.Add(recData);
					
					i++;
					pTemp = ((byte *)pTemp + 376);
				}while( i < 192 );

				 

				/* プライバシーマスク　集計表示 */
				if ( propRec.GetString( 1025, *((byte *)pDat + 76626), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				RecStructData recData_ = new RecStructData("sRecEvent.sEventSetup.bViewCam", strval, 6010013, 6040001, 6040391, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData_ );
				

				/* #79697  記録起動アラーム */
				/* cam1～8 */
				i = 0;
				pTemp = ((byte *)pDat + 125484);
				do
				{

					// Each entry adds two rows: the name as decoded text, and the ushort number as
					// decimal text.
					strval = GetStringUtf8 ((byte *)pTemp - 52, 49);
					RecStructData alarmData = new RecStructData("sExtAlarm.sAlarm[" + i + "].bName", strval, 6010013, 6040388, 6040131, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
					recProp.Add(alarmData);

					int msgId;
					msgId = *((ushort *)pTemp);
					strval = msgId.ToString();
					alarmData = new RecStructData("sExtAlarm.sAlarm[" + i + "].wMsgId " , strval, 6010013, 6040388, 6040389, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
					recProp.Add(alarmData);
					
					i++;
					pTemp = ((byte *)pTemp + 56);
				}while ( i < 8 );
			}
			
			return 3000;
		}

		protected override unsafe int ValidSetupFileBin( byte* pFileBuf, int dwFileLen)
		{
			int errCode;

			errCode = this.CheckVerBin(*((ushort *)(pFileBuf + 4)));
			if( 3000 != errCode )
			{
				AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 226, *((ushort *)(pFileBuf + 4))) );
				return errCode;
			}

			errCode = this.CheckSizeBin( dwFileLen );
			if( 3000 != errCode )
			{
				AppLog.Write( "Size Error!:" + 234 );
				return errCode;
			}

			return 3000;
		}

		 protected override ushort GetSoftwareVersion()
		{
			return 65005;
		}

		protected override int GeFileSizeNx4()
		{
			return 125884;
		}

		protected override unsafe int SetupVerBin(void* pDat)
		{
			// 65005 is 0xFDED, so the word at offset 6 becomes 0xED + 0xFD = 237 + 253 = 490.
			ushort ver = this.GetSoftwareVersion();

			*((ushort *)((byte *)pDat + 4)) = ver;
			*((short *)((byte *)pDat + 4+2)) = (short)((ver & 0xFF) + (ver >> 8));
			return 3000;
		}

		protected override unsafe int ValidSetupFileBinCsv( byte* pFileBuf, int dwFileLen)
		{
			if (*(pFileBuf + 8) != 17 )
			{
				return 3014;
			}

			int ret;
			int errCode;

			ushort fileVer = *((ushort *)(pFileBuf + 4));
			// Version and size checks run only for files at 65005 or higher; lower versions return
			// 3000.
			if( this.GetSoftwareVersion() <= fileVer)
			{
				errCode = this.CheckVerBinAll( fileVer );
				if( 3000 != errCode )
				{
					AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 267, *((ushort *)(pFileBuf + 4))) );
					return errCode;
				}

				ret = this.CheckSizeBinAll( dwFileLen );
				if( 3000 != ret )
				{
					AppLog.Write( "Size Error!:" + 275 );
					return ret;
				}
			}

			return 3000;
		}

		protected override int CheckVerBinAll( ushort fileVersion )
		{
			// Only 65005 is accepted here; other versions go to DataFileNx30v31x and further down
			// the chain.
			if( ( 65005 != fileVersion)
			)
			{
				return base.CheckVerBinAll( fileVersion );
			}
			else
			{
				return 3000;
			}
		}

		protected override int CheckSizeBinAll( int len )
		{
			// 125884 is 125880 plus the 2-byte sum plus 2 bytes; other lengths are left to the
			// base chain.
			if( ( 125884 != len)
			)
			{
				return base.CheckSizeBinAll( len );
			}
			else
			{
				return 3000;
			}
		}
	}
}
