/*
 * Defines result codes, separator characters and strings, and status values. Zero means success
 * and every failure code is negative. The status values are mostly bit patterns.
 */
namespace SJ_FreeSoft_Main
{
    class CONST_SJ
    {
        /// <summary>
        /// SJ_ codes follow one rule: 0 is success and each negative value names a failure kind.
        /// </summary>
        public const int    SJ_NO_ERROR         = 0;
        public const int    SJ_INVALID_WRITE    = -1;
        public const int    SJ_INVALID_READ     = -2;
        public const int    SJ_INVALID_NO_OPEN  = -3;
        public const int    SJ_INVALID_OVER     = -4;
        public const int    SJ_INVALID_DEVICE   = -5;
        public const int    SJ_INVALID_NOTIFY   = -6;
        public const int    SJ_INVALID_DLL      = -99;
        public const int    SJ_INVALID_FILE_SIZE  = -197;
        public const int    SJ_INVALID_TIME_OUT   = -198;
        public const int    SJ_INVALID_DUPLICATE  = -199;
        /// <summary>
        /// EN is the NUL character, which differs from CONST_APP.EN.
        /// </summary>
        public const char   EN                  = '\0';
        public const char   LF                  = '\n';
        public const char   SE_S                = ';';
        public const char   SP_S                = ' ';
        public const string SE                  = ";";
        public const string SP                  = " ";
        public const string NU                  = "";
        public const string SL                  = "/";
        /// <summary>
        /// PARAM_INDENT is a count of 4, kept as an int.
        /// </summary>
        public const int    PARAM_INDENT        = 4;
        /// <summary>
        /// BUSY 0x1E0 is 480, which sets bits 32, 64, 128 and 256 together.
        /// </summary>
        public const int    BUSY                = 0x1E0;            //  已にメンバ済
        /// <summary>
        /// MEAS 0x1004 is the SELF bit 0x1000 plus 4, so a test for the SELF bit also matches MEAS.
        /// </summary>
        public const int    MEAS                = 0x1004;           //  測定中
        public const int    SELF                = 0x1000;           //  自動では計算しない
        public const int    CALC                = 8;                //  測定は完了、計算中
        public const int    ORIGIN              = 1;                //  基準点抽出中
        public const int    AFTER               = 16;               //  計算後処理中
        /// <summary>
        /// HOME 0x4000 is a single bit that does not overlap any other status value here.
        /// </summary>
        public const int    HOME                = 0x4000;           //  待機中
        public const string NON_CALC            = "*****";          //  演算不可
    }
}
