namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// CSV レコードの変換テーブル、GUI 部品の番号(NX200 v4.2、v4.3)
    /// </summary>
    public enum AcConversionTable
    {
        /// <summary>有効/無効</summary>
        TBL_CONTROL_ENABLE_DISABLE = 6010015,
        /// <summary>ON/OFF</summary>
        TBL_CONTROL_ON_OFF = 6010013,
        /// <summary>SSL バージョン</summary>
        TBL_SECPCTLS_BVERSION = 6010019,
        /// <summary>同一サブネットのみ(説明)</summary>
        control_subnet_only_description_csv = 6060047,
        /// <summary>同一サブネットのみ(表示)</summary>
        control_subnet_only_description_csv_look = 6060123,
        /// <summary>拡張録画機能</summary>
        control_eve_rec_extend_csv = 6040001,
        /// <summary>拡張録画機能(表示)</summary>
        control_eve_rec_extend_csv_look = 6050002,
        /// <summary>拡張録画機能(説明)</summary>
        control_eve_rec_extend_description_csv = 6040393,
        /// <summary>SSL バージョン</summary>
        control_secpctls_bversion_csv = 6040279,
        /// <summary>SSL 用証明書の表示(説明)</summary>
        control_secpctls_certificate_day_description_csv_view = 6040281,
        /// <summary>SSL 用証明書の表示(値)</summary>
        value_secpctls_certificate_day_description_csv_view = 6000393,
    }
}
