namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// HD600/HD700 設定キー
    /// </summary>
    public enum GcArrayId
    {
        /// <summary>スケジュール(要素数)</summary>
        GcArraySchedule = 1,
        /// <summary>スケジュールの録画動作(要素数)</summary>
        GcArraySchedEvt,
        /// <summary>全動作</summary>
        GcArraySchedMode,
        /// <summary>録画曜日</summary>
        GcArraySchedRecDays,
        /// <summary>録画開始時刻</summary>
        GcArraySchedRecTimes,
        /// <summary>録画終了時刻</summary>
        GcArraySchedRecTimee,
        /// <summary>録画時間</summary>
        GcArraySchedRecTime,
        /// <summary>イベント後録画時間</summary>
        GcArraySchedEvtPostTime,
        /// <summary>イベント後録画レート</summary>
        GcArraySchedEvtPostRateMode,
        /// <summary>イベント前録画時間</summary>
        GcArraySchedEvtPreTime,
        /// <summary>イベント前録画レート</summary>
        GcArraySchedEvtPreRateMode,
        /// <summary>イベント前録画画質</summary>
        GcArraySchedEvtPreQuality,
        /// <summary>スケジュール録画レート</summary>
        GcArraySchRateMode,
        /// <summary>スケジュール録画画質</summary>
        GcArraySchQuality,
        /// <summary>マニュアル録画レート</summary>
        GcArraySchMnlRateMode,
        /// <summary>マニュアル録画画質</summary>
        GcArraySchMnlQuality,
        /// <summary>カメラ解像度</summary>
        GcArraySchedResolution,
        /// <summary>カメラの録画モード(HD700)</summary>
        GcArraySchedRecConSw,
        /// <summary>最大録画レート(HD700)</summary>
        GcArraySchedMaxRecRate,
        /// <summary>DDNS 設定(v2.2、2,340 バイトの byte[])</summary>
        GcArrayDdns,
    }
}
