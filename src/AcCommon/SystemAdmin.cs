namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// システム管理の定義
    /// </summary>
    public static class SystemAdmin
    {
        /// <summary>
        /// 機器種別(値は DeviceInfoBasic.DEVICE_* と同じ)
        /// </summary>
        public enum eSaDeviceKinds
        {
        }
    }
}
