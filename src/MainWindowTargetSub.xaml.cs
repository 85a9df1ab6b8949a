/*
 * A pair of radio buttons chooses whether results are shown for the controller or for memory:
 * r_target false means SJ, true means MEM, and Value_Target sets r_target_inv to its opposite.
 * Clicks store the choice in m_mode and pass through Run_All, which can defer to the timer. Run
 * ignores a choice equal to the current target, while Set_Target, called from outside, applies it
 * regardless. Applying a target sets the flags and then refreshes the evaluation results and font
 * color.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SJ_FreeSoft_Main {
  public partial class MainWindowTargetSub : UserControl {
    private enum CATEGORY {
      SJ,
      MEM
    }
    
    /// <summary>
    /// Read by Run after a click, possibly on a later timer tick when Run_All deferred.
    /// </summary>
    private int m_mode = 0;
    private DispatcherTimer m_timer = new DispatcherTimer { };
    private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

    public MainWindowTargetSub() {
      InitializeComponent();
      Init_Pre();
    }

    private void MyTimerMethod(object sender, EventArgs e) {
      Timer_Event();
    }

    private void RadioBox_Click_Target_Sj(object sender, RoutedEventArgs e) {
      m_mode = (int)CATEGORY.SJ;
      Run_All();
    }

    private void RadioBox_Click_Target_Mem(object sender, RoutedEventArgs e) {
      m_mode = (int)CATEGORY.MEM;
      Run_All();
    }

    //---------------------------------------------------------------------------------------//
    // バックグラウンド
    //---------------------------------------------------------------------------------------//
    public void Finished() {
      m_main.EndTimer_B(m_timer);
    }

    //---------------------------------------------------------------------------------------//
    // ターゲット設定状態変更
    //---------------------------------------------------------------------------------------//
    public void Set_Target(bool mode) {
      // mode true checks MEM and false checks SJ; the target is applied even if it already had
      // this value.
      Change_Target(mode);
      Comm_Target(mode);
    }

    //------------------------------------------------------------------------------------------
    // 言語(外部参照)
    //------------------------------------------------------------------------------------------
    public void Change_Language_App() {
      Set_Font();     // フォント
      Change_Language();    // 言語
    }

    //------------------------------------------------------------------------------------------
    // 初期チェック(外部参照)
    //------------------------------------------------------------------------------------------
    public void Init_Check_All(bool mode) {
      // When not connected, c_mode is forced to true, which checks SJ and applies target false.
      // When connected, mode true also picks SJ and false picks MEM.
      bool c_mode = m_main.m_user_control.r_connect ? mode : true;
      // Init_Check's argument has the opposite meaning to Set_Target's: true checks SJ here.
      Init_Check(c_mode);
      Comm_Target(!c_mode);
    }

    //------------------------------------------------------------------------------------------
    // run
    //------------------------------------------------------------------------------------------
    private void Run_All() {
      // A true result from CheckTimer_B defers the run to the timer's Tick.
      if (m_main.CheckTimer_B(m_timer, false)) return;
      Run();
    }

    //------------------------------------------------------------------------------------------
    // run
    //------------------------------------------------------------------------------------------
    private void Run() {
      switch (m_mode) {
      // SJ passes false and MEM passes true, matching the meaning of r_target.
      case (int)CATEGORY.SJ:
        Comm_Target_All(false);
        break;

      case (int)CATEGORY.MEM:
        Comm_Target_All(true);
        break;
      }
    }

    //---------------------------------------------------------------------------------------//
    // タイマーイベント
    //---------------------------------------------------------------------------------------//
    private void Timer_Event() {
      if (m_main.EventTimer_B(m_timer, false)) return;
      Run();
    }

    //------------------------------------------------------------------------------------------
    // フォント適用
    //------------------------------------------------------------------------------------------
    private void Set_Font() {
      string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
      FontFamily = new FontFamily(font);
      TARGET_T .FontFamily = new FontFamily(font);
      TARGET_SJ.FontFamily = new FontFamily(font);
      TARGET_MEM.FontFamily = new FontFamily(font);
    }

    //------------------------------------------------------------------------------------------
    // 言語適用
    //------------------------------------------------------------------------------------------
    private void Change_Language() {
      string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
      TARGET_T .Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.DATA_VIEW][lang].ToString();
      TARGET_SJ .Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.CONTROLER][lang].ToString();
      TARGET_MEM.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEMORY][lang].ToString();
    }

    //------------------------------------------------------------------------------------------
    // ターゲット変更
    //------------------------------------------------------------------------------------------
    private void Change_Target(bool mode) {
      if (mode) TARGET_MEM.IsChecked = true; else TARGET_SJ.IsChecked = true;
    }

    //------------------------------------------------------------------------------------------
    // ターゲット設定
    //------------------------------------------------------------------------------------------
    private void Comm_Target_All(bool mode) {
      // A click on the target that is already active does nothing, so the results are not
      // refreshed again.
      if (m_main.m_user_control.r_target == mode) return;
      Comm_Target(mode);
    }

    //------------------------------------------------------------------------------------------
    // ターゲット設定
    //------------------------------------------------------------------------------------------
    private void Comm_Target(bool mode) {
      Value_Target(mode);
      // The refresh runs only after the new target is stored.
      m_main.Set_Evaluation_Result_All();
      m_main.Set_Font_Color(mode);
    }

    //------------------------------------------------------------------------------------------
    // ターゲット設定
    //------------------------------------------------------------------------------------------
    private void Value_Target(bool mode) {
      m_main.m_user_control.r_target = mode;
      m_main.m_user_control.r_target_inv = (!mode);
    }

    #region Init
    //---------------------------------------------------------------------------------------//
    // 初期化
    //---------------------------------------------------------------------------------------//
    private void Init_Pre() {
      // Starts with MEM checked, because false clears TARGET_SJ and sets TARGET_MEM; r_target
      // itself is not touched here.
      Init_Check(false);
      Init_Timer();
    }

    // MEM
    private void Init_Check(bool mode) {
      // Sets both buttons directly, one the inverse of the other.
      TARGET_SJ .IsChecked = mode;
      TARGET_MEM.IsChecked = (!mode);
    }

    // タイマー
    private void Init_Timer() {
      m_main.SetupTimerInterval_B(m_timer);
      m_timer.Tick += new EventHandler(MyTimerMethod);
    }
    #endregion
  }
}
