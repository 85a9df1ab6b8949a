/*
 * Shows the print-setting group with automatic and manual choices. Set_Condition maps the bool
 * main.auto onto the two buttons. Font and labels follow the current language index.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowPrint.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowPrint : UserControl
    {
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        //  　コンストラクタ
        public MainWindowPrint()
        {
            InitializeComponent();
        }

        public void Set_Condition()
        {
            // Both buttons are set explicitly, so exactly one is checked. Example: auto = true
            // checks AUTO_PRINT_R and unchecks MANUAL_PRINT_R.
            AUTO_PRINT_R.IsChecked = m_main.m_config_app[0].main.auto;
            MANUAL_PRINT_R.IsChecked = !m_main.m_config_app[0].main.auto;
        }

        public void Change_Language_App()
        {
            Set_Font();
            Change_Language();
        }

        //////////////////////////////////////////////////////
        //  内部関数
        //////////////////////////////////////////////////////

        /// <summary>
        /// 印刷設定インナーフォント
        /// </summary>
        private void Set_Font()
        {
            // lang_a picks the font family. The same index picks the language column in
            // Change_Language.
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            PRINT_SET_T.FontFamily = new FontFamily(str1);
            AUTO_PRINT_R.FontFamily = new FontFamily(str1);
            MANUAL_PRINT_R.FontFamily = new FontFamily(str1);
        }

        /// <summary>
        /// 内部グループ表示
        /// </summary>
        private void Change_Language()
        {
            string str1 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            //
            PRINT_SET_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.PRINT_SET][str1].ToString();
            AUTO_PRINT_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.AUTO_PRINT][str1].ToString();
            MANUAL_PRINT_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MANUAL_PRINT][str1].ToString();
        }
    }
}
