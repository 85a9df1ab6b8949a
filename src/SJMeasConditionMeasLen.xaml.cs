/*
 * A read-only WPF panel that shows the measurement length of the measurement chosen by r_target on
 * MainWindow, together with its unit and a localized title. The owner calls SetMeasLength,
 * Init_Unit and Init_Language_All to refresh it, and nothing here edits or sends the value.
 */
namespace SJ_FreeSoft_Main
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SJMeasConditionMeasLen.xaml
    /// </summary>
    public partial class SJMeasConditionMeasLen : UserControl
    {
        /// <summary>For MainWindow Class</summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        /// <summary>SJMeasConditionMeasLen</summary>
        public SJMeasConditionMeasLen()
        {
            InitializeComponent();
        }

        /// <summary>Meas Length 적용</summary>
        public void SetMeasLength()
        {
            int r = Convert.ToInt32(m_main.m_user_control.r_target);

            // meas_l is stored as a float and is widened with FloatToDouble before formatting.
            // Get_Unit_Length gets true here, where the interval panel's any-length display passes
            // false.
            double meas_l = m_main.FloatToDouble(m_main.m_meas[r].cond.cond.meas_l);

            MEAS_LENGTH_R.Text = m_main.Get_Unit_Length(meas_l, true);
        }
        /// <summary>단위 적용</summary>
        public void Init_Unit()
        {
            MEAS_LENGTH_U.Text = m_main.Get_Unit_M();
        }

        /// <summary>Language 적용</summary>
        public void Init_Language_All()
        {
            Set_Font();
            Init_Language();
        }

        /// <summary>Font 세팅</summary>
        private void Set_Font()
        {
            // The font follows the current language index lang_a.
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new System.Windows.Media.FontFamily(font);
            MEAS_LENGTH_T.FontFamily = new System.Windows.Media.FontFamily(font);
            MEAS_LENGTH_R.FontFamily = new System.Windows.Media.FontFamily(font);
            MEAS_LENGTH_U.FontFamily = new System.Windows.Media.FontFamily(font);
        }

        /// <summary>Language 적용</summary>
        private void Init_Language()
        {
            MEAS_LENGTH_T.Header = m_main.Get_Title_MeasLen(); ;
        }
    }
}
