/*
 * Adds an 80-byte block at 125348..125427 that holds three single-byte settings and two 33-byte
 * UTF-8 text fields, guarded by a 16-bit sum at 125428. Loading checks the sum, then copies the
 * three bytes and the two strings into propRec. Saving does the reverse and recomputes only the
 * block sum. The CSV path turns the same fields into RecStructData rows, decoding the text fields
 * directly rather than through GetString. Reports version 65006 and file size 125432.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx30v31x : DataFileNx30v30x
	{
		public DataFileNx30v31x()
			: base()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int ret;
			ushort csm;
			ushort val;
			string s;
			
			ret = base.LoadBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}
			
			// The sum covers 80 bytes from 125348 and ends just before the stored sum at 125428.
			csm = this.SETUP_SumValue((byte*)pDat + 125348, 80);
			val = *((ushort *)((byte *)pDat + 125428));
			if( csm != val )
			{
				AppLog.Write( string.Format( "CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, csm, val ) );
				return 3023;
			}
			
			// The three setting bytes are next to each other at 125348, 125349 and 125350. The
			// text fields start at 125356 and 125392, 36 bytes apart, each read as 33 bytes.
			propRec.SetValue( 1018, *((byte *)pDat + 125348) );
			propRec.SetValue( 1019, *((byte *)pDat + 125349) );
			propRec.SetValue( 1020, *((byte *)pDat + 125350) );
			/* SNMPユーザ名 */
			s = GetStringUtf8( (byte *)pDat + 125356, 33);
			propRec.SetValue(1021, s);
			/* 暗号化パスワード */
			s = GetStringUtf8( (byte *)pDat + 125392, 33);
			propRec.SetValue(1022, s);

			return 3000;
		}

		protected override unsafe int SaveBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			byte[] strBytes;
			int ret;
			int dat = 0;
			int i;
			System.Text.Encoding enc;
			string s = null;
			
			ret = base.SaveBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}
			
			// Both text fields are encoded as UTF-8 here.
			enc = System.Text.Encoding.GetEncoding("utf-8");

			/* 情報 */
			*((int *)pDat + 0) = -411113602;
			
			propRec.GetValue( 1018, ref dat );
			*((byte *)pDat + 125348) = (byte)dat;
			propRec.GetValue( 1019, ref dat );
			*((byte *)pDat + 125349) = (byte)dat;
			propRec.GetValue( 1020, ref dat );
			*((byte *)pDat + 125350) = (byte)dat;

			/* SNMPユーザ名 */
			propRec.GetValue(1021, ref s);
			// Encoding.GetBytes throws on a null string, so property 1021 must yield a string.
			strBytes = enc.GetBytes(s);
			// At most 33 bytes are copied, so a 40-byte name keeps only its first 33 bytes. A
			// shorter one leaves the rest of the field as it already was in the buffer.
			int copyLen = Math.Min(strBytes.Length, 33);
			i = 0;
			// The guard skips the do-while for an empty string, which would otherwise read
			// strBytes[0] from an empty array.
			if (0 < copyLen)
			{
				do
				{
					*((byte*)pDat + 125356 + i) = strBytes[i];
					i++;
				}while (i < copyLen);
			}
			/* 暗号化パスワード */
			propRec.GetValue(1022, ref s);
			// The same 33-byte limit and empty-string guard apply to the second text field at
			// 125392.
			strBytes = enc.GetBytes(s);
			copyLen = Math.Min(strBytes.Length, 33);
			i = 0;
			if (0 < copyLen)
			{
				do
				{
					*((byte*)pDat + 125392 + i) = strBytes[i];
					i++;
				}while (i < copyLen);
			}

			/* SUM */
			*((ushort *)((byte *)pDat + 125428)) = this.SETUP_SumValue( (byte *)pDat + 125348, 80);
			
			// Only the block sum at 125428 is rewritten. The whole-file sum stays valid because
			// the only bytes below 119448 written here are the header int, set to the same value
			// the base stored before its own sum.
			return 3000;
		}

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

			// Rows are added only when the version word at offset 4 is at most 65006, which covers
			// this level and DataFileNx30v40x.
			if( 65006 >= *((ushort *)((byte *)pDat + 4)) )
			{
				propRec = new AcDocument.RecPropertiesNx3V31x();
				propRec.InitFuncs(true);

				ushort val;
				ushort csm;

				strval = null;

				// The block is checked before any row is added; on a mismatch recProp keeps only
				// the base rows.
				csm = this.SETUP_SumValue((byte*)pDat + 125348, 80);
				val = *((ushort*)((byte*)pDat + 125428));
				if (csm != val)
				{
					AppLog.Write(string.Format( "CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 409, csm, val));
					return 3023;
				}
				/* バージョン */
				if ( propRec.GetString( 1018,*((byte *)pDat + 125348), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				RecStructData recData = new RecStructData("sNwSnmpExt.bUserName", strval, 6010015, 6060047, 6060110, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );
				/* 認証方式 */
				if ( propRec.GetString( 1019,*((byte *)pDat + 125349), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				recData = new RecStructData("sNwSnmpExt.bAuthType", strval, 6010015, 6060047, 6060117, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );
				/* 暗号化方式 */
				if ( propRec.GetString( 1020,*((byte *)pDat + 125350), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				recData = new RecStructData("sNwSnmpExt.bEncType", strval, 6010015, 6060047, 6060120, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );

				/* SNMPユーザ名 */
				strval = GetStringUtf8((byte *)pDat + 125356, 33);
				// The text fields skip GetString; the decoded string becomes the row value as it
				// is.
				recData = new RecStructData("sNwSnmpExt.bUserName", strval, 6010015, 6060047, 6000254, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );

				/* 暗号化パスワード */
				strval = GetStringUtf8((byte *)pDat + 125392, 33);
				recData = new RecStructData("sNwSnmpExt.bPassword", strval, 6010015, 6060047, 6000255, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );
			}

			return 3000;
		}



		/// <summary>
		///		ファイル診断をする
		/// </summary>
		protected override unsafe int ValidSetupFileBin( byte* pFileBuf, int dwFileLen)
		{
			int errCode;

			errCode = this.CheckVerBin(*((ushort *)(pFileBuf + 4)));
			if( 3000 != errCode )
			{
				AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 203, *((ushort *)(pFileBuf + 4))) );
				return errCode;
			}

			errCode = this.CheckSizeBin( dwFileLen );
			if( 3000 != errCode )
			{
				AppLog.Write( "Size Error!:" + 211 );
				return errCode;
			}

			return 3000;
		}

		protected override ushort GetSoftwareVersion()
		{
			return 65006;
		}

		protected override int GeFileSizeNx4()
		{
			return 125432;
		}

		protected override unsafe int SetupVerBin(void* pDat)
		{
			// 65006 is 0xFDEE, so the word at offset 6 becomes 0xEE + 0xFD = 238 + 253 = 491.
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
			// Version and size are checked only for files at version 65006 or higher. Lower ones
			// return 3000 here.
			if( this.GetSoftwareVersion() <= fileVer)
			{
				errCode = this.CheckVerBinAll( fileVer );
				if( 3000 != errCode )
				{
					AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 244, *((ushort *)(pFileBuf + 4))) );
					return errCode;
				}

				ret = this.CheckSizeBinAll( dwFileLen );
				if( 3000 != ret )
				{
					AppLog.Write( "Size Error!:" + 252 );
					return ret;
				}
			}

			return 3000;
		}

		protected override int CheckVerBinAll( ushort fileVersion )
		{
			// Only 65006 is accepted at this level; other versions are passed to DataFileNx30v30x.
			if( ( 65006 != fileVersion)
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
			// 125432 is 125428 plus the 2-byte sum plus 2 bytes.
			if( ( 125432 != len)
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
