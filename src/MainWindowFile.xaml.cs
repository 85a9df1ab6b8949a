using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SJ_FreeSoft_Main {
  public partial class MainWindowFile : UserControl {
    /// <summary>
    /// Values are stored in m_mode as int, so Run can repeat the last requested action when the
    /// timer fires.
    /// </summary>
    private enum CATEGORY {
      SAVE,
      LOAD
    }

    private uint[] GUIDD = { 0xE50D574A, 0x28D64492, 0x8224A7EE, 0x2678C4A7 };

    /// <summary>
    /// Fixed buffers give this struct a set size and byte layout; changing any array length moves
    /// every later field.
    /// </summary>
    public unsafe struct DATA_NO {
      public fixed byte main[58];   // データ番号 main
      public fixed byte rdc[12];    // データ番号 rdc
      public fixed byte rmrc[12];   // データ番号 rmrc
      public fixed byte rmr[12];    // データ番号 rmr
      public fixed byte htp[12];    // データ番号 htp
      public fixed byte tp[12];     // データ番号 tp
      public int eva;     // 評価データ数
      public int adc;     // 解析データ(ADC)数
      public int bac;     // 解析データ(BAC)数
      public int org;     // オリジナルデータ数
    }

    private int m_mode = 0;
    private DispatcherTimer m_timer = new DispatcherTimer { };
    private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

    public MainWindowFile() {
      InitializeComponent();
      Init_Pre();
    }

    private void MyTimerMethod(object sender, EventArgs e) {
      Timer_Event();
    }

    private void Button_Click_Meas_File_Save(object sender, RoutedEventArgs e) {
      m_mode = (int)CATEGORY.SAVE;
      Run_All();
    }
 
    private void Button_Click_Meas_File_Load(object sender, RoutedEventArgs e) {
      m_mode = (int)CATEGORY.LOAD;
      Run_All();
    }

    //---------------------------------------------------------------------------------------//
    // バックグラウンド
    //---------------------------------------------------------------------------------------//
    public void Finished() {
      m_main.EndTimer_B(m_timer);
    }

    //---------------------------------------------------------------------------------------//
    // 言語(外部参照)
    //---------------------------------------------------------------------------------------//
    public void Change_Language_App() {
      Set_Font();
      Change_Language();
    }

    //---------------------------------------------------------------------------------------//
    // run
    //---------------------------------------------------------------------------------------//
    private void Run_All() {
      // When CheckTimer_B reports true the action is not run now; the timer tick may run it later
      // through Run.
      if (m_main.CheckTimer_B(m_timer, false)) return;
      Run();
    }

    //---------------------------------------------------------------------------------------//
    // run
    //---------------------------------------------------------------------------------------//
    private void Run() {
      switch (m_mode) {
      case (int)CATEGORY.SAVE:
        Save();
        break;
      case (int)CATEGORY.LOAD:
        Load();
        break;
      }
    }

    //---------------------------------------------------------------------------------------//
    // タイマーイベント
    //---------------------------------------------------------------------------------------//
    private void Timer_Event() {
      // The tick runs the stored m_mode only once EventTimer_B returns false.
      if (m_main.EventTimer_B(m_timer, false)) return;
      Run();
    }

    //---------------------------------------------------------------------------------------//
    // フォント変更
    //---------------------------------------------------------------------------------------//
    private void Set_Font() {
      // lang_a indexes both FONT_FAMILY and DB_LANG_COL, so both tables must have an entry for
      // every language index.
      string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
      FontFamily = new FontFamily(font);
      MEAS_FILE_SAVE.FontFamily = new FontFamily(font);
      MEAS_FILE_LOAD.FontFamily = new FontFamily(font);
    }

    //---------------------------------------------------------------------------------------//
    // 言語変更
    //---------------------------------------------------------------------------------------//
    private void Change_Language() {
      string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
      // Row numbers are fixed positions in the text table: row 71 is the save label and row 70 the
      // load label.
      MEAS_FILE_SAVE.text = m_main.m_dt.Rows[71][lang].ToString();
      MEAS_FILE_LOAD.text = m_main.m_dt.Rows[70][lang].ToString();
    }

    //---------------------------------------------------------------------------------------//
    // ファイル保存
    //---------------------------------------------------------------------------------------//
    private void Save() {
      m_main.Set_Busy_Func(true);
      Set_Hd_File_All();
      m_main.Set_Busy_Func(false);
    }

    //---------------------------------------------------------------------------------------//
    // ファイル読込
    //---------------------------------------------------------------------------------------//
    private void Load() {
      m_main.Set_Busy_Func(true);
      // Used as a breakable block: a nonzero result from Get_Hd_File_All skips the update, and the
      // loop always ends after one pass.
      while (true) {
        if (Convert.ToBoolean(Get_Hd_File_All())) break;
        int j = 0;
        // Loaded data always goes into slot 0, and the target then switches to memory, shown as
        // false here.
        m_main.m_spot[j].enable = true;
        m_main.Create_Meas_Condition_All(j);
        m_main.Pre_MeasResult(j);
        m_main.Set_Target(false);
        break;
      }
      // Runs on both paths so the busy state is always cleared.
      m_main.Set_Busy_Func(false);
    }

    //---------------------------------------------------------------------------------------//
    // 初期化(MainWindowFile)
    //---------------------------------------------------------------------------------------//
    private void Init_Pre() {
      Init_Timer();
    }

    //---------------------------------------------------------------------------------------//
    // 初期設定(タイマー)
    //---------------------------------------------------------------------------------------//
    private void Init_Timer() {
      m_main.SetupTimerInterval_B(m_timer);
      m_timer.Tick += new EventHandler(MyTimerMethod);
    }
  }
}
