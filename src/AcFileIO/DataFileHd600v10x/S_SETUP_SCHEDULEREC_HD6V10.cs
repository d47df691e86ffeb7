/*
 * Describes the byte-exact, 1-byte-packed layout of one schedule record and its eight recording
 * events. The record is 2 + 1 + 1 + 1 bytes of header followed by a raw 136-byte block, 141 bytes
 * in all. The a property exposes that block as an array of event structs. Each event is four
 * ushorts (8 bytes) plus nine bytes (9 bytes), 17 bytes in all, so the block holds exactly
 * SCHED_EVT_NUM events.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.DataFileHd600v10x
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// スケジュール 1 件(HD600/HD700 セットアップファイル、1 バイト詰め)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct S_SETUP_SCHEDULEREC_HD6V10
    {
        /// <summary>
        /// 録画動作の件数
        /// </summary>
        public const int SCHED_EVT_NUM = 8;

        /// <summary>全動作</summary>
        public ushort wSchAlEv;

        /// <summary>カメラ解像度</summary>
        public byte bSchAlCamResolution;

        /// <summary>カメラの録画モード(HD700)</summary>
        public byte SchRecConSw;

        /// <summary>最大録画レート(HD700)</summary>
        public byte bSchMaxRecRate;

        /// <summary>録画動作(S_SETUP_SCHEDULEEVT_HD6V10 × SCHED_EVT_NUM)</summary>
        private fixed byte evt[SCHED_EVT_NUM * 17];

        /// <summary>
        /// 録画動作の先頭(構造体はポインタ経由で固定されたバッファ上にある)
        /// </summary>
        public S_SETUP_SCHEDULEEVT_HD6V10* a
        {
            get
            {
                // fixed gives the address of the first byte of evt. Because the events are 17
                // bytes with no padding, a[i] lands at byte 17 × i of the block, for example event
                // 3 at byte 51.
                fixed (byte* p = this.evt)
                {
                    // The cast reinterprets the bytes in place and copies nothing. Indexes 0 to
                    // SCHED_EVT_NUM − 1 stay inside the 136-byte block.
                    return (S_SETUP_SCHEDULEEVT_HD6V10*)p;
                }
            }
        }
    }

    /// <summary>
    /// スケジュールの録画動作 1 件(17 バイト)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_SETUP_SCHEDULEEVT_HD6V10
    {
        /// <summary>録画曜日</summary>
        public ushort wSchRecDays;

        /// <summary>録画開始時刻</summary>
        public ushort wSchRecTimes;

        /// <summary>録画終了時刻</summary>
        public ushort wSchRecTimee;

        /// <summary>録画時間</summary>
        public ushort wSchRecTime;

        /// <summary>イベント後録画時間</summary>
        public byte bSchCamEvtPostTime;

        /// <summary>イベント後録画レート</summary>
        public byte bSchCamEvtPostRate;

        /// <summary>イベント前録画時間</summary>
        public byte bSchCamEvtPreTime;

        /// <summary>イベント前録画レート</summary>
        public byte bSchCamEvtPreRate;

        /// <summary>イベント前録画画質</summary>
        public byte bSchCamEvtPreQuality;

        /// <summary>スケジュール録画レート</summary>
        public byte bSchCamScheduleRate;

        /// <summary>スケジュール録画画質</summary>
        public byte bSchCamScheduleQuality;

        /// <summary>マニュアル録画レート</summary>
        public byte bSchCamManualRate;

        /// <summary>マニュアル録画画質</summary>
        public byte bSchCamManualQuality;
    }
}
