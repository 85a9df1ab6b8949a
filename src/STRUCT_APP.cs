/*
 * Holds the buffer lengths, the aliases into the language table, and SUMMONER_APP, the settings
 * record that the windows read and write through m_main.m_config_app[0]. String fields marked
 * ByValTStr become fixed-length character buffers when marshalled. Each such field holds at most
 * its SizeConst minus one characters, since the terminator takes one place. Nested structs group
 * the settings by use: main flags, comments, window positions, file paths, filters and languages.
 */
using System.Windows;
using System.Runtime.InteropServices;

namespace SJ_FreeSoft_Main
{
    public class STRUCT_APP
    {
        //TOTAL_LEN//
        public const int BUF_LEN_SECURITY_ID = 11;
        /// <summary>
        /// 260 is the Windows path limit, so paths hold up to 259 characters.
        /// </summary>
        public const int BUF_LEN_FILE_PATH = 260;
        public const int BUF_LEN_BOTTOM = 128;
        /// <summary>
        /// 32 places, so each comment string carries at most 31 characters (SJComment LIMIT).
        /// </summary>
        public const int BUF_LEN_REPORT = 32;
        //TOTAL_LEN//

        /// <summary>
        /// Rows of the language table (LANGUAGE_DATA) that the main window names by use.
        /// </summary>
        public enum APP_STATIC_INDEX
        {
            SELECT_FOLDER = LANGUAGE_DATA.FOLDER,
            OPEN_FILE = LANGUAGE_DATA.FILE_LOAD,
            SAVE_FILE = LANGUAGE_DATA.FILE_SAVE,
            FILE_OPERATION = LANGUAGE_DATA.MESS_FILE_OPERATION,
            EVA_CONDITION = LANGUAGE_DATA.EVALUATION_CONDITION,
            COMMENT_TITLE = LANGUAGE_DATA.COMMENT_0,
            COMMENT_GENERAL = LANGUAGE_DATA.COMMENT_1,
            COMMENT_SHAPE = LANGUAGE_DATA.COMMENT_2,
            COMMENT_SURFACE = LANGUAGE_DATA.COMMENT_3,
            OPTION = LANGUAGE_DATA.REPORT,
            PRINT_PRINTER = LANGUAGE_DATA.PRINT_PRINT,
            PRINT_PREVIEW = LANGUAGE_DATA.PRINT_PREVIEW,
            PRINT_EXPORT = LANGUAGE_DATA.EXPORT,
            PRINT_LANGUAGE = LANGUAGE_DATA.LANGUAGE,
            PRINT_COMMENT = LANGUAGE_DATA.COMMENT,
            PRINT_FIN = LANGUAGE_DATA.FINISH,
            EVA_STANDARD = LANGUAGE_DATA.EVALUATION_STANDARD,
            EVA_CURVE = LANGUAGE_DATA.EVALUATION_CURVE,
            EVA_FILTER = LANGUAGE_DATA.EVALUATION_FILTER,
            EVA_CUTOFFS = LANGUAGE_DATA.LAMUDA,
            EVA_Z_INTERVAL = LANGUAGE_DATA.EVALUATION_INTERVAL,
            EVA_W_BOUNDARY = LANGUAGE_DATA.MOTIF_BOUNDARY,
            CURVE_MEAS_LEN = LANGUAGE_DATA.PRE_AFTER,
            CURVE_SPEED = LANGUAGE_DATA.MEAS_SPEED,
            CURVE_RANGE = LANGUAGE_DATA.RANGE,
            EVA_MEAS_LEN = LANGUAGE_DATA.MEAS_LENGTH,
            MEAS_EVA_LEN = LANGUAGE_DATA.EVA_LENGTH,
            CURVE_RATIO = LANGUAGE_DATA.NONE,
            FILE_BUSY = LANGUAGE_DATA.MESS_BUSY_FOR_CONTROLLER,
            FILE_DISCONNECTION = LANGUAGE_DATA.MESS_CONNECT_ERR,
            /// <summary>
            /// Takes LANGUAGE_DATA.TOTAL, the value after the last row.
            /// </summary>
            MAX_INDEX = LANGUAGE_DATA.TOTAL,
        }

        /// <summary>
        /// Language columns of the language table (DB_LANG_COL), in ENUM_APP.LANGUAGE order.
        /// </summary>
        public enum APP_LANG_INDEX
        {
            /// <summary>
            /// 25, the number of language columns.
            /// </summary>
            LANG_MAX = ENUM_APP.LANGUAGE.TOTAL,
        }

        /// <summary>
        /// Window position. SJComment reads left and top, and uses width only as a "position saved"
        /// flag (1 = saved).
        /// </summary>
        public struct RECT
        {
            public double left;
            public double top;
            public double width;
            public double height;
        }

        /// <summary>
        /// One full settings set. m_config_app element 0 is ENUM_APP.CONFIG.MAIN.
        /// </summary>
        public struct SUMMONER_APP
        {
            public int ident;

            public SUMMONER_APP_MAIN_TOP main;
            public SUMMONER_APP_CHART_TOP chart;
            public SUMMONER_APP_WINDOW_TOP window;
            /// <summary>
            /// comment_t holds the titles edited by SJComment's TITLE boxes; comment_r holds the
            /// texts edited by its COMMENT boxes.
            /// </summary>
            public SUMMONER_APP_COMMENT_TOP comment_t;
            public SUMMONER_APP_COMMENT_TOP comment_r;

            public SUMMONER_APP_FILE_TOP file;
            public SUMMONER_APP_RATIO_TOP ratio;
            public SUMMONER_APP_FILTER_TOP filter;
            public SUMMONER_APP_INDEX_TOP index;

            public SUMMONER_APP_SECURITY_TOP security;
            public SUMMONER_APP_OTHER_TOP other;
        };

        public struct SUMMONER_APP_CHART_TOP
        {
            public double eva;
            public double adc;
        };

        /// <summary>
        /// Unicode characters, so each 32-character field takes 64 bytes and the struct 256 bytes.
        /// Sequential layout keeps str0..str3 in this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SUMMONER_APP_COMMENT_TOP
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_REPORT)]
            public string str0;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_REPORT)]
            public string str1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_REPORT)]
            public string str2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_REPORT)]
            public string str3;
        };

        /// <summary>
        /// Four path buffers of 260 characters each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SUMMONER_APP_FILE_TOP
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_FILE_PATH)]
            public string card;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_FILE_PATH)]
            public string hd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_FILE_PATH)]
            public string csv;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_FILE_PATH)]
            public string pdf;
        };

        public struct SUMMONER_APP_FILTER_TOP
        {
            public int arc;
            public int csv;
            public int head;
            public int pdf;
        };

        public struct SUMMONER_APP_INDEX_TOP
        {
            public int folder_sj;
            public int folder_hd;
            public int file_sj;
            public int file_hd;
        };

        public struct SUMMONER_APP_MAIN_TOP
        {
            public int port;
            public bool auto;
            public bool bac_adc;
            public bool large; //当初の意味なし
            public bool paper;
            public bool comment;
        };

        public struct SUMMONER_APP_OTHER_TOP
        {
            /// <summary>
            /// lang_a and lang_r are ENUM_APP.LANGUAGE values written by SJLanguage. lang_a also
            /// picks the window fonts and language columns.
            /// </summary>
            public int lang_a;
            public int lang_r;
            public int zoom;
            public int image;
            public int unit;
        
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_FILE_PATH)]
            public string printer;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_FILE_PATH)]
            public string image_s;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_BOTTOM)]
            public string foot;
        };

        public struct SUMMONER_APP_RATIO_TOP
        {
            public double ratio_0;
            public double ratio_1;
            public double ratio_2;
            public double ratio_3;
            public double ratio_4;
            public double ratio_5;
            public double ratio_6;
            public double ratio_7;
            public double ratio_8;
            public double ratio_9;
            public double ratio_10;
            public double ratio_11;
        };

        public struct SUMMONER_APP_SECURITY_TOP
        {
            /// <summary>
            /// 11 places, so the id carries at most 10 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUF_LEN_SECURITY_ID)]
            public string id;
        };

        public struct SUMMONER_APP_WINDOW_TOP
        {
            /// <summary>
            /// comment_m and comment_r hold SJComment's position when opened from the main window
            /// and from a report, respectively.
            /// </summary>
            public RECT report;
            public RECT meas;
            public RECT param;
            public RECT comment_m;
            public RECT comment_r;
        };
    }

    /// <summary>
    /// Text lengths: PATH is the Windows path length, VERSION the firmware version shown.
    /// </summary>
    public enum MAX_LEN
    {
        /// <summary>
        /// 260, the same limit as the file path buffers.
        /// </summary>
        PATH = STRUCT_APP.BUF_LEN_FILE_PATH,
        VERSION = StructDll.A_8011_CODE - 1,
    }
}
