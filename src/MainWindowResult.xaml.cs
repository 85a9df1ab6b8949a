/*
 * Shows the roughness result text for the currently targeted spot. Set_Result_Text reads r_target,
 * converts it to an int and uses it to index m_spot. Set_Foreground picks the text colour from
 * TARGET_COLOR by a bool. Font and group header follow the current language index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowResult.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowResult : UserControl
    {
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        //  コンストラクタ
        public MainWindowResult()
        {
            InitializeComponent();
        }

        //////////////////////////////////////////////////////
        //  処理関数
        //////////////////////////////////////////////////////

        /// <summary>
        /// 演算結果表示
        /// </summary>
        public void Set_Result_Text()
        {
            // r_target is converted to an int and used directly as the m_spot index, so it must
            // fall within m_spot's bounds.
            int target = Convert.ToInt32(m_main.m_user_control.r_target);
            string str2 = m_main.m_spot[target].result;
            //  粗さ解析結果取得
            if (str2 == PARAM_RESULT_R.TEXTBLOCK.Text) return;
            PARAM_RESULT_R.TEXTBLOCK.Text = str2;
        }

        /// <summary>
        /// 言語切り替え関数
        /// </summary>
        public void Change_Language_App()
        {
            Set_Font();
            Change_Language();
        }

        //////////////////////////////////////////////////////
        //  内部関数
        //////////////////////////////////////////////////////

        /// <summary>
        /// 結果文字色
        /// </summary>
        public void Set_Foreground(bool mode)
        {
            SolidColorBrush sb;

            // false selects TARGET_COLOR[0] and true selects TARGET_COLOR[1].
            sb = new SolidColorBrush(m_main.TARGET_COLOR[Convert.ToInt32(mode)]);
            PARAM_RESULT_R.TEXTBLOCK.Foreground = sb;
        }

        /// <summary>
        /// 全体フォント
        /// </summary>
        private void Set_Font()
        {
            // lang_a picks the font family. The same index picks the language column in
            // Change_Language.
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            PARAM_RESULT_T.FontFamily = new FontFamily(str1);
            PARAM_RESULT_R.FontFamily = new FontFamily(str1);
        }

        /// <summary>
        /// 内部グループ表示
        /// </summary>
        private void Change_Language()
        {
            // Only the group header is translated. The result text itself comes unchanged from
            // m_spot.
            string str1 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            //
            PARAM_RESULT_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.PARAM_RESULT][str1].ToString();
        }
    }
}
