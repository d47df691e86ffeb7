/*
 * Adds a block that begins at offset 103304, just past the parent's 103304-byte layout, and
 * protects it with a 16-bit checksum. Saving first lets the parent chain fill the older part. It
 * then writes network-control bytes, node and camera address records, MTU settings, 32 search
 * entries, four tables of 132-byte entries and the SNTP and SMB fields. Last, it stores the
 * checksum of bytes 103304..133831 at 133832. Loading lets the parent chain read first and hands
 * the new block to LoadBinNvV12x. The checks accept 65531 and 133836 bytes, or whatever the parent
 * chain accepts.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV25v12xファイルクラス
    /// </summary>   
    public class DataFileNv25v12x : DataFileNv25v11x
    {
        /// <summary>
        /// CNEバイナリーイメージに変換する
        /// </summary>
        /// <param name="pDat">出力先バッファのポインタ</param>
        /// <param name="nFileSize">出力するバッファのサイズ</param>
        /// <returns>CfileIo.RET_OK:成功</returns>
        unsafe protected override int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The parent chain fills everything before 103304 first; returning its code unchanged
            // means the new block is never written on top of a failed base image.
            int lRtn = base.MakeBinary(pDat, nFileSize, propRec);
            if (CfileIo.RET_OK != lRtn)
            {
                /* 異常終了 */
                return lRtn;
            }

            // Every field here is written through an (sbyte) cast, so only the low byte of each
            // int lands in the image. The 16-bit fields are passed through Endian before they are
            // stored.
            int i;
            int val = 0;

            /* NETCTRL */
            for (i = 0; i < 7; i++)
            {
                // The seven network-control bytes fill 103304..103310; 103311 is not written.
                propRec.GetValue(RecKeys.EDIT_FILE_NET_CTRL_TYPE, i, ref val);
                *((sbyte*)pDat + 103304 + i) = (sbyte)val;
            }

            /* NODEMAC */
            for (i = 0; i < 3; i++)
            {
                // Each node record is 12 bytes starting at 103312, so node 2 starts at 103312 + 24
                // = 103336. The seven values go to +0, +1, +2, +4, +5, +8 and +9, leaving the gaps
                // between them as they were. The three records end at 103348, where the camera
                // block begins.
                sbyte* pNode = (sbyte*)pDat + 103312 + (i * 12);

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_1, i, ref val);
                *(pNode) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_2, i, ref val);
                *(pNode + 1) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_3, i, ref val);
                *(pNode + 2) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_4, i, ref val);
                *(pNode + 4) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_5, i, ref val);
                *(pNode + 5) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_6, i, ref val);
                *(pNode + 8) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NODE_MAC_7, i, ref val);
                *(pNode + 9) = (sbyte)val;
            }

            /* CAMERA */
            for (i = 0; i < 4; i++)
            {
                // Each of the four camera records is 156 bytes from 103348, so the block ends at
                // 103348 + 4 * 156 = 103972, the MTU offset. Inside a record, the seven ID bytes
                // take +0..+6 and the two settings take +8 and +9.
                sbyte* pCam = (sbyte*)pDat + 103348 + (i * 156);

                for (int j = 0; j < 7; j++)
                {
                    propRec.GetValue(RecKeys.EDIT_FILE_CAM_ID, i, j, ref val);
                    *(pCam + j) = (sbyte)val;
                }

                propRec.GetValue(RecKeys.EDIT_FILE_CAM_SETTING_1, i, ref val);
                *(pCam + 8) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_CAM_SETTING_2, i, ref val);
                *(pCam + 9) = (sbyte)val;

                for (int j = 0; j < 2; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        // Each j group spans 72 bytes starting at +12 of the camera record. It
                        // holds three 12-byte records whose first seven values sit at +0..+9, and
                        // whose other seven values sit 36 bytes further on. For j = 1, k = 2 the
                        // pointer is 12 + 72 + 24 = 108, and its last value at +45 lands at 153,
                        // inside the 156-byte record.
                        sbyte* pMac = pCam + 12 + (j * 72) + (k * 12);

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_1, i, j, k, ref val);
                        *(pMac) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_2, i, j, k, ref val);
                        *(pMac + 1) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_3, i, j, k, ref val);
                        *(pMac + 2) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_4, i, j, k, ref val);
                        *(pMac + 4) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_5, i, j, k, ref val);
                        *(pMac + 5) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_6, i, j, k, ref val);
                        *(pMac + 8) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_7, i, j, k, ref val);
                        *(pMac + 9) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_8, i, j, k, ref val);
                        *(pMac + 36) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_9, i, j, k, ref val);
                        *(pMac + 37) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_10, i, j, k, ref val);
                        *(pMac + 38) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_11, i, j, k, ref val);
                        *(pMac + 40) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_12, i, j, k, ref val);
                        *(pMac + 41) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_13, i, j, k, ref val);
                        *(pMac + 44) = (sbyte)val;

                        propRec.GetValue(RecKeys.EDIT_FILE_CAM_MAC_14, i, j, k, ref val);
                        *(pMac + 45) = (sbyte)val;
                    }
                }
            }

            /* MTU Size SetUp */
            propRec.GetValue(RecKeys.EDIT_FILE_MTU_SIZE_SETUP_SETTING, ref val);
            *(ushort*)((sbyte*)pDat + 103972) = Endian((ushort)val);

            /* MTU Size Cam Stting */
            propRec.GetValue(RecKeys.EDIT_FILE_MTU_SIZE_CAMERA_SETTING, ref val);
            *((sbyte*)pDat + 103974) = (sbyte)val;

            /* SEARCH IP */
            for (i = 0; i < 32; i++)
            {
                // Each search entry is 8 bytes from 103976. It holds a 16-bit port passed through
                // Endian at +0 and six single-byte values at +2..+7. The 32 entries end at 104232,
                // where the NSU settings start.
                sbyte* pIp = (sbyte*)pDat + 103976 + (i * 8);

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_PORT, i, ref val);
                *(ushort*)(pIp) = Endian((ushort)val);

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_1, i, ref val);
                *(pIp + 2) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_2, i, ref val);
                *(pIp + 3) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_3, i, ref val);
                *(pIp + 4) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_4, i, ref val);
                *(pIp + 5) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_5, i, ref val);
                *(pIp + 6) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_SEARCH_IP_6, i, ref val);
                *(pIp + 7) = (sbyte)val;
            }

            /* NSU */
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_1, ref val);
            *((sbyte*)pDat + 104232) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_2, ref val);
            *((sbyte*)pDat + 104233) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_3, ref val);
            *((sbyte*)pDat + 104234) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_4, ref val);
            *((sbyte*)pDat + 104235) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_5, ref val);
            *((sbyte*)pDat + 104236) = (sbyte)val;
            // Settings 6 to 8 start at 104240, so 104237..104239 are skipped. Byte 104243 is also
            // skipped before the entry table at 104244.
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_6, ref val);
            *((sbyte*)pDat + 104240) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_7, ref val);
            *((sbyte*)pDat + 104241) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_NSU_SETTING_8, ref val);
            *((sbyte*)pDat + 104242) = (sbyte)val;

            for (i = 0; i < 32; i++)
            {
                // An entry is 132 bytes: the enable flag at +0, the type at +1, then 32 four-byte
                // items. Each item has a flag byte at +4 + 4j and an Endian-converted 16-bit value
                // at +6 + 4j, so item 31 ends at +131. The 32 NSU entries span 104244..108467 and
                // end where the CMU settings begin.
                sbyte* pEntry = (sbyte*)pDat + 104244 + (i * 132);

                propRec.GetValue(RecKeys.EDIT_FILE_NSU_ENABLE_FLAG, i, ref val);
                *(pEntry) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_NSU_TYPE, i, ref val);
                *(pEntry + 1) = (sbyte)val;

                for (int j = 0; j < 32; j++)
                {
                    propRec.GetValue(RecKeys.EDIT_FILE_NSU_ITEM_FLAG, i, j, ref val);
                    *(pEntry + 4 + (j * 4)) = (sbyte)val;

                    propRec.GetValue(RecKeys.EDIT_FILE_NSU_ITEM_VALUE, i, j, ref val);
                    *(ushort*)(pEntry + 6 + (j * 4)) = Endian((ushort)val);
                }
            }

            /* CMU */
            propRec.GetValue(RecKeys.EDIT_FILE_CMU_SETTING_1, ref val);
            *((sbyte*)pDat + 108468) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_CMU_SETTING_2, ref val);
            *((sbyte*)pDat + 108469) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_CMU_SETTING_3, ref val);
            *((sbyte*)pDat + 108470) = (sbyte)val;

            for (i = 0; i < 32; i++)
            {
                // CMU entries use the same 132-byte layout from 108472; 32 of them reach 108472 +
                // 4224 = 112696, the start of the CONF settings.
                sbyte* pEntry = (sbyte*)pDat + 108472 + (i * 132);

                propRec.GetValue(RecKeys.EDIT_FILE_CMU_ENABLE_FLAG, i, ref val);
                *(pEntry) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_CMU_TYPE, i, ref val);
                *(pEntry + 1) = (sbyte)val;

                for (int j = 0; j < 32; j++)
                {
                    propRec.GetValue(RecKeys.EDIT_FILE_CMU_ITEM_FLAG, i, j, ref val);
                    *(pEntry + 4 + (j * 4)) = (sbyte)val;

                    propRec.GetValue(RecKeys.EDIT_FILE_CMU_ITEM_VALUE, i, j, ref val);
                    *(ushort*)(pEntry + 6 + (j * 4)) = Endian((ushort)val);
                }
            }

            /* CONF */
            propRec.GetValue(RecKeys.EDIT_FILE_CONF_SETTING_1, ref val);
            *((sbyte*)pDat + 112696) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_CONF_SETTING_2, ref val);
            *((sbyte*)pDat + 112697) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_CONF_SETTING_3, ref val);
            *((sbyte*)pDat + 112698) = (sbyte)val;

            // CONF holds 128 entries instead of 32, so its table runs to 112700 + 128 * 132 =
            // 129596, exactly where TAKEOVER begins.
            for (i = 0; i < 128; i++)
            {
                sbyte* pEntry = (sbyte*)pDat + 112700 + (i * 132);

                propRec.GetValue(RecKeys.EDIT_FILE_CONF_ENABLE_FLAG, i, ref val);
                *(pEntry) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_CONF_TYPE, i, ref val);
                *(pEntry + 1) = (sbyte)val;

                for (int j = 0; j < 32; j++)
                {
                    propRec.GetValue(RecKeys.EDIT_FILE_CONF_ITEM_FLAG, i, j, ref val);
                    *(pEntry + 4 + (j * 4)) = (sbyte)val;

                    propRec.GetValue(RecKeys.EDIT_FILE_CONF_ITEM_VALUE, i, j, ref val);
                    *(ushort*)(pEntry + 6 + (j * 4)) = Endian((ushort)val);
                }
            }

            /* TAKEOVER */
            propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_SETTING_1, ref val);
            *((sbyte*)pDat + 129596) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_SETTING_2, ref val);
            *((sbyte*)pDat + 129597) = (sbyte)val;
            propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_SETTING_3, ref val);
            *((sbyte*)pDat + 129598) = (sbyte)val;

            for (i = 0; i < 32; i++)
            {
                // TAKEOVER entries again take 32 * 132 = 4224 bytes from 129600, ending at 133824,
                // where the SNTP flag is written.
                sbyte* pEntry = (sbyte*)pDat + 129600 + (i * 132);

                propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_ENABLE_FLAG, i, ref val);
                *(pEntry) = (sbyte)val;

                propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_TYPE, i, ref val);
                *(pEntry + 1) = (sbyte)val;

                for (int j = 0; j < 32; j++)
                {
                    propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_ITEM_FLAG, i, j, ref val);
                    *(pEntry + 4 + (j * 4)) = (sbyte)val;

                    propRec.GetValue(RecKeys.EDIT_FILE_TAKEOVER_ITEM_VALUE, i, j, ref val);
                    *(ushort*)(pEntry + 6 + (j * 4)) = Endian((ushort)val);
                }
            }

            /* SNTP */
            propRec.GetValue(RecKeys.EDIT_FILE_SNTP_USE_FLAG, ref val);
            *((sbyte*)pDat + 133824) = (sbyte)val;

            propRec.GetValue(RecKeys.EDIT_FILE_TAKE_OVER_FLAG, ref val);
            *((sbyte*)pDat + 133825) = (sbyte)val;

            /* SMB */
            propRec.GetValue(RecKeys.EDIT_FILE_SMB_PORT, ref val);
            *(ushort*)((sbyte*)pDat + 133826) = Endian((ushort)val);

            // The SMB port is a 16-bit value at 133826..133827, stored through Endian like the
            // other ushort fields. The two SMB bytes follow at 133828 and 133829.
            propRec.GetValue(RecKeys.EDIT_FILE_SMB_USE_FLAG, ref val);
            *((sbyte*)pDat + 133828) = (sbyte)val;

            // After this last field, the checksum is computed over 30528 bytes from 103304, that
            // is 103304..133831, and stored at 133832..133833 of the 133836-byte file. It must
            // stay the final write, because any byte changed after it would not be covered by the
            // sum.
            propRec.GetValue(RecKeys.EDIT_FILE_SMB_SETTING, ref val);
            *((sbyte*)pDat + 133829) = (sbyte)val;

            /* CHECKSUM */
            *(ushort*)((sbyte*)pDat + 133832) = Endian(SETUP_SumValue((byte*)pDat + 103304, 30528u));

            return CfileIo.RET_OK;
        }

        /// <summary>
        /// バイナリーイメージから設定を読み込む(v1.2 部)
        /// </summary>
        /// <param name="pDat">バイナリーイメージのポインタ</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <returns>CfileIo.RET_OK:成功</returns>
        unsafe protected override int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
        {
            int lRtn = base.LoadBinNv(pDat, nFileSize, propRec);
            if (CfileIo.RET_OK != lRtn)
            {
                /* 異常終了 */
                return lRtn;
            }

            // The pointer handed over already points at offset 103304, so LoadBinNvV12x works
            // relative to the start of the same block that MakeBinary fills and checksums.
            return LoadBinNvV12x((byte*)pDat + 103304, propRec);
        }

        protected override int GeFileSizeNv()
        {
            return 133836;
        }

        protected override int CheckVerBin(ushort fileVersion)
        {
            // Accepts 65531, or any version the parent chain accepts (65532, 65533); any other
            // value returns 3024.
            if (65531 != fileVersion)
            {
                if (CfileIo.RET_OK != base.CheckVerBin(fileVersion))
                {
                    return 3024;
                }
            }
            return CfileIo.RET_OK;
        }

        protected override int CheckSizeBin(int len)
        {
            // Accepts 133836 bytes, or the parent chain's 103304 and 103268; any other length
            // returns 3022.
            if (133836 != len)
            {
                if (CfileIo.RET_OK != base.CheckSizeBin(len))
                {
                    return 3022;
                }
            }
            return CfileIo.RET_OK;
        }

        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int rst = CheckVerBin(Endian(*(ushort*)(pFileBuf + 4)));
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write(String.Format("File Version Error!::{0:D} 0x{1:X2}", 1120, Endian(*(ushort*)(pFileBuf + 4))));
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write("Size Error!:" + 1128);
                return rst;
            }

            return CfileIo.RET_OK;
        }

        protected override uint GetSoftwareVersion()
        {
            return 65531u;
        }
    }
}
