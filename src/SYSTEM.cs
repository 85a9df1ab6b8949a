/*
 * Gathers Win32 window style constants, a DoEvents wrapper, and the app-wide enums. Several enums
 * take their values from constants in other classes, so flag bits and table indices are defined in
 * one place. ENUM_APP.LANGUAGE fixes the language numbering that the settings, the language table
 * columns and the language window all share.
 */
using System.Windows;

namespace SJ_FreeSoft_Main
{
    class SYSTEM
    {
        //STYLE//
        public const int GWL_STYLE = -16;
        /// <summary>
        /// Standard Win32 style bits for the minimise and maximise buttons.
        /// </summary>
        public const int WS_MINIMIZEBOX = 0x00020000;
        public const int WS_MAXIMIZEBOX = 0x00010000;
        public const int WS_CLOSE = 0x00070000;
        //STYLE//
    }

    class DO_EVENTS
    {
        public void DoEvents()
        {
            // Processes all pending Windows messages on the calling thread before returning, so
            // other handlers can run inside this call.
            System.Windows.Forms.Application.DoEvents();
        }
    }

    class ENUM_APP
    {
        /// <summary>
        /// The order fixes the numbers stored in lang_a and lang_r and the index into FONT_FAMILY,
        /// DB_LANG_COL and the SJLanguage arrays. TOTAL is 25.
        /// </summary>
        public enum LANGUAGE {
            JPN = 0, ENG, GER, FRA, ITA, SPA, POR, KOR, TAI, CHI,
            CZE, POL, HUN, TUR, SWE, DUT, RUS, SLO, ROM, BUL,
            FIN, THA, MAR, IND, VIE, TOTAL
        }

        /// <summary>
        /// Used as the index into m_config_app; the windows shown read and write element MAIN.
        /// </summary>
        public enum CONFIG { MAIN = 0, BACK, TOTAL } //MAINは常に0

        public enum BUSY_MODE 
        { 
            PASS = 0, 
            WAIT = 1, 
            ERR = 2, 
        }

        public enum MEAS_STEP
        {
            NON = 0, 
            START = 1, 
            PRE = 2, 
            BUSY = 3, 
            FIN = 4,
        }

        public enum PAPER_DIR 
        { 
            VERT = 0, 
            HOL = 1, 
            TOTAL = 2 
        }

        public enum PAPER_MEDIA 
        { 
            ISOA4 = 0, 
            NORTHAMERICA__9x11 = 1,         //Letter
            TOTAL = 2 
        }

        public enum PAPER_VIEW
        {
            PAGEWIDTH = 0,
            /// <summary>
            /// Counting on from 0: WHOLEPAGE = 1, CUSTOM_25 = 2, and so on to CUSTOM_800 = 10 and
            /// FREE = 11. The explicit TOTAL = 12 therefore equals the member count.
            /// </summary>
            WHOLEPAGE, CUSTOM_25, CUSTOM_50, CUSTOM_75, CUSTOM_100, CUSTOM_125,
            CUSTOM_150, CUSTOM_200, CUSTOM_400, CUSTOM_800, FREE,
            TOTAL = 12
        }

        public enum PRINT 
        {
            PREVIEW = 0,        PRINT = 1,        EXPORT = 2,
        }

        public enum RADIO_IMAGE
        {
            MIVORIO = 0, 
            USER = 1,         
            TOTAL = 2
        }

        /// <summary>
        /// Four slots, matching str0..str3 and the four boxes per array in SJComment.
        /// </summary>
        public enum REPORT_COMMENT
        {
            S_0 = 0,
            S_1, S_2, S_3,
            TOTAL = 4
        }

        public enum SW 
        { 
            DISEBLE = 0, ENABLE 
        }

        public enum TARGET 
        { 
            SJ = 0, 
            MEM = 1, 
            TOTAL = 2 
        }

        public enum USB_RET 
        { 
            NO_ERROR = 0, 
            BUSY = 1, 
            CONNECT = 2, 
            WARN = 3, 
            FAILED = 4
        }
    }//ENUM_APP

    /// <summary>
    /// Bits of m_update.change (the CONST_APP.UPDATE_* flags): what an update reads again.
    /// </summary>
    public enum STRUCT_CALLBACK
    {
        /// <summary>
        /// Combines two update bits, so the measurement condition and result are read together.
        /// </summary>
        COND = CONST_APP.UPDATE_MEAS_COND | CONST_APP.UPDATE_MEAS_RESULT,
        EVA = CONST_APP.UPDATE_MEAS_EVA,
        PARA = CONST_APP.UPDATE_MEAS_ORG,
        MAIN = CONST_APP.UPDATE_TOTAL,
        ALL = CONST_APP.UPDATE_TOTAL,
    }

    /// <summary>
    /// Bit numbers in the shared memory (Share.Write_Status type PROGRESS, Share.Clear_Action).
    /// </summary>
    public enum SHARE_INFO
    {
        PROGRESS = Share.TYPE_STATUS.PROGRESS,
        FUNCTION = Share.TYPE_STATUS.FUNC,
        WAIT = Share.TYPE_STATUS.WAIT,
        /// <summary>
        /// Implicitly WAIT + 1.
        /// </summary>
        PORT,
        ACTION = Share.ACTION.MEAS,
    }

    /// <summary>
    /// Masks on Share.Read_Action: START is the SHARE_INFO.ACTION bit.
    /// </summary>
    public enum ACTION_INFO
    {
        /// <summary>
        /// A mask with only the bit at position SHARE_INFO.ACTION set.
        /// </summary>
        START = 1 << SHARE_INFO.ACTION,
    }

    /// <summary>
    /// Style bits the main window clears (Window_Style.SourceInitialized).
    /// </summary>
    public enum WS
    {
        EX_STYLE = SYSTEM.WS_MAXIMIZEBOX,
    }

    /// <summary>
    /// Column of SJReport.REPORT_NAME: normal, Large, BAC/ADC.
    /// </summary>
    public enum ENUM_REPORT_COMBO
    {
        /// <summary>
        /// Consecutive values 0, 1, 2.
        /// </summary>
        COMBO_0 = 0,
        COMBO_1,
        COMBO_2,
    }

    /// <summary>
    /// Index into SJReport.PARAM_TRJ: title, result, judge.
    /// </summary>
    public enum ENUM_CODE
    {
        CODE = 0,
        RARA,
        JUDGE,
    }
}
