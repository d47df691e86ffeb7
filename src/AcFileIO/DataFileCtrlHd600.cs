// HD600/HD700 セットアップファイルのレイアウト(本プロジェクトで決めたもの。オフセットはファイル先頭から)
//   +0      4 バイト  FileFixedNum_HD6V10.SETUP_CHKFLG (リトルエンディアン)
//   +4      2 バイト  バージョン(ビッグエンディアン): v1.0 0xFFFE、v2.2 0xFFFD
//   +8      1 バイト  NdrModelNo (HD600 9、HD700 10)
//   +16     スケジュール 16 件 × 141 バイト(S_SETUP_SCHEDULEREC_HD6V10、1 バイト詰め:
//           全動作 2、解像度 1、録画モード 1、最大録画レート 1、録画動作 8 件 × 17 バイト)
//   +2272   25,040 バイトまで 0
//   +25040  DDNS 設定 2,340 バイト(v2.2 のみ、ファイルは 27,380 バイト)
// 件数(スケジュール 16、録画動作 8)は RecPropertiesHd*.GetArrayLength の値。読込・書出しとも反転しない。
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.IO;

    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Lorvolin.Bus.AdminConsole.AcFileIO.DataFileHd600v10x;

    /// <summary>
    /// HD600/HD700 セットアップファイル制御の基底クラス
    /// </summary>
    public abstract class DataFileCtrlHd600 : DataFileCtrl
    {
        /// <summary>スケジュールのイベント前後録画時間エラー(ログ用)</summary>
        protected const int MAIN_ERRCODE_SCHED_CAM_EVTT_RATE_T = 501;

        /// <summary>スケジュールの録画レート・画質エラー(ログ用)</summary>
        protected const int MAIN_ERRCODE_SCHED_CAM_EVT_RATE = 502;

        /// <summary>スケジュールのカメラ解像度エラー(ログ用)</summary>
        protected const int MAIN_ERRCODE_SCHED_CAM_RESOLUTION = 503;

        /// <summary>スケジュールの最大録画レートエラー(ログ用)</summary>
        protected const int MAIN_ERRCODE_SCHED_CAM_MAX_REC_RATE = 504;

        /// <summary>v1.0 のファイルサイズ(DDNS 設定のオフセット)</summary>
        protected const int HD_FILE_SIZE = 25040;

        /// <summary>DDNS 設定のサイズ</summary>
        protected const int HD_DDNS_SIZE = 2340;

        /// <summary>v2.2 のファイルサイズ</summary>
        protected const int HD_FILE_SIZE_V22 = HD_FILE_SIZE + HD_DDNS_SIZE;

        /// <summary>スケジュールのオフセット</summary>
        private const int HD_SCHEDULE_OFFSET = 16;

        /// <summary>
        /// NDR識別コード
        /// </summary>
        protected abstract int NdrModelNo { get; }

        /// <summary>
        /// 機種の設定保持クラスを作成します。
        /// </summary>
        protected abstract RecProperties CreateRecProperties();

        /// <summary>
        /// スケジュールを読み込みます。
        /// </summary>
        protected abstract unsafe int LoadSchedule(S_SETUP_SCHEDULEREC_HD6V10* sch, RecProperties propRec);

        /// <summary>
        /// スケジュールを保存します。
        /// </summary>
        protected abstract unsafe int SaveSchedule(RecProperties propRec, S_SETUP_SCHEDULEREC_HD6V10* sch);

        /// <summary>
        /// ドキュメントをマージし、保存します。
        /// </summary>
        /// <param name="baseFile">マージ元ファイル名</param>
        /// <param name="copyFile">取り込む部分を持つファイル名</param>
        /// <param name="newFile">保存先ファイル名</param>
        /// <param name="mergeFlg">copyFile から取り込む部分(DataFileNd400.MergeFlags の SetupSheduleRec、SetupDDNS)</param>
        /// <returns>成功：3000</returns>
        public int Merge(string baseFile, string copyFile, string newFile, long mergeFlg)
        {
            return this.MergeFileBin(baseFile, copyFile, newFile, mergeFlg);
        }

        /// <summary>
        /// 2 つのファイルを読み込み、mergeFlg の部分を copyFile から取り込んで newFile に保存します。
        /// </summary>
        protected internal virtual unsafe int MergeFileBin(string baseFile, string copyFile, string newFile, long mergeFlg)
        {
            RecProperties baseRec = this.CreateRecProperties();
            RecProperties copyRec = this.CreateRecProperties();

            int rc = this.LoadBin(baseFile, baseRec);
            if (EnAcErrorCode.DF_ERR_NONE == rc)
            {
                rc = this.LoadBin(copyFile, copyRec);
            }

            if (EnAcErrorCode.DF_ERR_NONE != rc)
            {
                return rc;
            }

            // 実行するインスタンスの機種によらず、baseFile をそのまま写し、mergeFlg の部分だけ copyFile から取り込む
            byte[] merged = File.ReadAllBytes(baseFile);
            byte[] copy = File.ReadAllBytes(copyFile);
            if (0 != (mergeFlg & (long)DataFileNd400.MergeFlags.SetupSheduleRec))
            {
                int count;
                baseRec.GetArrayLength((int)GcArrayId.GcArraySchedule, out count);
                Array.Copy(copy, HD_SCHEDULE_OFFSET, merged, HD_SCHEDULE_OFFSET, count * sizeof(S_SETUP_SCHEDULEREC_HD6V10));
            }

            if (0 != (mergeFlg & (long)DataFileNd400.MergeFlags.SetupDDNS))
            {
                // DDNS 設定は有無を表すバージョンとともに copyFile のものにする
                Array.Resize(ref merged, copy.Length);
                Array.Copy(copy, 4, merged, 4, 2);
                Array.Copy(copy, HD_FILE_SIZE, merged, HD_FILE_SIZE, copy.Length - HD_FILE_SIZE);
            }

            File.WriteAllBytes(newFile, merged);
            return EnAcErrorCode.DF_ERR_NONE;
        }

        /// <summary>
        /// バイナリファイルからセットアップ情報(スケジュール)を読み込みます。
        /// </summary>
        protected override unsafe int LoadBin(string fileName, RecProperties propRec)
        {
            return this.LoadBinary(fileName, false, 0, this.ValidSetupFileBin, (p, len) => this.LoadSchedule(Schedules(p), propRec));
        }

        /// <summary>
        /// セットアップ情報を v1.0 のバイナリファイル(25,040 バイト)に保存します。
        /// </summary>
        protected override unsafe int SaveBin(RecProperties propRec, string strFileName)
        {
            return this.SaveBinary(strFileName, HD_FILE_SIZE, (p, len) =>
            {
                *(uint*)p = (uint)FileFixedNum_HD6V10.SETUP_CHKFLG;
                *(ushort*)(p + 4) = Endian((ushort)FileFixedNum_HD6V10.SetupVersion);
                p[8] = (byte)this.NdrModelNo;
                return this.SaveSchedule(propRec, Schedules(p));
            });
        }

        /// <summary>
        /// ファイルバッファ上のスケジュールの先頭
        /// </summary>
        private static unsafe S_SETUP_SCHEDULEREC_HD6V10* Schedules(byte* p)
        {
            return (S_SETUP_SCHEDULEREC_HD6V10*)(p + HD_SCHEDULE_OFFSET);
        }
    }
}
