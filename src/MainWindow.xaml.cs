/*
 * Runs the main window of a desktop client for a measuring instrument reached through SjDll. It
 * connects to the instrument, polls its status on dispatcher timers and steps a measurement
 * through a small state machine. It pulls conditions, parameter results and profile data into
 * per-target arrays and turns them into localized text for the child windows, reports and a CSV
 * export. The constructor runs Init_Pre, and Loaded starts the one-shot timer P, which starts the
 * repeating timer R; each R tick searches ports, opens the connection, advances Meas_Step and
 * watches for a deferred close. Reloads are requested by OR-ing bits into m_update.change,
 * executed by Update_Reload and cleared afterwards, and any set bit counts as busy meanwhile. Most
 * Sj_ wrappers return BUSY when disconnected and pass library codes through If_Error, which may
 * show a message and tear the connection down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml;

using Microsoft.Win32;
using System.Management;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Fixed-point format prefix; FloatToDouble appends "7" to it, so floats are rounded to
        /// seven decimals before being parsed back as doubles.
        /// </summary>
        const string    FLOAT_FORMAT        = "F";
        /// <summary>
        /// Used three ways below: as the pixel tolerance around the work-area height in
        /// Check_Display, as the base of the powers of ten in Get_Roundup_Value, and as a divisor
        /// in Get_Unit_Ratio. Changing it changes all three.
        /// </summary>
        const double    MARGIN              = 10.0;
        /// <summary>
        /// Caption for the message boxes of Fatal_Multiple, Fatal_Timeout and Fatal_Filesize, each
        /// of which shuts the application down after the box is closed.
        /// </summary>
        const string    FATAL_TITLE         = "Force Application Termination!";
        /// <summary>
        /// Encoding name for Get_Read_T and Set_Write_T. The language table is read in
        /// Load_DataTable with Encoding.Unicode instead, so it does not follow this setting.
        /// </summary>
        const string    ENCODE              = "UTF-8";
        /// <summary>
        /// Load_DataTable joins this, "_", DATABASE_NAME and LANG_FILE_EXT into the name of the
        /// language XML beside the executable.
        /// </summary>
        const string    LANG_FILE_NAME      = "Language";
        const string    LANG_FILE_EXT       = "xml";
        /// <summary>
        /// Column name shared by the loaded language table, where rows are looked up by it, and by
        /// m_dt, where it is added as the first column before the language columns.
        /// </summary>
        const string    ID                  = "Id";
        /// <summary>
        /// Letter strings swapped inside parameter names by Change_Parameter_Name, depending on the
        /// evaluation standard. CHANGE_PARAM_C_B is also element 0 of CHANGE_PARAM_AQ_C.
        /// </summary>
        const string    CHANGE_PARAM_AQ_D   = "D";
        const string    CHANGE_PARAM_C_B    = "d";
        const string    CHANGE_PARAM_C_C    = "δ";
        const string    CHANGE_PARAM_AQ_S   = "S";
        const string    CHANGE_PARAM_AQ_s   = "s";
        /// <summary>
        /// Milliseconds that Machine_GotoHome and Machine_Recalc keep polling the status before
        /// they give up through Fatal_Timeout, which ends the application.
        /// </summary>
        const int       TIME_OUT_WAIT       = 5000;
        /// <summary>
        /// Settings archive location. Fin_Summoner creates the folder, and Get_App_Name joins the
        /// path form, the process name and the extension into the settings file name.
        /// </summary>
        const string    ARCHIVE_FOLDER      = @"C:\MivorioApp\SJ_FreeSoft";
        const string    ARCHIVE_FOLDER_PATH = @"C:\MivorioApp\SJ_FreeSoft\";
        const string    ARCHIVE_FOLDER_EXT  = ".sjf";
        /// <summary>
        /// Stamp written into the saved settings on exit; Check_Summoner falls back to defaults
        /// when loaded settings do not carry this value.
        /// </summary>
        const int       IDENTIFICATION      = 10;

        /// <summary>
        /// Supplies the TYPE_INDEX and DIGIT tables that Get_Unit_Ratio and Get_Digit index by
        /// parameter.
        /// </summary>
        private   CONST_PA          m_pa                = new CONST_PA();

        /// <summary>
        /// Values of m_mode set by the option buttons; Print also takes PRINT, PREVIEW or EXPORT as
        /// its mode and only PRINT takes the modal, hidden-window path.
        /// </summary>
        private enum CATEGORY { PRINT = 0, PREVIEW = 1, EXPORT = 2, LANGUAGE = 3, COMMENT = 4 }

        /// <summary>
        /// Slots of the two height arrays: main window, condition window and parameter window.
        /// TOTAL equals the array length of 3.
        /// </summary>
        private enum DISPLAY_INDEX { MAIN = 0, COND = 1, PARA = 2, TOTAL = 3 }

        /// <summary>
        /// Bit flags stored in m_update.index_s. START | NORMAL (value 3) is the combination
        /// Machine_GetParaResult_All tests before recreating the result arrays.
        /// </summary>
        private enum MEMORY_CARD_READ { INIT = 0, START = 1, NORMAL = 2 }

        // Measurement parameters from child windows.
        public  SJMeasCondition     m_meas_cond;
        /// <summary>
        /// Child windows created elsewhere; any of them may be null, so every helper below tests
        /// them before touching them.
        /// </summary>
        public  SJMeasParameter     m_meas_para;
        /// <summary>
        /// Created lazily by Comment() on first use and then reused; Print stores and restores its
        /// text around a report.
        /// </summary>
        public  SJComment           m_comment;

        // Set by management window
        private Share               m_share = new Share();

        // from SJ-Library the common(AppDomain)
        private double[]  m_display_base_height   = new double[3];
        /// <summary>
        /// Per window: base height is the height recorded at start-up, real height is the last
        /// height Check_Display accepted. Both are indexed by DISPLAY_INDEX.
        /// </summary>
        private double[]  m_display_real_height   = new double[3];

        /// <summary>
        /// One font per language, in the same order as DB_LANG_COL, so a language index selects
        /// both its font and its table column.
        /// </summary>
        public  string[]   FONT_FAMILY = new string[] {
            "Meiryo UI",            // Japanese
            "Meiryo UI",            // English
            "Meiryo UI",            // German
            "Meiryo UI",            // Francais
            "Meiryo UI",            // Italian
            "Meiryo UI",            // Spanish
            "Meiryo UI",            // Portuguese
            "Malgun Gothic",        // Korean
            "Microsoft JhengHei",   // Taiwanese
            "Microsoft YaHei",      // Chinese
            "Meiryo UI",            // Czech
            "Meiryo UI",            // Poland
            "Meiryo UI",            // Hungarian
            "Meiryo UI",            // Turkish
            "Meiryo UI",            // Swedish
            "Meiryo UI",            // Dutch
            "Meiryo UI",            // Russian
            "Meiryo UI",            // Slovene
            "Meiryo UI",            // Romanian
            "Meiryo UI",            // Bulgarian
            "Meiryo UI",            // Finnish
            "Leelawadee",           // Thai
            "Meiryo UI",            // Marais
            "Meiryo UI",            // Indonesian
            "Meiryo UI",            // Vietnamese
        };

        /// <summary>
        /// Delay in milliseconds before the start-up tick of timer P.
        /// </summary>
        private int     TIMER_INTERVAL_P   = 100;

        /// <summary>
        /// Interval of timer R in milliseconds, indexed by whether m_other.step is non-zero: 500 ms
        /// while idle, 100 ms while a measurement is being stepped through.
        /// </summary>
        private int[]   TIMER_INTERVAL_R = new int[] {

            500,
            100
        };

        /// <summary>
        /// Interval of the sync timer S and of m_timer in milliseconds; both are converted to
        /// seconds by dividing by 1000.0.
        /// </summary>
        private int     TIMER_INTERVAL_S   = 500;
        private int     TIMER_INTERVAL_B   = 500;

        /// <summary>
        /// Timer R polls the instrument, P runs once after loading, S runs the sync check, and
        /// m_timer retries a deferred option command.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_timer_r = new System.Windows.Threading.DispatcherTimer();
        private System.Windows.Threading.DispatcherTimer m_timer_p = new System.Windows.Threading.DispatcherTimer();
        private System.Windows.Threading.DispatcherTimer m_timer_s = new System.Windows.Threading.DispatcherTimer();
        private System.Windows.Threading.DispatcherTimer m_timer   = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Indexed by the instrument unit (0 mm, 1 inch). Dividing a millimetre value by the entry
        /// converts it, e.g. 12.7 / 25.4 = 0.5 inch.
        /// </summary>
        public  double[]  UNIT_RATIO = new double[] {
             1.0,       // MM
            25.4        // INCH
        };

        /// <summary>
        /// Extra factor for profile heights in the CSV export, indexed by unit; inch values are
        /// multiplied by 1000 after the unit division.
        /// </summary>
        public  double[]  PREFIX_RATIO = new double[] {
             1.0,
          1000.0
        };

        /// <summary>
        /// Rows are chosen by Locale.Get_Gost (row 1 when true), columns by unit; the same layout
        /// holds for the mm, per-length and speed tables below.
        /// </summary>
        public  string[ , ] UNIT_STR_UM = new string[ , ] {
            {
                "μm",
                "μin",
            },
            {
                "MKM",
                "μin",
            }
        };

        public  string[ , ] UNIT_STR_MM = new string[ , ] {
            {
                "mm",
                "in",
            },
            {
                "MM",
                "in",
            }
        };

        public  string[ , ] UNIT_STR_CM = new string[ , ] {
            {
                "/cm",
                "/in",
            },
            {
                "/CM",
                "/in",
            }
        };

        public  string[] UNIT_STR_E = new string[] {
                "/E",
                "/in",
        };

        public  string[ , ] UNIT_STR_MMS = new string[ , ] {
            {
                "mm/s",
                "in/s",
            },
            {
                "MM/c",
                "in/c",
            }
        };

        /// <summary>
        /// Searched in this order by Change_Parameter_Vu; only the first unit found in a text is
        /// considered, so order decides which unit gets a space before it.
        /// </summary>
        public  string[] UNIT_STR_ALL = new string[] {
            "um",
            "uin",
            "MKM",
            "mm",
            "in",
            "cm",
            "CM"
        };
        /// <summary>
        /// Row 0 holds the plain-letter unit forms and row 1 the forms they are replaced with by
        /// Change_Parameter_Unit, column by column.
        /// </summary>
        public  string[ , ] UNIT_STR_WCHAR = new string[ , ] {
            {
                 "um",
                "uin",
            },
            {
                "μm",
                "μin",
            }
        };

        /// <summary>
        /// Column separator of the CSV export, indexed by the instrument's decimal setting
        /// m_meas[target].basee.dot.
        /// </summary>
        public  string[]   EXPORT_SEPA = new string[] {
            ",",
            ";"
        };

        /// <summary>
        /// Export format of the x positions per unit: four decimals in mm, seven in inch.
        /// </summary>
        public  string[]   UNIT_DIGIT_EXP_X = new string[] {
            "F4",           // MM
            "F7"            // INCH
        };

        public  string[]   UNIT_DIGIT_EXP_Z = new string[] {
            "F4",           // MM
            "F4"            // INCH
        };

        /// <summary>
        /// Format strings for Get_Unit_Length, indexed [mode, unit]; row 0 is also used for
        /// traverse ranges and intervals.
        /// </summary>
        public  string[ , ] UNIT_DIGIT_MM = new string[ , ] {
            {
                "F2",       // MM
                "F4"        // INCH
            },
            {
                "F3",       // MM
                "F4"        // INCH
            }
        };

        /// <summary>
        /// Decimal places kept by Limit_Update_Event per unit: 2 for mm, 4 for inch.
        /// </summary>
        public  int[] ROUDUP_INT_MOT = new int[] {
            2,      // MM
            4       // INCH
        };

        public  int ROUDUP_CHART_X = 4;

        public  string[] UNIT_DIGIT_UM = new string[] {
            "F1",       // um
            "F3"        // uin
        };

        /// <summary>
        /// Half of the last digit that UNIT_DIGIT_UM shows: F1 shows 0.1 so the margin is 0.05, F3
        /// shows 0.001 so it is 0.0005.
        /// </summary>
        public double[]    MARGIN_DIGIT_VAL = new double[] {
             0.05,      // um
             0.0005     // uin
        };

        public  string  UNIT_DIGIT_PER = "F1";
        public double   MARGIN_DIGIT_PER = 0.05;
        public  string  STR_PER = "%";

        /// <summary>
        /// Both decimal marks that Change_CalToDot replaces with the locale's mark.
        /// </summary>
        public  string[] DIGIT_CODE = new string[] {
            ".",
            ",",
        };

        public  System.Windows.Media.Color[] TARGET_COLOR = new System.Windows.Media.Color[] {
            System.Windows.Media.Color.FromArgb( 255 , 000 , 000 , 000 ) ,      // Single    (Black)
            System.Windows.Media.Color.FromArgb( 255 , 000 , 000 , 255 ) ,      // Intergral (Blue)
        };

        /// <summary>
        /// Curve names indexed by m_meas[target].eva.eva.curve in Get_Eva_Curve.
        /// </summary>
        public  string[] STR_CURVE = new string[] {
            "P" ,
            "R" ,
            "DF" ,
            "R-Motif" ,
            "W-Motif" ,
            "W" ,
        };

        /// <summary>
        /// Filter names indexed by eva.filter; the empty last entry makes Get_Eva_Filter show the
        /// localized CURVE_RATIO text instead.
        /// </summary>
        public  string[] STR_FILTER = new string[] {
            "2CR75" ,
            "PC75" ,
            "GAUSS" ,
            "" ,
        };

        /// <summary>
        /// Texts indexed [cutoffs, unit] for Get_Eva_Cutoffs; rows with empty strings fall back to
        /// the localized CURVE_RATIO text.
        /// </summary>
        public  string[ , ] STR_CUTOFF_S = new string[ , ] {
            {
                "2.5",
                "100"
            } ,
            {
                "8",
                "320"
            } ,
            {
                "25",
                "1000"
            } ,
            {
                "" ,
                ""
            } ,
            {
                "",
                ""
            } ,
        };

        /// <summary>
        /// Texts indexed [cutoffc, unit] for Get_Eva_Cutoffc, with the same empty-row fallback as
        /// STR_CUTOFF_S.
        /// </summary>
        public  string[,] STR_CUTOFF_C = new string[,] {
            {
                "0.08",
                "0.003"
            } ,
            {
                "0.25",
                "0.01"
            } ,
            {
                "0.8",
                "0.03"
            } ,
            {
                "2.5",
                "0.1"
            } ,
            {
                "8" ,
                "0.3"
            } ,
            {
                "",
                ""
            }
        };

        /// <summary>
        /// Texts indexed [motif_a, unit], used by Get_Eva_Cutoffc when the curve index is 3.
        /// </summary>
        public  string[,] STR_MOTIF = new string[,] {
            {
                "",
                ""
            } ,
            {
                "0.02",
                "0.001"
            } ,
            {
                "0.1",
                "0.004"
            } ,
            {
                "0.5",
                "0.02"
            } ,
            {
                "",
                ""
            } ,
        };

        /// <summary>
        /// Selectable values as text, one column per unit in the same [index, unit] layout as the
        /// cutoff tables.
        /// </summary>
        public  string[,] STR_SPEED = new string[,] {
            {
                "0.25",
                "0.01"
            } ,
            {
                "0.5",
                "0.02"
            } ,
            {
                "0.75" ,
                "0.03"
            } ,
            {
                "1.00",
                "0.04"
            } ,
        };

        public  string[,] STR_RANGE = new string[,] {
            {
                "" ,
                ""
            } ,
            {
                "360",
                "14400"
            } ,
            {
                "100",
                "4000"
            } ,
            {
                "25",
                "1000"
            }
        };

        /// <summary>
        /// Judge suffixes for ChainParaResult, which reads entry judge - 1; a judge of 0 adds no
        /// suffix.
        /// </summary>
        public  string[] STR_PARARESULT_JUDGE = new string[] {
            "GO",
            "-NG",
            "+NG",
        };

        /// <summary>
        /// Localized text table: one row per STRUCT_APP.APP_STATIC_INDEX value, an Id column, then
        /// one column per language name in DB_LANG_COL.
        /// </summary>
        public  DataTable   m_dt = new DataTable();
        String DATABASE_NAME = "app";
        /// <summary>
        /// Holds m_dt once Init_DataTable adds the table named DATABASE_NAME.
        /// </summary>
        DataSet m_ds = new DataSet("SJ_FreeSoft");
        /// <summary>
        /// Column names of m_dt; lang_a and lang_r in the settings are indexes into this array.
        /// </summary>
        public  string[]    DB_LANG_COL = new string[] {
            "Japanese"  ,       // JAPANESE
            "English"   ,       // ENGLISH
            "German"    ,       // GERMAN
            "Francais"  ,       // FRENCH
            "Italian"   ,       // ITALIAN
            "Spanish"   ,       // SPANISH
            "Portuguese",       // PORTUGUESE
            "Korean"    ,       // KOREAN
            "Taiwanese" ,       // TAIWANESE
            "Chinese"   ,       // CHINESE
            "Czech"     ,       // CZECH
            "Poland"    ,       // POLISH
            "Hungarian" ,       // HUNGARIAN
            "Turkish"   ,       // TURKISH
            "Swedish"   ,       // SWEDISH
            "Dutch"     ,       // DUTCH
            "Russian"   ,       // RUSSSIAN
            "Slovene"   ,       // SLOVENE
            "Romanian"  ,       // ROMANIAN
            "Bulgarian" ,       // BULGARIAN
            "Finnish"   ,       // FINNISH
            "Thai"      ,       // THAI
            "Marais"    ,       // MARAISO
            "Indonesian" ,      // INDONESIAN
            "Vietnamese"        // VIETNAMESE
        };

        /// <summary>
        /// Replacement strings for Change_Parameter_Name: element 0 is used for standard 7, element
        /// 1 for the other standards listed there.
        /// </summary>
        private string[] CHANGE_PARAM_AQ_C = new string[]
        {
            CHANGE_PARAM_C_B,
            "Δ",
        };                      

        /// <summary>
        /// Index lists for the paper orientation, media and zoom choices, in the order the comments
        /// give.
        /// </summary>
        public  int[]  INT_PAPER_DIR = new int[] {
            0 ,     // PORTRAIT
            1 ,     // LANDSCAPE
        };

        public  int[]  INT_PAPER_MEDIA = new int[] {
            0 ,     // LETTER
            1 ,     // A4
        };

        public  int[]  INT_PAPER_VIEW = new int[] {
            0 ,     // 10%
            1 ,     // 25%
            2 ,     // 50%
            3 ,     // 75%
            4 ,     // 100%
            5 ,     // 125%
            6 ,     // 150%
            7 ,     // 200%
            8 ,     // LARGE
            9 ,     // FIT
           10 ,     // PAGE
           11 ,     // SMART
        };

        /// <summary>
        /// Parameters that carry sub-results; a parameter's position here is its index into
        /// m_result cut_s and cut_j, as GetCutIndex returns it.
        /// </summary>
        private int[] CUT_PARAM = new int[] {
            (int)ENUM_SJ.PARAMETER_NAME_NO.RDC ,
            (int)ENUM_SJ.PARAMETER_NAME_NO.RMRC ,
            (int)ENUM_SJ.PARAMETER_NAME_NO.RMR ,
            (int)ENUM_SJ.PARAMETER_NAME_NO.HTP ,
            (int)ENUM_SJ.PARAMETER_NAME_NO.TP ,
        };

        /// <summary>
        /// Library wrapper through which all instrument calls go, via the Sj_ methods below.
        /// </summary>
        private SjDll m_sjdll = new SjDll();

        /// <summary>
        /// Set by the option buttons before Run_All and read by Run, possibly one timer tick later
        /// when the command is deferred.
        /// </summary>
        private int  m_mode = 0;                                        // Print

        /// <summary>
        /// Library codes If_Error treats as "instrument busy": the connection stays open and
        /// Connect_One is allowed to run again.
        /// </summary>
        public int[] SJ_STATUS_BUSY = new int[] {
            11 ,
        };

        /// <summary>
        /// Library codes If_Error reports as warnings; any other non-zero code counts as a failure
        /// and closes the connection.
        /// </summary>
        public int[] SJ_STATUS_WARN = new int[] {
                   3 ,      // SJSTR_CODEERROR
                   4 ,      // SJSTR_CALNAMEERROR
                   5 ,      // SJSTR_REFNAMEERROR
                   6 ,      // SJSTR_REFREAD
                   7 ,      // SJSTR_CHARACTERISTICERROR
                   8 ,      // SJSTR_UNMATCHCURVE
                  18 ,
                  20 ,      // SJSTR_AWLERROR
                  71 ,      // SJSTR_MEASERROR
                 101 ,
                 102 ,      // SJSTR_MEDIAERROR
                 103 ,      // SJSTR_PRINTERERROR
                 110 ,       //SJSTR_PRINTERROR
                 111 ,      // SJSTR_PCLPRINTERERROR
                 112 ,      // SJSTR_PRINTERROR2
                 114 ,      // SJSTR_SAVEENV
                 115 ,      // SJSTR_LOADENV
                 116 ,      // SJSTR_LOADPARA
                 117 ,      // SJSTR_OPENFILE
                 118 ,      // SJSTR_WROTEFILE
                 119 ,      // SJSTR_READFILE
                 120 ,      // SJSTR_OPENMEMCARD
                 121 ,      // SJSTR_FULL
                 130 ,      // SJSTR_ACCESSDENIED
                 150 ,      // SJSTR_NOINPUTDATA
                 151 ,      // SJSTR_ contains non-existent characters in the text
                 152 ,      // SJSTR_TEXT_HUGEERROR
                 153 ,      // SJSTR_The text file contains invalid data
                 154 ,      // SJSTR_The binary file contains invalid data
                 155 ,      // SJSTR_IQRERROR
                 156 ,      // SJSTR_PQRCONVERSION
                 157 ,      // SJSTR_NOINPUTDATA2
                 158 ,      // SJSTR_NOINPUTDATA3
                 159 ,      // SJSTR_AZERROR
                 160 ,      // SJSTR_GPUPLIMITOVER
                 161 ,      // SJSTR_DATALARGE
                 162 ,      // SJSTR_NOINPUTDATA
                 180 ,
                 181 ,
                 182 ,
                 183 ,
                 184 ,      // SJSTR_MANYRECALC
                 190 ,      // SJSTR_FILETRANFERERROR
                 191 ,      // SJSTR_FILETRANFERERROR2
        };

        /// <summary>
        /// First argument of the memory-card result and data calls, chosen by m_card_count: the
        /// first call passes 3, the second 1, and every later one 2 until Clear_Card_Count.
        /// </summary>
        private int[] MEMORY_CARD_INDEX = new int[] {
            3 ,
            1 ,
            2 ,
        };


        /// <summary>
        /// Sampling pitch chosen by m_meas[target].cond.cond.pitch in Set_Other_Cond.
        /// </summary>
        private float[]  PITCH = new float[] { 0.0005f , 0.0015f , 0.005f };

        private int m_card_count = 0;

        // Main Window
        public USER_CONTROL m_user_control = new USER_CONTROL();
        /// <summary>
        /// Pending reload request: change holds request bits, index_m selects one parameter or -1
        /// for all, index_s holds MEMORY_CARD_READ flags.
        /// </summary>
        public STRUCT_SAVE.UPDATE_VALUE m_update = new STRUCT_SAVE.UPDATE_VALUE();
        public STRUCT_SAVE.OTHER_VALUE m_other = new STRUCT_SAVE.OTHER_VALUE();
        /// <summary>
        /// Per-target state, sized by ENUM_APP.TARGET.TOTAL. Slot 0 is what the instrument code
        /// fills and the views read; Copy_Target_MtoS_All copies slot 1 into it.
        /// </summary>
        public STRUCT_SAVE.POPULAR_VALUE[] m_popular = new STRUCT_SAVE.POPULAR_VALUE[(int)ENUM_APP.TARGET.TOTAL];
        public STRUCT_SAVE.MAJOR_VALUE[] m_major = new STRUCT_SAVE.MAJOR_VALUE[(int)ENUM_APP.TARGET.TOTAL];
        public STRUCT_SAVE.DATA_VALUE[] m_data = new STRUCT_SAVE.DATA_VALUE[(int)ENUM_APP.TARGET.TOTAL];
        public STRUCT_SAVE.SPOT_VALUE[] m_spot = new STRUCT_SAVE.SPOT_VALUE[(int)ENUM_APP.TARGET.TOTAL];
        public STRUCT_SAVE.MEAS_TOTAL[] m_meas = new STRUCT_SAVE.MEAS_TOTAL[(int)ENUM_APP.TARGET.TOTAL];
        public STRUCT_SAVE.PARAM_RESULT[] m_result = new STRUCT_SAVE.PARAM_RESULT[(int)ENUM_APP.TARGET.TOTAL];
        /// <summary>
        /// Raw point lists read from the instrument; Init_Org creates the lists for slots 0 and 1.
        /// </summary>
        public List<float>[] m_org = new List<float>[(int)ENUM_APP.TARGET.TOTAL];
        /// <summary>
        /// MAIN is the live settings set; BACK is a copy taken after loading, so Fin_Summoner
        /// writes the archive only when MAIN differs from it.
        /// </summary>
        public STRUCT_APP.SUMMONER_APP[] m_config_app = new STRUCT_APP.SUMMONER_APP[(int)ENUM_APP.CONFIG.TOTAL];

        public MainWindow()
        {
            // Controls must exist before Init_Pre, because the language step sets texts on named
            // controls.
            InitializeComponent();

            // Runs all set-up that does not need the window to be shown: data arrays, shared
            // memory, settings, language and timers.
            Init_Pre();

            // Loaded records the starting height and starts timer P; polling therefore begins only
            // after the window is up.
            this.Loaded   += ( s , e ) => Init_After();
            // Closing goes through Close(e), which may cancel the close while work is pending and
            // finish it later from timer R.
            Closing       += ( s , e ) => Close( e );
            Closed        += ( s , e ) => Finish();
            StateChanged  += new EventHandler( Window_StateChanged );
        }

        // 共通関数 ()
        public string Change_CalToDot( string code )
        {
            // Replaces both '.' and ',' with the string Locale.Get_Locale_Dot_Str returns for the
            // current target. If that string is ",", "0.25" becomes "0,25"; a text holding both
            // marks ends with only one kind.
            Locale locale = new Locale();

            int     target = Convert.ToInt32( m_user_control.r_target );

            string  code_rtn = code;
            string  str1 = locale.Get_Locale_Dot_Str( target );

            for ( int i = 0 ; i < DIGIT_CODE.Length ; i++ )
            {
                code_rtn = code_rtn.Replace( DIGIT_CODE[i] , str1 );
            }

            return code_rtn;
        }

        public string Get_Gost_U_Length( int unit )
        {
            // Row 1 of the unit table is used when Locale.Get_Gost is true, row 0 otherwise; unit
            // picks the column (0 mm, 1 inch). The three methods below work the same way.
            Locale locale = new Locale();

            return UNIT_STR_UM[ Convert.ToInt32( locale.Get_Gost() ) , unit ];
        }

        public string Get_Gost_M_Length( int unit )
        {
            Locale locale = new Locale();

            return UNIT_STR_MM[ Convert.ToInt32( locale.Get_Gost() ) , unit ];
        }

        public string Get_Gost_M_Speed( int unit )
        {
            Locale locale = new Locale();

            return UNIT_STR_MMS[ Convert.ToInt32( locale.Get_Gost() ) , unit ];
        }

        public string Get_Gost_C_Length( int unit )
        {
            Locale locale = new Locale();

            return UNIT_STR_CM[ Convert.ToInt32( locale.Get_Gost() ) , unit ];
        }

        public double Get_Unit_Ratio( int index , int unit )
        {
            // Any non-zero unit counts as inch here.
            bool inch = Convert.ToBoolean( unit );

            double[] ratio = new double[] {
                0.0 ,       // STRUCT_PARAM.TYPE_INDEX_D
                0.0 ,       // STRUCT_PARAM.TYPE_INDEX_N
                0.0 ,       // STRUCT_PARAM.TYPE_INDEX_P
                1.0 ,       // STRUCT_PARAM.TYPE_INDEX_S
                1.0 ,       // STRUCT_PARAM.TYPE_INDEX_M
                1.0 ,       // STRUCT_PARAM.TYPE_INDEX_G
            };

            // Traced for inch (unit 1): row 0 is 1000 / 25.4, about 39.37; row 1 is 1 / 25.4,
            // about 0.0394; row 2 is 25.4 / 10 = 2.54. In mm all three are 1.0. Rows 3 to 5 stay
            // 1.0 for both units.
            ratio[0] = ( inch ? 1000 : 1.0 ) / UNIT_RATIO[unit];
            ratio[1] = 1.0 / UNIT_RATIO[unit];
            ratio[2] = inch ? UNIT_RATIO[unit] / MARGIN : UNIT_RATIO[unit];

            // TYPE_INDEX maps the parameter index to one of the six rows.
            return  ratio[m_pa.TYPE_INDEX[index]];
        }

        /// <summary>
        /// Builds a fixed-point format from the digit table, e.g. a DIGIT entry of 2 gives "F2".
        /// </summary>
        public string Get_Digit( int index , int unit )
        {
             //                      D       N                   P       S       M       G
             //                      0.1     0.1 / 0.1 / 0.X     0.01    1       0.0001  0.01 / 0.01 / 0.X
             //                      um      um / um / um        um      mm/s    mm      %  /  %  /  %
             //                      1.0     1.0                 0.64    ?       ?       ?

            return "F" + m_pa.DIGIT[index,unit].ToString();
        }

        public double FloatToDouble( float value )
        {
            double  double_value = value;
            // Going through text keeps the decimals the float shows instead of binary widening
            // noise: 0.1f widens to 0.100000001490116 but comes back as 0.1. Both steps use the
            // current culture, so they agree on the decimal mark.
            string  str_value = value.ToString( FLOAT_FORMAT + "7" );

            // If parsing fails, TryParse sets double_value to 0, so the widened value from the
            // first line is lost.
            Double.TryParse( str_value , out double_value );

            return  double_value;
        }

        /// <summary>
        /// Splits on sepa, drops field number del, trims spaces, skips empty fields, pads the first
        /// field with four spaces and the rest with one. With ';' and del 3, "Ra;1.23;um;x" becomes
        /// "Ra    1.23 um".
        /// </summary>
        public string Adjust_Space( string code , char sepa , int del )
        {
            int i ;

            string[] code1 = code.Split( sepa );
            string code_d;
            StringBuilder sb = new StringBuilder();

             for ( i = 0 ; i < code1.Length ; i++ )
            {
                if ( i == del )         continue;

                code_d = Delete_Space( code1[i] );
                if ( code_d.Length == 0 )       continue;

                // The four-space pad depends on i == 0, so when the first field is empty the next
                // field only gets one space.
                sb.Append( Add_Space( code_d , ( i == 0 ? 4 : 1  ) ) );
            }

            code_d = sb.ToString();

            // An empty result is returned as is, so the Substring below never runs on a
            // zero-length string.
            if ( !Convert.ToBoolean( code_d.Length ) )          return code_d ;

            if ( code_d.Substring( code_d.Length - 1 , 1 ) == " " )
                code_d = code_d.Substring( 0 , code_d.Length - 1 );

            return ( code_d );
        }

        /// <summary>
        /// Trims only the space character from both ends, returning as soon as the string becomes
        /// empty so Substring never gets a negative length.
        /// </summary>
        public string Delete_Space( string str )
        {
            if ( !Convert.ToBoolean( str.Length )  )        return str ;

            while ( str.Substring( 0 , 1 ) == " " )
            {
                if ( !Convert.ToBoolean( ( str = str.Substring( 1 , str.Length - 1 ) ).Length ) )     return str ;   
            }

            if ( !Convert.ToBoolean( str.Length )  )        return str ;

            while ( str.Substring( str.Length - 1 , 1 ) == " " )
            {
                if ( !Convert.ToBoolean( ( str = str.Substring( 0 , str.Length - 1 ) ).Length ) )      return str ;   
            }

            if ( !Convert.ToBoolean( str.Length )  )        return str ;

            return ( str );
        }

        public string Add_Space( string str , int no )
        {
            // Appends no spaces at the end of str; no at 0 or below returns str unchanged.
            for ( int  i = 0 ; i < no ; i++ )       str = str.Insert( str.Length , " " );

            return ( str );
        }
        /// <summary>
        /// Counts decimals after dot in the 16-decimal form with trailing zeros removed: 0.25 gives
        /// "0.25", so 2; 1.0 gives "1.", so 0. The F16 text uses the current culture, so a dot that
        /// is not the culture's mark is not found and the result is 0.
        /// </summary>
        public int Get_Decimal_Length( double val , string dot )
        {
            int length = 0;

            // limit the digit.
            string value  = val.ToString( "F16" ).TrimEnd( new char[]{ '0' } );

            int index = value.IndexOf( dot );

            if ( index != -1 ) length = ( value.Substring( index + 1 ) ).Length;

            return length;
        }
        /// <summary>
        /// Builds a custom numeric format: no 3 gives "0.000", no 0 gives "0".
        /// </summary>
        public string Get_Axis_Format_Z( int no )
        {
            string  dot = ".";
            StringBuilder sb = new StringBuilder();

            // Make format
            sb.Append( "0" );
            if ( Convert.ToBoolean( no ) )
            {
                sb.Append( dot );
                for ( int i = 0 ; i < no ; i++ )    sb.Append( "0" );
            }
 
            return sb.ToString();
        }
        public string Get_Axis_Format_F( double value , int no )
        {
            return value.ToString( "F" + no.ToString() );
        }

        /// <summary>
        /// Rounds value by formatting with code and parsing back, e.g. 1.2345 with "F2" gives 1.23;
        /// a failed parse returns 0.
        /// </summary>
        public double Get_Restriction_Value( double value , string code )
        {
            string value_str = value.ToString( code );
            double ans = 0;

            Double.TryParse( value_str , out ans );

            return  ans;
        }

        /// <summary>
        /// Scales by 10^digit, truncates toward zero and adds one step. With 1.234 and 2 digits:
        /// 123 + 1 = 124, giving 1.24; an exact 1.23 also becomes 1.24, and -1.234 becomes -1.22.
        /// </summary>
        public double Get_Roundup_Value( double value , int digit )
        {
            int     i;
            double  base_num = 1.0 ;

            for ( i = 0 ; i < digit ; i++ )         base_num *= MARGIN ;

            double  work_num = (int)( value * base_num ) + 1 ;  

            return  work_num / base_num;
        }

        public void Init_Display_Main()
        {
            // Base and real heights start equal, so Check_Display only resets a height after it
            // has once clamped it.
            m_display_base_height[(int)DISPLAY_INDEX.MAIN] 
            = m_display_real_height[(int)DISPLAY_INDEX.MAIN] = Height ;
        }

        public void Init_Display_Cond()
        {
            if ( m_meas_cond != null )  m_display_base_height[(int)DISPLAY_INDEX.COND] 
            = m_display_real_height[(int)DISPLAY_INDEX.COND] = m_meas_cond.Height ;
        }

        public void Init_Display_Para()
        {
            if ( m_meas_para != null )  m_display_base_height[(int)DISPLAY_INDEX.PARA] 
            = m_display_real_height[(int)DISPLAY_INDEX.PARA] = m_meas_para.Height ;
        }

        /// <summary>
        /// Checks the main window and each open child window against the work area and writes the
        /// height back only when Check_Display reports a new value.
        /// </summary>
        private unsafe void Check_Display_All()
        {
            double  height = Height;
            double  ans;

            if ( !Check_Display( height , (int)DISPLAY_INDEX.MAIN , &ans ) ) Height = ans ;

            if ( m_meas_cond != null )
            {
                height = m_meas_cond.Height ;
                if ( !Check_Display( height , (int)DISPLAY_INDEX.COND , &ans ) ) m_meas_cond.Height = ans ;
            }

            if ( m_meas_para != null )
            {
                height = m_meas_para.Height ;
                if ( !Check_Display( height , (int)DISPLAY_INDEX.PARA , &ans ) ) m_meas_para.Height = ans ;
            }
        }

        /// <summary>
        /// Works out an allowed height and stores it as the real height; returns true when that
        /// value equals the previous one. With a 1040 work area and tolerance 10: 1100 becomes
        /// 1040, a window below 1030 returns to its base height, anything from 1030 to 1050 keeps
        /// the last real height.
        /// </summary>
        private unsafe bool Check_Display( double height , int index , double* ans )
        {
            double  display_height = SystemParameters.WorkArea.Height;
 
            *ans = m_display_real_height[index] ;

            if ( height > (display_height + MARGIN ) )          *ans = display_height;
            else if ( height < (display_height - MARGIN ))      *ans = m_display_base_height[index] ;

            // The caller writes the height only when this is false, so an unchanged result does
            // not resize the window on every tick.
            bool    rtn = ( m_display_real_height[index] == *ans );

            m_display_real_height[index] = *ans;

            return rtn;
        }
        public int Fatal_Multiple()
        {
            // Shows the error, then asks the application to shut down; the negative exit code is
            // returned so the caller's non-zero check ends its loop.
            MessageBox.Show( "A fatal error has occurred. Multiple processes cannot be used at the same time." , FATAL_TITLE ,
                             MessageBoxButton.OK,
                             MessageBoxImage.Error );
            Application.Current.Shutdown();

            return -(int)EXIT_CODE.MULTIPLE ;
        }

        public int Fatal_Timeout()
        {
            MessageBox.Show("The electrical component is in an abnormal condition.!", FATAL_TITLE,
                             MessageBoxButton.OK,
                             MessageBoxImage.Error);
            Application.Current.Shutdown();

            return -(int)EXIT_CODE.TIMEOUT;
        }

        public int Fatal_Filesize()
        {
            MessageBox.Show("The file is abnormal.!", FATAL_TITLE,
                             MessageBoxButton.OK,
                             MessageBoxImage.Error);
            Application.Current.Shutdown();

            return -(int)EXIT_CODE.FILESIZE;
        }

        /// <summary>
        /// Returns true when the user cancels. When setting SelectedPath or showing the dialog
        /// throws, it retries once more with no preset path. On OK the chosen folder, cut by
        /// Limit_Path, goes into code.str.
        /// </summary>
        public bool Load_FolderDialog( CSTRING code )
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            string  lang = DB_LANG_COL[m_config_app[(int)ENUM_APP.CONFIG.MAIN].other.lang_a] ;
            string  str0 = code.str;

            dialog.Description = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.SELECT_FOLDER][lang].ToString();
            dialog.ShowNewFolderButton = false;

            while ( true )
            {
                try
                {
                    dialog.SelectedPath = str0;

                    if ( dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK )  return true ;
                }
                catch
                {
                    str0 = null;
                    continue;
                }

                break;
            }

            code.str = Limit_Path(dialog.SelectedPath) ;        
            
            return false;
        }

        /// <summary>
        /// Returns true when the dialog is not confirmed. A preset path that Path cannot split
        /// makes the catch clear it and show the dialog again. The chosen filter index is written
        /// back through index in both outcomes.
        /// </summary>
        public unsafe bool Load_FileDialog(CSTRING code, string filter, int* index)
        {
            bool ans;

            OpenFileDialog dialog = new OpenFileDialog();
            string lang = DB_LANG_COL[m_config_app[(int)ENUM_APP.CONFIG.MAIN].other.lang_a];
            string str0 = code.str;

            dialog.Title = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.OPEN_FILE][lang].ToString();
            dialog.Filter = filter;
            dialog.FilterIndex = *index;

            while ( true )
            {
                try
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(str0);
                    dialog.FileName = Path.GetFileName(str0);

                    if ( ans = !(bool)dialog.ShowDialog() ) break ;
                }
                catch
                {
                    str0 = null;
                    continue;
                }

                break;
            }

            *index = dialog.FilterIndex;

            // code.str changes only on OK, and is cut by Limit_Path.
            if ( !ans ) code.str = Limit_Path(dialog.FileName) ;

            return ans;
        }

        /// <summary>
        /// Same flow as Load_FileDialog but with a save dialog and the SAVE_FILE title.
        /// </summary>
        public unsafe bool Save_FileDialog(CSTRING code, string filter, int* index)
        {
            bool ans;

            SaveFileDialog dialog = new SaveFileDialog();
            string lang = DB_LANG_COL[m_config_app[(int)ENUM_APP.CONFIG.MAIN].other.lang_a] ;
            string str0 = code.str;

            dialog.Title = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.SAVE_FILE][lang].ToString();
            dialog.Filter = filter;
            dialog.FilterIndex = *index;

            while ( true )
            {
                try
                {
                    dialog.InitialDirectory = Path.GetDirectoryName( str0 );
                    dialog.FileName = Path.GetFileName( str0 );

                    if ( ans = !(bool)dialog.ShowDialog() ) break ;
                }
                catch
                {
                    str0 = null;
                    continue;
                }

                break;
            }

            *index = dialog.FilterIndex;

            if ( !ans ) code.str = Limit_Path(dialog.FileName) ;

            return ans;
        }

        public bool Get_Folder( string wild ,  CSTRING code )
        {
            // Object Instance
            bool        rtn;
            // Works on a copy, so the caller's CSTRING changes only after the dialog returns OK.
            CSTRING     code1 = new CSTRING();

            code1.str = code.str;
            if ( rtn = Load_FolderDialog( code1 ) )  return rtn;

            code.str = code1.str;

            return false;
        }

        public unsafe bool Get_File( string wild ,  CSTRING code , int* index )
        {
            // Object Instance
            bool        rtn;
            // With wild "csv" the filter reads "DataFiles |*.csv|All files |*.*", so filter index
            // 1 is the data type.
            String      str1 = "DataFiles |*." + wild + "|All files |*.*" ;
            CSTRING     code1 = new CSTRING();

            code1.str = code.str;
            if ( rtn = Load_FileDialog( code1 , str1 , index ) )  return rtn;

            code.str = code1.str ;

            return false;
        }

        /// <summary>
        /// Returns true on any read failure, after showing Error_Message; on success the whole text
        /// goes into ans.str.
        /// </summary>
        public bool Get_Read_T(  string code , CSTRING ans )
        {
            bool    rtn = false;

            try
            {
                StreamReader sr = new StreamReader(   code , System.Text.Encoding.GetEncoding( ENCODE ) );

                ans.str = sr.ReadToEnd();
                sr.Close();
            }
            catch
            {
                rtn = true;

                Error_Message();
            }

            return rtn;
        }

        /// <summary>
        /// Returns null and sets *rtn to true on failure, after showing Error_Message.
        /// </summary>
        public unsafe byte[] Get_Read_B( string code , bool* rtn )
        {
            *rtn = false;

            try
            {
                byte[]   file = File.ReadAllBytes( code );
                return file;
            }            
            catch
            {
                *rtn = true;

                Error_Message();

                return null;
            }
        }

        public unsafe bool Set_File( string wild ,  CSTRING code , int* index )
        {
            // Object Instance
            bool        rtn;
            String      str1 = "DataFiles |*." + wild + "|All files |*.*" ;
            CSTRING     code1 = new CSTRING();

            code1.str = code.str;
            if ( rtn = Save_FileDialog( code1 , str1 , index ) )  return rtn;

            code.str = code1.str ;

            return false;
        }

        /// <summary>
        /// Overwrites the file with one line per element; returns true on failure without a
        /// message, leaving the message to the caller.
        /// </summary>
        public bool Set_Write_T(  string code , string[] code1 )
        {
            bool    rtn  = false;

            try
            {
                int     i;
                StreamWriter sw = new StreamWriter(code , false , System.Text.Encoding.GetEncoding( ENCODE ) );

                for ( i = 0 ; i < code1.Length ; i++ )
                    sw.WriteLine( code1[i] );

                sw.Close();
            }
            catch
            {
                rtn = true ;
            }

            return rtn;
        }

        public bool Set_Write_B(  string code , byte[] code1 )
        {
            bool    rtn = false;

            try
            {
                File.WriteAllBytes( code , code1 );
            }            
            catch
            {
               rtn = true ;
            }

            return rtn;
        }

        private string Limit_Path( string path )
        {
            // Keeps at most MAX_LEN.PATH - 1 characters of the chosen path.
            int     file_max = (int)MAX_LEN.PATH - 1 ;
            int     len = path.Length < file_max ? path.Length : file_max ;

            return path.Substring( 0 , len );
        }

        public void    Error_Message()
        {
            // Message text in the application language lang_a, with the file-operation row as body
            // and the evaluation-condition row as caption.
            string  lang = DB_LANG_COL[m_config_app[(int)ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            MessageBox.Show( m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.FILE_OPERATION][lang].ToString() + "(TXT)"  ,
                m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.EVA_CONDITION][lang].ToString() ,
            MessageBoxButton.OK , MessageBoxImage.Question );
        }

        // 筐体から呼ばれる
        public void Set_Target( bool mode )
        {
            TARGET_G.TARGET_G.Set_Target( mode );
        }

        // 画面各所から呼ばれる
        public void Change_Locale( int target )
        {
             // Skips the change when the current locale's decimal string already matches the
             // target's.
             Locale locale = new Locale();

             // Check
             if( locale.Get_Locale_Str_Dot() == locale.Get_Locale_Dot_Str( target ) )          return ;

             // ロケール変更
             locale.Change_Locale( target );
        }

        public void Set_Status( bool busy , bool meas , bool after , bool stylus )
        {
            // Busy flags: sj_s is set by busy or measuring, sj_m also by the post-measurement
            // state, and the stylus flag only when neither measuring nor in that state.
            m_user_control.r_busy_sj_s  = busy || meas;
            m_user_control.r_busy_sj_m  = busy || meas || after ;
            m_user_control.r_meas       = meas ;
            m_user_control.r_stylus     = !meas && !after && stylus ;
        }

        public void Set_Font_Color( bool mode )
        {
            EVALUATION_CONDITION_G.Set_Foreground( mode );    
            PARAM_RESULT_G.Set_Foreground( mode );
        }

        public void Set_File_Name_Sj( string code )
        {
            PORT_G.Set_File_Name_Sj( code );
        }

        public void Set_File_Name_Mem( string code )
        {
            PORT_G.Set_File_Name_Mem( code );
        }

        public void Clear_File_Name_Sj()
        {
            // Clearing the name also puts the remembered serial back into slot 0 through
            // Set_Serial_Code(true).
            PORT_G.Clear_File_Name_Sj();

            Set_Serial_Code( true );
        }

        public bool Check_File_Name_Sj()
        {
            return  PORT_G.Check_File_Name_Sj();
        }

        public void Set_Evaluation_Result_All()
        {
            // The target flag picks slot 0 or 1 for the locale before both result views are
            // redrawn.
            int     target = Convert.ToInt32( m_user_control.r_target );

            Change_Locale( target );

            View_Update_Result_C();
            View_Update_Result_R( true );
        }

        public void Set_If_All()
        {
            Set_If( false ) ;
        }

        public void Spot_Value()
        {
            // Resets the step machine and the update, open and after flags, so the next connection
            // runs Open_All and Connect_One again.
            m_other.step                    = 0;
            m_other.update = m_other.open = m_other.after = false;
        }

        public unsafe int Update_Reload_Main( int value , int index_m , int index_s , int index_c )
        {
            // Sets the request bits, sizes the progress bar from them, reloads, then clears
            // exactly the bits it set, even when the reload failed, so bits other callers set stay
            // pending.
            int       rtn;
            STRUCT_SAVE.PROGRESS_VALUE    prog = new STRUCT_SAVE.PROGRESS_VALUE();

            Set_Cond_Change_All( value , index_m , index_s , index_c );
            Get_Update_No( &prog );
            rtn = Update_Reload( &prog );

            Clear_File_Name_Sj();

            Set_Cond_Change( value , false );

            return  rtn;
        }


        // 画面（+ メモリカード）のみ.
        public unsafe int Update_Reload_Trans_All( bool mode )
        {
            // Reloads the screen, and with mode also writes the app's data back to the instrument.
            // value1 is 68, or 68 | 33 = 101 with mode, and the progress size gains the count of
            // org points to send.
            int     rtn = 0;

            int     target = 0 ;
            STRUCT_SAVE.PROGRESS_VALUE    prog = new STRUCT_SAVE.PROGRESS_VALUE();
            bool    always = false;

            // For Machine_SetMeasCondition_Sj_S_All
            int     value1 = 68 ;
            if ( mode )         { value1 |= 33 ;
                                  prog.size_w = m_org[target].Count; }

            // START | NORMAL makes Machine_GetParaResult_All recreate the result arrays before
            // reading.
            Set_Cond_Change_All( value1 , -1 , (int)MEMORY_CARD_READ.START | (int)MEMORY_CARD_READ.NORMAL , -1 );

            Get_Update_No( &prog );

            // A single pass; each break skips the remaining steps. Without mode, always stays
            // false, so a recalculation only happens when Check_Non_Result_Param reports a missing
            // or non-calculable result.
            while( true )
            {
                if ( mode && Convert.ToBoolean( rtn = Update_Reload_Trans( &always , &prog ) ) )   break;  
  
                if ( !always && !Check_Non_Result_Param() )  break;

                if ( Convert.ToBoolean( rtn = Machine_Recalc() ) )  break;

                if ( Convert.ToBoolean( rtn = Update_Reload( &prog ) ) )    break;
 
                break;
            }

            Clear_File_Name_Sj();

            Set_Cond_Change( value1 , false );

            return rtn ;
        }

        public bool Check_Non_Result_Param()    
        {
            int target = 0;
            // With no org data there is nothing to recalculate, so the answer is false.
            return  Convert.ToBoolean( m_org[target].Count ) ? Check_Result_Noc_Calc() : false ;
        }

        public void Pre_MeasResult( int target )
        {
            m_spot[target].result = ChainParaResultSel( target );
        }

        // 解析条件を、本体より再取得する場合に必要.
        private string ChainParaResult( string code , int judge )
         {
            // Null or empty result text gives "". Otherwise it is the text, the judge word when
            // judge is non-zero, and a newline; judge 3 turns "Ra 1.2" into "Ra 1.2 +NG\n".
            string  rtn = "" ;

            if ( code == null )                 return rtn;
            if ( !Convert.ToBoolean( code.Length) )   return rtn;

            string str1 = Convert.ToBoolean( judge ) ? " " + STR_PARARESULT_JUDGE[judge - 1] : ""  ;
            
            rtn = ( code + str1 + "\n" );

            return rtn;
        }

        public bool Get_Chart_Paper()
        {
            // IsChecked is a nullable bool; comparing with true turns the indeterminate null into
            // false.
            return  PAPER_G.LETTER_R.IsChecked == true;       // 相当な注意が必要。下位と書くとtrueが返ってくる。
        }

        public bool Get_Chart_Large()
        {
            return  GRAPH_G.LARGE_R.CHECKBOX.IsChecked == true ;      // 相当な注意が必要。下位と書くとtrueが返ってくる。
        }

        public bool Get_Chart_BacAdc()
        {
            return GRAPH_G.BAC_ADC_R.IsChecked == true ;      // 相当な注意が必要。下位と書くとtrueが返ってくる。
        }
 
        public void Init_Comment()
        {   
            // Default comment texts come from the report language lang_r, not the application
            // language lang_a.
            string  lang = DB_LANG_COL[m_config_app[(int)ENUM_APP.CONFIG.MAIN].other.lang_r] ;

            m_config_app[(int)ENUM_APP.CONFIG.MAIN].comment_t.str0 = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.COMMENT_TITLE][lang].ToString();
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].comment_t.str1 = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.COMMENT_GENERAL][lang].ToString();
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].comment_t.str2 = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.COMMENT_SHAPE][lang].ToString();
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].comment_t.str3 = m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.COMMENT_SURFACE][lang].ToString();
        }
 
         // 複数のパラメータの計算結果として...
        public int GetCutIndex( int index)
        {
            // Linear search of CUT_PARAM; RMR gives 2, a parameter without sub-results gives -1.
            for( int i = 0 ; i < CUT_PARAM.Length ; i++ )
            {
                 if ( index == CUT_PARAM[i] )       return i ;
            }

            return -1;
        }

        /// <summary>
        /// Compares the instrument's unit, decimal and language settings and its conditions with
        /// slot 0 and reloads when either differs. A base-only change requests 101 with START; a
        /// condition change requests 127 with START | NORMAL, which also recreates the result
        /// arrays. Nothing changed returns 0.
        /// </summary>
        public unsafe int Check_Change_Base_All()
        {
            int rtn;

            bool base_mode;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Base( &base_mode ) ) )       return rtn;

            bool cond;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Condition( &cond ) ) )       return rtn;

            if ( !( base_mode | cond )  )       return rtn;

            int    value = cond ? 127 : 101 ;
            int index_s  = cond ? ( (int)MEMORY_CARD_READ.START | (int)MEMORY_CARD_READ.NORMAL ) : (int)MEMORY_CARD_READ.START ;

            if ( Convert.ToBoolean( rtn = Update_Reload_Main(  value , -1 , index_s , -1 ) ) )   return rtn;

            return rtn;
        }

       public void Set_Wait_App( bool mode )
       {
            // Set Value
            m_user_control.r_wait_app = mode ;
            // Publishes the flag in shared memory under this app's port, so other processes can
            // see it.
            m_share.Write_Status( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port , ( int )SHARE_INFO.WAIT , mode , 1 );
       }

       public void Set_Busy_App( bool mode )
       {
            // Set Value
            m_user_control.r_busy_app = mode ;
            m_share.Write_Status( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port , ( int )SHARE_INFO.PORT , mode , 1 );
       }

       public void Set_Busy_Func( bool mode )
       {
            // Set Value
            m_other.busy = mode ;
            m_share.Write_Status( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port , ( int )SHARE_INFO.FUNCTION , mode , 1 );
       }

       /// <summary>
       /// Restarts the sync timer only when nothing is busy; Check_Syncro_All stops it again on its
       /// tick, so each call gives at most one sync pass.
       /// </summary>
       public void Start_Syncro()
       {
            // 再起動
            m_timer_s.Stop();

            // 外部処理待機
            if ( Check_Busy_All() ) return ;

            // 再起動
            m_timer_s.Start();
       }

        // 同期
       public int Check_Syncro_All( bool mode )
       {
            // 再起動
            m_timer_s.Stop();

            // 外部状態待機
            if( Check_Busy_Wait() )      return 1 ;

            // Return values: 1 while child-window edits or reload bits are pending, 0 when mode is
            // set or the instrument side is busy or disconnected, otherwise 2 when
            // Check_Change_Base_All reports an error and 0 when it succeeds.
            if ( mode )                  return 0;
              
            if( Check_Syncro_Sj() )      return 0 ;

            return Convert.ToBoolean( Check_Change_Base_All() ) ?  2 : 0 ;
       }

        public bool Check_Busy_All()
        {
            return ( Check_Busy_Semi() || Check_Busy_S() );
        }

        public bool Check_Diseble_File() 
        {
                bool target = m_user_control.r_target;
                bool  sj    = Check_File_Name_Sj();

                return  target || sj;
        }

        public string    Get_Port_Name()
        {
            return PORT_G.PORT_G.Get_Port_Name();
        }

        // 再計算
        public unsafe int Set_Interval_Motif( double value )
        {
            // Clamps value to the instrument's traverse range, stores it as a float in slot 0 and
            // sends it. The stored value stays even when sending fails.
            int    rtn;
            int     target = 0;
            double  min = FloatToDouble(m_meas[target].tra.min) ; 
            double  max = FloatToDouble(m_meas[target].tra.max);

            if ( value < min ) value = min ;
            if ( value > max ) value = max ; 

            // Transverse Length
            m_meas[target].eva.eva.any_tra = (float)value;

            if ( Convert.ToBoolean( rtn = Sj_SetEvaCondition_T( m_meas[target].eva.eva.any_tra ) )  )   return rtn ;

            return rtn;
        }

        // RECALC
        public void Machine_ClearData()
        {
            // Empties the profile arrays and the org point list of slot 0.
            int     target = 0;

            Data_Clear( target );
            m_org[target].Clear();

        }

        // GET DATA STR
        private unsafe int Machine_GetMeasData_All( int* offset)             // Get_Read_Meas3DInfo
        {
            // Returns the first non-zero code of Machine_GetMeasData, or 0.
            int   rtn;

            if ( Convert.ToBoolean( rtn = Machine_GetMeasData( offset ) ) )        return rtn;

            return rtn;
        }


        /// <summary>
        /// For each of three data kinds, asks the count, allocates an array of exactly that size
        /// and fills it. offset runs on across all three, so the progress bar moves continuously.
        /// </summary>
        private unsafe int Machine_GetMeasData(  int* offset )
        {
            int     target = 0;
            int     data_size , rtn;

            if (Convert.ToBoolean(rtn = Sj_GetMeasData_No( (int)STRUCT_MEASDATA_MODE.MEAS    , (int)STRUCT_MEASDATA_AQ.PROF , &data_size )))
                return rtn;
            m_data[target].eva = new float[data_size];

            // Zero-length arrays are skipped because GetMeasData pins data[0], which would throw
            // on an empty array.
            if ( Convert.ToBoolean( m_data[target].eva.Length ) )
                if ( Convert.ToBoolean( rtn = GetMeasData( (int)STRUCT_MEASDATA_MODE.MEAS , (int)STRUCT_MEASDATA_AQ.PROF , m_data[target].eva , offset ) ) )
                    return rtn;

            // ADC : Original data  3D
            if (Convert.ToBoolean(rtn = Sj_GetMeasData_No( (int)STRUCT_MEASDATA_MODE.HIST    , (int)STRUCT_MEASDATA_AQ.PROF , &data_size )))
                return rtn;
            m_data[target].adc = new float[data_size ];

            if ( Convert.ToBoolean( m_data[target].adc.Length ) )
                if ( Convert.ToBoolean( rtn = GetMeasData( (int)STRUCT_MEASDATA_MODE.HIST , (int)STRUCT_MEASDATA_AQ.PROF , m_data[target].adc , offset ) ) )
                    return rtn;

            // BAC : 3D
            if (Convert.ToBoolean(rtn = Sj_GetMeasData_No( (int)STRUCT_MEASDATA_MODE.HIST, (int)STRUCT_MEASDATA_AQ.TRAN, &data_size )))
                return rtn;
            m_data[target].bac = new float[data_size];

            if ( Convert.ToBoolean( m_data[target].bac.Length ) )
                 if ( Convert.ToBoolean( rtn = GetMeasData( (int)STRUCT_MEASDATA_MODE.HIST, (int)STRUCT_MEASDATA_AQ.TRAN, m_data[target].bac , offset ) ) )
                      return rtn;
             
            return rtn;
        }

        /// <summary>
        /// Reads in chunks: the array is pinned at the next free index and the library reports how
        /// many values it wrote. With 1000 values in chunks of 400, work_size goes 400, 800, 1000.
        /// </summary>
        private unsafe int GetMeasData( int mode , int item , float[] data , int* offset )
        {
            int  val1 , rtn;
            int  work_size = 0 ; 

            do
            {
                fixed ( float* atr2 = &data[work_size]) {

                    if ( Convert.ToBoolean( rtn = Sj_GetMeasData_Data( mode , item , atr2 , &val1 ) ) )        return rtn;
                }

                // A zero-length chunk would never end the loop, so it is treated as fatal:
                // Fatal_Multiple shuts the application down and its code becomes rtn.
                if ( val1 == 0 ) { rtn = Fatal_Multiple();  break; }

                work_size += val1 ;
 
                Update_Progress( work_size + *offset );

            } while ( work_size < data.Length );
      
            *offset += work_size ;

            return rtn;
        }

        // SIZE
        private unsafe int Machine_GetMeasOrg_All( int* offset )               // Get_Read_Meas3DInfo
        {
            // Reads the instrument's measurement date and fetches the org points only when it
            // differs from slot 0's date, storing the new date first.
            int rtn , target = 0 ;
            bool update;
            StructDll.MEAS_DATE date = new StructDll.MEAS_DATE();


            if ( Convert.ToBoolean( rtn = Machine_Compare_Date( &update , &date ) ) )     return rtn;

            if ( !update )      return rtn;

            m_meas[target].date = date;

            if ( Convert.ToBoolean( rtn = Machine_GetMeasOrg( offset ) ) )        return rtn;

            return rtn;
        }

        // ORG DATA
        private unsafe int Machine_GetMeasOrg( int* offset )               
        {
            // The library gets a 100-float buffer, so each chunk it returns must fit in 100
            // values; a negative count ends the read.
            int target = 0, k ,rtn;
            int data1;
            float[] org = new float[ 100 ];

            //  Save the data of the XYZ coordinate system data as a table format.
            m_org[target].Clear();

            if ( Convert.ToBoolean( rtn = Sj_GetMeasData_Clear() ) )        return rtn;

 
            while( true )
            {
                fixed ( float* hoge = &org[0] )  {

                    if ( Convert.ToBoolean( rtn = Sj_GetMeasData_Org( hoge , &data1 , false ) ) )        return rtn ;
                    if ( data1 < 0 )    break;
                }

                for ( k = 0 ; k < data1 ; k++)          m_org[target].Add( org[ k ] );

                *offset += data1 ;
                Update_Progress( *offset );
            }

            return rtn ;
  
        }

        private int Clear_Meas_Org()
        {
            // Clears the app's point list and the library's copy, so the next read starts empty.
            int     rtn;

            int     target = 0;

            // Clear
            m_org[target].Clear();

            if ( Convert.ToBoolean( rtn = Sj_GetMeasData_Clear() ) )            return rtn;

            return rtn;
        }

        /// <summary>
        /// Sends m_org in chunks of at most 496 values after announcing the total count. 1200
        /// points go as 496, 496 and 208. With an empty list the do-while still sends one empty
        /// chunk.
        /// </summary>
        private unsafe int Set_Meas_Org( STRUCT_SAVE.PROGRESS_VALUE* prog )
        {
            int rtn , k ,size;

            int target = 0 ;
            int data1 = 0;

            int     org = m_org[target].Count;

            if ( Convert.ToBoolean( rtn = Sj_SetMeasData_Org_Clear( org ) ) )      return rtn;

            // For the display of the setting status bar.
            Init_Progress( (*prog).size_w + (*prog).size_r , (*prog).offset );
            do
            {
                size = org - data1;

                if ( size > 496 ) size = 496 ;

                float[] value = new float[ size ];

                for ( k = 0 ; k < size ; k++) value[ k ] = m_org[target][ data1++ ] ;

                if ( Convert.ToBoolean( rtn = Sj_SetMeasData_Org_Data( value ) ) )      break;

                (*prog).offset += size ;
                Update_Progress( (*prog).offset );
            } while ( data1 < org );

            // For the display of the setting status bar.
            End_Progress();


            return rtn;

        }

        // タイマー(1000msec)
        public void   SetupTimerInterval_B( System.Windows.Threading.DispatcherTimer timer  )
        {
            // Sets the interval only; CheckTimer_B starts the timer when a command must wait.
            timer.Interval = TimeSpan.FromSeconds( TIMER_INTERVAL_B / 1000.0 );
        }

        /// <summary>
        /// Returns true, and starts the timer, while Check_Syncro_All reports pending work (1); the
        /// caller then waits for the tick. A result of 2 counts as not busy.
        /// </summary>
        public bool CheckTimer_B( System.Windows.Threading.DispatcherTimer timer, bool mode )
        {
            bool  busy = Check_Syncro_All( mode ) == 1 ;
            
            // Publishes the waiting state to other processes whether or not the command is
            // deferred.
            Set_Wait_App( busy );

            if ( !busy )        return false;
           
            timer.Start();
  
            return true;
        }

        /// <summary>
        /// Each tick stops the timer and checks again, so a deferred command is retried every
        /// interval until nothing is pending.
        /// </summary>
        public bool EventTimer_B( System.Windows.Threading.DispatcherTimer timer, bool mode )
        {
            timer.Stop();

            return  CheckTimer_B( timer , mode );

        }

        public void EndTimer_B( System.Windows.Threading.DispatcherTimer timer )
        {
            timer.Stop();

        }

        // タイマー終了
        private void    EndTimer_All()
        {
            // Stops timers P, R and S; m_timer is not stopped here.
            EndTimer_P();
            EndTimer_R();
            EndTimer_S();
        }

        // タイマー開始(500msec)
        private void    SetupTimer_R()
        {
            // Adds the tick handler, so this must run only once; a second call would add a second
            // handler and double every tick.
            SetupTimerInit_R();

            SetupTimerInterval_R();

            m_timer_r.Start();
        }

        // タイマー再停止(500msec)
        private void    StopTimer_R()
        {
            m_timer_r.Stop();
        }

        // タイマー再開始(500msec)
        private void    StartTimer_R()
        {
            // Recomputes the interval before restarting, so it follows the current measurement
            // step: 500 ms at step 0, 100 ms otherwise.
            SetupTimerInterval_R();

            m_timer_r.Start();
        }

        private void    SetupTimerInit_R()
        {
            m_timer_r.Tick += new EventHandler(MyTimerMethod_R);
        }

        private void    SetupTimerInterval_R()                  
        {
            // Any non-zero step picks index 1, the faster interval.
            bool   target = Convert.ToBoolean( m_other.step );
            m_timer_r.Interval = TimeSpan.FromSeconds(TIMER_INTERVAL_R[ Convert.ToInt32( target ) ] / 1000.0);
        }

        // タイマー終了
        private void    EndTimer_R()
        {
            m_timer_r.Stop();
        }

        // タイマー開始(100msec)
        private void    SetupTimer_P()
        {
            // Timer_Event_P stops this timer on its first tick, so it acts as a one-shot delay.
            m_timer_p.Tick += new EventHandler(MyTimerMethod_P);
            m_timer_p.Interval =  TimeSpan.FromSeconds(TIMER_INTERVAL_P / 1000.0 );
            m_timer_p.Start();
        }

        // タイマー終了
        private void    EndTimer_P()
        {
            m_timer_p.Stop();
        }

        // タイマー開始(500msec)
        private void    SetupTimer_S()
        {
            // Not started here; Start_Syncro starts it and Check_Syncro_All stops it.
            m_timer_s.Interval = TimeSpan.FromSeconds(TIMER_INTERVAL_S / 1000.0);
            m_timer_s.Tick += new EventHandler(MyTimerMethod_S);
        }

        // タイマー終了
        private void    EndTimer_S()
        {
            m_timer_s.Stop();
        }

        // Talble初期設定
        private void Init_DataTable()
        {
            // Must run before Deploy_DataTable, which adds columns and rows to the table created
            // here.
            m_dt = m_ds.Tables.Add(DATABASE_NAME) ;
        }
 

        // データロード
        private void Load_DataTable_All()
        {
            // Loads the XML into a scratch table, then copies it into m_dt in fixed row and column
            // order.
            DataTable dt = new DataTable();

            Load_DataTable( dt );
            Deploy_DataTable( dt  );
        }
        private void Load_DataTable( DataTable dt )
        {
            // Example result: the executable's folder followed by "\Language_app.xml".
            string path = GetCurrentAppDir()+"\\"+ LANG_FILE_NAME +"_"+ DATABASE_NAME + "."+ LANG_FILE_EXT ;

            // Any read failure is ignored; the scratch table then stays empty and every cell of
            // m_dt becomes "".
            try
            {
                StreamReader read = new StreamReader( path , Encoding.Unicode );
                dt.Clear();

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTD processing is prohibited and no resolver is set, so the XML cannot pull in
                // external entities.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using ( XmlReader xml = XmlReader.Create( read , settings ) )  dt.ReadXml( xml );

                read.Close();
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Adds the Id and language columns, then one row per static index, filled from the loaded
        /// row whose Id equals the row number. Running it twice on m_dt would add duplicate
        /// columns, which DataTable rejects.
        /// </summary>
        private void Deploy_DataTable(DataTable dt )
        {
            int max_row = (int)STRUCT_APP.APP_STATIC_INDEX.MAX_INDEX;
            int max_col = (int)STRUCT_APP.APP_LANG_INDEX.LANG_MAX;

            // Column Name
            m_dt.Columns.Add(ID, System.Type.GetType("System.String"));
            for (int i = 0; i < max_col; i++) m_dt.Columns.Add(DB_LANG_COL[i], System.Type.GetType("System.String"));

            // Write Data
            for (int i = 0; i < max_row; i++)
            {
                m_dt.Rows.Add(new object() { });

                // Rows at or beyond the loaded row count are added but not filled.
                if (i >= dt.Rows.Count)  continue;

                // Write Data In a row
                DataRow[] dr = dt.Select( ID + "='" + i + "'" );     // Add Space

                // Cells are copied by position, so the loaded table must have Id first and the
                // languages in DB_LANG_COL order.
                for (int j = 0; j < m_dt.Rows[i].ItemArray.Length; j++)
                {
                    // ID = iの検索結果
                    m_dt.Rows[i][j] = ( dr.Length != 0 ) ? dr[0][j] : "" ;
                }
            }
        }

        // App-Domainは一つのためNullreiffで落ちる。タイミングの調整が必要。
        private string GetCurrentAppDir()
        {
            // Folder of the running assembly, used for the language file.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        // 言語設定はデータロード後
        private void Init_Language_Save()
        {
            // memory
        }

        public void Init_Language_All()
        {
            // The table must be loaded before the comment defaults and control texts, which both
            // read m_dt.
            Init_Language_Save();   // memory

            Load_DataTable_All(); 
            Init_Comment_All();
            Change_Language_App_All();
        }

        private void Init_Comment_All()
        {
            // The comment flag is part of the saved settings, so defaults are written only the
            // first time and user text survives later starts.
            if ( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.comment ) return ;

            // Comments initial setting
            Init_Comment();

            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.comment = true ;
        }

        private void EndTimer_Peri_All()
        {
            // Tells each panel to stop its own timers during Finish.
            EVALUATION_FILE_G.Finished();
            CONTROLER_G.Finished();
            MEMORY_G.Finished();
            TARGET_G.TARGET_G.Finished();
            MEASURE_G.Finished();
            PORT_G.PORT_G.Finished();
        }

        private void Change_Language_App_All()
        {
            // Relabels this window, then every panel that has its own language handler.
            Change_Language_App();
            EVALUATION_CONDITION_G.Change_Language_App();
            PARAM_RESULT_G.Change_Language_App();
            EVALUATION_FILE_G.Change_Language_App();
            CONTROLER_G.Change_Language_App();
            MEMORY_G.Change_Language_App();
            TARGET_G.TARGET_G.Change_Language_App();
            MEASURE_G.Change_Language_App();
            PRINT_G.Change_Language_App();
            GRAPH_G.Change_Language_App();
            PAPER_G.Change_Language_App();
            PORT_G.Change_Language_App();
        }

        private void Change_Language_App()
        {
            // Labels for the option commands, taken from the application language column.
            string  lang = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            REPORT_T.Header = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.OPTION ][lang].ToString();

            PRINT_PRINT_R.text = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.PRINT_PRINTER ][lang].ToString();
            PRINT_PREVIEW_R.text = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.PRINT_PREVIEW ][lang].ToString();
            DATA_EXPORT_R.text = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.PRINT_EXPORT ][lang].ToString();
            CHANGE_LANG_R.text = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.PRINT_LANGUAGE ][lang].ToString();
            SET_COMMENT_R.text = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.PRINT_COMMENT ][lang].ToString();
            APP_FINISH_R.text = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.PRINT_FIN ][lang].ToString();
        }

        /// <summary>
        /// Joins all installed printer names with commas and splits them again; with printers "A"
        /// and "B" the result is ["A", "B"].
        /// </summary>
        public string[]   Get_Printer_Name()
        {
            string     printername = "";

            foreach (string printName in System.Drawing.Printing.PrinterSettings.InstalledPrinters )		        //コンピュータで認識しているプリンタ名の取得.
                printername = printername + printName + "," ;																//名称の合わせ.

            string[]   ret = ( printername.Substring( 0 , printername.Length-1 ) ).Split(',') ;				        //コンバセで分割して配列にする.

            return ret;												                                                    //呼び出し元に返す.
        }

        private bool Init_Dll()
        {
            CHECK_DLL m_check_dll = new CHECK_DLL();

            // A true result makes Init_Pre stop before language loading and timer set-up.
            return m_check_dll.Check_Dll();
        }

        private void Init_Share()
        {
            // Starts the shared-memory channel used by all Write_Status calls.
            m_share.Start();
        }

        private void Share_Close()
        {
            // Announces the port closed to other processes before releasing the shared memory.
            m_share.Close_Port( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port );
            m_share.Fin();
        }

        private void Init_Font_Color()
        {
            Set_Font_Color( true );
        }

        private  void Pre_Run()
        {
            PORT_G.PORT_G.Start_Combo();
        }
 
        private  void Port_Search()
        {
            PORT_G.PORT_G.Refresh_Combo();
        }

        private void Check_Monitor()
        {
            // Another process can request a start through the shared memory; the START bit starts
            // a measurement here and is then cleared so it runs once.
            int     action = m_share.Read_Action( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port );

            if ( Convert.ToBoolean( action & (int)ACTION_INFO.START ) )
            {
                MEASURE_G.MeasStart();

                m_share.Clear_Action( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port , (int)SHARE_INFO.ACTION );
            }
        }

        /// <summary>
        /// Opens the connection once: skips when already open or when the port panel is already
        /// connected, opens the library, lets the panel list found instruments, records the
        /// interface, announces the port, opens it and initializes the panels. m_other.open is set
        /// only at the end, so any early return makes the next R tick try again.
        /// </summary>
        private unsafe void Open_All()
        {
            if ( m_other.open  )             return;

            // 既に接続中か確認する
            if ( PORT_G.PORT_G.Check_Enable() )       return;

            // Connect
            bool  status;
            bool  connect;

            if ( Convert.ToBoolean( Sj_Open( &status , &connect ) ) )     return;

            // 接続可能な筐体の探索（通信ポートへのポートへのカード後紐づけ）
            if ( status )               PORT_G.PORT_G.Progress_Combo();

            // 失敗した時、再検索.
            if ( !connect )             return;

            // 次回接続用に保存
            Set_If( true ) ;

            // 他のプロセスへ情報を送信
            m_share.Open_Port( m_config_app[ ( int )ENUM_APP.CONFIG.MAIN].main.port  );

            // 通信ポートに接続
            if (  PORT_G.PORT_G.Open_Combo() )       return;

            // 接続できた時のみ...
            // 外部プロセスの確認
            Init_Check_App( true );                         // 外部初期化
            
            // 引き渡し
            Peri_Port();

            // 設定を一回のみに.
            m_other.open = true;
        }

        /// <summary>
        /// Disconnects, switches the port panel back to searching and, when a connection existed,
        /// resets the panels and announces the port closed. Spot_Value then resets the step machine
        /// and flags.
        /// </summary>
        private void Close_All()
        {
            // 切断
            Sj_Close();

            // 通信ポートを再検索に切り替える
            PORT_G.PORT_G.Close_Combo();

            // 接続中
            if ( m_user_control.r_connect )
            {
                Init_Check_App( false );                        // 外部初期化
 
                Peri_Port();

                // 他のプロセスに情報を送信
                m_share.Close_Port( m_config_app[ ( int )ENUM_APP.CONFIG.MAIN].main.port  );
            }

            // 切断後、再検索用に保存
            Set_If( false ) ;

            // Update Value
            Spot_Value();
        }

        // Reconnect Value
        private void Set_If( bool connect )
        {
            // r_if is 0 when disconnected; when connected it is 1 for port 0 and 2 for any other
            // port value, including -1.
            m_user_control.r_connect = connect;
            m_user_control.r_if = connect ? Convert.ToInt32( Convert.ToBoolean( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port )) + 
                                                1 : 0 ;
        }

        // 外部との整合
        private void Init_Check_App( bool mode )
        {
            // Lets the memory and target panels re-check their state after connecting (true) or
            // disconnecting (false).
            MEMORY_G.Init_Check_All( mode ) ;
            TARGET_G.TARGET_G.Init_Check_All( mode ) ;
        }

        /// <summary>
        /// Runs once per connection: reads the fixed instrument data, reloads everything, shows the
        /// firmware version and remembers the serial. If_Error clears m_other.update on a busy
        /// reply, so a busy instrument makes this run again on a later idle tick.
        /// </summary>
        private void    Connect_One()
        {
            // Check
            if ( m_other.update )  return ;

            // Set / Get Data               // Initial Start
            int target = 0;

            // Enables slot 0, so the Get_Unit_ and Get_Title_ helpers stop returning empty
            // strings.
            m_spot[target].enable = true;
 
            if ( Convert.ToBoolean( Machine_GetBaseCondition_One() ) )       return;
   
            if ( Convert.ToBoolean( Update_Reload_Main( (int)STRUCT_CALLBACK.ALL , -1 , (int)MEMORY_CARD_READ.START | (int)MEMORY_CARD_READ.NORMAL , -1 ) ) )      return;

            Set_FwVersion();

            Set_Serial_Code( false );
      
            m_other.update = true;
        }

        /// <summary>
        /// With mode, copies the remembered serial into slot 0; without, remembers slot 0's serial.
        /// A serial of 0 is never copied in either direction.
        /// </summary>
        private void Set_Serial_Code( bool mode )
        {
            int     target = 0;

            if ( mode )
            {
                if ( Convert.ToBoolean( m_other.ser_code ) )     m_meas[target].ser_code = m_other.ser_code ;

                return ;
            }

            if ( Convert.ToBoolean( m_meas[target].ser_code ) )      m_other.ser_code = m_meas[target].ser_code ;
        }

        private void Peri_Visibility( bool mode )
        {
             // Shows or collapses the main window and every open child window together.
             System.Windows.Visibility  visibility = mode ? Visibility.Visible : Visibility.Collapsed ;

            this.Visibility = visibility;
            if ( m_meas_cond != null ) m_meas_cond.Visibility = visibility;
            if ( m_meas_para != null ) m_meas_para.Visibility = visibility;
            if ( m_comment != null )   m_comment.Visibility   = visibility;
        }

        private void    Peri_Port()
        {
            // Passes the new connection state on to each open child window.
            if ( m_meas_cond != null ) m_meas_cond.Init_Comm_All();
            if ( m_meas_para != null ) m_meas_para.Init_Comm_All();
            if ( m_comment != null )   m_comment.Init_Comm_All();
        }

        private void    Peri_Close()
        {
            if ( m_meas_cond != null ) m_meas_cond.Close();
            if ( m_meas_para != null ) m_meas_para.Close();
            if ( m_comment != null )   m_comment.Close();
        }

        private void Key_Close()
        {
            if ( m_meas_cond != null ) m_meas_cond.Key_Close_All();
            if ( m_meas_para != null ) m_meas_para.Key_Close_All();
            if ( m_comment != null )   m_comment.Key_Close_All();
        }

        private void Peri_Set_View()
        {
            if ( m_meas_cond != null ) m_meas_cond.Set_View_All();
            if ( m_meas_para != null ) m_meas_para.Set_View_All();
            if ( m_comment != null )   m_comment.Set_View_All();
        }

        private void Peri_Close_View()
        {
            if ( m_meas_cond != null ) m_meas_cond.Close();
            if ( m_meas_para != null ) m_meas_para.Close();
            if ( m_comment != null )   m_comment.Close();
        }

        /// <summary>
        /// Copies the main window's state, so minimizing or maximizing affects all child windows.
        /// </summary>
        private void Window_Size_Changed()
        {
            if ( m_meas_cond != null ) m_meas_cond.WindowState = this.WindowState;   
            if ( m_meas_para != null ) m_meas_para.WindowState = this.WindowState;   
            if ( m_comment != null )   m_comment.WindowState   = this.WindowState;   
        }
 
        private void Cond_View_Update()
        {
            if ( m_meas_cond != null ) m_meas_cond.View_Update();   
        }

        private void Para_View_Update( bool mode )
        {
            if ( m_meas_para != null ) m_meas_para.View_Update( mode );    
        }

        private void Peri_Language()
        {
            // Relabels the main window and panels before the child windows.
            Change_Language_App_All();

            if ( m_meas_cond != null ) m_meas_cond.Change_Language();
            if ( m_meas_para != null ) m_meas_para.Change_Language();
            if ( m_comment != null )   m_comment.Change_Language();
        }

        private void EndTimer_Peri()
        {
            EndTimer_Peri_All();

            if ( m_meas_cond != null ) m_meas_cond.Finished();
            if ( m_meas_para != null ) m_meas_para.Finished();
        }

        private unsafe int  Get_Status_All( int* status )
        {
            int     rtn;
 
            // Reads the status word; the COMP_STYLUS bit is inverted before returning, so callers
            // see it set when the library reported it clear.
            if ( Convert.ToBoolean( rtn = Sj_GetStatus( status , true ) ) )      return rtn;

            if ( Convert.ToBoolean( *status & (int)STATUS_INFO.COMP_STYLUS ) ) *status &= ~(int)STATUS_INFO.COMP_STYLUS ;
            else  *status |= (int)STATUS_INFO.COMP_STYLUS ;

            return  rtn;
        }

        private void    Set_FwVersion()
        {
            int     k;
            int     target = 0;

            // Convert
            string  ver1 = m_major[target].ver;
            // Cuts the firmware version text to MAX_LEN.VERSION characters.
            k = ver1.Length < (int)MAX_LEN.VERSION ? ver1.Length : (int)MAX_LEN.VERSION ;
            FW_VERSION.Text = ver1.Substring( 0  , k ) ;

        }

        /// <summary>
        /// Counts the reads the pending request needs, for the progress bar: all parameter results
        /// when COND is set with index_m -1, eva_no plus 200 for EVA, and meas_no for PARA.
        /// </summary>
        private unsafe void    Get_Update_No( STRUCT_SAVE.PROGRESS_VALUE* prog )
        {
            int     target = 0;

            (*prog).size_r = 0 ;

            if ( Convert.ToBoolean( m_update.change & (int)STRUCT_CALLBACK.COND ) ) 
            {
                (*prog).size_r += m_update.index_m == -1 ? (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL : 0 ;
            }

            if ( Convert.ToBoolean( m_update.change & (int)STRUCT_CALLBACK.EVA ) ) 
            {
                (*prog).size_r += m_major[target].eva_no + 200 ;
            }

            if ( Convert.ToBoolean( m_update.change & (int)STRUCT_CALLBACK.PARA ) ) 
            {
                (*prog).size_r += m_major[target].meas_no ;
            }
        }

        private void Set_Update_Result()
        {
            // A condition reload rebuilds the display text of the results for slot 0.
            if ( Convert.ToBoolean( m_update.change & (int)STRUCT_CALLBACK.COND ) ) Machine_Pre_MeasResult();
        }

        private void    View_Update_Result()
        {
            // Bit 32 of the request redraws the condition text, bit 64 the result text.
            if ( Convert.ToBoolean( m_update.change & 32 ) ) View_Update_Result_C();

            if ( Convert.ToBoolean( m_update.change & 64 ) ) View_Update_Result_R( false );
 
        }

        private void  View_Update_Result_C()
        {
                EVALUATION_CONDITION_G.Set_Evaluation_Text_All();
                Cond_View_Update();
        }

        private void  View_Update_Result_R( bool mode )
        {
                PARAM_RESULT_G.Set_Result_Text();
                Para_View_Update( mode );
        }

        private int Update_Reload_Meas( bool mode )     
        {
            int     rtn;

            // Requests the MAIN set, without the PARA bit when mode is true.
            int     value = (int)STRUCT_CALLBACK.MAIN ;
            if ( mode ) value &= ~(int)STRUCT_CALLBACK.PARA;

            if ( Convert.ToBoolean( rtn = Update_Reload_Main( value , -1 , (int)MEMORY_CARD_READ.START | (int)MEMORY_CARD_READ.NORMAL , -1 ) ) )   return rtn ;

            return rtn;
        }

        /// <summary>
        /// Reads what m_update asks for, then rebuilds the result text and redraws; on a read error
        /// the rebuild and redraw are skipped.
        /// </summary>
        private unsafe int Update_Reload( STRUCT_SAVE.PROGRESS_VALUE* prog )
        {
            int  rtn;

            // 舞台裏処理
            if ( Convert.ToBoolean( rtn = Get_Update_Data( prog )  ))             return rtn;

            //  評価結果を取り込む（改変）
            Set_Update_Result();

            // 画面更新
            Update_Result();
 
            return rtn;
        }

        private void    Update_Result()
        {
            int target = 0;

            // Uses slot 0's locale before the views format any numbers.
            Change_Locale( target );

            // 画面更新
            View_Update_Result();
           
        }

        private void Set_Cond_Change_All( int value , int index_m , int index_s , int index_c )
        {
            // Stores which parameter and which read flags the reload uses, then sets the bits;
            // callers clear the bits with Set_Cond_Change(value, false).
            m_update.index_m    = index_m;
            m_update.index_s    = index_s;
            m_update.index_c    = index_c;

            Set_Cond_Change( value , true );
        }

        // 変更の事前準備(イベント前)
        private void Set_Cond_Change( int value , bool mode )
        {
            // Sets or clears only the given bits; while any bit is set, Check_Busy_C reports busy.
            if( mode )  m_update.change |= value ;
            else        m_update.change &= ~value ;
        }

        // Library IO
        private unsafe int    Update_Reload_Trans( bool* update , STRUCT_SAVE.PROGRESS_VALUE* prog )
        {
            // Writes the app's conditions to the instrument when they differ and, if the serial or
            // date changed or anything was written, also sends the org points and the date.
            // *update reports whether either happened.
            int    rtn;

            int     target = 0;

            bool update1 = false ;
            bool cond;

            if ( Convert.ToBoolean( rtn = Machine_Compare_Date_All( &cond  ) ) )       return rtn;


            StructDll.MEAS_DATE date = new StructDll.MEAS_DATE();
            // The date is saved first, because writing conditions can change slot 0's date, and is
            // put back right after.
            date = m_meas[target].date;

            if ( Convert.ToBoolean( rtn = Machine_SetMeasCondition_Sj_S_All( &update1 ) ) )    return rtn;

            // 測定コンディションで修正された測定日付を上書する.
            m_meas[target].date = date;
                    
            if ( !( *update = ( cond | update1 ) ) )             return rtn;
     
            if ( Convert.ToBoolean( rtn = Set_Meas_Org( prog ) ) )      return rtn;

            // Set Date as is over-rite
            if ( Convert.ToBoolean( rtn = Machine_SetMeasDate() )  )   return rtn;

            return rtn;
        }

        // 印刷.
        private void Print( int mode )
        {
            // Print mode opens the report modally with all windows hidden; other modes show it
            // modeless and pump messages until the report sets m_fin, with the app marked busy
            // meanwhile.
            SJReport  m_report = new SJReport();

            m_report.Left        = this.Left ;
            m_report.Top         = this.Top ;
            m_report.m_mode      = mode ;
            m_report.m_height       = this.Height ;

            Set_Busy_Func( true );
            // The comment text is stored before the report reads it and restored afterwards.
            if ( m_comment != null ) m_comment.Store_Text_All();

            if ( mode == (int)CATEGORY.PRINT )
            {
                // メインウィンドウ不可視
                Peri_Visibility( false );

                // ウィンドウを隠す
                this.Visibility = System.Windows.Visibility.Collapsed;

                m_report.ShowDialog();

                // メインウィンドウ可視
                Peri_Visibility( true );
            }
            else
            {
                DO_EVENTS   events = new DO_EVENTS();

                 m_report.Show() ;

                // 終了検出.
                Set_Busy_App( true );
                while ( !m_report.m_fin )             events.DoEvents();
                Set_Busy_App( false );
            }

             if ( m_comment != null ) m_comment.Update_Text();
             Set_Busy_Func( false );
            
        }

        // テキストファイル・PDFファイル抽出.
        private void Export( )
        {
            // Runs the CSV export and then the PDF export, each with its own save dialog;
            // cancelling one does not skip the other.
            Set_Busy_Func( true );
            Export_Text_All();
            Export_Pdf_All();
            Set_Busy_Func( false );
        }

        // Language.
        private void Select_Language( )
        {
            // The language window reports through m_change whether labels need rebuilding.
            Set_Busy_Func( true );
            SJLanguage m_Language = new SJLanguage();

            m_Language.Left       = this.Left ;
            m_Language.Top        = this.Top ;
            m_Language.m_mode     = false ;    // ここは書き込みモード.

            m_Language.ShowDialog();

            if ( m_Language.m_change ) Peri_Language();
            Set_Busy_Func( false );
        }

        // Comment.        
        private void Comment()
        {
            // Creates the comment window once and reuses it; when it is already shown it only gets
            // focus.
            if ( m_comment == null) m_comment = new SJComment() ;

            if ( m_comment.IsVisible )
            {
                m_comment.Focus();
            }
            else
            {
                Set_Busy_Func( true );

                m_comment.m_report    = null;

                m_comment.Left =  this.Left ;
                m_comment.Top  =  this.Top ;

                m_comment.Show() ;  // 表示
                Set_Busy_Func( false );
            }
        }

        // 測定
        private unsafe int Meas_Step( bool meas  )
        {
            // Step machine driven by timer R with the measuring flag: 0 waits for a start, 1
            // clears old results and points, 2 waits until the PROGRESS2 status bit clears, 3
            // reads the new points until they are new, 4 waits for the end, then reads the date,
            // reloads and can print. Any error returns the step to 0.
            int     rtn = 0 ;
            int     target = 0 ;

            switch ( m_other.step )
            {
                 case 0:            // 測定開始待ち
                    if ( !meas )            break;
                    
                    m_other.step += 1;

                    break;

                 case 1:            // 測定結果の初期化
                    if ( !meas )            break;

                    Machine_InitParaResult();

                    Set_Target( false );

                    // Old points are cleared so Machine_GetMeasOrg_All reads only the new
                    // measurement.
                    if ( Convert.ToBoolean( rtn = Clear_Meas_Org() ) )         break;

                    m_other.step += 1;

                    break;

                case 2:           // 測定待ち

                     int  status;
                     if ( Convert.ToBoolean( rtn = Get_Status_All( &status ) ) ) break;
                     if ( Convert.ToBoolean( status & (int)STATUS_INFO.PROGRESS2 ) )   break ;

                     m_other.step += 1;

                    break;

                case 3:       // 測定データの受信
                    bool prof ;
                    if ( Convert.ToBoolean( rtn = Get_Meas_Org( &prof ) ) )   break;

                    // For Task is idle. 外部プロセスへ送信する条件が違う
                    if ( !prof )        return rtn;

                    m_other.step += 1;
         
                    break;

                case 4:       // Display to Result and Advanced pressing
                    if ( meas ) break;
   
                    // save date
                    if ( Convert.ToBoolean( rtn = Machine_GetMeasDate() ) )   break;

                    // Reloads without parameter results; the automatic preview only runs when
                    // profile data exists.
                    if ( Convert.ToBoolean( rtn = Update_Reload_Meas( true ) ) )   break;
 
                    if ( Convert.ToBoolean( m_data[target].eva.Length ) && PRINT_G.AUTO_PRINT_R.IsChecked == true )
                        Print( (int)CATEGORY.PREVIEW ) ;

                    m_other.step = 0;

                    break;
            }

            if ( Convert.ToBoolean( rtn ) )         m_other.step = 0 ;

            return rtn ;
        }

        // Advanced
        private void Meas_After( )
        {
            // UIの更新
            if ( !m_other.after  )      return;

            // UIの更新
            if  ( m_other.step != 0)    return;
 
            // UIの更新
            Update_Reload_Meas( false );

            // For Change.
            m_other.after =false;
        }

        // 外部プロセスとの翻訳（待機処理）
        private bool Check_Busy_Wait()
        {
                // Pending edits in the child windows, or pending reload bits, both count as
                // waiting.
                return ( Check_Busy_L() || Check_Busy_C() ) ;
        }
 
        /// <summary>
        /// The instrument side counts as busy while a file name is set, a target is selected or it
        /// is disconnected.
        /// </summary>
        private bool Check_Syncro_Sj()
        {
            // 外部処理待機
             return ( Check_File_Name_Sj()|| Check_Busy_S() ) ;
        }
         
        private bool Check_Busy_Semi()
        {
            // Progress, app busy, a running option command or pending reload bits; this decides
            // whether closing is postponed.
            return ( Check_Busy_M() || Check_Busy_B() || Check_Busy_C() );
        }

        private bool Check_Busy_Fin()
        {
            // As Check_Busy_Semi, plus an open file name; the deferred close waits for all of
            // these.
            return ( Check_Busy_M() || Check_Busy_B() || Check_Busy_C() || Check_File_Name_Sj() )   ;
        }

        private bool Check_Busy_M()
        {
            return ( m_user_control.r_progress || m_user_control.r_busy_app );
        }

        private bool Check_Busy_N()
        {
            return ( m_user_control.r_busy_sj_s );
        }

        private bool Check_Busy_B()
        {
            return ( m_other.busy );
        }

        private bool Check_Busy_C()
        {
            return ( Convert.ToBoolean( m_update.change ) );
        }

        private bool Check_Busy_S()
        {
            return ( m_user_control.r_target || !m_user_control.r_connect );
        }

        private bool Check_Busy_L()
        {   
            bool  m = ( m_meas_cond != null && m_meas_cond.Get_Change_All() ) ;
            bool  p = ( m_meas_para != null && m_meas_para.Get_Change_All() ) ;

            return m || p ;
        }

        // 共通関数
        public string   Get_Unit_M()
        {
            // Every Get_Unit_ and Get_Title_ helper below returns "" until the target slot is
            // enabled by Connect_One.
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     unit = m_meas[target].basee.unit;

            return  Get_Gost_M_Length( unit );
        }

        public string   Get_Unit_M_Speed()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     unit = m_meas[target].basee.unit;

            return  Get_Gost_M_Speed( unit );
        }

         public string   Get_Unit_U()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     unit = m_meas[target].basee.unit;

            return  Get_Gost_U_Length( unit );
        }

        /// <summary>
        /// Converts a mm value to the unit and formats it by mode; 12.7 in inch with mode false
        /// gives "0.5000".
        /// </summary>
        public string   Get_Unit_Length( double value , bool mode )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );
            int     i1 = Convert.ToInt32( mode );

            if ( !m_spot[target].enable )       return "";

            int     unit = m_meas[target].basee.unit;

            string  rtn1 =   ( value / UNIT_RATIO[unit] ).ToString( UNIT_DIGIT_MM[ i1 , unit ] );
 
            return rtn1 ;
        }

        /// <summary>
        /// Gives the traverse range as "min - max" in the current unit, e.g. "0.00 - 17.50" in mm.
        /// </summary>
        public string   Get_Trverse_Width()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     unit = m_meas[target].basee.unit;

            double  min = FloatToDouble(m_meas[target].tra.min) / UNIT_RATIO[m_meas[target].basee.unit]; 
            double  max = FloatToDouble(m_meas[target].tra.max) / UNIT_RATIO[m_meas[target].basee.unit];

            string  str1 = min.ToString( UNIT_DIGIT_MM[ 0 , unit ] ) + " - " + max.ToString( UNIT_DIGIT_MM[ 0 , unit ] );

            return str1;
        }

        /// <summary>
        /// Row text from m_dt in the language given by lang.
        /// </summary>
        public string   Get_Title_Standard( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string  str1 = DB_LANG_COL[lang] ;

            return ( m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.EVA_STANDARD ][str1].ToString() );
        }

        public string   Get_Title_Curve( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string  str1 = DB_LANG_COL[lang] ;

             return  ( m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.EVA_CURVE ][str1].ToString() ) ;
        }

        public string   Get_Title_Filter( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string  str1 = DB_LANG_COL[lang] ;

           return ( m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.EVA_FILTER ][str1].ToString() );
        }

        /// <summary>
        /// Localized cut-off title plus "s"; standard 7 uses a fixed label instead.
        /// </summary>
        public string   Get_Title_Cutoffs( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     standard = m_meas[target].eva.eva.stand ;

            string  lang1 = DB_LANG_COL[lang] ;
            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.EVA_CUTOFFS][lang1].ToString() + "s" ;
            string  rtn = str1;

            if ( standard == 7 ) rtn = "Nis" ;         // ISO 21920

            return rtn;
        }

        /// <summary>
        /// Picks the title by curve: curve 0 uses a letter that depends on the standard, curve 1
        /// uses a fixed label with standard 7, curve 3 with mode uses "A", and any other case the
        /// localized title plus "c".
        /// </summary>
        public string   Get_Title_Cutoffc( int lang , bool mode )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );   

            if ( !m_spot[target].enable )       return "";

            int     stand = m_meas[target].eva.eva.stand ;
            int     curve = m_meas[target].eva.eva.curve;

            string  lang1 = DB_LANG_COL[lang] ;
            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.EVA_CUTOFFS][lang1].ToString() + "c" ;
            string  rtn = str1;

            if ( curve == 0 )                   // P
            {
                rtn = stand != 7 ? 
                       ( stand == 0 ? "l" : "lp" ) : 
                        "lsc" ;
            }
            else if ( curve == 1 )              // R
            {
                rtn = stand == 7 ? "Nic" : rtn;
            }
            else if ( curve == 3 && mode )
            {
                rtn = "A" ;
            }

            return rtn;
        }

        /// <summary>
        /// With mode1, a single letter: "L" when the interval is 0 or the curve is 3, else "N".
        /// Otherwise the localized row: mode false gives interval -1 and so always the first row;
        /// interval 0 selects the second.
        /// </summary>
        public string   Get_Title_Interval( int lang , bool mode , bool mode1 )
        {
            int[] rtn_int1 =  new int[] {
                (int)STRUCT_APP.APP_STATIC_INDEX.EVA_Z_INTERVAL ,           // SINGLE
               (int)STRUCT_APP.APP_STATIC_INDEX.EVA_W_BOUNDARY  ,           // MOTIF
            };

            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     interval ;
            string  rtn1;

            if ( mode1 )
            {
                interval = m_meas[target].eva.eva.inter;
                int curve = m_meas[target].eva.eva.curve;

                rtn1 = ( interval == 0 || curve == 3 ) ?  "L" : "N" ;
            }
            else
            {
                string  lang1 = DB_LANG_COL[lang] ;
                interval = !mode ? -1 : m_meas[target].eva.eva.inter;
                rtn1 = m_dt.Rows[ rtn_int1[ Convert.ToInt32( interval == 0 ) ] ][lang1].ToString();
            }

            return rtn1;
        }

        public string   Get_Title_Motif()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string  str1 = "Motif-A" ;

            return str1;
        }

        public string   Get_Title_Front()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string   lang = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.CURVE_MEAS_LEN ][lang].ToString();

            return str1;
        }
        public string   Get_Title_Speed()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";
            string   lang = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.CURVE_SPEED ][lang].ToString();

            return str1;
        }
        
        public string   Get_Title_Range()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string   lang = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.CURVE_RANGE ][lang].ToString();

            return str1;
        }

        public string   Get_Title_MeasLen()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string   lang = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.EVA_MEAS_LEN ][lang].ToString();

            return str1;
        }

        public string   Get_Title_EvaLen()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            string   lang = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            string  str1 = m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.MEAS_EVA_LEN ][lang].ToString();

            return str1;
        }

        /// <summary>
        /// Maps standard and curve to a standard name; any standard not listed, such as 6, keeps
        /// the localized FREE text.
        /// </summary>
        public string   Get_Eva_Standard( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     standard = m_meas[target].eva.eva.stand ;
            int     curve = m_meas[target].eva.eva.curve;

            // Message
            string  lang1 = DB_LANG_COL[lang] ;
            string  rtn = m_dt.Rows[ (int)LANGUAGE_DATA.FREE ][lang1].ToString();

            if ( standard == 0 ) rtn = "JIS B 0601:1982" ;
            else if ( standard == 1 ) rtn = "JIS B 0601:1994" ;
            else if ( standard == 2 )                    // JIS
            {
                rtn =  curve == 3 ?  "JIS B 0631:2000" : 
                        ( curve == 2 ? "JIS B 0671:2002" : "JIS B 0601:2013" ) ;
            }
            else if ( standard == 3 )                    // ISO
            {
                rtn =  curve == 3 ?  "ISO 12085:1996" : 
                        ( curve == 2 ? "ISO 13565:1996" : "ISO 4287:1997" ) ;
            }
            else if ( standard == 4 )
            {
                 rtn = "ASME B46.1" ;
            }
            else if ( standard == 5 )
            {
                rtn = "VDA2006" ;
            }
            else if ( standard == 7 )
            {
                rtn = "ISO 21920:2021" ;
            }

            return rtn;
        }

        public string   Get_Eva_Curve()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            // Curve index straight into STR_CURVE.
            int   curve = m_meas[target].eva.eva.curve ;

            return ( STR_CURVE[curve] );
        }

        public string   Get_Eva_Filter( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int   filter = m_meas[target].eva.eva.filter ;

            string  lang1 = DB_LANG_COL[lang] ;

            // Uses the filter name when non-empty, else the localized CURVE_RATIO text.
            return ( Convert.ToBoolean( STR_FILTER[filter].Length ) ? STR_FILTER[filter] :
                    m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.CURVE_RATIO ][lang1].ToString() ) ;
        }

        public string   Get_Eva_Cutoffs( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";


            int unit = m_meas[target].basee.unit;

            int   cutoffs = m_meas[target].eva.eva.cutoffs ;

            string  lang1 = DB_LANG_COL[lang] ;

            // Cut-off value with the locale's decimal mark and the unit, e.g. index 0 in mm gives
            // "2.5" plus the unit string; empty table cells give the localized fallback.
            return ( Convert.ToBoolean( STR_CUTOFF_S[cutoffs , unit].Length ) ? Change_CalToDot( STR_CUTOFF_S[cutoffs , unit] )  +
                    " " + Get_Gost_U_Length( unit ) :
                    m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.CURVE_RATIO ][lang1].ToString() ) ;
        }

        public string   Get_Eva_Cutoffc( int lang )
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int unit = m_meas[target].basee.unit;

            int   curve = m_meas[target].eva.eva.curve ;
            int   cutoffc = m_meas[target].eva.eva.cutoffc ;
            int   inter = m_meas[target].eva.eva.inter ;
            int   motif= m_meas[target].eva.eva.motif_a ;

            string  lang1 = DB_LANG_COL[lang] ;
            string  unit_str = " " + Get_Gost_M_Length( unit );
            string  cutoff_str = STR_CUTOFF_C[cutoffc , unit];

            // Chosen in order: curve 0 with interval 0 shows the traverse length; curve 3 shows
            // the motif text; otherwise the cut-off text, or the localized fallback when empty.
            string  rtn = ( curve == 0 && inter == 0 ) ? Get_Unit_Length( FloatToDouble(m_meas[target].eva.eva.any_tra) , false  ) + unit_str :
                                curve == 3 ?  Change_CalToDot( STR_MOTIF[motif , unit] ) + unit_str :
                                    Convert.ToBoolean( cutoff_str.Length ) ? Change_CalToDot( cutoff_str ) + unit_str : 
                                        m_dt.Rows[ (int)STRUCT_APP.APP_STATIC_INDEX.CURVE_RATIO ][lang1].ToString() ;
 
            return  rtn;
        }

        public string   Get_Eva_Interval()
        {
            int     target = Convert.ToInt32( m_user_control.r_target );

            if ( !m_spot[target].enable )       return "";

            int     unit = m_meas[target].basee.unit;
            int     curve = m_meas[target].eva.eva.curve ;
            int   inter = m_meas[target].eva.eva.inter ;
            int   motif = m_meas[target].eva.eva.motif_a ;
            double anyt = m_meas[target].eva.eva.any_tra ;

            double  value ;
            // The value is a motif dimension for curve 3 or the traverse length when the interval
            // is 0; any other interval is shown as its plain number without unit.
            if ( curve == 3 )           value = Get_Motif_Dim( motif );
            else if ( inter == 0 )      value = anyt;
            else                        return inter.ToString();

            return ( value / UNIT_RATIO[unit] ).ToString( UNIT_DIGIT_MM[ 0 , unit ] ) + " " + Get_Gost_M_Length( unit ) ;
        }

        /// <summary>
        /// Swaps letters in a parameter name depending on the standard. Replace changes every
        /// occurrence in the whole text, including any value or unit already in it.
        /// </summary>
        public string Change_Parameter_Name( int index , string code , int target )
        {
            int standard = m_meas[target].eva.eva.stand;
            string  str1 = code ;

            switch ( index )
            {
                case (int)ENUM_SJ.PARAMETER_NAME_NO.RSM :

                    switch ( standard )
                    {
                        case 7 :
                            str1 = str1.Replace( CHANGE_PARAM_AQ_S , CHANGE_PARAM_AQ_s );
                            break;

                        default :
                            break ;                        
                    }

                    break;

                case (int)ENUM_SJ.PARAMETER_NAME_NO.RDA :

                    switch ( standard )
                    {
                        case 7 :
                            str1 = str1.Replace( CHANGE_PARAM_AQ_D , CHANGE_PARAM_AQ_C[0] );
                            break;

                        case 4 :
                        case 6 :
                            str1 = str1.Replace( CHANGE_PARAM_AQ_D , CHANGE_PARAM_AQ_C[1] );
                            break;

                        default :
                            break;
                    }

                    break;

                case (int)ENUM_SJ.PARAMETER_NAME_NO.RDQ :

                     switch ( standard )
                    {
                        case 2 :
                        case 3 :
                        case 4 :
                        case 5 :
                        case 6 :
                            str1 = str1.Replace( CHANGE_PARAM_AQ_D , CHANGE_PARAM_AQ_C[1] );
                            break;

                        case 7 :
                            str1 = str1.Replace( CHANGE_PARAM_AQ_D , CHANGE_PARAM_AQ_C[0] );
                            break;

                        default:
                            break;
                   }

                    break;

                 case (int)ENUM_SJ.PARAMETER_NAME_NO.RDC :

                    switch ( standard )
                    {
                        case 2 :
                        case 3 :
                        case 5 :
                        case 6 :
                            str1 = str1.Replace( CHANGE_PARAM_C_B , CHANGE_PARAM_C_C );
                            break;
                        default:
                            break;
                    }

                    break;
            }

            return str1 ;
        }

        /// <summary>
        /// Inserts a space after the first occurrence of each three-character token: "Rz(c)1.2"
        /// becomes "Rz(c) 1.2".
        /// </summary>
        public string  Change_Parameter_Clm( string code )
        {
            string[] str = new string[] {
                "(c)" ,
                "(l)" ,
                "max" ,
            };

            int i1,i2;
            string rtn1 = code;

            for ( i1 = 0 ; i1 < str.Length ; i1++ )
            {
                if ( ( i2 = rtn1.IndexOf( str[i1]) ) == -1 )     continue;

                rtn1 = rtn1.Insert( ( i2 + 3 ) , " " ) ;
            }

            return rtn1 ;
        }
 
        public string  Change_Parameter_Vu( string code )
        {
            int     i1 , i2 ;
            string  rtn1 = code ;

            // Takes the first unit in UNIT_STR_ALL order found in the text, at its last
            // occurrence, and inserts a space before it unless a space or slash is already there:
            // "1.2um" becomes "1.2 um".
            for ( i1 = 0 ; i1 < UNIT_STR_ALL.Length ; i1++ )
            {
                // last searche
                if (  ( i2 = rtn1.LastIndexOf( UNIT_STR_ALL[i1] ) ) == -1 )   continue ;

                // The previous character
                string work = rtn1.Substring( ( i2 - 1 ) , 1 );

                // 単位の直前が( SP or / )
                if ( work == " " || work == "/" )     break ;

                rtn1 = rtn1.Insert( i2 , " " ) ;
                break;
            }
            return rtn1 ;
        }


        public string  Change_Parameter_Unit( string code , int target )
        {
            int     i1 ;

            // The table holds 4 strings, so size is 2, one per column.
            int     size = UNIT_STR_WCHAR.Length / 2 ;
            string  rtn1 = code ;

            // Replaces the first plain unit form found with its row-1 form and stops, so at most
            // one unit kind is changed.
            for ( i1 = 0 ; i1 < size ; i1++ )
            {
                // last searche
               if ( rtn1.IndexOf( UNIT_STR_WCHAR[0,i1] ) == -1 )  continue ;

               rtn1 = rtn1.Replace( UNIT_STR_WCHAR[ 0 , i1 ] , UNIT_STR_WCHAR[ 1 , i1 ] );
               break;
            }
            return rtn1 ;
        }

        /// <summary>
        /// Rounds to the unit's decimals with midpoint away from zero: in mm 0.125 becomes 0.13.
        /// </summary>
        public double Limit_Update_Event( double value )       // MidpointRounding  
        {
            int target = 0;
            int unit = m_meas[target].basee.unit;

            return System.Math.Round( value , ROUDUP_INT_MOT[ unit ] , MidpointRounding.AwayFromZero ) ;   
        }

        /// <summary>
        /// Converts *value to mm in place and compares it exactly with basee; 1 inch becomes 25.4.
        /// The converted value stays in *value for the caller.
        /// </summary>
        public unsafe bool Check_Update_Event( double basee , double* value )
        {   
            int target = 0;
            int unit = m_meas[target].basee.unit;

            *value *= UNIT_RATIO[unit] ;

            return basee.CompareTo( *value ) == 0;   
        }

        /// <summary>
        /// Treats motif1 and the fields after it as a run of floats, so index 0 is motif1 and index
        /// n the n-th field after it; this depends on the struct's field order.
        /// </summary>
        public unsafe double Get_Motif_Dim(int index)
        {
            int target = Convert.ToInt32( m_user_control.r_target );

            fixed( float* hoge2 = &( m_meas[target].eva.eva.motif1)){
                return FloatToDouble( hoge2[index] );    
            }
        }

        // For "export".
        private string[] Export_Text_Make()
        {
            // define
            int     target = Convert.ToInt32( m_user_control.r_target );

            // Builds one CSV line per row with eight fields: result line, condition line, bac
            // value, index, x position, eva height, adc value, index. The row count is the longest
            // of these columns and shorter columns are left empty.
            int     ex = m_meas[target].basee.dot;
            int     unit = m_meas[target].basee.unit;
            int     lang =  m_config_app[( int ) ENUM_APP.CONFIG.MAIN].other.lang_r;

            // x , z , a
            string  digit_x = UNIT_DIGIT_EXP_X[ unit ] ;
            string  digit_z = UNIT_DIGIT_EXP_Z[ unit ] ;

            // The last character of the result text is a trailing newline, so it is dropped before
            // splitting to avoid an empty last line.
            string[] rtn_result = ( m_spot[target].result.Length > 0 ) ? 
                                    ( m_spot[target].result.Substring( 0 , m_spot[target].result.Length - 1 )).Split( '\n' ) : null;
            int     size2 = rtn_result == null ? 0 : rtn_result.Length ;

            // Cut Off c , Interval , Curve , Filter , Standard , Cut Off s , Pitch , Unit
            string[] data = new string[] {
                Get_Title_Cutoffc( lang , true ) + " " + Get_Eva_Cutoffc( lang ),
                Get_Title_Interval( lang , false , true ) + " " + Get_Eva_Interval() ,
                "PROF " + Get_Eva_Curve() ,
                "FIL " + Get_Eva_Filter(lang) ,
                "STD " + Get_Eva_Standard(lang) ,
                Get_Title_Cutoffs( lang ) + " " + Get_Eva_Cutoffs( lang ) ,
                "STP " + ( m_major[target].pitch / UNIT_RATIO[unit] ).ToString( digit_x ),
                "UNT " + m_meas[target].basee.unit.ToString() ,
                "LNG " + DB_LANG_COL[m_meas[target].basee.lang] ,
            };

            // X , Z , A
            int     i = 0;
            int     size = 0 ;

            if ( size < size2 )    size = rtn_result.Length;
            if ( size < data.Length )      size = data.Length;
            if ( size < m_data[target].bac.Length )    size = m_data[target].bac.Length;
            if ( size < m_data[target].eva.Length )    size = m_data[target].eva.Length;
            if ( size < m_data[target].eva.Length )    size = m_data[target].eva.Length;
            if ( size < m_data[target].adc.Length )    size = m_data[target].adc.Length;

            string  a;
            string[]  lineA = new string[size];
            StringBuilder stb = new StringBuilder();

            Init_Progress( size , 0 );

            for ( i = 0 ; i < size ; i++ )
            {
                stb.Clear();

                a = i.ToString();

                if ( i < size2 )    stb.Append( rtn_result[i] );
                stb.Append( EXPORT_SEPA[ex] );

                if ( i < data.Length )                  stb.Append( data[i] );
                stb.Append( EXPORT_SEPA[ex] );

                if ( i < m_data[target].bac.Length )    stb.Append( m_data[target].bac[i].ToString( digit_z ) );
                stb.Append( EXPORT_SEPA[ex] );

                if ( i < m_data[target].bac.Length )    stb.Append( a ) ;
                stb.Append( EXPORT_SEPA[ex] );

                // x is pitch times the index in the current unit: pitch 0.0005 mm at index 10
                // gives 0.005 in mm.
                if ( i < m_data[target].eva.Length )    stb.Append( ( m_major[target].pitch * i / UNIT_RATIO[unit] ).ToString( digit_x ) );
                stb.Append( EXPORT_SEPA[ex] );

                if ( i < m_data[target].eva.Length )    stb.Append( ( ( m_data[target].eva[i] / UNIT_RATIO[unit] * PREFIX_RATIO[unit] ).ToString( digit_z ) ) );
                stb.Append( EXPORT_SEPA[ex] ) ;

                if ( i < m_data[target].adc.Length )    stb.Append( m_data[target].adc[i].ToString( digit_z ) );
                stb.Append( EXPORT_SEPA[ex] );

                if ( i < m_data[target].adc.Length )    stb.Append( a ) ;
                stb.Append( EXPORT_SEPA[ex] );

                lineA[i] = stb.ToString() ;

                Update_Progress( i );
            }

            End_Progress();

            return  lineA;
        }

        /// <summary>
        /// Sends the home command, then polls the status until the RETURN_H bit clears. After
        /// TIME_OUT_WAIT ms Fatal_Timeout shuts the application down.
        /// </summary>
        public unsafe int Machine_GotoHome()
        {
            int     rtn;

            if( Convert.ToBoolean( rtn = Sj_GotoHome() ) ) return rtn;
 
            // 原点になったが確認.

            DateTime dateTime1 = DateTime.Now;
            int status;

            do
            {
                if ( ( DateTime.Now - dateTime1 ) > TimeSpan.FromMilliseconds( TIME_OUT_WAIT ) ) { rtn = Fatal_Timeout() ; break ; }

                if( Convert.ToBoolean( rtn = Get_Status_All( &status ) ) ) break ; 

            } while ( Convert.ToBoolean( status & (int)STATUS_INFO.RETURN_H) );

            return rtn;
        }

        /// <summary>
        /// Same polling as Machine_GotoHome, waiting for the CALCULATION bit to clear.
        /// </summary>
        public unsafe int Machine_Recalc()
        {
            int     rtn;

            if( Convert.ToBoolean( rtn = Sj_ReCalc() ) ) return rtn;
 
            // 計算中になったが確認.

            DateTime dateTime1 = DateTime.Now;
            int status;

            do
            {
                if ( ( DateTime.Now - dateTime1 ) > TimeSpan.FromMilliseconds( TIME_OUT_WAIT ) ) { rtn = Fatal_Timeout() ; break ; }

                if( Convert.ToBoolean( rtn = Get_Status_All( &status ) ) ) break ; 

            } while ( Convert.ToBoolean( status & (int)STATUS_INFO.CALCULATION) );

            return rtn;
        }

        private void  Machine_Pre_MeasResult()
        {
           int  target = 0;

            // Rebuilds slot 0's result text from the stored results.
            Pre_MeasResult( target );
        }


        // このルーティンは条件の変更確認のみが主。// 適正化
        public unsafe int Machine_Compare_Condition( bool* ans )
        {
            // True when measurement conditions, evaluation conditions, parameters, or serial and
            // date differ from slot 0; the first error stops the checks.
            int  rtn;
            bool cond;

            if ( Convert.ToBoolean( rtn = Machine_Compare_Cond( &cond ) ) )       return rtn;

           bool eval;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Eva( &eval ) ) )     return rtn;

            bool para;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Para( &para ) ) )     return rtn;

            bool date;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Date_All( &date  ) ) )       return rtn;

            *ans = ( cond || eval || para || date );

            return rtn;
        }

        /// <summary>
        /// Picks the standard's curve table and adds its parameters to slot 0's selection; an
        /// unknown standard adds nothing.
        /// </summary>
        public unsafe void Pre_SetParameter_All()
        {
            int     target = 0;

            // 規格検索
            switch( m_meas[target].eva.eva.stand )
            {
                case 0 :       // JIS82

                    fixed( byte* atr1 = m_meas[target].para.para.param.JIS82 ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                case 1 :       // JIS94

                    fixed( byte* atr1 = m_meas[target].para.para.param.JIS94 ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                case 2 :       // JIS01

                    fixed( byte* atr1 = m_meas[target].para.para.param.JIS01 ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                case 3 :       // ISO

                    fixed( byte* atr1 = m_meas[target].para.para.param.ISO ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                case 4 :        // ANSI/ASME

                    fixed( byte* atr1 = m_meas[target].para.para.param.ANSI ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                case 5 :       // VDA

                    fixed( byte* atr1 = m_meas[target].para.para.param.VDA ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;
    
                case 6 :       // FREE
                    fixed( byte* atr1 = m_meas[target].para.para.param.FREE ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                case 7 :       // ISO 21920
                    fixed( byte* atr1 = m_meas[target].para.para.param.ISO21920 ) {
                        Pre_SetParameter( atr1 );
                    }
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// True when the instrument's measurement conditions differ from slot 0's copy.
        /// </summary>
        private unsafe int Machine_Compare_Cond( bool* update )
        {
            int  rtn;
            int  target  = 0;
            StructDll.MEAS_COND_G_A  cond = new StructDll.MEAS_COND_G_A();

            if ( Convert.ToBoolean( rtn = Sj_GetMeasCondition_G( &cond ) ) )      return rtn;

            *update = !Object.Equals( cond.cond , m_meas[target].cond.cond );

            return rtn;
        }

        private unsafe int Machine_Compare_Eva( bool* update )
        {
            int  rtn;
            int  target = 0;
            StructDll.MEAS_EVA_G_A  eva = new StructDll.MEAS_EVA_G_A();

            if ( Convert.ToBoolean( rtn = Sj_GetEvaCondition_G( &eva ) ) )      return rtn;

            *update = !Object.Equals( eva.eva , m_meas[target].eva.eva );

            return rtn;
        }

        /// <summary>
        /// Compares the whole parameter struct byte by byte, so any differing byte, padding
        /// included, counts as a change.
        /// </summary>
        private unsafe int Machine_Compare_Para( bool* update )
        {
            int  rtn;
            int  target = 0;

            StructDll.MEAS_PARA_G_A  para = new StructDll.MEAS_PARA_G_A();
            if ( Convert.ToBoolean( rtn = Sj_GetParameter_A( &para ) ))      return rtn;

            fixed ( StructDll.MEAS_PARA_G* source = &m_meas[target].para.para )
            {
                byte* ptr1 = (byte*)&para.para;
                byte* ptr2 = (byte*)source;
                *update = Compare_Struct( ptr1 , ptr2 , sizeof( StructDll.MEAS_PARA_G ) );
            }

            return rtn;
        }

        private unsafe int Machine_Compare_Date_All( bool* update )
        {
            int     rtn = 0;
            int     target = 0;

            // 日付(測定条件の日付と同期)で判定してしまうため、OFFにする。理由を記載
            if ( *update = !( m_meas[target].ser_code == m_other.ser_code ) ) return rtn ;

            StructDll.MEAS_DATE date = new StructDll.MEAS_DATE();

            // Otherwise compares the instrument's date with slot 0's; the date read here is not
            // stored.
            if ( Convert.ToBoolean( rtn = Machine_Compare_Date( update , &date ) ) )       return rtn;

            return rtn;
        }

        private unsafe int Machine_Compare_Base( bool* update )
        {
            int     rtn;
            int     target = 0;

            STRUCT_SAVE.BASE_TOTAL    base_total = new STRUCT_SAVE.BASE_TOTAL();

            // Compares a fresh unit, decimal and language reading with slot 0's base settings.
            if (  Convert.ToBoolean( rtn = Machine_GetBase( &base_total ) ) )                  return rtn;

            *update = !Object.Equals( base_total  , m_meas[target].basee ); 

            return rtn;
        }

        // 共通 : 単位、小数点、言語を本体から
        private unsafe int Machine_GetBase( STRUCT_SAVE.BASE_TOTAL* base_total )
        {
            // The unit is read only when the unit switch equals LIBRARY_MODE.MEAS; otherwise
            // base_total.unit keeps whatever it held on entry.
            int     rtn;
            int     target = 0;

            // 言語が変化しなければ
            if ( m_meas[target].sw == (int)LIBRARY_MODE.MEAS )
                if (  Convert.ToBoolean( rtn = Sj_GetOther( (int)ENUM_SJ.OTHER_NO.UNIT, &(*base_total).unit ) ) )                  return rtn;

            if (  Convert.ToBoolean( rtn = Sj_GetOther( (int)ENUM_SJ.OTHER_NO.DECIMAL  , &(*base_total).dot  ) ) )                  return rtn;
            if (  Convert.ToBoolean( rtn = Sj_GetOther( (int)ENUM_SJ.OTHER_NO.LANGUAGE, &(*base_total).lang ) ) )                  return rtn;

            return rtn;
        }

        /// <summary>
        /// Returns true at the first differing byte, so true means the blocks differ.
        /// </summary>
        private unsafe bool Compare_Struct( byte* data1 , byte* data2 , int no )
        {
            for ( int i = 0 ; i < no ; i++ )
            { 
                if ( !( data1[i] == data2[i] ) )     return true;
            }
            return false;
        }

        // Start_Meas_All ,  Get_Meas_All ,  Get_Meas_Info_All
        // CONDITION
        private int Machine_GetMeasCondition_All()
        {
            // Reads the conditions, restores the serial, then derives selection, pitch and point
            // counts for slot 0.
            int     rtn;
            int     target = 0;

            if( Convert.ToBoolean(  rtn = Machine_GetMeasCondition_Sj_M() ) ) return rtn;

            if( Convert.ToBoolean(  rtn = Machine_GetMeasCondition_Sj_S() ) ) return rtn;

            Create_Meas_Condition_All( target ) ;

            return rtn;
        }

        // EVALUATION RESULT
        private void    Machine_InitParaResult()
        {
            // Clears old results and judges, then rebuilds the empty display text.
            ClearParaResult();
            PreMeasResult();
        }
 
        /// <summary>
        /// With index_m -1 reads every parameter result, recreating the arrays first when both
        /// START and NORMAL are set; otherwise reads only parameter index_m. offset grows by one
        /// per parameter for the bar.
        /// </summary>
        private unsafe int Machine_GetParaResult_All( int* offset )              // Get_Read_Meas3DInfo
        {
            int     rtn = 0 ;
            int     target = 0;

            if ( m_update.index_m == -1 )
            {
                int read_all = (int)MEMORY_CARD_READ.START | (int)MEMORY_CARD_READ.NORMAL ;

                if ( ( m_update.index_s & read_all ) == read_all )  Init_Result( target );

                for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )
                {
                    if( Convert.ToBoolean( rtn = GetParaResultStrSpot( i , offset ) ) ) break;

                    Update_Progress((*offset)++);
                }
            }
            else
            {
                if( Convert.ToBoolean( rtn = GetParaResultStrSpot( m_update.index_m , offset ) ) ) return rtn;
            }

            return rtn;
        }

        private void ClearParaResult()
        {
            int target = 0;

            // 前回の評価との差分を防止する
            Result_Judge_Clear( target );
        }

        private void PreMeasResult()
        {
            int target = 0;

            Pre_MeasResult( target );
        }

        /// <summary>
        /// Inserts the index before the first space, or after the first ")" when there is no space:
        /// "Ra 1.2" with 3 becomes "Ra3 1.2", "R(c)x" becomes "R(c)3x".
        /// </summary>
        private string InsertParaResult( int index , string code )
        {
             string[] str = new string[] { " " , ")" };

            for ( int i = 0 ; i < str.Length ; i++ )
            {
                int i1;

                if ( ( i1 = code.IndexOf( str[i] ) ) == -1 ) continue ;

                code = code.Insert( i1 + i , index.ToString() );

                break;
            }

            return code;
        }

        // For Progress-Bar.
        public void Init_Progress( int size , int value )
        {
            // Sets the bar's range and start, marks progress busy for other processes, and pumps
            // messages so the bar repaints during long loops.
            DO_EVENTS   events = new DO_EVENTS();

            HEAD_G.PROGRESSBAR_MAIN.APROGRESS.VPROGRESSBAR.Minimum = 0;
            HEAD_G.PROGRESSBAR_MAIN.APROGRESS.VPROGRESSBAR.Maximum = size;
            HEAD_G.PROGRESSBAR_MAIN.APROGRESS.VPROGRESSBAR.Value = value ; 

            Set_Busy_Progress( true ) ;

            events.DoEvents();        
         }

        public void Update_Progress( int value )
        {
            DO_EVENTS   events = new DO_EVENTS();
            // Pumps messages after each update so the bar repaints inside the caller's loop.
            HEAD_G.PROGRESSBAR_MAIN.APROGRESS.VPROGRESSBAR.Value = value ; 
            events.DoEvents();
        }

        public void End_Progress()
        {
            DO_EVENTS   events = new DO_EVENTS();
            events.DoEvents();

            // Clears the progress flag after a final repaint.
            Set_Busy_Progress( false ) ;
        }

        // 外部プロセスへの情報提示など.
        private void Set_Busy_Progress( bool mode )
        {
            // Publishes the progress state in shared memory under this app's port.
            m_user_control.r_progress = mode ;
            m_share.Write_Status( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port , ( int )SHARE_INFO.PROGRESS , mode , 1 ); 
        }

        // 設定管理.
        private void Init_Summoner_All()
        {
            // 初期化.
            Init_Summoner();

            // 設定の復帰
            Load_Summoner();

            // 確認
            Check_Summoner();

           // 保存
            m_config_app[( int )ENUM_APP.CONFIG.BACK] = m_config_app[( int )ENUM_APP.CONFIG.MAIN];

            // 画面制御への展開.
            Set_Summoner();
        }

        private void Fin_Summoner()
        {
            // Reads the control states into MAIN, stamps it, and writes the archive only when MAIN
            // differs from the BACK copy taken after loading; no change means no write.
            Archive m_archive = new Archive();

            // 外部設定同期.
            Get_Summoner( );

            // 識別子設定
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].ident = IDENTIFICATION ;

            // 比較
            if ( m_config_app[( int )ENUM_APP.CONFIG.MAIN].Equals( m_config_app[( int )ENUM_APP.CONFIG.BACK] ) ) return ;

            // フォルダの作成.
            m_archive.Folder( ARCHIVE_FOLDER );

            // 設定の登録.
            m_archive.Save_Manage( Get_App_Name() , m_config_app[( int )ENUM_APP.CONFIG.MAIN] );
        }

        /// <summary>
        /// Pushes the loaded settings into the print, graph and paper panels.
        /// </summary>
        private void Set_Summoner()
        {
            // Print
            PRINT_G.Set_Condition();
 
            // Graph 
            GRAPH_G.Set_Condition();
 
            // Paper
            PAPER_G.Set_Condition();
        }

        private void Get_Summoner()
        {
            // Graph
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.bac_adc   = GRAPH_G.BAC_ADC_R.IsChecked == true ;      // 相当な注意が必要。下位と書くとtrueが返ってくる。
            // IsChecked is nullable; comparing with true stores false for the indeterminate state.
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.large     = GRAPH_G.LARGE_R.CHECKBOX.IsChecked == true ;      // 相当な注意が必要。下位と書くとtrueが返ってくる。

            // Paper
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.paper     = PAPER_G.LETTER_R.IsChecked == true ;      // 相当な注意が必要。下位と書くとtrueが返ってくる。

            // Print
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.auto      = PRINT_G.AUTO_PRINT_R.IsChecked == true ;
        }

        private void Load_Summoner()
        {
            // 設定のインスタンス化
            Archive m_archive = new Archive();

            // The current MAIN is passed along with the file name, so defaults are available when
            // nothing can be loaded.
            m_config_app[( int )ENUM_APP.CONFIG.MAIN] =  ( STRUCT_APP.SUMMONER_APP )m_archive.Load_Manage( Get_App_Name() , m_config_app[( int )ENUM_APP.CONFIG.MAIN] , typeof( STRUCT_APP.SUMMONER_APP ) ) ;
        }

        private void Check_Summoner()
        {
            // Check
            if ( m_config_app[( int )ENUM_APP.CONFIG.MAIN].ident == IDENTIFICATION )  return ;  

            Init_Summoner();

        }

        private void Init_Summoner()
        {
            int     i;
            Locale locale = new Locale();

            // Replaces every config slot, BACK included, with defaults.
            for ( i = 0 ; i < (int)ENUM_APP.CONFIG.TOTAL ; i++ ) m_config_app[i] = new STRUCT_APP.SUMMONER_APP();

            // The language defaults to the system locale for both the application and the report.
            int     lang = locale.Get_Locale_Language();

            m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a = lang;
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_r = lang;
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.zoom = 5;

            m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_0  = 1.0 ;   m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_1  = 1.0 ; 
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_2  = 0.25 ;  m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_3  = 0.5 ; 
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_4  = 0.75 ;  m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_5  = 1.0 ;
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_6  = 1.25 ;  m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_7  = 1.5 ;
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_8  = 2.0 ;   m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_9  = 4.0 ;
            m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_10 = 8.0 ;   m_config_app[(int)ENUM_APP.CONFIG.MAIN].ratio.ratio_11 = 1.0 ;

            // Port -1 marks no port chosen yet; Set_If turns it into interface value 2 once
            // connected.
            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port      = -1 ;       // 通信ポートを未定義

            m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.comment   = false ;

            m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.unit     = -1;        // unitの初期化

            m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.foot     = "Copyright (C)2023 Mivorio Corporation";
        }

        private string Get_App_Name()
        {
            // Settings file named after the running process, so each executable keeps its own
            // settings.
            return( ARCHIVE_FOLDER_PATH + Process.GetCurrentProcess().ProcessName + ARCHIVE_FOLDER_EXT );
        }

        // For Memory Card.
        public void Clear_Card_Count()
        {
            // Restarts the MEMORY_CARD_INDEX sequence with its first entry, 3.
            m_card_count = 0 ;
        }

        public void Sj_Port()
        {
            // Passes the configured port to the library.
            m_sjdll.SJSetPort( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port );
        }

        public unsafe int Sj_Open( bool* status , bool* connect )
        {
            // Opens without messages; a failure still goes through If_Error, whose failure branch
            // calls Close_All.
            int  rtn = m_sjdll.SJOpen( status , connect );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public int Sj_Close()
        {
            int  rtn = 0;

            rtn = m_sjdll.SJClose();

            return  rtn;
        }

        public unsafe int Sj_GetUnitSw( int* value )
        {
            // Pattern of the wrappers below: BUSY without any call while disconnected, else the
            // library code mapped by If_Error. Read wrappers mostly pass mess false and stay
            // silent; write wrappers pass true and show a message.
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetUnitSw( value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }
   
        public unsafe int Sj_GetStatus( int* value , bool mess )
        {
            // mess lets the caller choose; Get_Status_All passes true.
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetStatus( value );

            rtn = If_Error( rtn , mess );

            return  rtn;
        }

        public unsafe int Sj_GetOther( int mode , int* value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetOther( mode , value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetMeasCondition_G( StructDll.MEAS_COND_G_A* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasCondition_G( value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetMeasCondition_B( int item , int* value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasCondition_B( item , value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetEvaCondition_G( StructDll.MEAS_EVA_G_A* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetEvaCondition_G( value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetEvaCondition_B( int item , int* value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetEvaCondition_B( item , value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetEvaCondition_T( StructDll.MEAS_TRAVERSE* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetEvaCondition_T( value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetParameter_I(byte* value)
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int rtn = m_sjdll.SJGetParameter_I(value);

            rtn = If_Error(rtn, false);

            return rtn;
        }

        public unsafe int Sj_GetParaResult_R(  int* item , CSTRING str )
        {

            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetParaResult_R( item , str );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetParaResult_J( int* item , int* ans )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetParaResult_J( item , ans );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetParameter_B(int* value)
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int rtn = m_sjdll.SJGetParameter_B(value);

            rtn = If_Error(rtn, false);

            return rtn;
        }

        public unsafe int Sj_GetParameter_T(  int item , float* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetParameter_T( item , value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public unsafe int Sj_GetParameter_A( StructDll.MEAS_PARA_G_A* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetParameter_A( value );

            rtn = If_Error( rtn , false );

            return  rtn;
        }

        public int Sj_SetMeasCondition_I( int item , int value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetMeasCondition_I( item , value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_SetMeasCondition_G( StructDll.MEAS_COND_G_A* value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetMeasCondition_G( value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public int Sj_SetEvaCondition_I( int item , int value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetEvaCondition_I( item , value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_SetEvaCondition_G( StructDll.MEAS_EVA_G_A* value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetEvaCondition_G( value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }
       
        public int Sj_SetEvaCondition_T( float value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetEvaCondition_T( value  );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public int Sj_SetParameter_E( int mode , int item  )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetParameter_E( mode , item  );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public int Sj_SetParameter_R( int value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetParameter_R( value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_SetParameter_J( int item , StructDll.MEAS_JUDGE* value )
        {
           if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetParameter_J( item , value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_SetParameter_A( StructDll.MEAS_PARA_G_A* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetParameter_A( value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public  unsafe int Sj_GetMemCardList_No( int mode , int item , int* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMemCardList_No( mode , item , value );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public int Sj_GetMemCardList_Folder( CSTRING str )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMemCardList_Folder( str );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_GetMemCardList_File( int* item , CSTRING str )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMemCardList_File( item , str );

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_GetMemCardData_No(int mode , int item , string str , int* value )
        {
            int result;

            // 戻り値.
            CSTRING  str1 = new CSTRING();   

            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            // Does not advance the memory-card index, unlike the result and data calls below.
            result = m_sjdll.GetMemCardData_No(mode, item, str , value );

            // Busy check error.
            result = If_Error( result , true );

            return result;
        }

        public unsafe int Sj_GetMemCardData_Res(int item , string str , int* len , CSTRING str1 )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            // Uses the current card index and then advances it, before the error mapping.
            int  rtn = m_sjdll.GetMemCardData_Res( MEMORY_CARD_INDEX[m_card_count], item , str , len , str1  );

            Int_Memory_Card_Index();

            // Busy check error.
            rtn = If_Error( rtn , true );

            return rtn;
        }

        public unsafe int Sj_GetMemCardData_Data( int mode , int item , string str , int* len , byte* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.GetMemCardData_Data( MEMORY_CARD_INDEX[m_card_count], mode , item , str , len , value );

            Int_Memory_Card_Index();

            // Busy check error.
            rtn = If_Error( rtn   , true );

            return rtn;
        }
  
        // Connect-One.
        public int Sj_MeasStart()
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJMeasStart();

            rtn = If_Error( rtn , true );

            return  rtn;
        }

        public unsafe int Sj_GetMeasData_No( int mode , int item , int* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasData_No( mode , item , value );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public unsafe int Sj_GetMeasData_Data( int mode , int item , float* value , int* len )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasData_Data( mode, item, value , len );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public unsafe int Sj_GetMeasData_Org( float* value , int* len , bool mode )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasData_Org( value , len , mode  );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        // Clear The original data of the measurement results read from unit.
        public int Sj_GetMeasData_Clear()
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasData_Clear();

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public int Sj_SetMeasData_Org_Clear( int no )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetMeasData_Org_Clear( no  );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public int Sj_SetMeasData_Org_Data( float[] data )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetMeasData_Org_Data( data );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public unsafe int Sj_GetMeasDate( StructDll.MEAS_DATE* date )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetMeasDate(  date );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public unsafe int Sj_SetMeasDate( StructDll.MEAS_DATE* date )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJSetMeasDate(  date );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public int Sj_ReCalc()
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJReCalc();

            rtn = If_Error( rtn , true );

            return rtn;
        }

        // Moveto_Home
        public int Sj_GotoHome()
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGotoHome();

            rtn = If_Error( rtn , true );

            return rtn;
        }

        public unsafe int Sj_GetMeasStartStatus( int* value )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;
            
            int  rtn = m_sjdll.SJGetMeasStartStatus( value );

            rtn = If_Error( rtn , true );

            return rtn;
        }

        // sj code
        public int Sj_GetCodeSerial( CSTRING code , CSTRING serial  )
        {
            // These three return the library's code without If_Error, so no message or disconnect
            // follows a failure.
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetCodeSerial( code , serial );

            return rtn;
        }

        public int Sj_GetCode( CSTRING str )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetCode( str );

            return rtn;
        }

        public int Sj_GetWirelessId( CSTRING str )
        {
            if ( !m_user_control.r_connect )        return (int)INTEGER_CALC.BUSY;

            int  rtn = m_sjdll.SJGetWirelessId( str );

            return rtn;
        }



        // For Library Catch Error.
        private int If_Error( int rtn , bool mess )
        {
            // Maps a library code: 0 stays 0; a busy code gives BUSY and clears m_other.update; a
            // warning code gives WARN; any other code gives FAILED and closes the connection.
            // Messages appear only when mess is true.
            int  ret = 0;
            string lang1 = DB_LANG_COL[m_config_app[( int )ENUM_APP.CONFIG.MAIN].other.lang_a] ;

            if ( !Convert.ToBoolean( rtn ) ) return ret ;

            if ( Check_Busy_Status( rtn ) )         // SJSTR_MEASNOW
            {
                ret = (int)ENUM_APP.USB_RET.BUSY ;

                if ( mess )
                    MessageBox.Show( m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.FILE_BUSY][lang1].ToString() + "[ " + rtn + " ]"  ,  m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.EVA_CONDITION][lang1].ToString(),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);

                // Clearing the flag makes Connect_One run again once the instrument is idle.
                m_other.update = false ;
            }
            else if ( Check_Warn_Status( rtn ) ) 
            {
                ret = (int)ENUM_APP.USB_RET.WARN ;

                if ( mess )
                    MessageBox.Show( m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.EVA_CONDITION][lang1].ToString() + "[ " + rtn + " ]" ,  m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.EVA_CONDITION][lang1].ToString(),
											MessageBoxButton.OK,
											MessageBoxImage.Warning);
            }
            else
            {
                ret = (int)ENUM_APP.USB_RET.FAILED;

                if ( mess )
                {
                    MessageBox.Show(m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.FILE_DISCONNECTION][lang1].ToString() + "[ " + rtn + " ]",  m_dt.Rows[(int)STRUCT_APP.APP_STATIC_INDEX.EVA_CONDITION][lang1].ToString(),
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Stop);
                    // After the failure message the port panel starts searching again.
                    PORT_G.PORT_G.Set_Spot( true );        // 再探索
                }

                // Close_All runs even when no message is shown.
                Close_All();

            }

            return ret;
        }

        // Specific.
        private bool Check_Busy_Status( int error )
        {
            // Linear search; the list holds one code.
            for( int i = 0 ; i < SJ_STATUS_BUSY.Length ; i++ )
            {
                if ( error == SJ_STATUS_BUSY[i])    return true ;
            }
            return false ;
        }

        private bool Check_Warn_Status( int error )
        {
            for( int i = 0 ; i < SJ_STATUS_WARN.Length ; i++ )
            {
                if ( error == SJ_STATUS_WARN[i])    return true ;
            }
            return false ;
        } 

        // For Memory Card.
        private void Int_Memory_Card_Index()
        {
            // Goes 0, 1, 2 and stays at 2, the last valid index of MEMORY_CARD_INDEX.
            if ( ++m_card_count > 2 )   m_card_count = 2 ;         
        }

        // T_A
        public  void Data_Clear_All()
        {
            // Gives every target empty arrays.
            for ( int i = 0 ; i < (int)ENUM_APP.TARGET.TOTAL ; i++ )      Data_Clear( i );
        }
        // T_A
        public void Copy_Target_MtoS_All( )
        {
            // Copies the slot-1 records into slot 0 first, then gives slot 0 its own copies of the
            // point list and the three data arrays.
            Copy_Target_MtoS_M();
            Copy_Target_MtoS_S();
        }
        // T_K
        public void Result_Judge_Clear( int target )
        {
            // For every parameter clears the text and judge, including any sub-results.
            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ ) 
            {
                Result_Clear( target , i );
                Judge_Clear( target , i );
            }
        }

        // T_M
        public void Create_Meas_Condition_All( int target )
        {
            // Order: judge selection, then pitch and point counts, then display selection.
            Set_Cut_Cond( target );                  // 外部変数
            Set_Other_Cond( target );                // 外部変数
            Create_MeasCondition_Sel( target );
        }

        /// <summary>
        /// main_s has one entry per parameter; cut_s has five rows, one per CUT_PARAM entry, each
        /// with room for 12 sub-results, the largest count Result_Clear clears.
        /// </summary>
        public void Init_Result( int target )
        {
            m_result[target].main_s = new string[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL];
            m_result[target].cut_s = new string[5][];

            for ( int i = 0 ; i < 5 ; i++) m_result[target].cut_s[i] = new string[12];
        }

        // T_A
        private void Data_Clear( int mode )
        {
            // Zero-length arrays rather than null, so every .Length check below works without a
            // null test.
            m_data[mode].eva = new float[0] ;
            m_data[mode].adc = new float[0] ;
            m_data[mode].bac = new float[0] ;    

        }

       // T_B
        private void Set_Other_Cond( int target )
        {
            // The pitch index picks from PITCH; point counts are length divided by pitch,
            // truncated, so a float quotient just below a whole number loses one point.
            int     pitch = (int)m_meas[target].cond.cond.pitch ;

            m_major[target].pitch = PITCH[pitch];
            m_major[target].eva_no = (int)(m_meas[target].eva.eva.eva_tra / m_major[target].pitch );                 //  update_pitch_eva;
            m_major[target].meas_no = (int)(m_meas[target].cond.cond.meas_l / m_major[target].pitch );
        }

        private void Copy_Target_MtoS_M( )
        {
            int     target = 0;
            int     prog = 1 ;

            // Slot 1 is copied into slot 0; Copy_Target_MtoS_S then replaces the arrays.
            m_popular[target] = m_popular[prog];
            m_major[target]   = m_major[prog];
            m_data[target]    = m_data[prog];
            m_spot[target]    = m_spot[prog];
            m_meas[target]    = m_meas[prog];
            m_result[target]  = m_result[prog];
        }

        private void Copy_Target_MtoS_S( )
        {
            int    i;
            int    target = 0;
            int    prog = 1 ;

            // Main-Data
            m_org[target].Clear();
            for ( i = 0 ; i < m_org[prog].Count ; i++ ) m_org[target].Add( m_org[prog][i] );

            m_data[target].eva = new float[m_data[prog].eva.Length];
            for ( i = 0 ; i < m_data[target].eva.Length ; i++ ) m_data[target].eva[i] = m_data[prog].eva[i];
            m_data[target].adc = new float[m_data[prog].adc.Length];
            for ( i = 0 ; i < m_data[target].adc.Length ; i++ ) m_data[target].adc[i] = m_data[prog].adc[i];
            m_data[target].bac = new float[m_data[prog].bac.Length];
            for ( i = 0 ; i < m_data[target].bac.Length ; i++ ) m_data[target].bac[i] = m_data[prog].bac[i];
        }

        private void Init_Judge()
        {
            // Creates the five judge rows for slots 0 and 1; Judge_Clear fills each row later.
            for ( int j = 0 ; j < 2 ; j++ ) m_result[j].cut_j = new int[5][] ; 
        }

        private void Init_Org()
        {
            // Creates the point lists for slots 0 and 1.
            for ( int j = 0 ; j < 2 ; j++ ) m_org[j] = new List<float>() ; 
        }

        private void Init_Result_All()
        {
            for ( int i = 0 ; i < (int)ENUM_APP.TARGET.TOTAL ; i++ )     Init_Result( i ) ; 
        }

        private void Sel_Clear_All()
        {
            for ( int i = 0 ; i < (int)ENUM_APP.TARGET.TOTAL ; i++ )      Sel_Clear( i );
        }



        // T_K
        private void Cut_Clear_All()
        {
            for ( int i = 0 ; i < (int)ENUM_APP.TARGET.TOTAL ; i++ )      Cut_Clear( i );
        }

         // T_A
        private void Result_Judge_Clear_All()
        {
            for ( int i = 0 ; i < (int)ENUM_APP.TARGET.TOTAL ; i++ ) Result_Judge_Clear( i );
        }

        // T_K
        private void Result_Clear( int target , int index )
        {
            // Sub-result counts in CUT_PARAM order: RDC 3, RMRC 2, RMR 12, HTP 3, TP 2.
            int[] child1 = new int[] {
                3 ,
                2 ,
               12 ,
                3 ,
                2 ,
             };

            // 筐体
            m_result[target].main_s[index] = "";

            int i1,i2;
            // Only parameters listed in CUT_PARAM have sub-results to clear.
            if  ( ( i1 = GetCutIndex( index ) ) == -1  )     return ;

            // カット
            for ( i2 = 0 ; i2 < child1[i1] ; i2++ )     m_result[target].cut_s[i1][i2] = "";
        }

        private void    Major_Clear()
        {
            Data_Clear_All();

            // Clear
            for ( int i = 0 ; i < (int)ENUM_APP.TARGET.TOTAL ; i++ )
            {
                // Resets the pitch and the result text of every target.
                m_major[i].pitch = 1 ;
                m_spot[i].result = "";
            }
        }

        private void Init_Value()
        {
            // The arrays are created first, because Result_Judge_Clear_All at the end writes into
            // main_s, main_j, cut_s and cut_j.
            Major_Clear();
            Sel_Clear_All();
            Cut_Clear_All();
            Init_Result_All(); 
            Init_Judge(); 
            Init_Org();         
            Result_Judge_Clear_All();
        }


        // Timer Tick
        // L Page
        private void MyTimerMethod_P( Object sender , EventArgs e)
        {
            // Each tick handler only forwards to its event method.
            Timer_Event_P();
        }
        // M Page
        private void MyTimerMethod_R( Object sender , EventArgs e)
        {
            Timer_Event_R();
        }

        // S Page
        private void MyTimerMethod_S( Object sender , EventArgs e)
        {
            Timer_Event_S();
        }

        private void MyTimerMethod( Object sender , EventArgs e)
        {
            Timer_Event();
        }

        private void Window_StateChanged( object sender , EventArgs e )
        {
            // Passes the window state on to the child windows.
            Window_Size_Changed();
        }

        // Home
        private void  Mouse_Down( object sender , MouseEventArgs e )
        {
            // A mouse press on the window triggers one sync pass.
            Start_Syncro();
        }

        // *_Click
        private void  Button_Click_Print_Print( object sender ,RoutedEventArgs e)
        {
            // Set Value
            m_mode = (int)CATEGORY.PRINT;

            // Each button stores its command and runs it now, or later through m_timer when work
            // is pending.
            Run_All();
        }

        private void  Button_Click_Print_Preview( object sender ,RoutedEventArgs e)
        {   
            // Set Value
             m_mode = (int)CATEGORY.PREVIEW;

            Run_All();
        }

        private void  Button_Click_Export( object sender ,RoutedEventArgs e)
        {
            // Set Value
             m_mode = (int)CATEGORY.EXPORT;

            Run_All();
        }

        private void  Button_Click_Language( object sender ,RoutedEventArgs e)
        {
            // Set Value
             m_mode = (int)CATEGORY.LANGUAGE;

            Run_All();
        }

        private void  Button_Click_Comment( object sender ,RoutedEventArgs e)
        {
            // Set Value
             m_mode = (int)CATEGORY.COMMENT;

            Run_All();
        }

        private void  Button_Click_Fin( object sender ,RoutedEventArgs e)
        {
            Close();
        }

        // Appplication.
        private void Close( System.ComponentModel.CancelEventArgs e )
        {
            // Overload taking CancelEventArgs, used only by the Closing event; the parameterless
            // Close() is Window's own.
            Pre_Fin(e);
        }

        /// <summary>
        /// First close while busy: cancels it and sets m_other.fin, and timer R closes later
        /// through Check_Fin once idle. Once fin is set, the next Closing passes through here
        /// without being cancelled.
        /// </summary>
        private void Pre_Fin( System.ComponentModel.CancelEventArgs e )
        {
            if ( m_other.fin ) return ;

            // 処理停止
            if ( !( e.Cancel = Check_Busy_Semi() ) ) return ;

            // フラグ設定
            m_other.fin = true ;
        }

        /// <summary>
        /// Shutdown order: child key handling, timers, panels, library connection, shared memory,
        /// child windows, then settings are saved.
        /// </summary>
        private void Finish()
        {
            Key_Close();

            EndTimer_All();
            EndTimer_Peri();

            Sj_Close() ;
            Share_Close();

            Peri_Close();
            Fin_Summoner();
        }

         // Main-timer-event
        private void Timer_Event_P()
        {
            // Stops itself, so the port set-up runs once, then starts the polling timer.
            EndTimer_P();

            Pre_Run();

            SetupTimer_R();
        }
   
        // Inner
        private void Timer_Event_R()
        {
            // Stopping first keeps a new tick from starting while this one runs; the timer is
            // restarted at the end.
            StopTimer_R();

            // 終了処理
            if( Check_Fin() ) return;

            // running and
            if( !m_other.fin ) { 

                // If it is and when no post-processing
 				if( !Check_Busy_M() ) { 
					// screen display that match
					Check_Display_All();

					// リアルタイム処理.
					Set_Rootin_All();
				}
			}

              StartTimer_R();
        }

        // About Timer control
        private void Run_All()
        {
            // When work is pending the command waits for m_timer; otherwise it runs at once.
            if ( CheckTimer_B( m_timer , false ))  return;
            Run();
        }

        /// <summary>
        /// Dispatches the stored m_mode to its command; unknown values do nothing.
        /// </summary>
        private void Run()
        {
            switch ( m_mode )
            {
                case (int)CATEGORY.PRINT :
                    Print( (int)CATEGORY.PREVIEW ) ;
                    break;

                case (int)CATEGORY.PREVIEW :
                    Print( (int)CATEGORY.PRINT ) ;
                    break;

                case (int)CATEGORY.EXPORT :
                    Export() ;
                    break;

                case (int)CATEGORY.LANGUAGE :
                    Select_Language() ;
                    break;

                case (int)CATEGORY.COMMENT :
                    Comment() ;
                    break;
            }
        }

        /// <summary>
        /// Retries the deferred command on each m_timer tick until nothing is pending.
        /// </summary>
        private void Timer_Event()
        {
            // 処理中
            if ( EventTimer_B( m_timer , false  ))  return ;
           
            Run() ;
        }

        // Inner
        private void Init_Pre()
        {
            // Data arrays and shared memory first, then the language table and settings, because
            // Init_Language_All reads the settings' language and the table.
            Init_Value();
            Init_Share();
            Init_DataContext();

            // For Users
            Init_DataTable();
            Init_Summoner_All();     // 外部設定ロード確認

            // 早く終わるように
            if ( Init_Dll() )  return  ;
            Init_Language_All();

            // コンポーネント等の初期化
            Init_Font_Color();

            // Set ON Main-Timers
            SetupTimer_S();
            Init_Timer();
        }

        // overridden
        protected override void OnSourceInitialized(EventArgs e)
        {
            // インスタンス
            Window_Style m_style = new Window_Style();

            // overrid
            base.OnSourceInitialized(e);

            // xaml初期化のみOK.
            m_style.SourceInitialized( this , (int)WS.EX_STYLE );
        }

        /// <summary>
        /// Starts polling only once the window is loaded, with its starting height recorded.
        /// </summary>
        private void Init_After()
        {
            Init_Display_Main();
            SetupTimer_P();
        }

       // Main-Scerch
        private void Set_Rootin_All()
        {
            // While an option command runs, only the measuring state is watched; otherwise ports,
            // connection and steps are handled in full.
            if ( m_other.busy )     Check_Meas_In() ;
            else                      Check_Meas_Out();
        }

        private unsafe void Check_Meas_In()
        {
            if ( !m_user_control.r_connect ) return ;

            int  status;
            if ( Convert.ToBoolean( Get_Status_All( &status ) ) )       return;

            // Notes that a measurement ran during the command, so Meas_After reloads once the step
            // machine is back at 0.
            if ( Convert.ToBoolean( status & (int)STATUS_INFO.PROGRESS ) )     m_other.after = true ;
        }

        /// <summary>
        /// Each idle tick: refresh the port list, try to connect, poll the instrument, update child
        /// windows, then check start requests from other processes.
        /// </summary>
        private void  Check_Meas_Out()
        {
            // Port探索と接続
            Port_Search();
            Open_All();
  
            // リアルタイム処理
            Set_Rootin();

            // メインウィンドウ
            Peri_Set_View();

            // 稼働監視
            Check_Monitor();
        }

        /// <summary>
        /// While connected: during steps 2 and 3 the status is not read and both flags are forced
        /// on; otherwise the status word is read, published and split into busy, progress, stylus
        /// and restore bits before the step machine runs.
        /// </summary>
        private unsafe void Set_Rootin()
        {
            bool status = false;
            bool busy = false ;
            bool sleepProg = false  ;
            bool stylus = false ;
            bool restore = false;
            int  status1 = 0b_0001_1110_0000;

            // 接続中
            if ( m_user_control.r_connect  ) {

                if ( m_other.step == 2 || m_other.step == 3 )
                {
                    busy = sleepProg = true;

                    Meas_Step( sleepProg );        
                }
                else if ( !( status = Convert.ToBoolean( Get_Status_All(  &status1 ) ) ) ) {
        
                    // Publishes the raw status word in shared memory for other processes.
                    m_share.Write_Status( m_config_app[( int )ENUM_APP.CONFIG.MAIN].main.port , status1 , false , 0 );
 
                    busy = Convert.ToBoolean( status1 & (int)STATUS_INFO.IS_BUSY );
                    sleepProg = Convert.ToBoolean( status1 & (int)STATUS_INFO.PROGRESS );
                    stylus = Convert.ToBoolean( status1 & (int)STATUS_INFO.COMP_STYLUS );
                    restore = Convert.ToBoolean( status1 & (int)STATUS_INFO.RESTORE );

                    // 本体の状態をチェック.
                    if ( !busy ) 
                    {
                        // 一回のみ（接続確認）.
                        Connect_One();

                        // 測定状態を監視.
                        if ( !sleepProg )       Meas_After();
                    }

                    // 測定ステップ処理.

                    Meas_Step( sleepProg ); 
                }
            }

            // Update PC statusu
            Set_Status( busy , sleepProg , restore , stylus );

            // 外部処理中は、相手に渡さない
            m_user_control.r_memory     = ( status && MEMORY_G.Get_Memory_Sj() )  || m_user_control.r_busy_sj_s  ;
        }

        // Parts-Timer_14
        private void Timer_Event_S()
        {
            // 作業中を確認
            Check_Syncro_All( false );
        }
  
        private bool Check_Fin()
        {
            // Nothing to do until a close was deferred; then waits for all busy conditions to
            // clear before closing again.
            if ( !m_other.fin ) return false ;

            // 処理待ち -> 処理終了可能にする。
            if ( Check_Busy_Fin() ) return false ;
 
            // Closing now passes Pre_Fin because fin is already set; returning true keeps timer R
            // stopped.
            Close();
            return true ;
        }

        // Init-Pre()
        private void Init_DataContext()
        {
            // Controls bind to m_user_control, so the r_ flags set here update the UI.
            DataContext = m_user_control;
        }

        private void Init_Timer()
        {
             // Only sets the interval and handler; CheckTimer_B starts the timer.
             SetupTimerInterval_B( m_timer  );
             m_timer.Tick += new EventHandler(MyTimerMethod);
        }
            // 接続時に一回のみ読む本体の情報 : 単位スイッチ、マスク、移動範囲、管No、型式とシリアル
        private unsafe int Machine_GetBaseCondition_One()
        {
            // Reads the data needed once per connection: unit switch, condition masks, parameter
            // mask, traverse range, info block, model code and serial.
            int     rtn;
            int     target = 0;
            int     value;

            if ( Convert.ToBoolean( rtn = Sj_GetUnitSw( &value ) ) )       return rtn;
            m_meas[target].sw = value;

            for ( int i = 0 ; i < (int)ENUM_SJ.EVALUATION_MASK_NO.TOTAL ; i++ )
            {
                if ( Convert.ToBoolean( rtn = Sj_GetEvaCondition_B( i , &value ) ) )       return rtn;
                m_meas[target].mask_e[i] = value;
            }

            for ( int i = 0 ; i < (int)ENUM_SJ.MEASURE_MASK_NO.TOTAL ; i++ )
            {
                if ( Convert.ToBoolean( rtn = Sj_GetMeasCondition_B( i , &value ) ) )       return rtn;
                m_meas[target].mask_m[i] = value;
            }

            if ( Convert.ToBoolean( rtn = Sj_GetParameter_B( &value ) ) )       return rtn;
            m_meas[target].mask_r = value;

            StructDll.MEAS_TRAVERSE tra = new StructDll.MEAS_TRAVERSE();
            if ( Convert.ToBoolean( rtn = Sj_GetEvaCondition_T( &tra ) ) )       return rtn;
            m_meas[target].tra = tra;

            fixed ( byte* info = m_meas[target].info )
            {
                if ( Convert.ToBoolean( rtn = Sj_GetParameter_I( info ) ) )       return rtn;
            }

            // 型式 → バージョン表示、シリアル → 筐体の識別
            CSTRING code = new CSTRING();
            CSTRING serial = new CSTRING();
            if ( Convert.ToBoolean( rtn = Sj_GetCodeSerial( code , serial ) ) )       return rtn;

            long ser_code;
            m_major[target].ver = code.str;
            // A serial that is not a number becomes 0, which Set_Serial_Code never copies.
            m_meas[target].ser_code = long.TryParse( serial.str , out ser_code ) ? ser_code : 0 ;

            return rtn;
        }

        // 条件 (主) : 共通、測定条件、評価条件、パラメータを本体から
        public unsafe int Machine_GetMeasCondition_Sj_M()
        {
            // Each struct is pinned in slot 0, so the library writes straight into it; the first
            // error stops the reads.
            int     rtn;
            int     target = 0;

            fixed ( STRUCT_SAVE.BASE_TOTAL* basee = &m_meas[target].basee )
                if ( Convert.ToBoolean( rtn = Machine_GetBase( basee ) ) )      return rtn;

            fixed ( StructDll.MEAS_COND_G_A* cond = &m_meas[target].cond )
                if ( Convert.ToBoolean( rtn = Sj_GetMeasCondition_G( cond ) ) )      return rtn;
            fixed ( StructDll.MEAS_EVA_G_A* eva = &m_meas[target].eva )
                if ( Convert.ToBoolean( rtn = Sj_GetEvaCondition_G( eva ) ) )      return rtn;
            fixed ( StructDll.MEAS_PARA_G_A* para = &m_meas[target].para )
                if ( Convert.ToBoolean( rtn = Sj_GetParameter_A( para ) ) )      return rtn;

            return rtn;
        }

        // 条件 (副) : 接続中の筐体のシリアル. 測定日付は原データと共に読む (Machine_GetMeasOrg_All)
        public int Machine_GetMeasCondition_Sj_S()
        {
            int     rtn = 0;
            int     target = 0;

            // Restores the remembered serial, which the condition reads do not supply.
            if ( Convert.ToBoolean( m_other.ser_code ) )     m_meas[target].ser_code = m_other.ser_code ;

            return rtn;
        }

        // 条件の書込み : 本体と違う条件のみ. *update = 書き込んだ
        private unsafe int Machine_SetMeasCondition_Sj_S_All( bool* update )
        {
            // Writes only the groups that differ from the instrument; *update tells the caller
            // whether anything was sent.
            int     rtn;
            int     target = 0;
            bool    cond , eva , para;

            *update = false;

            if ( Convert.ToBoolean( rtn = Machine_Compare_Cond( &cond ) ) )       return rtn;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Eva( &eva ) ) )         return rtn;
            if ( Convert.ToBoolean( rtn = Machine_Compare_Para( &para ) ) )       return rtn;

            if ( cond )
                fixed ( StructDll.MEAS_COND_G_A* value = &m_meas[target].cond )
                    if ( Convert.ToBoolean( rtn = Sj_SetMeasCondition_G( value ) ) )      return rtn;
            if ( eva )
                fixed ( StructDll.MEAS_EVA_G_A* value = &m_meas[target].eva )
                    if ( Convert.ToBoolean( rtn = Sj_SetEvaCondition_G( value ) ) )      return rtn;
            if ( para )
                fixed ( StructDll.MEAS_PARA_G_A* value = &m_meas[target].para )
                    if ( Convert.ToBoolean( rtn = Sj_SetParameter_A( value ) ) )      return rtn;

            *update = cond || eva || para;

            return rtn;
        }

        // 日付 : 本体と比べる
        private unsafe int Machine_Compare_Date( bool* update , StructDll.MEAS_DATE* date )
        {
            // Reads the instrument date into *date and compares it with slot 0's; slot 0 is not
            // changed here.
            int     rtn;
            int     target = 0;

            if ( Convert.ToBoolean( rtn = Sj_GetMeasDate( date ) ) )      return rtn;

            fixed ( StructDll.MEAS_DATE* source = &m_meas[target].date )
            {
                *update = Compare_Struct( (byte*)date , (byte*)source , sizeof( StructDll.MEAS_DATE ) );
            }

            return rtn;
        }

        private unsafe int Machine_GetMeasDate()
        {
            int     target = 0;

            // Reads the instrument's date into slot 0.
            fixed ( StructDll.MEAS_DATE* date = &m_meas[target].date )
            {
                return Sj_GetMeasDate( date );
            }
        }

        private unsafe int Machine_SetMeasDate()
        {
            int     target = 0;

            // Writes slot 0's date to the instrument.
            fixed ( StructDll.MEAS_DATE* date = &m_meas[target].date )
            {
                return Sj_SetMeasDate( date );
            }
        }

        /// <summary>
        /// 測定データの受信 (Meas_Step 3) : the original data of the new measurement. *prof is true
        /// when this call read it, i.e. the instrument's measurement date has changed.
        /// </summary>
        private unsafe int Get_Meas_Org( bool* prof )
        {
            int     rtn;
            int     offset = 0;
            int     target = 0;
            // A copy taken before reading; Machine_GetMeasOrg_All replaces slot 0's date only when
            // new data was read, so comparing afterwards tells whether a read happened.
            StructDll.MEAS_DATE date = m_meas[target].date;

            // The bar is sized by the expected point count meas_no.
            Init_Progress( m_major[target].meas_no , 0 );
            rtn = Machine_GetMeasOrg_All( &offset );
            End_Progress();

            fixed ( StructDll.MEAS_DATE* source = &m_meas[target].date )
                *prof = Compare_Struct( (byte*)&date , (byte*)source , sizeof( StructDll.MEAS_DATE ) );

            return rtn;
        }

        /// <summary>
        /// 舞台裏処理 : reads what m_update.change asks for, in the CONST_APP.UPDATE_* order:
        /// base, conditions, results, profile data, original data.
        /// </summary>
        private unsafe int Get_Update_Data( STRUCT_SAVE.PROGRESS_VALUE* prog )
        {
            int     rtn = 0;
            int     change = m_update.change;
            // The loop runs once; a break at the first error skips the later reads. The advanced
            // offset is written back to prog in both outcomes.
            int     offset = (*prog).offset;

            Init_Progress( (*prog).size_w + (*prog).size_r , offset );

            while ( true )
            {
                if ( Convert.ToBoolean( change & CONST_APP.UPDATE_BASE ) )
                    fixed ( STRUCT_SAVE.BASE_TOTAL* basee = &m_meas[0].basee )
                        if ( Convert.ToBoolean( rtn = Machine_GetBase( basee ) ) )      break;

                if ( Convert.ToBoolean( change & CONST_APP.UPDATE_MEAS_COND ) )
                    if ( Convert.ToBoolean( rtn = Machine_GetMeasCondition_All() ) )      break;

                if ( Convert.ToBoolean( change & CONST_APP.UPDATE_MEAS_RESULT ) )
                    if ( Convert.ToBoolean( rtn = Machine_GetParaResult_All( &offset ) ) )      break;

                if ( Convert.ToBoolean( change & CONST_APP.UPDATE_MEAS_EVA ) )
                    if ( Convert.ToBoolean( rtn = Machine_GetMeasData_All( &offset ) ) )      break;

                if ( Convert.ToBoolean( change & CONST_APP.UPDATE_MEAS_ORG ) )
                    if ( Convert.ToBoolean( rtn = Machine_GetMeasOrg_All( &offset ) ) )      break;

                break;
            }

            (*prog).offset = offset;
            End_Progress();

            return rtn;
        }

        /// <summary>
        /// One parameter's result and judge from the instrument into slot 0. The text comes as the
        /// memory card writes it ("name;value;unit"), so it takes the same form here.
        /// </summary>
        private unsafe int GetParaResultStrSpot( int index , int* offset )
        {
            int     rtn;
            int     target = 0;
            int     judge;
            CSTRING str = new CSTRING();

            if ( Convert.ToBoolean( rtn = Sj_GetParaResult_R( &index , str ) ) )      return rtn;
            if ( Convert.ToBoolean( rtn = Sj_GetParaResult_J( &index , &judge ) ) )      return rtn;

            // Drops the fourth field, trims the rest and joins them with spaces before the unit
            // forms and name letters are adjusted.
            string code = Adjust_Space( str.str ?? "" , CONST_SJ.SE_S , 3 );
            code = Change_Parameter_Unit( code , target );

            m_result[target].main_s[index] = Change_Parameter_Name( index , code , target );
            m_result[target].main_j[index] = judge;

            return rtn;
        }

        // 表示用の結果 : 表示する (enable) パラメータを一行ずつ
        private unsafe string ChainParaResultSel( int target )
        {
            // Only parameters enabled for display are listed, each followed by its sub-results; a
            // missing judge row counts as judge 0, so no suffix.
            StringBuilder sb = new StringBuilder();

            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )
            {
                if ( !Convert.ToBoolean( m_meas[target].para.para.enable[i] ) )     continue;

                sb.Append( ChainParaResult( m_result[target].main_s[i] , m_result[target].main_j[i] ) );

                int i1;
                if ( ( i1 = GetCutIndex( i ) ) == -1 || m_result[target].cut_s[i1] == null )     continue;

                for ( int i2 = 0 ; i2 < m_result[target].cut_s[i1].Length ; i2++ )
                    sb.Append( ChainParaResult( m_result[target].cut_s[i1][i2] , m_result[target].cut_j[i1] == null ? 0 : m_result[target].cut_j[i1][i2] ) );
            }

            return sb.ToString();
        }

        // 演算不可 : 表示するパラメータの結果が無い、又は演算不可
        private unsafe bool Check_Result_Noc_Calc()
        {
            // True when any displayed parameter has no result text or its text contains the
            // CONST_SJ.NON_CALC marker.
            int     target = 0;

            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )
            {
                if ( !Convert.ToBoolean( m_meas[target].para.para.enable[i] ) )     continue;

                string code = m_result[target].main_s[i];
                if ( string.IsNullOrEmpty( code ) || code.IndexOf( CONST_SJ.NON_CALC ) != -1 )     return true;
            }

            return false;
        }

        // T_K : 先頭選択 (表示するパラメータ)
        public unsafe void Create_MeasCondition_Sel( int target )
        {
            // Copies the instrument's display flags into slot 0's selection.
            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )    m_popular[target].sel[i] = m_meas[target].para.para.enable[i];
        }

        // T_K : 末尾選択 (判定するパラメータ)
        private unsafe void Set_Cut_Cond( int target )
        {
            // Copies the instrument's judge flags.
            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )    m_popular[target].cut[i] = m_meas[target].para.para.judge.judge[i];
        }

        private unsafe void Sel_Clear( int target )
        {
            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )    m_popular[target].sel[i] = 0;
        }

        private unsafe void Cut_Clear( int target )
        {
            for ( int i = 0 ; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL ; i++ )    m_popular[target].cut[i] = 0;
        }

        // T_K
        private unsafe void Judge_Clear( int target , int index )
        {
            // 筐体
            m_result[target].main_j[index] = 0;

            // Parameters with sub-results also get a fresh zeroed judge row of STRUCT_SAVE.CUT_ALL
            // entries.
            int i1;
            if  ( ( i1 = GetCutIndex( index ) ) == -1  )     return ;

            // カット
            m_result[target].cut_j[i1] = new int[STRUCT_SAVE.CUT_ALL];
        }

        /// <summary>
        /// 入力値の変換 : true rejects the text (not a number).
        /// </summary>
        public unsafe bool Get_Update_Event( string text , double* value )
        {
            // Forwards to the overload below; true means the text is not a number.
            return Get_Update_Event( text , out *value );
        }

        public bool Get_Update_Event( string text , out double value )
        {
            return !double.TryParse( text , out value );
        }

        /// <summary>
        /// 規格曲線のパラメータ : the standard's table holds, for each curve, a row of
        /// STND_CURV_PARAMETER_MAX parameter numbers (1-based, 0 = none) that the standard sets
        /// with that curve; they join the selection of slot 0.
        /// </summary>
        private unsafe void Pre_SetParameter( byte* table )
        {
            int     target = 0;
            int     curve = m_meas[target].eva.eva.curve;

            for ( int i = 0 ; i < StructDll.STND_CURV_PARAMETER_MAX ; i++ )
            {
                // Row curve of the table: with curve 2, entries 2 * MAX through 2 * MAX + MAX - 1
                // are read; an entry of 5 sets sel[4]. Zero or out-of-range entries are skipped.
                int set = table[curve * StructDll.STND_CURV_PARAMETER_MAX + i];
                if ( set == 0 || set > (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL )     continue;

                m_popular[target].sel[set - 1] = 1;
            }
        }

        /// <summary>
        /// 条件画面のマスク : bit i of the target's mask shows button i; hidden ones keep their
        /// space. eva selects mask_e (EVALUATION_COND_NO item) or mask_m (MEASURE_COND_NO item).
        /// </summary>
        public unsafe void Set_Condition_Mask( UIElement[] button , int item , bool eva )
        {
            // Uses the selected target's mask; Hidden rather than Collapsed keeps the layout
            // unchanged.
            int     target = Convert.ToInt32( m_user_control.r_target );
            int     mask = eva ? m_meas[target].mask_e[item] : m_meas[target].mask_m[item] ;

            for ( int i = 0 ; i < button.Length ; i++ )
                if ( button[i] != null )  button[i].Visibility = Convert.ToBoolean( mask & ( 1 << i ) ) ? Visibility.Visible : Visibility.Hidden ;
        }

        /// <summary>
        /// 条件 1項目の送信 : 0 without sending when the chosen button's bit is clear in the
        /// instrument's mask, otherwise what the instrument answers.
        /// </summary>
        public unsafe int Sj_SetEvaCondition_Mask( int item , int index )
        {
            int     target = 0;

            // Uses slot 0's mask, regardless of the selected target.
            if ( !Convert.ToBoolean( ( 1 << index ) & m_meas[target].mask_e[item] ) )   return 0;

            return Sj_SetEvaCondition_I( item , index );
        }

        /// <summary>
        /// Same check against the measurement-condition mask before sending.
        /// </summary>
        public unsafe int Sj_SetMeasCondition_Mask( int item , int index )
        {
            int     target = 0;

            if ( !Convert.ToBoolean( ( 1 << index ) & m_meas[target].mask_m[item] ) )   return 0;

            return Sj_SetMeasCondition_I( item , index );
        }

        // エクスポート : CSV
        public void Export_Text_All()
        {
            // The chosen path and filter are kept in the settings and offered again next time;
            // cancelling skips the export.
            if ( Set_File_Config( CONST_APP.WILD_TEXT , ref m_config_app[( int )ENUM_APP.CONFIG.MAIN].file.csv , ref m_config_app[( int )ENUM_APP.CONFIG.MAIN].filter.csv ) )      return;

            // A write failure shows the file-operation message.
            if ( Set_Write_T( m_config_app[( int )ENUM_APP.CONFIG.MAIN].file.csv , Export_Text_Make() ) )     Error_Message();
        }

        // エクスポート : PDF (レポート)
        private void Export_Pdf_All()
        {
            // The chosen path goes to the settings; the report in export mode produces the PDF.
            if ( Set_File_Config( CONST_APP.WILD_PDF , ref m_config_app[( int )ENUM_APP.CONFIG.MAIN].file.pdf , ref m_config_app[( int )ENUM_APP.CONFIG.MAIN].filter.pdf ) )      return;

            Print( (int)CATEGORY.EXPORT );
        }

        // 保存先の選択 : the dialog starts at path and keeps the choice there; true = cancelled
        private unsafe bool Set_File_Config( string wild , ref string path , ref int filter )
        {
            // Pins the ref int, so Set_File writes the chosen filter index straight into the
            // settings field.
            CSTRING file = new CSTRING();

            file.str = path;

            fixed ( int* index = &filter )
            {
                if ( Set_File( wild , file , index ) )      return true;
            }

            path = file.str;

            return false;
        }
    }
}
