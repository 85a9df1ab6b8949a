/*
 * Shows the graph group with its checkboxes. Set_Condition loads their checked state from the
 * first app configuration. The check and uncheck handlers copy the new state into the main
 * window's m_user_control.r_large. Font and labels follow the current language index, as in the
 * other panels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowGraph.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowGraph : UserControl
    {
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;
    //  　コンストラクタ
        public MainWindowGraph()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 拡大縮小チェックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked_Badc(object sender, RoutedEventArgs e)
        {
            //  拡大縮小
    Set_Badc(true);
        }
        /// <summary>
        /// Mirrors the checked handler and writes false.
        /// </summary>
        private void CheckBox_UnChecked_Badc(object sender, RoutedEventArgs e)
        {
            //  拡大縮小
    Set_Badc(false);
        }

        /// <summary>
        /// Setting IsChecked in code raises the CheckBox's Checked or Unchecked event, just as a
        /// user click does.
        /// </summary>
        public void Set_Condition()
        {
            BAC_ADC_R.IsChecked = m_main.m_config_app[0].main.bac_adc;
            // LARGE_R is a composite control, and its inner CHECKBOX holds the state.
            LARGE_R.CHECKBOX.IsChecked = m_main.m_config_app[0].main.large;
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
        /// 画像拡大機能内部フォント
        /// </summary>
        private void Set_Font()
        {
            // lang_a selects both the font family and the language column.
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            GRAPH_T.FontFamily = new FontFamily(str1);
            BAC_ADC_R.FontFamily = new FontFamily(str1);
            LARGE_R.CHECKBOX.FontFamily = new FontFamily(str1);
        }

        /// <summary>
        /// 内部グループ表示
        /// </summary>
        private void Change_Language()
        {
            string str1 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            //
            GRAPH_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.GRAPH][str1].ToString();
            BAC_ADC_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.BAC_ADC][str1].ToString();
            LARGE_R.CHECKBOX.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.LARGE][str1].ToString();
        }

        /// <summary>
        /// 画像拡大機能コールバック関数
        /// </summary>
        /// <param name="mode"></param>
        private void Set_Badc(bool mode)
        {
            //  拡大縮小
            m_main.m_user_control.r_large = mode;
        }
    }
}
