namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 処理結果(HD600/HD700、ND400)
    /// </summary>
    public static class EnAcErrorCode
    {
        /// <summary>正常</summary>
        public const int DF_ERR_NONE = 3000;
        /// <summary>ファイルサイズ不正</summary>
        public const int DF_ERR_BIN_SIZE = 3022;
        /// <summary>ファイルバージョン不正</summary>
        public const int DF_ERR_BIN_VERSION = 3024;
        /// <summary>スケジュールのイベント前後録画時間不正</summary>
        public const int DF_ERR_SCHED_CAM_EVTT_RATE_T = 3101;
        /// <summary>スケジュールの録画レート・画質不正</summary>
        public const int DF_ERR_SCHED_CAM_EVT_RATE = 3102;
        /// <summary>スケジュールのカメラ解像度不正</summary>
        public const int DF_ERR_SCHED_CAM_RESOLUTION = 3103;
        /// <summary>スケジュールの最大録画レート不正</summary>
        public const int DF_ERR_SCHED_CAM_MAX_REC_RATE = 3104;
    }
}
