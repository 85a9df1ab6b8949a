/*
 * Loads one saved measurement into slot 1 of the main window, either from the instrument's memory
 * card or from text and binary files under a chosen PC folder, and can then pass the loaded target
 * on through the main window's transfer calls. Both load paths apply the same checks: the result
 * text must contain the mode, pitch, speed and data markers, and the .rcb and .sja blocks must
 * start with their four-byte heads. Set_All then fills slot 1 in a fixed order: conditions, then
 * unit and language from the Speed line, then results, numeric data, raw data, and finally derived
 * values. The buttons only set m_mode; Run_All either runs the action at once or leaves it to the
 * shared timer, whose tick calls Run again. Results that repeat within a cut group are counted in
 * m_cut_count, which stays pinned so that pointers into it remain valid.
 */
using System;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Text;
using System.Runtime.InteropServices;


namespace SJ_FreeSoft_Main
{
	public partial class MainWindowMemory : UserControl
	{
		/// <summary>
		/// Picks the action that Run performs; m_mode holds its int value.
		/// </summary>
		private enum CATEGORY
		{
			DATA,
			TRANS
		}

		/// <summary>
		/// Get_Error_Code appends the number of the failing check to each error message; for
		/// example, RCB_COND is 5, so that message ends in "[ 5 ]".
		/// </summary>
		private enum ERROR_CARD
		{
			NON,
			TEXT_TOP,
			TEXT_RESULT,
			TEXT_UNIT,
			TEXT_DATA,
			RCB_COND,
			SJA_DATA
		}

		/// <summary>
		/// This sets the length of MEAS_SJA.data and therefore sizeof(MEAS_SJA), which is the
		/// minimum byte count accepted for a loaded .sja file.
		/// </summary>
		private const int SJA_DATA_AREA = 15002;

		/// <summary>
		/// Check_Sd_Card_Top rejects the result text if this is missing.
		/// </summary>
		private const string MODE_ALL = "Mode;ALL";

		/// <summary>
		/// Section markers in the result text. Get_Search_Pos cuts out the span between each marker
		/// and the next: CalcResult to CalcData, CalcData to ADCData, ADCData to BACData, and
		/// BACData to R-Motif.
		/// </summary>
		private const string CALC_RESULT = "// CalcResult";
		private const string CALC_DATA = "// CalcData";
		private const string ADC_DATA = "// ADCData";
		private const string BAC_DATA = "// BACData";
		private const string R_MOTIF = "// R-Motif Data";

		/// <summary>
		/// Check_Sd_Card_Unit requires both of these; Sd_CalcOther reads the value on the Speed
		/// line.
		/// </summary>
		private const string PITCH = "Pitch;";
		private const string SPEED = "Speed;";


		private CONST_PA m_pa = new CONST_PA();

		/// <summary>
		/// One occurrence counter per cut group. Cut_Clear resets it, Set_Result increments it, and
		/// Add_Cut_Index reads it.
		/// </summary>
		private int[] m_cut_count = new int[5];
		/// <summary>
		/// Allocated on the first Get_pos call and then kept, so the counter array never moves.
		/// </summary>
		private GCHandle m_cut_pin;


		private int m_mode = 0;

		/// <summary>
		/// Shared with the main window's timer helpers, which decide whether an action runs now or
		/// on a later tick.
		/// </summary>
		private DispatcherTimer m_timer = new DispatcherTimer();
		private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

		/// <summary>
		/// Byte layout of the condition block (.rcb). The bytes are copied straight into this
		/// struct, so sizeof(RCB_TOTAL) is the smallest accepted block, and the head must read
		/// MECD.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RCB_TOTAL
		{
			public unsafe fixed byte head[8];
			public StructDll.MEAS_COND_G cond;
			public StructDll.MEAS_EVA_G eva;
			public StructDll.MEAS_PARA_G_A para;
			public unsafe fixed byte sum[4];
		}

		/// <summary>
		/// Byte layout of the raw data block (.sja); the head must read MEDT. Set_Sd_Card_Org takes
		/// no as the count of valid entries in data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct MEAS_SJA
		{
			public unsafe fixed byte head[8];
			public float pitch;
			public unsafe fixed float data[SJA_DATA_AREA];
			public short no;
			public short samp;
			public unsafe fixed byte flag[15002];
			public unsafe fixed byte date[20];
		}


		public MainWindowMemory()
		{
			InitializeComponent();
			// Checks the PC radio and hooks up the timer tick.
			Init_Pre();
		}

		private void MyTimerMethod(object sender, EventArgs e)
		{
			Timer_Event();
		}

		private void Button_Click_Data_File(object sender, System.Windows.RoutedEventArgs e)
		{
			// The mode is stored rather than passed on, so a run deferred to the timer performs
			// the same action.
			m_mode = (int)CATEGORY.DATA;
			Run_All();
		}

		private void Button_Click_Trans_File(object sender, System.Windows.RoutedEventArgs e)
		{
			m_mode = (int)CATEGORY.TRANS;
			Run_All();
		}

		private void RadioBox_Click_Memory_Sj(object sender, System.Windows.RoutedEventArgs e)
		{
			// The two radios are kept exclusive by hand; the instrument one exposes its button
			// through RADIO.
			MEMORY_PC_R.IsChecked = false;
		}

		private void RadioBox_Click_Memory_Pc(object sender, System.Windows.RoutedEventArgs e)
		{
			MEMORY_SJ_R.RADIO.IsChecked = false;
		}

		public void Finished()
		{
			m_main.EndTimer_B(m_timer);
		}

		public void Change_Language_App()
		{
			// Font first, then the text of each control in the chosen language.
			Set_Font();
			Change_Language();
		}

		public bool Get_Memory_Sj()
		{
			// IsChecked is a nullable bool, so null counts as not checked.
			return MEMORY_SJ_R.RADIO.IsChecked == true;
		}

		public void Init_Check_All(bool mode)
		{
			Init_Check(mode);
		}

		private void Run_All()
		{
			// When this returns true the action is not run now; Timer_Event runs it later once
			// EventTimer_B returns false.
			if (m_main.CheckTimer_B(m_timer, false))
			{
				return;
			}

			Run();
		}

		private void Run()
		{
			switch (m_mode)
			{
				case (int)CATEGORY.DATA:
					Data_File();
					break;

				case (int)CATEGORY.TRANS:
					Trans_File();
					break;
			}
		}

		private void Timer_Event()
		{
			if (m_main.EventTimer_B(m_timer, false))
			{
				return;
			}

			Run();
		}

		private void Set_Font()
		{
			// lang_a indexes both the font table and the language column names.
			string font_family = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

			FontFamily = new System.Windows.Media.FontFamily(font_family);
			MEMORY_T.FontFamily = new System.Windows.Media.FontFamily(font_family);
			MEMORY_SJ_R.FontFamily = new System.Windows.Media.FontFamily(font_family);
			MEMORY_PC_R.FontFamily = new System.Windows.Media.FontFamily(font_family);
			MEAS_FILE_R.FontFamily = new System.Windows.Media.FontFamily(font_family);
			TRANS_FILE.FontFamily = new System.Windows.Media.FontFamily(font_family);
		}

		private void Change_Language()
		{
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

			// Rows of the text table are picked by enum value and columns by language name.
			MEMORY_T.Header = m_main.m_dt.Rows[(int)CDefine.MAIN_WINDOW_DATABASE.MEMORY_STATUS][lang].ToString();
			MEMORY_SJ_R.RADIO.Content = m_main.m_dt.Rows[(int)CDefine.MAIN_WINDOW_DATABASE.MEMORY_INSTRUMENT_RADIO][lang].ToString();
			MEMORY_PC_R.Content = m_main.m_dt.Rows[(int)CDefine.MAIN_WINDOW_DATABASE.MEMORY_COMPUTER_RADIO][lang].ToString();
			MEAS_FILE_R.text = m_main.m_dt.Rows[(int)CDefine.MAIN_WINDOW_DATABASE.MEAS_FILE_BUTTON][lang].ToString();
			TRANS_FILE.text = m_main.m_dt.Rows[(int)CDefine.MAIN_WINDOW_DATABASE.TRANS_FILE_BUTTON][lang].ToString();
		}

		private void Data_File()
		{
			bool error = false;
			int spot = 1;

			// The busy flag wraps the whole load, including the dialogs.
			m_main.Set_Busy_App(true);

			if (MEMORY_SJ_R.RADIO.IsChecked == true)
			{
				error = Get_Sd_File_Sj();
			}
			else if (MEMORY_PC_R.IsChecked == true)
			{
				error = Get_Sd_File_Pc();
			}

			// Only a successful load enables slot 1 and sets the target.
			if (!error)
			{
				m_main.m_spot[spot].enable = true;
				m_main.Set_Target(true);
			}

			m_main.Set_Busy_App(false);
		}

		/// <summary>
		/// Does nothing until a load has enabled slot 1. Slot 0's ser_code is held at 0 while the
		/// reload and machine call run, and is restored only when the machine call reports success;
		/// on failure it stays 0.
		/// </summary>
		private void Trans_File()
		{
			int main = 0;
			int spot = 1;

			if (!m_main.m_spot[spot].enable)
			{
				return;
			}

			m_main.Copy_Target_MtoS_All();

			long ser_code = m_main.m_meas[main].ser_code;
			m_main.m_meas[main].ser_code = 0;
			m_main.Update_Reload_Trans_All(true);

			if (Convert.ToBoolean(m_main.Machine_GetMeasCondition_Sj_M()))
			{
				return;
			}

			m_main.m_meas[main].ser_code = ser_code;
			m_main.Set_Target(false);
		}

		private void Init_Pre()
		{
			Init_Check(false);

			Init_Timer();
		}

		private void Init_Check(bool mode)
		{
			// true checks the instrument radio, false the PC radio.
			MEMORY_SJ_R.RADIO.IsChecked = mode;
			MEMORY_PC_R.IsChecked = !mode;
		}

		private void Init_Timer()
		{

			m_main.SetupTimerInterval_B(m_timer);
			m_timer.Tick += new EventHandler(MyTimerMethod);
		}

		private bool Get_Sd_File_Sj()
		{
			bool error;
			SJMemoryCard card = new SJMemoryCard();

			card.Left = m_main.Left;
			card.Top = m_main.Top;

			card.m_mode = false;    // normal file

			card.ShowDialog();

			// The assignment sets error and tests it in one step; m_ok being 0 means the dialog
			// was cancelled.
			if (error = !Convert.ToBoolean(card.m_ok))
			{
				return error;
			}

			if (m_main.m_user_control.r_busy_sj_s)
			{
				return true;
			}

			if (error = Convert.ToBoolean(Get_Sd_Card_All(card.m_index, card.m_file)))
			{
				return error;
			}

			// Reached only after slot 1 has been filled by Get_Sd_Card_All.
			m_main.Set_File_Name_Mem(card.m_folder + "\\" + card.m_file);

			return false;
		}

		/// <summary>
		/// Reads three files that share a name. For example, with card folder C:\Card, dialog
		/// folder A and file x.txt, it reads C:\Card\USER\A\x.txt, then C:\Card\DATA\A\x.rcb, then
		/// C:\Card\DATA\A\x.sja, checking each before the next. Returns true on the first failure.
		/// </summary>
		private unsafe bool Get_Sd_File_Pc()
		{
			bool error;
			string file;
			CSTRING ans = new CSTRING();
			ans.str = m_main.m_config_app[0].file.card;
			CSTRING folder = new CSTRING();

			// TXT
			if (error = m_main.Get_Folder("TXT", ans))
			{
				return error;
			}

			// Written back to the config because the paths below are built from it.
			m_main.m_config_app[0].file.card = ans.str;

			// TXT
			SJMemoryCard card = new SJMemoryCard();

			card.Left = m_main.Left;
			card.Top = m_main.Top;

			card.m_mode = true;     // pc

			card.ShowDialog();

			if (error = !Convert.ToBoolean(card.m_ok))
			{
				return error;
			}

			file = m_main.m_config_app[0].file.card + "\\" + "USER\\" + card.m_folder + "\\" + card.m_file;
			m_main.Set_File_Name_Mem(file);


			// The text read is stored in folder.str, which later serves as the result text.
			if (m_main.Get_Read_T(file, folder))
			{
				return true;
			}

			if (error = Check_Sd_Card_Res_All(folder.str))
			{
				return error;
			}

			// RCB
			file = m_main.m_config_app[0].file.card + "\\" + "DATA\\" + card.m_folder + "\\" + System.IO.Path.ChangeExtension(card.m_file, "rcb");

			RCB_TOTAL rcb = new RCB_TOTAL();
			// Read failure is reported through the pointer to the local error.
			byte[] dat = m_main.Get_Read_B(file, &error);

			if (error)
			{
				return error;
			}

			// A block shorter than the struct is rejected before the raw copy, so the copy never
			// reads past the array.
			if (dat == null || dat.Length < sizeof(RCB_TOTAL))
			{
				return true;
			}

			fixed (byte* p = &dat[0])
			{
				// Reinterprets the bytes as the struct and copies them into rcb.
				rcb = *(RCB_TOTAL*)p;
			}


			if (error = Check_Sd_Card_Cond_All(&rcb))
			{
				return error;
			}

			// SJA
			file = m_main.m_config_app[0].file.card + "\\" + "DATA\\" + card.m_folder + "\\" + System.IO.Path.ChangeExtension(card.m_file, "sja");

			byte[] data;

			MEAS_SJA sja = new MEAS_SJA();
			data = m_main.Get_Read_B(file, &error);

			if (error)
			{
				return error;
			}

			if (data == null || data.Length < sizeof(MEAS_SJA))
			{
				return true;
			}

			fixed (byte* p = &data[0])
			{
				sja = *(MEAS_SJA*)p;
			}

			if (error = Check_Sd_Card_Org_All(&sja))
			{
				return error;
			}

			// Only fully checked text, conditions and raw data reach slot 1.
			Set_All(folder.str, &rcb, &sja);

			return false;
		}

		/// <summary>
		/// Nonzero means failure; slot 1 is filled only when all three transfers and checks
		/// succeed.
		/// </summary>
		private unsafe int Get_Sd_Card_All(int index, string file)
		{
			int error;
			CSTRING ans = new CSTRING();
			RCB_TOTAL rcb = new RCB_TOTAL();
			MEAS_SJA sja = new MEAS_SJA();

			if (Convert.ToBoolean(error = Get_Sd_Card_Comm(index, file, ans, &rcb, &sja)))
			{
				return error;
			}

			Set_All(ans.str, &rcb, &sja);

			return error;
		}

		/// <summary>
		/// Conditions come first and raw data and derived values last. The Speed line sets unit,
		/// decimal comma and language before Change_Locale and before the result and data text is
		/// parsed.
		/// </summary>
		private unsafe void Set_All(string code, RCB_TOTAL* rcb, MEAS_SJA* org)
		{
			int meas = 1;

			Set_Sd_Card_Cond(rcb);

			Sd_CalcOther(code);

			m_main.Change_Locale(meas);
			Set_Sd_Card_Result(code);
			Set_Sd_Card_Data(code);

			Set_Sd_Card_Org(org);

			Make_Other();
		}

		private bool Check_Sd_Card_Top(string code)
		{
			bool error;
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

			// Returns true and shows an error ending in "[ 1 ]" when the mode marker is missing.
			if (error = (code.IndexOf(MODE_ALL) == -1))
			{
				System.Windows.MessageBox.Show(Get_Error_Code(m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_TEXT_TOP][lang].ToString(), (int)ERROR_CARD.TEXT_TOP), m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_HEAD][lang].ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
			}

			return error;
		}

		private bool Check_Sd_Card_Unit(string code)
		{
			bool error;
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

			// Both the pitch and speed markers are required; a failure shows "[ 3 ]".
			if (error = (code.IndexOf(PITCH) == -1 || code.IndexOf(SPEED) == -1))
			{
				System.Windows.MessageBox.Show(Get_Error_Code(m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_TEXT_UNIT][lang].ToString(), (int)ERROR_CARD.TEXT_UNIT), m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_HEAD][lang].ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
			}

			return error;
		}

		private bool Check_Sd_Card_Data(string code)
		{
			bool error;
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

			// This loop runs once and serves as a block, so the first missing marker stops the
			// checks; any failure shows "[ 4 ]".
			while (true)
			{
				if (error = (code.IndexOf(CALC_DATA) == -1))
				{
					break;
				}

				if (error = (code.IndexOf(ADC_DATA) == -1))
				{
					break;
				}

				if (error = (code.IndexOf(BAC_DATA) == -1))
				{
					break;
				}
				break;
			}

			if (error)
			{
				System.Windows.MessageBox.Show(Get_Error_Code(m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_TEXT_DATA][lang].ToString(), (int)ERROR_CARD.TEXT_DATA), m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_HEAD][lang].ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
			}

			return error;
		}

		private string Get_Error_Code(string code, int no)
		{
			// For example, "Bad data" with 4 gives "Bad data[ 4 ]".
			return code + "[ " + no.ToString() + " ]";
		}

		private unsafe int Get_Sd_Card_Comm(int index, string file, CSTRING ans, RCB_TOTAL* rcb, MEAS_SJA* org)
		{
			return GetMemCardData_All(index, file, ans, rcb, org);
		}

		/// <summary>
		/// Asks for the sizes of the three parts, then reads the result text, condition block and
		/// raw block in chunks, checking each part before reading the next. The outer loop runs
		/// once and is left with break. Returns 1 when a size or content check failed, otherwise
		/// the last transfer error, which is 0 on success.
		/// </summary>
		private unsafe int GetMemCardData_All(int folder, string file, CSTRING ans, RCB_TOTAL* rcb, MEAS_SJA* org)
		{
			int error;
			bool check = false;
			int res, cond, sja, len;
			int count = 0, total = 0;

			if (Convert.ToBoolean(error = m_main.Sj_GetMemCardData_No((int)CDefine.SA_FILE_NO.RES, folder, file, &res)))
			{
				return error;
			}

			if (Convert.ToBoolean(error = m_main.Sj_GetMemCardData_No((int)CDefine.SA_FILE_NO.COND, folder, file, &cond)))
			{
				return error;
			}

			if (Convert.ToBoolean(error = m_main.Sj_GetMemCardData_No((int)CDefine.SA_FILE_NO.ORG, folder, file, &sja)))
			{
				return error;
			}

			// The progress maximum is the sum of the three sizes; for example, 1000 + 60000 + 300
			// gives 61300, and total counts across all three reads.
			m_main.Init_Progress(res + sja + cond, 0);

			while (true)
			{
				m_main.Clear_Card_Count();

				byte[] data;
				CSTRING csDat = new CSTRING();
				StringBuilder str = new StringBuilder();

				do
				{
					if (Convert.ToBoolean(error = m_main.Sj_GetMemCardData_Res(folder, file, &len, csDat)))
					{
						break;
					}

					str.Append(csDat.str);

					// count tracks the current part, total the whole transfer.
					count += len;
					total += len;
					m_main.Update_Progress(total);
				} while (count < res);

				// Set even when a chunk failed, so ans.str may hold only part of the text.
				ans.str = str.ToString();

				if (Convert.ToBoolean(error))
				{
					break;
				}

				if (check = Check_Sd_Card_Res_All(ans.str))
				{
					break;
				}

				m_main.Clear_Card_Count();
				count = 0;
				// Each chunk is written at offset count, so successive chunks fill the buffer in
				// order.
				data = new byte[cond];

				do
				{
					fixed (byte* p = &data[count])
					{
						if (Convert.ToBoolean(error = m_main.Sj_GetMemCardData_Data((int)CDefine.SA_FILE_NO.COND, folder, file, &len, p)))
						{
							break;
						}
					}

					count += len;
					total += len;
					m_main.Update_Progress(total);
				} while (count < cond);

				if (Convert.ToBoolean(error))
				{
					break;
				}

				// Too few bytes counts as a check failure, which returns 1.
				if (data.Length < sizeof(RCB_TOTAL))
				{
					check = true;
					break;
				}

				fixed (byte* p = &data[0])
				{
					*rcb=*(RCB_TOTAL*)p;
				}

				if (check = Check_Sd_Card_Cond_All(rcb))
				{
					break;
				}

				m_main.Clear_Card_Count();
				count = 0;
				data = new byte[sja];

				do
				{
					fixed (byte* p = &data[count])
					{
						if (Convert.ToBoolean(error = m_main.Sj_GetMemCardData_Data((int)CDefine.SA_FILE_NO.ORG, folder, file, &len, p)))
						{
							break;
						}
					}

					count += len;
					total += len;
					m_main.Update_Progress(total);
				} while (count < sja);

				if (Convert.ToBoolean(error))
				{
					break;
				}


				if (data.Length < sizeof(MEAS_SJA))
				{
					check = true;
					break;
				}

				fixed (byte* p = &data[0])
				{
					*org = *(MEAS_SJA*)p;
				}

				if (check = Check_Sd_Card_Org_All(org))
				{
					break;
				}

				break;
			}

			m_main.End_Progress();

			// Convert.ToInt32(true) is 1.
			return (check) ? Convert.ToInt32(true) : error;
		}

		/// <summary>
		/// Returns false (good) only when the four head bytes at DATA_HEAD_1 to DATA_HEAD_4 are
		/// 'M','E','C','D', in that order.
		/// </summary>
		private unsafe bool Sd_Card_Cond_Code(byte* code)
		{
			if (code[(int)CDefine.ETC.DATA_HEAD_1] == 'M')
			{
				if (code[(int)CDefine.ETC.DATA_HEAD_2] == 'E')
				{
					if (code[(int)CDefine.ETC.DATA_HEAD_3] == 'C')
					{
						if (code[(int)CDefine.ETC.DATA_HEAD_4] == 'D')
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Same check as Sd_Card_Cond_Code, but the head must be 'M','E','D','T'.
		/// </summary>
		private unsafe bool Sd_Card_Org_Code(byte* code)
		{
			if (code[(int)CDefine.ETC.DATA_HEAD_1] == 'M')
			{
				if (code[(int)CDefine.ETC.DATA_HEAD_2] == 'E')
				{
					if (code[(int)CDefine.ETC.DATA_HEAD_3] == 'D')
					{
						if (code[(int)CDefine.ETC.DATA_HEAD_4] == 'T')
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		private void Set_Sd_Card_Result(string code)
		{
			int meas = 1;

			m_main.Init_Result(meas);

			// Counters are reset before parsing, because Set_Result uses them to send repeats to
			// cut slots.
			Cut_Clear();

			Sd_CalcResult_All(code);

			m_main.Pre_MeasResult(meas);
		}

		/// <summary>
		/// Cuts out three sections and parses one float per line. CalcData skips its marker line
		/// and two more; ADC and BAC skip only the marker. For example, a CalcData span "//
		/// CalcData\nA\nB\n1.5\n2.5" splits into 5 lines, so ev is 2 and eva holds 1.5 and 2.5. A
		/// line that fails to parse stores 0.
		/// </summary>
		private unsafe void Set_Sd_Card_Data(string code)
		{
			int meas = 1;
			int start, end;
			int ev = 0, ad = 0, ba = 0;
			float value_F;

			// All three start markers were checked earlier; if R-Motif is missing, the BAC span
			// runs to the end of the text.
			Get_Search_Pos(code, CALC_DATA, ADC_DATA, out start, out end);

			string[] CalcData_Buf1 = code.Substring(start, (end - start)).Split('\n');
			ev = CalcData_Buf1.Length - 3;

			Get_Search_Pos(code, ADC_DATA, BAC_DATA, out start, out end);

			string[] ADC_Data_Buf1 = code.Substring(start, (end - start)).Split('\n');
			ad = ADC_Data_Buf1.Length - 1;

			Get_Search_Pos(code, BAC_DATA, R_MOTIF, out start, out end);

			string[] BAC_Data_Buf1 = code.Substring(start, (end - start)).Split('\n');
			ba = BAC_Data_Buf1.Length - 1;


			m_main.m_data[meas].eva = new float[ev];

			for (int i = 0; i < ev; ++i)
			{
				value_F = 0;
				Single.TryParse(CalcData_Buf1[i + 3], out value_F);
				m_main.m_data[meas].eva[i] = value_F;
			}

			m_main.m_data[meas].adc = new float[ad];

			for (int i = 0; i < ad; ++i)
			{
				value_F = 0;
				Single.TryParse(ADC_Data_Buf1[i + 1], out value_F);
				m_main.m_data[meas].adc[i] = value_F;
			}

			m_main.m_data[meas].bac = new float[ba];

			for (int i = 0; i < ba; ++i)
			{
				value_F = 0;
				Single.TryParse(BAC_Data_Buf1[i + 1], out value_F);
				m_main.m_data[meas].bac[i] = value_F;
			}

			// The count of CalcData values is kept with the values.
			m_main.m_major[meas].eva_no = ev;
		}

		private unsafe void Set_Sd_Card_Cond(RCB_TOTAL* rcb)
		{
			int meas = 1;

			// The three blocks are copied as whole structs before the derived conditions are
			// built.
			m_main.m_meas[meas].cond.cond = rcb->cond;
			m_main.m_meas[meas].eva.eva = rcb->eva;
			m_main.m_meas[meas].para = rcb->para;

			m_main.Create_Meas_Condition_All(meas);
		}

		private unsafe void Sd_CalcResult_All(string text)
		{
			int start, end;

			Get_Search_Pos(text, CALC_RESULT, CALC_DATA, out start, out end);

			// Without a CalcResult marker no results are stored and Add_Cut_Index is skipped.
			if (start == -1)
			{
				return;
			}

			string[] res = text.Substring(start, (end - start)).Split('\n');

			// Starts at 1 to skip the marker line itself.
			for (int i = 1; i < res.Length; ++i)
			{
				Sd_CalcResult(res[i]);
			}

			Add_Cut_Index();
		}

		/// <summary>
		/// Handles one result line. Lines without ';' are ignored. The first space-delimited word
		/// of the adjusted text must match a known parameter name; then the main window rewrites
		/// its unit and name, and Set_Result stores it.
		/// </summary>
		private void Sd_CalcResult(string name)
		{
			int res;
			int index;
			int meas = 1;
			string param1;
			CSTRING ans = new CSTRING();

			CSTRING para = new CSTRING();

			if (name.IndexOf(";") == -1)
			{
				return;
			}

			if (!Convert.ToBoolean(name.Length))
			{
				return;
			}

			param1 = m_main.Adjust_Space(name, ';', 3);
			res = Separete_Res_Judge(param1, ans, para);

			if ((index = Search_Parameter(para.str)) == -1)
			{
				return;
			}

			param1 = m_main.Change_Parameter_Unit(ans.str, meas);

			param1 = m_main.Change_Parameter_Name(Change_Parameter_Index(param1), param1, meas);

			Set_Result(res, index, param1);
		}

		private void Sd_CalcOther(string code)
		{
			// Strings whose presence on the Speed line selects the MM unit (inch_buf) or the
			// Russian language (gost_buf).
			string[] inch_buf = {m_main.UNIT_STR_UM[(int)CDefine.RESULT_UNIT.UM, (int)CDefine.META_CONV.META], m_main.UNIT_STR_MM[(int)CDefine.RESULT_UNIT.UM, (int)CDefine.META_CONV.META]};

			string[] gost_buf = {m_main.UNIT_STR_UM[(int)CDefine.RESULT_UNIT.MM, (int)CDefine.META_CONV.USA], m_main.UNIT_STR_MM[(int)CDefine.RESULT_UNIT.MM, (int)CDefine.META_CONV.USA]};

			int i;
			int meas = 1;
			int start, end;
			string name;
			Locale lc = new Locale();

			/* Speed */
			start = code.IndexOf(SPEED);
			// The value lies between the first ';' after "Speed;" and the next newline, or the end
			// of the text when Speed is the last line.
			name = code.Substring(start);

			end = name.IndexOf(";") + 1;
			start = name.IndexOf('\n');
			// For example, "Speed;0,50\n": end = 5 + 1 = 6, the newline is at 10, so name =
			// Substring(6, 4) = "0,50".
			name = name.Substring(end, (start == -1 ? name.Length : start) - end);

			// A comma in the value sets dot to 1, e.g. "0,50" gives 1 and "0.50" gives 0.
			m_main.m_meas[meas].basee.dot = Convert.ToInt32(name.IndexOf(",") != -1);

			// UM is the default; the first inch_buf string found on the line switches the unit to
			// MM.
			m_main.m_meas[meas].basee.unit = (int)CDefine.RESULT_UNIT.UM;

			for (i = 0; i < inch_buf.Length; ++i)
			{
				if (name.IndexOf(inch_buf[i]) != -1)
				{
					m_main.m_meas[meas].basee.unit = (int)CDefine.RESULT_UNIT.MM;
					break;
				}
			}

			m_main.m_meas[meas].basee.lang = lc.Get_Locale_Language();

			// If a matching unit string is found, the language is forced to RUS; otherwise it is
			// the PC locale's language.
			for (i = 0; i < gost_buf.Length; ++i)
			{
				if (name.IndexOf(gost_buf[i]) != -1)
				{
					m_main.m_meas[meas].basee.lang = (int)CDefine.LANGUAGE.RUS;
					break;
				}
			}
		}

		private bool Check_Sd_Card_Res_All(string code)
		{
			bool error;

			// Checks run in order and stop at the first failure, so at most one message is shown.
			if (error = Check_Sd_Card_Top(code))
			{
				return error;
			}

			if (error = Check_Sd_Card_Unit(code))
			{
				return error;
			}

			if (error = Check_Sd_Card_Data(code))
			{
				return error;
			}

			return error;
		}

		private unsafe bool Check_Sd_Card_Cond_All(RCB_TOTAL* rcb)
		{
			bool error;

			if (error = Check_Sd_Card_Cond(rcb))
			{
				return error;
			}

			return error;
		}

		private unsafe bool Check_Sd_Card_Org_All(MEAS_SJA* org)
		{
			bool error;

			if (error = Check_Sd_Card_Org(org))
			{
				return error;
			}

			return error;
		}

		/// <summary>
		/// Takes the text before the first space, which must exist, and returns whichever of the
		/// RDA, RDQ or RDC rows has a name form contained in it, else -1. An empty entry ends a
		/// row's forms.
		/// </summary>
		private int Change_Parameter_Index(string code)
		{
			int[] indexes = { (int)ENUM_SJ.PARAMETER_NAME_NO.RDA, (int)ENUM_SJ.PARAMETER_NAME_NO.RDQ, (int)ENUM_SJ.PARAMETER_NAME_NO.RDC };

			int i, j;
			string buf = code.Substring(0, code.IndexOf(" "));

			for (i = 0; i < indexes.Length; ++i)
			{
				for (j = 0; j < m_pa.PARAMETER_COL; ++j)
				{
					if (!Convert.ToBoolean(m_pa.PARAMETER[indexes[i], j].Length))
					{
						break;
					}

					if (buf.IndexOf(m_pa.PARAMETER[indexes[i], j]) != -1)
					{
						return indexes[i];
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// end is the index of the end marker minus 1, which drops the character just before the
		/// marker. If the end marker is absent, end is the last index of the text. If the start
		/// marker is absent, start is -1 and end is 0.
		/// </summary>
		private unsafe void Get_Search_Pos(string text, string search_s, string search_e, out int start, out int end)
		{
			end = 0;

			if ((start = text.IndexOf(search_s)) == -1)
			{
				return;
			}

			int res = -1;

			// An empty end marker is treated as absent, so the span runs to the end of the text.
			if (Convert.ToBoolean(search_e.Length))
			{
				res = text.IndexOf(search_e);
			}

			end = ((res == -1) ? text.Length : res) - 1;
		}

		/// <summary>
		/// A parameter without a cut group always goes to the main slots. In a cut group, the first
		/// occurrence also goes to main, and each later one goes to cut index count - 1; for
		/// example, the second occurrence goes to cut index 0 and the third to 1.
		/// </summary>
		private unsafe void Set_Result(int judge, int index, string res)
		{
			int cut;

			if ((cut = m_main.GetCutIndex(index)) == -1)
			{
				Set_Result_Judge_Main(index, judge, res);
				return;
			}

			int* num = Get_pos(cut);

			if (Convert.ToBoolean(*num))
			{
				Set_Result_Judge_Cut(cut, *num - 1, judge, res);
			}
			else
			{
				Set_Result_Judge_Main(index, judge, res);
			}

			// Counted for every occurrence in a cut group, including the first, which went to
			// main.
			++(*num);
		}

		/// <summary>
		/// Returns true (bad) unless the .rcb head reads "MECD".
		/// </summary>
		private unsafe bool Check_Sd_Card_Cond(RCB_TOTAL* rcb)
		{
			bool error;
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

			if (error = Sd_Card_Cond_Code(rcb->head))
			{
				System.Windows.MessageBox.Show(Get_Error_Code(m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_TEXT_DATA][lang].ToString(), (int)ERROR_CARD.RCB_COND), m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_HEAD][lang].ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
			}

			return error;
		}

		/// <summary>
		/// Returns true (bad) unless the .sja head reads "MEDT".
		/// </summary>
		private unsafe bool Check_Sd_Card_Org(MEAS_SJA* org)
		{
			bool error;
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

			if (error = Sd_Card_Org_Code(org->head))
			{
				System.Windows.MessageBox.Show(Get_Error_Code(m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_TEXT_DATA][lang].ToString(), (int)ERROR_CARD.SJA_DATA), m_main.m_dt.Rows[(int)CDefine.MAKE_FILE_DATABASE.ERROR_HEAD][lang].ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
			}

			return error;
		}

		/// <summary>
		/// The original data (no values, at most the data area) and the date go to slot 1.
		/// </summary>
		private unsafe void Set_Sd_Card_Org(MEAS_SJA* org)
		{
			int meas = 1;
			// Clamped to the data area, e.g. -3 becomes 0 and 20000 becomes 15002.
			int no = Math.Min(Math.Max((int)org->no, 0), SJA_DATA_AREA);

			m_main.m_org[meas].Clear();

			for (int i = 0; i < no; ++i)
			{
				m_main.m_org[meas].Add(org->data[i]);
			}

			// The date lies inside an element of a managed array, so it is pinned while bytes are
			// copied into it.
			fixed (StructDll.MEAS_DATE* date = &m_main.m_meas[meas].date)
			{
				for (int i = 0; i < StructDll.MEAS_DATE_NO; ++i)
				{
					date->data[i] = org->date[i];
				}
			}
		}

		/// <summary>
		/// Slot 1 is complete: its derived conditions and result text are made from what was read,
		/// as a file load does for slot 0.
		/// </summary>
		private void Make_Other()
		{
			int meas = 1;

			m_main.Create_Meas_Condition_All(meas);
			m_main.Pre_MeasResult(meas);
		}

		/// <summary>
		/// The parameter index whose name (any of its forms) is name, or -1.
		/// </summary>
		private int Search_Parameter(string name)
		{
			// Unlike Change_Parameter_Index, a name must match exactly; empty entries are skipped,
			// not treated as the end of a row.
			for (int i = 0; i < 58; ++i)
			{
				for (int j = 0; j < m_pa.PARAMETER_COL; ++j)
				{
					if (Convert.ToBoolean(m_pa.PARAMETER[i, j].Length) && m_pa.PARAMETER[i, j] == name)
					{
						return i;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// The occurrence counter of a cut group; the counters stay pinned, so the pointer stays
		/// valid.
		/// </summary>
		private unsafe int* Get_pos(int cut)
		{
			if (!m_cut_pin.IsAllocated)
			{
				m_cut_pin = GCHandle.Alloc(m_cut_count, GCHandleType.Pinned);
			}

			// Adds cut in units of int, i.e. the cut-th counter.
			return (int*)m_cut_pin.AddrOfPinnedObject() + cut;
		}

		private unsafe void Set_Result_Judge_Main(int index, int judge, string res)
		{
			int meas = 1;

			m_main.m_result[meas].main_j[index] = judge;
			m_main.m_result[meas].main_s[index] = res;
		}

		private void Set_Result_Judge_Cut(int cut, int index, int judge, string res)
		{
			int meas = 1;

			m_main.m_result[meas].cut_j[cut][index] = judge;
			m_main.m_result[meas].cut_s[cut][index] = res;
		}

		/// <summary>
		/// Numbers a parameter's results when its cut group was hit more than once. For example,
		/// with a counter of 3, main "X 1.2" becomes "X1 1.2", cut 0 gets 2 and cut 1 gets 3.
		/// </summary>
		private unsafe void Add_Cut_Index()
		{
			int i;
			int j, cutt;
			int meas = 1;

			for (i = 0; i < 58; ++i)
			{
				if ((cutt = m_main.GetCutIndex(i)) == -1)
				{
					continue;
				}

				int* num;

				// A single occurrence is left unnumbered.
				if (!(*(num = Get_pos(cutt)) > 1))
				{
					continue;
				}

				int count = 1;

				// Main
				m_main.m_result[meas].main_s[i] = Insert_Cut_index(m_main.m_result[meas].main_s[i], count++);

				// Cut
				for (j = 0; j < *num - 1; ++j)
				{
					m_main.m_result[meas].cut_s[cutt][j] = Insert_Cut_index(m_main.m_result[meas].cut_s[cutt][j], count++);
				}
			}

		}

		/// <summary>
		/// Puts count before the first space, e.g. "X 1.2" with 2 gives "X2 1.2"; text without a
		/// space is returned unchanged.
		/// </summary>
		private string Insert_Cut_index(string code, int count)
		{
			int index;

			if ((index = code.IndexOf(" ")) == -1)
			{
				return code;
			}

			return code.Insert(index, count.ToString());
		}

		/// <summary>
		/// res gets the whole line and para its first word; with no space, judge is 0 and para
		/// stays unset. When a judge string is found, the last word is cut from res, e.g. "A B C D
		/// J" becomes "A B C D".
		/// </summary>
		private int Separete_Res_Judge(string code, CSTRING res, CSTRING para)
		{
			int judge = 0;
			int index;
			string[] tmp = code.Split(' ');
			int length = tmp.Length;

			res.str = code;

			if ((index = code.IndexOf(' ')) == -1)
			{
				return judge;
			}

			para.str = code.Substring(0, index);

			if ((judge = Get_Judge(tmp, length)) == 0)
			{
				return judge;
			}

			if ((index = code.LastIndexOf(' ')) == -1)
			{
				return judge;
			}

			res.str = code.Substring(0, index);

			return judge;
		}

		/// <summary>
		/// Only words from index 4 on are searched. Judge strings are tried in list order, so the
		/// earliest listed match wins whatever its position. Returns the 1-based list index, or 0.
		/// </summary>
		private int Get_Judge(string[] param, int len)
		{
			// res
			for (int i = 0; i < m_main.STR_PARARESULT_JUDGE.Length; ++i)
			{
				// Judge
				for (int j = 4; j < len; ++j)
				{
					if (!(param[j].IndexOf(m_main.STR_PARARESULT_JUDGE[i]) == -1))
					{
						return (byte)i + 1;
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Resets counters up to PARAMETER_CUT.COL before a new result text is parsed.
		/// </summary>
		private void Cut_Clear()
		{
			for (int i = 0; i < (int)CDefine.PARAMETER_CUT.COL; ++i)
			{
				m_cut_count[i] = 0;
			}
		}
	}
}
