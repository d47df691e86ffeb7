namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System.Collections.Generic;

    using Lorvolin.Bus.AdminConsole;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 制御ファイルクラス(NX制御用)
    /// </summary>
    public abstract class DataFileCtrlNx : DataFileCtrl
    {
        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み用
        /// </summary>
        protected abstract unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec);

        /// <summary>
        /// ファイルサイズ取得(NX制御)
        /// </summary>
        protected abstract int GeFileSizeNx4();

        /// <summary>
        /// バージョン取得
        /// </summary>
        protected abstract unsafe int SetupVerBin(void* pDat);

        /// <summary>
        /// ソフトバージョン
        /// </summary>
        protected abstract ushort GetSoftwareVersion();

        /// <summary>
        /// ファイルバージョンチェック
        /// </summary>
        protected override int CheckVerBin(ushort fileVersion)
        {
            int rc = (int)ProcessStatus.ERR_VALIDATE;
            ushort ver = this.GetSoftwareVersion();

            if (ver == fileVersion)
            {
                rc = (int)ProcessStatus.SUCCESS;
            }
            else if (ver > fileVersion)
            {
                rc = (int)ProcessStatus.ERR_FORMAT_VERSION_RANGE_NX;
            }
            else
            {
                rc = (int)ProcessStatus.ERR_FORMAT_VERSION;
            }

            return (rc);
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(NX網定義ファイルに基づいた形式)
        /// </summary>
        protected abstract unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec);

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(CSVレコードプロパティ)
        /// </summary>
        protected abstract unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

        /// <summary>
        /// 設定バックアップファイルレイアウトチェック(CSV用)
        /// </summary>
        protected abstract unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// ファイルサイズチェック(v1.0 のサイズの時モデル名を返す)
        /// </summary>
        protected abstract ushort CheckSizeBinNx4(int len, ref string model);

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み(反転を戻し、妥当性チェック後 LoadBinNx)
        /// </summary>
        protected override unsafe int LoadBin(string fileName, RecProperties propRec)
        {
            return this.LoadBinary(fileName, true, 0, this.ValidSetupFileBin, (p, len) => this.LoadBinNx(p, len, propRec));
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み(バージョン、SaveBinNx の後、反転して書き出す)
        /// </summary>
        protected override unsafe int SaveBin(RecProperties propRec, string strFileName)
        {
            return this.SaveBinary(strFileName, this.GeFileSizeNx4(), (p, len) =>
            {
                this.SetupVerBin(p);
                return this.SaveBinNx(p, len, propRec);
            });
        }

        /// <summary>
        /// CSVレコード読み込み
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="recProp">読み込んだレコードの追加先</param>
        /// <returns>成功：3000</returns>
        public unsafe int LoadCsv(string fileName, ref List<RecStructData> recProp)
        {
            List<RecStructData> records = recProp;

            return this.LoadBinary(fileName, true, 0, this.ValidSetupFileBinCsv, (p, len) =>
            {
                string model = string.Empty;
                this.CheckSizeBinNx4(len, ref model);
                return this.LoadBinCsvNx(p, len, ref records, model);
            });
        }
    }

    /// <summary>
    /// クラス(共通ﾌｧｲﾙ入出力(NX100用))
    /// </summary>
    public abstract class DataFileNx100 : DataFileCtrlNx
    {
        /// <summary>
        /// リスト（RecStrct）(NX100)
        /// </summary>
        protected List<RecStructData> m_fRecPropNx4;

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(CSVレコードプロパティ＋ビットNX100用)
        /// </summary>
        protected abstract override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

        /// <summary>
        /// 設定バックアップファイルレイアウトチェック(U2&amp;NX100)
        /// </summary>
        protected abstract override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// 書出し(NX対応)
        /// </summary>
        protected override unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            int ix = 0;

            if (0 < bufLen)
            {
                do
                {
                    *(sbyte*)((byte*)buf + ix) = (sbyte)~(*((byte*)buf + ix));
                } while (++ix < bufLen);
            }

            return base.WriteBinary(binFileName, buf, bufLen);
        }

        #region #3451

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(NX網定義ファイルに基づいた形式)
        /// </summary>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        { 
            return (int)ProcessStatus.SUCCESS;
        }
        
        /// <summary>
        /// ビットリバース
        /// </summary>
        protected int ReverseBits(int nValue)
        {
            return ~nValue;
        }
        
        /// <summary>
        /// ビットリバース
        /// </summary>
        protected uint ReverseBits(uint dwValue)
        {
            return ~dwValue;
        }
        #endregion #3451
        
        /// <summary>
        /// チェックサム算出
        /// </summary>
        protected virtual unsafe ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
        {
            uint sumTemp = 0;
            uint targetSize;
            uint dataIndex = 0;
            while (uiDataSize > 0)
            {
                if (uiDataSize > 0x7FFF + 1)
                {
                    targetSize = 0x7FFF + 1;
                }
                else
                {
                    targetSize = uiDataSize;
                }
                sumTemp += SETUP_getCksumBad(&dataPtr[dataIndex], targetSize);
                uiDataSize -= targetSize;
                dataIndex += targetSize;
            }
            sumTemp = (sumTemp >> 16) + (sumTemp & 0xFFFF);
            return (ushort)~(ushort)((sumTemp >> 16) + sumTemp);
        }
        
        /// <summary>
        /// SETUP_getCksumBadと同等 net用に変更(キャストを修正)
        /// </summary>
        protected unsafe ushort SETUP_getCksumBad(void *data, uint nbytes)
        {
            uint sumTemp = 0;
            uint nIndex = 0;
            byte* dataPtr = ( byte* )data;

            if ((((int)data & 1)) != 0)
            {
                sumTemp = ( uint )dataPtr[0] << 8;
                dataPtr++;
                nbytes--;
            }

            uint loopCount = 0;
            uint sumTmp1 = 0;
            uint sumTmp2 = 0;
            if ((nbytes >> 1) >= 2)
            {
                loopCount = (nbytes >> 1) - 1;
                for (; nIndex < loopCount; nIndex += 2)
                {
                    sumTmp1 += *( ushort* )&dataPtr[nIndex * sizeof(ushort)];
                    sumTmp2 += *( ushort* )&dataPtr[ nIndex * sizeof( ushort ) + 2];
                }

            }
            if (nIndex < (nbytes >> 1))
            {
                sumTemp += *( ushort* )&dataPtr[nIndex * sizeof( ushort )];
            }
            sumTemp = sumTmp2 + sumTmp1 + sumTemp;
            if ((nbytes & 1) != 0)
            {
                sumTemp += dataPtr[nbytes - 1];
            }
            sumTemp = (sumTemp >> 16) + (sumTemp & 0xFFFF);
            return (ushort)~(ushort)((sumTemp >> 16) + (sumTemp & 0xFFFF));
        }
        
        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override ushort CheckSizeBinNx4(int len, ref string model)
        {
            ushort sw = 0x0000FFFF;
           
            if (len == 107164)
            {
                sw = 64753;
                model = "NX100";
            }

            return (sw);
        }
        
        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override int CheckSizeBin(int len)
        {
            int rc;

            if (this.GeFileSizeNx4() == len)
            {
                rc = (int)ProcessStatus.SUCCESS;
            }
            else
            {
                rc = (int)ProcessStatus.ERR_FORMAT_SIZE;
            }

            return (rc);
        }
    }
}
