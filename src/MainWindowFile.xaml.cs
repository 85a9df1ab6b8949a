/*
 * Saves the measurement in slot 0 (t = 0) to a binary file the user picks, and loads such a file
 * back into slot 0. Both buttons store the action in m_mode and go through Run_All; when
 * CheckTimer_B returns true nothing runs at once, and the timer's Tick later calls Run, which
 * reads m_mode to choose Save or Load. The file holds four uint marker values, the raw bytes of
 * DATA_NO and MEAS_TOTAL, length-prefixed UTF-8 strings, and then four float blocks whose lengths
 * DATA_NO carries. Load parses everything into locals before it touches slot 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SJ_FreeSoft_Main {
  public partial class MainWindowFile : UserControl {
    private enum CATEGORY {
      SAVE,
      LOAD
    }

    /// <summary>
    /// Written first and checked first on load; a file whose first four values differ is refused.
    /// </summary>
    private uint[] GUIDD = { 0xE50D574A, 0x28D64492, 0x8224A7EE, 0x2678C4A7 };

    /// <summary>
    /// Laid out in sequence: main at offset 0, then rdc, rmrc, rmr, htp and tp back to back up to
    /// offset 118, then four ints from 120 after int alignment, for a sizeof of 136. Its bytes go
    /// to the file as they are, so changing any field changes the format and misreads older files.
    /// </summary>
    public unsafe struct DATA_NO {
      public fixed byte main[58];   // データ番号 main
      public fixed byte rdc[12];    // データ番号 rdc
      public fixed byte rmrc[12];   // データ番号 rmrc
      public fixed byte rmr[12];    // データ番号 rmr
      public fixed byte htp[12];    // データ番号 htp
      public fixed byte tp[12];     // データ番号 tp
      /// <summary>
      /// Float counts for the four data blocks; the load trusts them to size the arrays it reads.
      /// </summary>
      public int eva;     // 評価データ数
      public int adc;     // 解析データ(ADC)数
      public int bac;     // 解析データ(BAC)数
      public int org;     // オリジナルデータ数
    }

    /// <summary>
    /// Set by the button handlers before Run_All and read again by Run, which may happen on a later
    /// timer tick.
    /// </summary>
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
      // A true result from CheckTimer_B skips the immediate run; the Tick handler then calls Run
      // once EventTimer_B returns false.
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
      // Does nothing until EventTimer_B returns false; then the stored m_mode action runs.
      if (m_main.EventTimer_B(m_timer, false)) return;
      Run();
    }

    //---------------------------------------------------------------------------------------//
    // フォント変更
    //---------------------------------------------------------------------------------------//
    private void Set_Font() {
      // lang_a indexes both this font table and the language column used in Change_Language.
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
      // The row is picked by a LANGUAGE_DATA member and the column by the active language name.
      MEAS_FILE_SAVE.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FILE_SAVE][lang].ToString();
      MEAS_FILE_LOAD.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FILE_LOAD][lang].ToString();
    }

    //---------------------------------------------------------------------------------------//
    // ファイル保存
    //---------------------------------------------------------------------------------------//
    private void Save() {
      // Busy is cleared after Set_Hd_File_All returns, including when the user cancels or the
      // write fails.
      m_main.Set_Busy_Func(true);
      Set_Hd_File_All();
      m_main.Set_Busy_Func(false);
    }

    //---------------------------------------------------------------------------------------//
    // ファイル読込
    //---------------------------------------------------------------------------------------//
    private void Load() {
      m_main.Set_Busy_Func(true);
      // Runs once. The break on a nonzero result skips the rebuild below when the load is
      // cancelled or refused.
      while (true) {
        if (Convert.ToBoolean(Get_Hd_File_All())) break;
        int j = 0;
        // After a good load, slot 0 is enabled, its measuring condition and results are rebuilt
        // from the loaded data, and the target is set with false.
        m_main.m_spot[j].enable = true;
        m_main.Create_Meas_Condition_All(j);
        m_main.Pre_MeasResult(j);
        m_main.Set_Target(false);
        break;
      }
      m_main.Set_Busy_Func(false);
    }

    //---------------------------------------------------------------------------------------//
    // ファイル保存(PC) : GUID, DATA_NO (judges and counts), MEAS_TOTAL, the result texts, then
    // the profile, ADC, BAC and original data of slot 0.
    //---------------------------------------------------------------------------------------//
    private unsafe void Set_Hd_File_All() {
      int t = 0;
      CSTRING file = new CSTRING();
      file.str = m_main.m_config_app[0].file.hd;
      fixed (int* filter = &m_main.m_config_app[0].filter.arc) {
        // A true result from Set_File ends the save with no file written. Otherwise file.str holds
        // the chosen path, which is kept in the config as the next default.
        if (m_main.Set_File(CONST_APP.WILD_DB, file, filter)) return;
      }
      m_main.m_config_app[0].file.hd = file.str;

      DATA_NO no = new DATA_NO();
      // rdc's address starts one CUT_NUM × CUT_ALL byte grid spanning the five 12-byte buffers rdc
      // to tp, so the product must stay within 60. If CUT_ALL is 12, row 1 column 3 is byte 15,
      // the fourth byte of rmrc.
      byte* cut_j = no.rdc;
      // Judges are stored one byte each, so only values 0 to 255 survive the round trip.
      for (int i = 0; i < 58; i++) no.main[i] = (byte)m_main.m_result[t].main_j[i];
      // A null cut_j row is saved as zeros.
      for (int i = 0; i < STRUCT_SAVE.CUT_NUM; i++)
        for (int j = 0; j < STRUCT_SAVE.CUT_ALL; j++)
          cut_j[i * STRUCT_SAVE.CUT_ALL + j] = (byte)(m_main.m_result[t].cut_j[i] == null ? 0 : m_main.m_result[t].cut_j[i][j]);
      // The array lengths go into the header so that the load knows how many floats to read per
      // block.
      no.eva = m_main.m_data[t].eva.Length;
      no.adc = m_main.m_data[t].adc.Length;
      no.bac = m_main.m_data[t].bac.Length;
      no.org = m_main.m_org[t].Count;

      System.IO.MemoryStream stream = new System.IO.MemoryStream();
      System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8);
      // Four 4-byte values, 16 bytes in all, open the file.
      for (int i = 0; i < GUIDD.Length; i++) bw.Write(GUIDD[i]);
      // The struct's memory is copied as raw bytes, 136 by the layout above.
      bw.Write(Get_Bytes((byte*)&no, sizeof(DATA_NO)));
      // MEAS_TOTAL is written the same way, so save and load must agree on its size and layout.
      fixed (STRUCT_SAVE.MEAS_TOTAL* meas = &m_main.m_meas[t]) bw.Write(Get_Bytes((byte*)meas, sizeof(STRUCT_SAVE.MEAS_TOTAL)));
      // BinaryWriter writes each string as UTF-8 with a length prefix. A null is written as an
      // empty string, so the load returns "" where null was saved.
      for (int i = 0; i < 58; i++) bw.Write(m_main.m_result[t].main_s[i] ?? "");
      for (int i = 0; i < STRUCT_SAVE.CUT_NUM; i++)
        for (int j = 0; j < STRUCT_SAVE.CUT_ALL; j++) bw.Write(m_main.m_result[t].cut_s[i][j] ?? "");
      // The float blocks follow in the order eva, adc, bac, org, 4 bytes per value with no
      // separators, which is why the counts in DATA_NO must match them.
      foreach (float v in m_main.m_data[t].eva) bw.Write(v);
      foreach (float v in m_main.m_data[t].adc) bw.Write(v);
      foreach (float v in m_main.m_data[t].bac) bw.Write(v);
      foreach (float v in m_main.m_org[t]) bw.Write(v);
      bw.Flush();

      // The whole file is built in memory and written in one call; a true result from Set_Write_B
      // shows the error message.
      if (m_main.Set_Write_B(file.str, stream.ToArray())) m_main.Error_Message();
    }

    //---------------------------------------------------------------------------------------//
    // ファイル読込(PC) : nonzero when cancelled or the file is not one of ours. The file's
    // measurement goes to slot 0 and is marked as local data for Recalc.
    //---------------------------------------------------------------------------------------//
    private unsafe int Get_Hd_File_All() {
      int t = 0;
      bool error;
      CSTRING file = new CSTRING();
      file.str = m_main.m_config_app[0].file.hd;
      fixed (int* filter = &m_main.m_config_app[0].filter.arc) {
        // Returns 1 when the dialog gives no file.
        if (m_main.Get_File(CONST_APP.WILD_DB, file, filter)) return 1;
      }
      m_main.m_config_app[0].file.hd = file.str;

      byte[] data = m_main.Get_Read_B(file.str, &error);
      // A read error or null data refuses the load before anything is parsed.
      if (error || data == null) return 1;

      try {
        System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.MemoryStream(data), System.Text.Encoding.UTF8);
        for (int i = 0; i < GUIDD.Length; i++) if (br.ReadUInt32() != GUIDD[i]) return 1;

        DATA_NO no = new DATA_NO();
        // ReadBytes returns fewer bytes at the end of the data, and Set_Bytes then throws, so the
        // catch below returns 1.
        Set_Bytes((byte*)&no, br.ReadBytes(sizeof(DATA_NO)), sizeof(DATA_NO));
        STRUCT_SAVE.MEAS_TOTAL meas = new STRUCT_SAVE.MEAS_TOTAL();
        Set_Bytes((byte*)&meas, br.ReadBytes(sizeof(STRUCT_SAVE.MEAS_TOTAL)), sizeof(STRUCT_SAVE.MEAS_TOTAL));

        string[] main_s = new string[58];
        for (int i = 0; i < 58; i++) main_s[i] = br.ReadString();
        string[][] cut_s = new string[STRUCT_SAVE.CUT_NUM][];
        for (int i = 0; i < STRUCT_SAVE.CUT_NUM; i++) {
          cut_s[i] = new string[STRUCT_SAVE.CUT_ALL];
          for (int j = 0; j < STRUCT_SAVE.CUT_ALL; j++) cut_s[i][j] = br.ReadString();
        }
        // A count larger than the remaining data makes ReadSingle throw at end of stream, and a
        // negative count makes the allocation throw; both end in the catch.
        float[] eva = Read_Floats(br, no.eva), adc = Read_Floats(br, no.adc), bac = Read_Floats(br, no.bac), org = Read_Floats(br, no.org);

        // From here on slot 0 is overwritten; everything above reads into locals only.
        m_main.m_meas[t] = meas;
        // Init_Result runs first, and the loaded text and judge arrays are then assigned over what
        // it set up.
        m_main.Init_Result(t);
        m_main.m_result[t].main_s = main_s;
        m_main.m_result[t].cut_s = cut_s;
        // Uses the same grid as the save: the judges come back from the five back-to-back buffers
        // starting at rdc.
        byte* cut_j = no.rdc;
        for (int i = 0; i < 58; i++) m_main.m_result[t].main_j[i] = no.main[i];
        for (int i = 0; i < STRUCT_SAVE.CUT_NUM; i++) {
          m_main.m_result[t].cut_j[i] = new int[STRUCT_SAVE.CUT_ALL];
          for (int j = 0; j < STRUCT_SAVE.CUT_ALL; j++) m_main.m_result[t].cut_j[i][j] = cut_j[i * STRUCT_SAVE.CUT_ALL + j];
        }
        m_main.m_data[t].eva = eva;
        m_main.m_data[t].adc = adc;
        m_main.m_data[t].bac = bac;
        // The existing org list is cleared and refilled rather than replaced, so other holders of
        // that list see the loaded values.
        m_main.m_org[t].Clear();
        m_main.m_org[t].AddRange(org);
      } catch {
        return 1;
      }

      // Only a successful load records the file name.
      m_main.Set_File_Name_Sj(file.str);
      return 0;
    }

    /// <summary>
    /// Copies size bytes starting at p into a new array; p must stay pinned or on the stack during
    /// the call.
    /// </summary>
    private unsafe byte[] Get_Bytes(byte* p, int size) {
      byte[] bytes = new byte[size];
      System.Runtime.InteropServices.Marshal.Copy((IntPtr)p, bytes, 0, size);
      return bytes;
    }

    /// <summary>A short read (a cut file) throws, which the load takes as a bad file.</summary>
    private unsafe void Set_Bytes(byte* p, byte[] bytes, int size) {
      if (bytes.Length < size) throw new System.IO.EndOfStreamException();
      System.Runtime.InteropServices.Marshal.Copy(bytes, 0, (IntPtr)p, size);
    }

    /// <summary>
    /// A count of 0 gives an empty array; each value takes four bytes from the reader.
    /// </summary>
    private float[] Read_Floats(System.IO.BinaryReader br, int count) {
      float[] values = new float[count];
      for (int i = 0; i < count; i++) values[i] = br.ReadSingle();
      return values;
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
      // Tick runs Timer_Event, which retries the stored action.
      m_main.SetupTimerInterval_B(m_timer);
      m_timer.Tick += new EventHandler(MyTimerMethod);
    }
  }
}
