/*
 * Provides the control-panel buttons that open the condition and parameter windows, refresh the
 * display, or recalculate. Each click stores a CATEGORY in m_mode and a flag in m_type, then calls
 * Run_All. Run_All asks the main window's CheckTimer_B whether to defer the work to the
 * DispatcherTimer. When it is deferred, each Tick goes to Timer_Event, which asks EventTimer_B
 * whether to keep waiting. Once neither check holds it back, Run dispatches on m_mode. Because the
 * click and the tick share m_mode and m_type, a later click changes what a pending tick will run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// MainWindowCont.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowCont : UserControl
    {
        /// <summary>
        /// Values 0 to 3, stored as int in m_mode.
        /// </summary>
        private enum CATEGORY 
        {
            COND, PARAM, UPDATE, RECALC
        }

        /// <summary>
        /// m_mode and m_type are written by the click handlers and read by Run_All, Timer_Event and
        /// Run, so a deferred run uses whatever the latest click stored.
        /// </summary>
        int m_mode = 0;
        bool m_type = false;
        /// <summary>
        /// The interval is configured and the Tick handler attached once, in the constructor.
        /// </summary>
        DispatcherTimer m_timer = new DispatcherTimer();
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        //  コンストラクタ
        public MainWindowCont()
        {
            InitializeComponent();
            //
            //  初期化
            Init_Pre();
        }

        /// <summary>
        /// タイマー処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyTimerMethod(Object sender, EventArgs e)
        {
            //  処理
            Timer_Event();
        }

        /// <summary>
        /// メインメニューコールバック関数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_Meas_Cond(object sender, RoutedEventArgs e)
        {
            // The condition, parameter and recalc buttons pass false. Only the update button
            // passes true. The flag goes to CheckTimer_B and EventTimer_B.
            const bool TYPE = false;
            //  参照型
            //  　パラメータ実行
            m_mode = (int)CATEGORY.COND;
            m_type = TYPE;
            Run_All();
        }

        private void Button_Click_Meas_Param(object sender, RoutedEventArgs e)
        {
            const bool TYPE = false;
            //  参照型
            //  　パラメータ実行
            m_mode = (int)CATEGORY.PARAM;
            m_type = TYPE;
            Run_All();
        }
        private void Button_Click_Update(object sender, RoutedEventArgs e)
        {
            // Update is the only action that passes true as the timer flag.
            const bool TYPE = true;
            m_mode = (int)CATEGORY.UPDATE;
            m_type = TYPE;
            //  値引き渡し型
            Run_All();
        }

        private void Button_Click_Recalc(object sender, RoutedEventArgs e)
        {
            const bool TYPE = false;
            //  参照型
            //  　パラメータ実行
            m_mode = (int)CATEGORY.RECALC;
            m_type = TYPE;
            Run_All();
        }

        /// <summary>
        /// Hands the timer to the main window's EndTimer_B.
        /// </summary>
        public void Finished()
        {
            //  定時処理終了
            m_main.EndTimer_B(m_timer);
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
        /// 内部フォント
        /// </summary>
        private void Set_Font()
        {
            string str1 = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new FontFamily(str1);
            CONTROLER_T.FontFamily = new FontFamily(str1);
            MEAS_COND_R.FontFamily = new FontFamily(str1);
            MEAS_PARA_R.FontFamily = new FontFamily(str1);
            UPDATE_R.FontFamily = new FontFamily(str1);
            RECALC_R.FontFamily = new FontFamily(str1);
        }

        /// <summary>
        /// 内部グループ表示
        /// </summary>
        private void Change_Language()
        {
            string str1 = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            //
            CONTROLER_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.CONTROLER][str1].ToString();
            MEAS_COND_R.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_CONDITION][str1].ToString();
            MEAS_PARA_R.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_PARAMETER][str1].ToString();
            UPDATE_R.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_DATA][str1].ToString();
            RECALC_R.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_RECALC][str1].ToString();
        }

        /// <summary>
        /// 定時処理関数
        /// </summary>
        private void Run_All()
        {
            // A true result leaves the action to a later timer tick. False runs it at once.
            if (m_main.CheckTimer_B(m_timer, m_type)) return;
            //
            //  自動実行しない場合は直接実行
            Run();
        }

        /// <summary>
        /// メイン処理
        /// </summary>
        private void Run()
        {
            // A value of m_mode that matches no case does nothing.
            switch (m_mode)
            {
                case (int)CATEGORY.COND:
                    //　測定条件
                    Meas_Condition();
                    break;
                case (int)CATEGORY.PARAM:
                    //　測定パラメータ
                    Meas_Parameter();
                    break;
                case (int)CATEGORY.UPDATE:
                    //　画面最新化　DBRead
                    Update_Sync();
                    break;
                case (int)CATEGORY.RECALC:
                    //　演算
                    Recalc_Sync();
                    break;
            }
        }

        private void Timer_Event()
        {
            //  タイマー開始中
            if (m_main.EventTimer_B(m_timer, m_type)) return;
            //
            //  処理後、タイマー消去
            Run();
        }

        /// <summary>
        /// 測定条件
        /// </summary>
        private void Meas_Condition()
        {
            // Creates the condition window on first use and keeps it on the main window. When
            // visible, it only receives focus. Otherwise it is placed at the main window's
            // top-left, shown, refreshed, and then the main window's condition display is
            // initialised.
            if (m_main.m_meas_cond == null) m_main.m_meas_cond = new SJMeasCondition();
            //  生成済みならアクティブ化
            if (m_main.m_meas_cond.IsVisible)
            {
                m_main.m_meas_cond.Focus();
            }
            else
            {
                //  親の存在するポジションに更新
                m_main.m_meas_cond.Left = m_main.Left;
                m_main.m_meas_cond.Top = m_main.Top;
                m_main.m_meas_cond.Show();
                m_main.m_meas_cond.View_Update();

                m_main.Init_Display_Cond();
            }
        }

        /// <summary>
        /// 測定パラメータ
        /// </summary>
        private void Meas_Parameter()
        {
            // Same flow as Meas_Condition for the parameter window, except that View_Update
            // receives true.
            if (m_main.m_meas_para == null) m_main.m_meas_para = new SJMeasParameter();
            //  生成済みならアクティブ化
            if (m_main.m_meas_para.IsVisible)
            {
                m_main.m_meas_para.Focus();
            }
            else
            {
                //  親の存在するポジションに更新
                m_main.m_meas_para.Left = m_main.Left;
                m_main.m_meas_para.Top = m_main.Top;
                m_main.m_meas_para.Show();
                m_main.m_meas_para.View_Update(true);

                m_main.Init_Display_Para();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update_Sync()
        {
            //  演算結果を取り込み、演算実行、演算結果読込
            m_main.Update_Reload_Main(CONST_APP.UPDATE_TOTAL, -1, CONST_APP.UPDATE_PARAM_S, -1);
        }

        /// <summary>
        /// 再演算
        /// </summary>
        private void Recalc_Sync()
        {
            // The result of Check_File_Name_Sj is passed straight on as the argument of the full
            // recalculation.
            m_main.Update_Reload_Trans_All(m_main.Check_File_Name_Sj());
        }

        //////////////////////////////////////////////////////
        //  初期化関数
        //////////////////////////////////////////////////////

        /// <summary>
        /// 初期化・コンストラクタ用
        /// </summary>
        private void Init_Pre()
        {
            //処理１
            Init_Timer();
        }

        /// <summary>
        /// 定時処理
        /// </summary>
        private void Init_Timer()
        {
            // The interval is set before the handler is attached. Because this runs only in the
            // constructor, the handler is attached exactly once.
            m_main.SetupTimerInterval_B(m_timer);
            m_timer.Tick += new EventHandler(MyTimerMethod);
        }
    }
}
