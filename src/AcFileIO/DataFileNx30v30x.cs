/*
 * Adds another 8-byte block at 125336 and one byte inside each of 192 fixed-size camera records.
 * As in the parent, each override calls the base first and stops on any result other than 3000.
 * The new block is guarded by a 16-bit sum at 125344. The per-camera bytes lie inside the region
 * covered by the whole-file sum at 119448, so SaveBinNx rewrites that sum after storing them. This
 * level reports version 65007 and file size 125348.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx30v30x : DataFileNx30v24x
	{
		public DataFileNx30v30x()
			: base()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int ret;
			int i;
			ushort csm;
			ushort val;
			void* localPDat;

			ret = base.LoadBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}
			// Checks the 8 bytes 125336..125343 against the stored sum. On a mismatch, no property
			// from this level is set.
			csm = this.SETUP_SumValue((byte*)pDat + 125336, 8);
			val = *((ushort *)((byte *)pDat + 125344));
			if( csm != val )
			{
				AppLog.Write( string.Format( "CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 74, csm, val ) );
				return 3023;
			}
			/* ファイル診断 */
			*((ushort *)((byte *)pDat + 119448)) = this.SETUP_SumValue( (byte*)pDat, 119416);
			propRec.SetValue( 1016, *((byte *)pDat + 125336) );
			

			i = 0;
			// Camera i's byte is at 422 + i*376. Camera 0 is at 422, and camera 191 is at 422 +
			// 191*376 = 72238.
			localPDat = ((byte *)pDat + 422);
			// The do-while has a fixed count and runs exactly 192 times, with index i passed as
			// the property's element index.
			do
			{
				propRec.SetValue( 1017, i, *((byte *)(localPDat)) );
				i++;
				localPDat = ((byte *)localPDat + 376);
			}while( i < 192 );
			return 3000;
		}



		protected override unsafe int SaveBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int i;
			void* localPDat;
			int dat = 0;
			int ret;

			ret = base.SaveBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}

			/* 情報 */
			*((int *)pDat + 0) = -411113602;

			// As in the parent, only the low byte of each property value is stored.
			propRec.GetValue( 1016, ref dat );
			*((byte *)pDat + 125336) = (byte)dat;
			

			i = 0;
			// Uses the same 422 + i*376 stride as LoadBinNx, so each camera's byte goes back to
			// where it was read.
			localPDat = ((byte *)pDat + 422);
			do
			{
				propRec.GetValue( 1017, i, ref dat );
				*((byte *)(localPDat)) = (byte)dat;
				i++;
				localPDat = ((byte *)localPDat + 376);
			}while( i < 192 );

			/* SUM */
			*((ushort *)((byte *)pDat + 125344)) = this.SETUP_SumValue( (byte *)pDat + 125336, 8);
			/* ファイル診断 */
			*((ushort *)((byte *)pDat + 119448)) = this.SETUP_SumValue( (byte*)pDat, 119448);

			// Reached after both sums are rewritten. The block sum at 125344 comes first, and the
			// whole-file sum at 119448 comes last because it covers the per-camera bytes and the
			// header int.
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

			// The row is added only when the version word at offset 4 is at most 65007, which
			// covers this level and its subclasses.
			if( 65007 >= *((ushort *)((byte *)pDat + 4)) )
			{
				propRec = new AcDocument.RecPropertiesNx3V30x();
				propRec.InitFuncs(true);

				ushort val;
				ushort csm;

				strval = null;

				// The block is checked before any row from this level is added, so a bad sum
				// returns 3023 with only the base rows in recProp.
				csm = this.SETUP_SumValue((byte*)pDat + 125336, 8);
				val = *((ushort*)((byte*)pDat + 125344));
				if (csm != val)
				{
					AppLog.Write(string.Format( "CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 410, csm, val));
					return 3023;
				}
				/* StreamDisable2 */
				if ( propRec.GetString( 1016,*((byte *)pDat + 125336), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				RecStructData recData = new RecStructData("sNwCamComExt.bSt2Disable", strval, 6010012, 6030002, 6030239, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );
			}

			return 3000;
		}

		protected override unsafe int ValidSetupFileBin( byte* pFileBuf, int dwFileLen)
		{
			int errCode;

			errCode = this.CheckVerBin(*((ushort *)(pFileBuf + 4)));
			if( 3000 != errCode )
			{
				AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 204, *((ushort *)(pFileBuf + 4))) );
				return errCode;
			}

			errCode = this.CheckSizeBin( dwFileLen );
			if( 3000 != errCode )
			{
				AppLog.Write( "Size Error!:" + 212 );
				return errCode;
			}

			return 3000;
		}

		protected override ushort GetSoftwareVersion()
		{
			return 65007;
		}

		protected override int GeFileSizeNx4()
		{
			return 125348;
		}

		protected override unsafe int SetupVerBin(void* pDat)
		{
			// 65007 is 0xFDEF, so the word at offset 6 becomes 0xEF + 0xFD = 239 + 253 = 492.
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
			// Files older than 65007 skip the version and size checks and return 3000.
			if( this.GetSoftwareVersion() <= fileVer)
			{
				errCode = this.CheckVerBinAll( fileVer );
				if( 3000 != errCode )
				{
					AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 245, *((ushort *)(pFileBuf + 4))) );
					return errCode;
				}

				ret = this.CheckSizeBinAll( dwFileLen );
				if( 3000 != ret )
				{
					AppLog.Write( "Size Error!:" + 253 );
					return ret;
				}
			}

			return 3000;
		}

		protected override int CheckVerBinAll( ushort fileVersion )
		{
			// Only 65007 is accepted here; other versions go down the chain.
			if( ( 65007 != fileVersion)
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
			// 125348 is 125344 plus the 2-byte sum plus 2 bytes, and it is also where
			// DataFileNx30v31x's block begins.
			if( ( 125348 != len))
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
