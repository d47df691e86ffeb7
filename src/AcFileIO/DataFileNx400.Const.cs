namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NX400共通 Setup.dat操作クラス(設定ファイルの領域の大きさ)
    /// </summary>
    public abstract partial class DataFileNx400
    {
        /// <summary>
        /// ESMOUT の位置(全体のチェックサムの位置、全体のチェックサムの対象の長さ)
        /// </summary>
        protected const int SETUP_Off_psnESMOUT = 301912;

        /// <summary>
        /// ユーザー設定(ビジョン設定の数)
        /// </summary>
        protected static class SETUP_Setup_bVisionSetup
        {
            /// <summary>ユーザー数</summary>
            public const int Length = 32;
        }

        /// <summary>
        /// カメラ区分設定の領域
        /// </summary>
        protected static class SETUP_RegPartition
        {
            /// <summary>
            /// カメラ区分設定(ユーザー×カメラ×CAM_REG_USER_SIZE)
            /// </summary>
            public static class s_nCam
            {
                /// <summary>領域の長さ(チェックサムの対象の長さ)</summary>
                public const uint Length = 16384;
            }
        }

        /// <summary>
        /// カメラ区分設定のユーザー
        /// </summary>
        protected static class SETUP_RegUser
        {
            /// <summary>
            /// ユーザー
            /// </summary>
            public static class s_nUsr
            {
                /// <summary>ユーザー数</summary>
                public const int Length = 32;
            }
        }

        /// <summary>
        /// カメラ区分設定のユーザーごとのカメラ
        /// </summary>
        protected static class SETUP_RegUserCam
        {
            /// <summary>
            /// カメラ
            /// </summary>
            public static class s_nCam
            {
                /// <summary>カメラ数</summary>
                public const int Length = 128;
            }
        }
    }
}
