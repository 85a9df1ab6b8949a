using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowMeasure.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowMeasure : UserControl
    {
        /// <summary>
        /// Runs the start when the main window is free; while it is busy the timer retries.
        /// </summary>
        DispatcherTimer m_timer = new DispatcherTimer();
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        //  コンストラクタ
        public MainWindowMeasure()
        {
            InitializeComponent();
            //  初期化
            m_main.SetupTimerInterval_B(m_timer);
            m_timer.Tick += new EventHandler(MyTimerMethod);
        }

        private void MyTimerMethod(Object sender, EventArgs e)
        {
            //  タイマー開始中
            if (m_main.EventTimer_B(m_timer, false)) return;
            MeasStart_Sync();
        }

        private void Button_Click_Meas_Start(object sender, RoutedEventArgs e)
        {
            MeasStart();
        }

        /// <summary>
        /// 測定開始 (ボタン、及び外部プロセスからの要求)
        /// </summary>
        public void MeasStart()
        {
            if (m_main.CheckTimer_B(m_timer, false)) return;
            MeasStart_Sync();
        }

        public void Finished()
        {
            //  定時処理終了
            m_main.EndTimer_B(m_timer);
        }

        public void Change_Language_App()
        {
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            string str2 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            MEAS_START_R.FontFamily = new FontFamily(str1);
            MEAS_START_R.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_START][str2].ToString();
        }

        /// <summary>
        /// 測定開始 : the status polling then follows the measurement (Meas_Step).
        /// </summary>
        private void MeasStart_Sync()
        {
            m_main.Sj_MeasStart();
        }
    }
}
