/*
 * Gives the HD600 and HD700 setting classes their array counts and value ranges. Both feed
 * RecProperties.GetArrayLength and CheckValue, which start with min 0 and max -1, so any key given
 * no range here fails the check. HD700 v1.0 adds bounds for two more keys on top of HD600 v1.0.
 * The v2.2 classes inherit without change.
 */
namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(HD600 v1.0)
    /// </summary>
    public class RecPropertiesHd600v10x : RecProperties
    {
        /// <summary>
        /// 配列の要素数(スケジュール 16 件、録画動作 8 件)
        /// </summary>
        protected override int ArrayLength(int key)
        {
            // Keys not listed have no array and get 0.
            switch ((GcArrayId)key)
            {
                case GcArrayId.GcArraySchedule:
                    return 16;
                case GcArrayId.GcArraySchedEvt:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 値の範囲(スケジュールの各項目)
        /// </summary>
        protected override void ValueRange(int key, ref int min, ref int max)
        {
            // Only max is set; min stays at the caller's 0. For example, GcArraySchedRecDays
            // allows 0..0x7F, so 127 passes and 128 fails. Keys not listed keep max -1, so every
            // value fails.
            switch ((GcArrayId)key)
            {
                case GcArrayId.GcArraySchedMode:
                    max = 2;
                    break;
                case GcArrayId.GcArraySchedRecDays:
                    max = 0x7F;
                    break;
                case GcArrayId.GcArraySchedRecTimes:
                case GcArrayId.GcArraySchedRecTimee:
                case GcArrayId.GcArraySchedRecTime:
                    max = 1440;
                    break;
                case GcArrayId.GcArraySchedEvtPostTime:
                case GcArrayId.GcArraySchedEvtPreTime:
                    max = 60;
                    break;
                case GcArrayId.GcArraySchedEvtPostRateMode:
                case GcArrayId.GcArraySchedEvtPreRateMode:
                case GcArrayId.GcArraySchRateMode:
                case GcArrayId.GcArraySchMnlRateMode:
                    max = 15;
                    break;
                case GcArrayId.GcArraySchedEvtPreQuality:
                case GcArrayId.GcArraySchQuality:
                case GcArrayId.GcArraySchMnlQuality:
                    max = 4;
                    break;
                case GcArrayId.GcArraySchedResolution:
                    max = 3;
                    break;
            }
        }
    }

    /// <summary>
    /// 設定値の格納(HD600 v2.2)
    /// </summary>
    public class RecPropertiesHd600v22x : RecPropertiesHd600v10x
    {
    }

    /// <summary>
    /// 設定値の格納(HD700 v1.0：HD600 v1.0 に録画モードと最大録画レート)
    /// </summary>
    public class RecPropertiesHd700v10x : RecPropertiesHd600v10x
    {
        /// <summary>
        /// 値の範囲
        /// </summary>
        protected override void ValueRange(int key, ref int min, ref int max)
        {
            // The base ranges are applied first, so all HD600 bounds still hold. Then two keys get
            // their own max: CheckValue(GcArraySchedMaxRecRate, 30) returns 0, and 31 returns 1.
            base.ValueRange(key, ref min, ref max);
            if ((int)GcArrayId.GcArraySchedRecConSw == key)
            {
                max = 1;
            }
            else if ((int)GcArrayId.GcArraySchedMaxRecRate == key)
            {
                max = 30;
            }
        }
    }

    /// <summary>
    /// 設定値の格納(HD700 v2.2)
    /// </summary>
    public class RecPropertiesHd700v22x : RecPropertiesHd700v10x
    {
    }
}
