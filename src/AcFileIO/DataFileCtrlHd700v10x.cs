using System.Globalization;
using Lorvolin.Bus.AdminConsole.AcDocument;

#region ACSiCloud追加機能用のDLL参照
#if ACS
    using AcCommon;
    using Lorvolin.Solmevia.ACS.Common;
    using Lorvolin.Solmevia.ACS.AcCommon.Document;
#endif
#endregion

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// HD700v10x用のセットアップファイル制御を行うクラスです。
	/// </summary>
	public class DataFileCtrlHd700v10x : DataFileCtrlHd600v10x
	{
		/// <summary>
		/// NDR識別コード取得プロパティ
		/// </summary>
		protected override int NdrModelNo
		{
			get { return 10; }
		}

		/// <summary>
		/// RecProperties作成
		/// </summary>
		/// <returns>RecProperties</returns>
		protected override RecProperties CreateRecProperties()
		{
			return new RecPropertiesHd700v10x();
		}
		/// <summary>
		/// スケジュールを読み込みます。
		/// </summary>
		/// <param name="sch">読み込み用配列</param>
		/// <param name="propRec">設定保持クラス</param>
		protected unsafe override int LoadSchedule(DataFileHd600v10x.S_SETUP_SCHEDULEREC_HD6V10* sch, RecProperties propRec)
		{
			int schedCnt;
			DataFileHd600v10x.S_SETUP_SCHEDULEREC_HD6V10* tbl;

			// スケジュール数取得
			propRec.GetArrayLength((int)GcArrayId.GcArraySchedule, out schedCnt);
			int evtCnt = 0;
			propRec.GetArrayLength((int)GcArrayId.GcArraySchedEvt, out evtCnt);

			// スケジュール
			for (int j = 0; j < schedCnt; j++)
			{
				tbl = &sch[j];
				// 全動作
				if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedMode, tbl->wSchAlEv))
				{
					break;
				}
				propRec.SetValue((int)GcArrayId.GcArraySchedMode, j, tbl->wSchAlEv);

				// カメラの録画モード
				if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedRecConSw, tbl->wSchAlEv, tbl->SchRecConSw))
				{
					break;
				}
				propRec.SetValue((int)GcArrayId.GcArraySchedRecConSw, j, tbl->SchRecConSw);

				// 録画動作
				for (int k = 0; k < evtCnt; k++)
				{
					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedRecDays, tbl->a[k].wSchRecDays))
					{
						goto RET;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedRecDays, j, k, tbl->a[k].wSchRecDays);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedRecTimes, tbl->wSchAlEv, tbl->a[k].wSchRecTimes))
					{
						goto RET;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedRecTimes, j, k, tbl->a[k].wSchRecTimes);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedRecTimee, tbl->a[k].wSchRecTimee))
					{
						goto RET;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedRecTimee, j, k, tbl->a[k].wSchRecTimee);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedRecTime, tbl->wSchAlEv, tbl->a[k].wSchRecTime))
					{
						goto RET;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedRecTime, j, k, tbl->a[k].wSchRecTime);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedEvtPostTime, tbl->a[k].bSchCamEvtPostTime))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamEvtPostTime Error!:{0:D} [{1:D}][{2:D}]0x{3:X2}",
													MAIN_ERRCODE_SCHED_CAM_EVTT_RATE_T,
													j,
													k,
													tbl->a[k].bSchCamEvtPostTime));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVTT_RATE_T;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedEvtPostTime, j, k, tbl->a[k].bSchCamEvtPostTime);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedEvtPostRateMode, tbl->a[k].bSchCamEvtPostRate))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamEvtPostRate Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamEvtPostRate));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedEvtPostRateMode, j, k, tbl->a[k].bSchCamEvtPostRate);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedEvtPreTime, tbl->a[k].bSchCamEvtPreTime))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamEvtPreTime Error!:{0:D} [{1:D}][{2:D}]0x{3:X2}",
													MAIN_ERRCODE_SCHED_CAM_EVTT_RATE_T,
													j,
													k,
													tbl->a[k].bSchCamEvtPreTime));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVTT_RATE_T;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedEvtPreTime, j, k, tbl->a[k].bSchCamEvtPreTime);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedEvtPreRateMode, tbl->a[k].bSchCamEvtPreRate))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamEvtPreRate Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamEvtPreRate));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedEvtPreRateMode, j, k, tbl->a[k].bSchCamEvtPreRate);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedEvtPreQuality, tbl->a[k].bSchCamEvtPreQuality))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamEvtPreQuality Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamEvtPreQuality));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchedEvtPreQuality, j, k, tbl->a[k].bSchCamEvtPreQuality);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchRateMode, tbl->a[k].bSchCamScheduleRate))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamScheduleRate Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamScheduleRate));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchRateMode, j, k, tbl->a[k].bSchCamScheduleRate);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchQuality, tbl->a[k].bSchCamScheduleQuality))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamScheduleQuality Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamScheduleQuality));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchQuality, j, k, tbl->a[k].bSchCamScheduleQuality);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchMnlRateMode, tbl->a[k].bSchCamManualRate))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamManualRate Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamManualRate));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchMnlRateMode, j, k, tbl->a[k].bSchCamManualRate);

					if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchMnlQuality, tbl->a[k].bSchCamManualQuality))
					{
						AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamManualQuality Error!:{0:D} [{1:D}][{2:D}]0x{3:X4}",
													MAIN_ERRCODE_SCHED_CAM_EVT_RATE,
													j,
													k,
													tbl->a[k].bSchCamManualQuality));
						return EnAcErrorCode.DF_ERR_SCHED_CAM_EVT_RATE;
					}
					propRec.SetValue((int)GcArrayId.GcArraySchMnlQuality, j, k, tbl->a[k].bSchCamManualQuality);
				}

				if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedMaxRecRate, tbl->bSchMaxRecRate))
				{
					AppLog.Write(string.Format(CultureInfo.InvariantCulture,
												"SchCamMaxRecRate Error!:{0:D} [{1:D}]0x{2:X2}",
												MAIN_ERRCODE_SCHED_CAM_MAX_REC_RATE,
												j,
												tbl->bSchMaxRecRate));
					return EnAcErrorCode.DF_ERR_SCHED_CAM_MAX_REC_RATE;
				}
				propRec.SetValue((int)GcArrayId.GcArraySchedMaxRecRate, j, tbl->bSchMaxRecRate);

				if (0 != propRec.CheckValue((int)GcArrayId.GcArraySchedResolution, tbl->bSchAlCamResolution))
				{
					AppLog.Write(string.Format(CultureInfo.InvariantCulture,
													"SchCamResolution Error!:{0:D} [{1:D}]0x{2:X2}",
													MAIN_ERRCODE_SCHED_CAM_RESOLUTION,
													j,
													tbl->bSchAlCamResolution));
					return EnAcErrorCode.DF_ERR_SCHED_CAM_RESOLUTION;
				}
				propRec.SetValue((int)GcArrayId.GcArraySchedResolution, j, tbl->bSchAlCamResolution);
				tbl++;
			}
		RET:
			return EnAcErrorCode.DF_ERR_NONE;
		}

		/// <summary>
		/// セットアップ情報をバイナリファイルに保存します。
		/// </summary>
		/// <param name="propRec">設定保持クラス</param>
		/// <param name="strFileName">保存先ファイル名</param>
		/// <returns>3000:OK	その他NG</returns>
		protected override int SaveBin(RecProperties propRec, string strFileName)
		{
			int retCode;

			// 通信設定ファイルの作成を行う
			retCode = base.SaveBin(propRec, strFileName);

			return retCode;
		}

		/// <summary>
		/// スケジュールを保存します。
		/// </summary>
		/// <param name="propRec">設定保持クラス</param>
		/// <param name="sch">書き込み用配列</param>
		protected unsafe override int SaveSchedule(RecProperties propRec, DataFileHd600v10x.S_SETUP_SCHEDULEREC_HD6V10* sch)
		{
			int j;
			DataFileHd600v10x.S_SETUP_SCHEDULEREC_HD6V10* tbl;
			int retCode = base.SaveSchedule(propRec, sch);
			if (EnAcErrorCode.DF_ERR_NONE != retCode)
			{
				return retCode;
			}

			// スケジュール数取得
			int schedCnt;
			propRec.GetArrayLength((int)GcArrayId.GcArraySchedule, out schedCnt);

			int value = 0;
			// スケジュール
			for (j = 0; j < schedCnt; j++)
			{
				tbl = &sch[j];
				// カメラの録画モード
				propRec.GetValue((int)GcArrayId.GcArraySchedRecConSw, j, ref value);
				tbl->SchRecConSw = (byte)value;

				// 最大録画レート
				propRec.GetValue((int)GcArrayId.GcArraySchedMaxRecRate, j, ref value);
				tbl->bSchMaxRecRate = (byte)value;
			}
			return EnAcErrorCode.DF_ERR_NONE;
		}
	}
}
