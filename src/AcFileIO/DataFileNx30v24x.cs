/*
 * Reads and writes one 8-byte settings block that sits after the data handled by DataFileNx30v23x,
 * and decides which file versions and sizes are accepted. Every override calls the base class
 * first and goes on only when it returns 3000, so each level adds its own fields on top of the
 * inherited layout. The block at 125324 is guarded by a 16-bit sum of its 8 bytes, stored at
 * 125332. Load paths check that sum, and save paths rewrite it after the fields are stored.
 * GetSoftwareVersion returns 65008, which SetupVerBin writes into the header and the version
 * checks match.
 */
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx30v24x : DataFileNx30v23x
	{
		public DataFileNx30v24x()
			: base()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int ret;
			ushort csm;
			ushort val;

			ret = base.LoadBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}

			// The sum covers the 8 bytes 125324..125331. On a mismatch nothing from this level
			// reaches propRec, but fields already set by the base call stay set.
			csm = this.SETUP_SumValue( (byte *)pDat + 125324, 8 );
			val = *((ushort *)((byte *)pDat + 125332));
			if( csm != val )
			{
				AppLog.Write( string.Format( "CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, csm, val ) );
				return 3023;
			}

			// Property 1012 is the first byte of the checked block. Properties 1013 and 1014 come
			// from offsets below 119448, so the block sum does not cover them; the whole-file sum
			// written in SaveBinNx does.
			propRec.SetValue( 1012, *((byte *)pDat + 125324) );
			propRec.SetValue( 1013, *((byte *)pDat + 103925) );
			propRec.SetValue( 1014, *((byte *)pDat + 101991) );

			return 3000;
		}



		protected override unsafe int SaveBinNx(void* pDat, int nFileSize, Lorvolin.Bus.AdminConsole.AcDocument.RecProperties propRec)
		{
			int dat = 0;
			int ret;

			// Base fields are written first, so the sums computed at the end of this method also
			// cover them.
			ret = base.SaveBinNx( pDat, nFileSize, propRec );
			if( 3000 != ret )
			{
				return ret;
			}

			/* 情報 */
			*((int *)pDat + 0) = -411113602;


			// Each property value is cut to its low byte by the cast before it is stored.
			propRec.GetValue( 1012, ref dat );
			*((byte *)pDat + 125324) = (byte)dat;
			propRec.GetValue( 1013, ref dat );
			*((byte *)pDat + 103925) = (byte)dat;
			propRec.GetValue( 1014, ref dat );
			*((byte *)pDat + 101991) = (byte)dat;

			/* SUM */
			*((ushort *)((byte *)pDat + 125332)) = this.SETUP_SumValue( (byte *)pDat + 125324, 8 );
			
			
			/* ファイル診断 */
			*((ushort *)((byte *)pDat + 119448)) = this.SETUP_SumValue( (byte*)pDat, 119448);

			// Reached only after both sums are rewritten. The block sum at 125332 comes first. The
			// whole-file sum at 119448 over bytes 0..119447 comes last, because it covers the
			// header int and the 1013/1014 bytes written above.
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

			// CSV rows for this block are added only when the version word at offset 4 is at most
			// 65008. The subclasses report 65007, 65006 and 65005, so files stamped by them pass
			// too.
			if( 65008 >= *((ushort *)((byte *)pDat + 4)) )
			{
				// A fresh RecPropertiesNx3V24x is created only to turn raw byte values into
				// display strings through GetString.
				propRec = new AcDocument.RecPropertiesNx3V24x();
				propRec.InitFuncs(true);

				ushort val;
				ushort csm;

				strval = null;

				csm = this.SETUP_SumValue((byte*)pDat + 125324, 8);
				val = *((ushort*)((byte*)pDat + 125332));
				if (csm != val)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 399, csm, val));
					return 3023;
				}

				/* 非常時音声アラーム */
				if ( propRec.GetString( 1012,*((byte *)pDat + 125324), ref strval) != 0 )
				{
					// A non-zero return from GetString means the byte had no string form; the row
					// is still added, with an empty value.
					strval = string.Empty;
				}

				RecStructData recData = new RecStructData("sEevntComExt.bEmgAudio", strval, 6040001, 6050002, 6040383, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );



				/* 全画面全画面表示 */
				if ( propRec.GetString( 1013,*((byte *)pDat + 103925), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				recData = new RecStructData("sDisplay.sMainMoni.sExt.bNoFitModeFull", strval, 6010014, 6050000, 6050088, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );



				/* 顔サムネイル記録画質設定 */
				if ( propRec.GetString( 1014,*((byte *)pDat + 101991), ref strval) != 0 )
				{
					strval = string.Empty;
				}
				recData = new RecStructData("sRecEvent.sFaceAlmSetup.bHighQuality", strval, 6010019, 6040169, 6040387, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE, AcRecCode.RecErr.NONE);
				recProp.Add( recData );
			}

			return 3000;
		}

		protected override unsafe int ValidSetupFileBin( byte* pFileBuf, int dwFileLen)
		{
			int errCode;

			// Version is checked before size, so a file with both wrong logs only the version
			// error.
			errCode = this.CheckVerBin(*((ushort *)(pFileBuf + 4)));
			if( 3000 != errCode )
			{
				AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 193, *((ushort *)(pFileBuf + 4))) );
				return errCode;
			}

			errCode = this.CheckSizeBin( dwFileLen );
			if( 3000 != errCode )
			{
				AppLog.Write( "Size Error!:" + 201 );
				return errCode;
			}

			return 3000;
		}

		protected override ushort GetSoftwareVersion()
		{
			return 65008;
		}

		protected override int GeFileSizeNx4()
		{
			return 125336;
		}

		protected override unsafe int SetupVerBin(void* pDat)
		{
			// Writes the version as a ushort at offset 4 and the sum of its two bytes at offset 6.
			// For example, 65008 is 0xFDF0, so 0xF0 + 0xFD = 240 + 253 = 493.
			ushort ver = this.GetSoftwareVersion();

			*((ushort *)((byte *)pDat + 4)) = ver;
			*((short *)((byte *)pDat + 4+2)) = (short)((ver & 0xFF) + (ver >> 8));
			return 3000;
		}

		protected override unsafe int ValidSetupFileBinCsv( byte* pFileBuf, int dwFileLen)
		{
			// The byte at offset 8 must be 17, or the file is rejected with 3014 before any
			// version check.
			if (*(pFileBuf + 8) != 17 )
			{
				return 3014;
			}

			int ret;
			int errCode;

			ushort fileVer = *((ushort *)(pFileBuf + 4));
			// Version and size are checked only when the file's version is not below 65008; lower
			// versions return 3000 here with no further checks.
			if( this.GetSoftwareVersion() <= fileVer )
			{
				errCode = this.CheckVerBinAll( fileVer );
				if( 3000 != errCode )
				{
					AppLog.Write( string.Format( "File Version Error!::{0:D} 0x{1:X2}", 234, *((ushort *)(pFileBuf + 4))) );
					return errCode;
				}

				ret = this.CheckSizeBinAll( dwFileLen );
				if( 3000 != ret )
				{
					AppLog.Write( "Size Error!:" + 242 );
					return ret;
				}
			}

			return 3000;
		}

		protected override int CheckVerBinAll( ushort fileVersion )
		{
			// 65008 is accepted directly; any other version is handed to the base chain, which
			// rules on the versions it knows.
			if( ( 65008 != fileVersion)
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
			// 125336 is 125332 plus the 2-byte sum plus 2 more bytes. Any other length is left to
			// the base class.
			if( 125336 != len )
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
