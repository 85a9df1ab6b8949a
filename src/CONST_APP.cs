/*
 * Holds application-wide constants: return codes, separator and bracket strings, file-extension
 * pieces, and bit flags that choose what a reload refreshes. The control panel passes UPDATE_TOTAL
 * and UPDATE_PARAM_S to the main window's Update_Reload_Main.
 */
using System.Windows.Media.Animation;

namespace SJ_FreeSoft_Main
{
    class CONST_APP
    {
        public const int    NO_ERROR          = 0;
        public const int    INVALID          = -1;
        public const string LANG_DATA_SET     = "SJ_FreeSoft";
        public const string DATAFILES = "DataFiles";
        public const string ALLFILES = "All files";
        public const string DOT = ".";
        public const string KANMA = ",";
        public const string HYPHEN = "-";
        public const string KAKKO_S = "[";
        public const string KAKKO_E = "]";
        public const string KAKKO_S_S = "[ ";
        public const string KAKKO_E_S = " ]";
        /// <summary>
        /// EN here is a backslash string, unlike CONST_SJ.EN, which is the NUL character.
        /// </summary>
        public const string EN  = "\\";
        public const string CR  = "\r";
        public const string LF  = "\n";
        /// <summary>
        /// VALUE_MAX_APP sits just under double.MaxValue (about 1.797e308).
        /// </summary>
        public const double VALUE_MAX_APP   = 1.0e308;
        public const int    INT_MAX         = 2147483647;
        public const int    ADC_BAC_MAX_NO    = 100;
        public const string STR_RANGE_CONNECT = " - ";
        public const string WILD_SEPA        = "|";
        /// <summary>
        /// Joined with an extension such as WILD_PNG, WILD_MID yields " |*.png", the pattern half
        /// of a "label|pattern" filter entry.
        /// </summary>
        public const string WILD_MID         = " |*.";
        public const string WILD_ALL         = " |*.*";
        public const string WILD_PNG        = "png";
        public const string WILD_JPG        = "jpg";
        public const string WILD_BMP        = "bmp";
        public const string WILD_DB         = "sjc";
        public const string WILD_CARD       = "TXT";
        public const string WILD_TEXT = "csv";
        public const string WILD_PDF = "pdf";
        public const string WILD_RCB = "rcb";
        public const string WILD_SJA = "sja";
    public const string CARD_USER = "USER";
        public const string CARD_DATA = "DATA";
        /// <summary>
        /// Each UPDATE_* value is a single bit, so values can be OR-ed together.
        /// </summary>
        public const int UPDATE_BASE = 1;
        public const int UPDATE_MEAS_COND = 2;
        public const int UPDATE_MEAS_RESULT = 4;
        public const int UPDATE_MEAS_EVA = 8;
        public const int UPDATE_MEAS_ORG = 16;
        public const int UPDATE_VIEW_COND = 32;
        public const int UPDATE_VIEW_RESULT = 64;
        /// <summary>
        /// UPDATE_TOTAL is 1+2+4+8+16+32+64, which is all seven bits above.
        /// </summary>
        public const int UPDATE_TOTAL = 127;
        public const int UPDATE_PARAM_S_RES = 1;
        public const int UPDATE_PARAM_S_JUDGE = 2;
        /// <summary>
        /// UPDATE_PARAM_S is 3, which is UPDATE_PARAM_S_RES | UPDATE_PARAM_S_JUDGE.
        /// </summary>
        public const int UPDATE_PARAM_S = 3;
    }
}
