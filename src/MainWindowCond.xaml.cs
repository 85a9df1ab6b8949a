/*
 * Shows the evaluation conditions as up to nine title/value pairs in one group box. The
 * constructor fills the EVA table with six named U_TextBlockE controls and leaves three slots
 * null. Every later pass walks all nine slots and skips the null ones. Titles and values come from
 * the main window's Get_Title_* and Get_Eva_* methods for the current language index lang_a. Fonts
 * come from FONT_FAMILY, the group header comes from the language DataTable m_dt, and the text
 * colour is chosen from TARGET_COLOR by a bool.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowCond.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowCond : UserControl
    {
        /// <summary>
        /// Slot i shows cond[i] and eva_cond[i]. Slots 6–8 stay null and are skipped by every loop.
        /// </summary>
        private U_TextBlockE[] EVA = new U_TextBlockE[9];
        /// <summary>
        /// The main window must already be set and be a MainWindow when this control is
        /// constructed. Every method reads its configuration and language data through this
        /// reference.
        /// </summary>
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        //  コンストラクタ
        public MainWindowCond()
        {
            InitializeComponent();
            //
            //  初期化
            Init_Pre();
        }

        /// <summary>
        /// Refreshes only the title and value texts. Font and group header are left as they are.
        /// </summary>
        public void Set_Evaluation_Text_All()
        {
            Change_Language_App_S();
        }

        /// <summary>
        /// Order: the font is set first, then the group header, then the nine text pairs, all for
        /// the same lang_a.
        /// </summary>
        public void Change_Language_App()
        {
            Set_Font();
            Change_Language_App_M();
            Change_Language_App_S();
        }

        public void Set_Foreground(bool mode)
        {
            SolidColorBrush sb;
            int i;

            // Convert.ToInt32 maps false to 0 and true to 1, so TARGET_COLOR needs at least two
            // entries. One brush is shared by every text block.
            sb = new SolidColorBrush(m_main.TARGET_COLOR[Convert.ToInt32(mode)]);
            for(i = 0; i < 9; ++i)
            {
                if (EVA[i] == null) continue;
                EVA[i].TEXTBLOCK_T.Foreground = sb;
                EVA[i].TEXTBLOCK_C.Foreground = sb;
            }
        }

        //////////////////////////////////////////////////////
        //  内部関数
        //////////////////////////////////////////////////////

        /// <summary>
        /// フォント
        /// </summary>
        private void Set_Font()
        {
            int i;
            // lang_a indexes FONT_FAMILY here and DB_LANG_COL in the language methods, so both
            // tables must share the same language order.
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            EVALUATION_CONDITION_T.FontFamily = new FontFamily(str1);
            for (i = 0; i < 9; ++i)
            {
                if (EVA[i] == null) continue;
                // A new FontFamily is made for each element, but all of them use the same family
                // name.
                EVA[i].TEXTBLOCK_T.FontFamily = new FontFamily(str1);
                EVA[i].TEXTBLOCK_C.FontFamily = new FontFamily(str1);
            }
        }

        /// <summary>
        /// （内部）グループ表示
        /// </summary>
        private void Change_Language_App_M()
        {
            string str1 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            // The row is chosen by the LANGUAGE_DATA value cast to int, and the column by the
            // current language's column name.
            EVALUATION_CONDITION_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.EVALUATION_CONDITION][str1].ToString();
        }

        /// <summary>
        /// （内部）評価条件表示
        /// </summary>
        private void Change_Language_App_S()
        {
            int i, denc;
            denc = m_main.m_config_app[0].other.lang_a;
            // Both arrays must keep nine entries aligned with EVA. The three empty strings fill
            // slots whose controls are null, so they are never shown.
            string[] cond = 
            {
                m_main.Get_Title_Standard(denc),        //  規格切換
                m_main.Get_Title_Curve(denc),           //  曲線切換
                m_main.Get_Title_Filter(denc),          //  フィルタ切換
                m_main.Get_Title_Cutoffc(denc, true),   //  粗さλｃ
                m_main.Get_Title_Cutoffs(denc),         //  粗さλｓ
                m_main.Get_Title_Interval(denc, true, false),   //  粗さ評価長さ
                "", "", ""                              //  将来用
            };
            // Unlike the others, the curve and interval values are fetched without the language
            // index.
            string[] eva_cond = 
            {
                m_main.Get_Eva_Standard(denc),      //  規格切換
                m_main.Get_Eva_Curve(),             //  曲線切換
                m_main.Get_Eva_Filter(denc),        //  フィルタ切換
                m_main.Get_Eva_Cutoffc(denc),       //  粗さλｃ
                m_main.Get_Eva_Cutoffs(denc),       //  粗さλｓ
                m_main.Get_Eva_Interval(),          //  粗さ評価長さ
                "", "", ""                          //  将来用
            };
            for (i = 0; i < 9; ++i)
            {
                if (EVA[i] == null) continue;
                EVA[i].TEXTBLOCK_T.Text = cond[i];
                EVA[i].TEXTBLOCK_C.Text = eva_cond[i];
            }
        }

        //////////////////////////////////////////////////////
        //  初期化関数
        //////////////////////////////////////////////////////

        /// <summary>
        /// 初期化・コンストラクタ用
        /// </summary>
        private void Init_Pre()
        {
            //処理２
            Init_Control_Table();
        }

        private void Init_Control_Table()
        {
            // The order of this array fixes which title/value pair each control receives, so it
            // must match the order of cond and eva_cond.
            U_TextBlockE[] u_txt = 
            {
                EVALUATION_STANDARD,    EVALUATION_CURVED,      EVALUATION_FILTER,
                EVALUATION_LC,          EVALUATION_LS,          EVALUATION_INTERVAL,
                null, null, null
            };
            //
            //  UIエレメントなど表
            for (int i = 0; i < 9; ++i) EVA[i] = u_txt[i];
        }
    }
}
