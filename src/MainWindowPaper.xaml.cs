/*
 * Shows the paper-size group with A4 and Letter choices. Set_Condition maps the single bool
 * main.paper onto the two buttons. Font and labels follow the current language index.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowPaper.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowPaper : UserControl
    {
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;
        //  　コンストラクタ
        public MainWindowPaper()
        {
            InitializeComponent();
        }

        public void Set_Condition()
        {
            // Example: paper = true checks LETTER_R and unchecks A4_R. False does the reverse.
            LETTER_R.IsChecked = m_main.m_config_app[0].main.paper;
            A4_R.IsChecked = !m_main.m_config_app[0].main.paper;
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
        /// 用紙サイズフォント
        /// </summary>
        private void Set_Font()
        {
            // lang_a picks the font family. The same index picks the language column in
            // Change_Language.
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            PAPER_SIZE_T.FontFamily = new FontFamily(str1);
            A4_R.FontFamily = new FontFamily(str1);
    LETTER_R.FontFamily = new FontFamily(str1);
        }

        /// <summary>
        /// 内部グループ表示
        /// </summary>
        private void Change_Language()
        {
            string str1 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            //
            PAPER_SIZE_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.PAPER_SIZE][str1].ToString();
            A4_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.A4][str1].ToString();
            LETTER_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.LETTER][str1].ToString();
        }
    }
}
