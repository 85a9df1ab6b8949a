/*
 * Runs a dialog where the user picks a folder and then a file from two list controls, and hands
 * the choice back through public fields. Once the window is loaded it passes m_mode to both lists,
 * applies the font and texts for the configured language, shows the port name and loads the folder
 * list. On a pick it reloads both lists and checks that the same names still sit at the same
 * indices; only then does it store the indices in m_config_app[0] and close with m_ok true. Any
 * nonzero status from a list reload closes the dialog with m_ok false.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
	/// <summary>
	/// SJMemoryCard.xaml の相互作用ロジック
	/// 
	/// メモリーカードのファイル呼出画面
	/// </summary>
	public partial class SJMemoryCard : Window
	{
		/// <summary>
		/// Results for whoever opened the dialog: m_ok is true only after a checked pick, and
		/// m_index, m_folder and m_file are set just before that close.
		/// </summary>
		public bool m_ok = false;
		/// <summary>
		/// Chooses which pair of stored indices is used, the _hd pair when true and the _sj pair
		/// when false. It is read at Loaded, so it must be set before the window is shown.
		/// </summary>
		public bool m_mode = false;
		public int m_index = 0;
		public string m_folder = "";
		public string m_file = "";
		/// <summary>
		/// Set while Select reloads the lists; Click_Folder returns early while it is true.
		/// </summary>
		private bool m_busy = false;

		private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

		// 初期化
		public SJMemoryCard()
		{
			InitializeComponent();
			Init_Pre();
			// Mode, language and list loading wait for Loaded; only the DataContext is bound in
			// the constructor.
			Loaded += (s, e) => Init_After();
		}

		// ウィンドウ修正
		protected override void OnSourceInitialized(EventArgs e)
		{
			Window_Style s = new Window_Style();
			base.OnSourceInitialized(e);
			// The native handle exists from this point, so the style bits can be cleared after the
			// base call.
			s.SourceInitialized(this, 0x00070000);
		}
		private void Click_Folder(object sender, RoutedEventArgs e)
		{
			if (m_busy == true) return;
			GetCondition_File();
		}
		private void Click_File(object sender, RoutedEventArgs e)
		{
			Select();
		}

		// ボタン操作
		// 呼出
		private void Button_Click_Call(object sender, RoutedEventArgs e)
		{
			Select();
		}
		// 閉じる
		private void Button_Click_Close(object sender, RoutedEventArgs e)
		{
			Quit(false);
		}

		// 初期化
		private void Init_Pre()
		{
			Init_DataContext();
		}
		private void Init_After()
		{
			Init_Mode();
			Init_Language_All();
			Init_Comm();
			// Called for its effects; a nonzero status has already closed the dialog inside
			// GetCondition_Folder.
			if (Convert.ToBoolean(GetCondition_Folder()) == true) { }
		}

		// 終了
		private void Quit(bool mode)
		{
			m_ok = mode;
			Close();
		}

		// 通信ポート名の表示
		private void Init_Comm()
		{
			COMM.Text = m_main.Get_Port_Name();
		}

		// 言語設定
		// 言語設定の一括処理
		private void Init_Language_All()
		{
			Init_Language_App();			// 表示言語（フォント設定＋表示テキスト）
			FOLDER_G.Init_Language_All();	// フォルダ一覧用のテキスト設定
			FILE_G.Init_Language_All();		// ファイル一覧用のテキスト設定
		}

		// 表示言語（フォント設定＋表示テキスト）
		private void Init_Language_App()
		{
			Set_Font();
			Init_Language();
		}
		// フォント設定
		private void Set_Font()
		{
			// other.lang_a indexes FONT_FAMILY here and DB_LANG_COL in Init_Language, so both
			// tables must follow the same language order.
			string name = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
			FontFamily = new FontFamily(name);
			DATA_CALL_R.FontFamily = new FontFamily(name);
			COMM.FontFamily = new FontFamily(name);
			CLOSE.FontFamily = new FontFamily(name);
		}
		// テキスト切り替え
		private void Init_Language()
		{
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
			// A LANGUAGE_DATA value is the row number in m_dt, and the language column picks the
			// text.
			Title = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEMORY][lang].ToString();
			DATA_CALL_R.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.CALL][lang].ToString();
			CLOSE.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.CLOSE][lang].ToString();
		}
		// ファイル一覧のフォルダを取得（コンボボックス）
		private int GetCondition_Folder()
		{
			int status;
			if (Convert.ToBoolean(status = FOLDER_G.Get_File_All()) == true)
			{
				Quit(false);
				return status;
			}
			else
			{
				int index = m_mode ? m_main.m_config_app[0].index.folder_hd : m_main.m_config_app[0].index.folder_sj;
				// Clamps a stale stored index: a saved index of 5 with 3 folders selects item 0.
				FOLDER_G.FOLDER_R.SelectedIndex = index < FOLDER_G.FOLDER_R.Items.Count ? index : 0;
				return status;
			}
		}
		private int GetCondition_File()
		{
			int status;
			if (Convert.ToBoolean(status = FILE_G.Get_File_All(FOLDER_G.FOLDER_R.SelectedIndex, FOLDER_G.FOLDER_R.SelectedItem.ToString())) == true)
			{
				Quit(false);
				return status;
			}
			else
			{
				int index = m_mode ? m_main.m_config_app[0].index.file_hd : m_main.m_config_app[0].index.file_sj;
				FILE_G.FILE_R.SelectedIndex = index < FILE_G.FILE_R.Items.Count ? index : 0;
				return status;
			}
		}

		//=========================================================
		// 処理
		//=========================================================
		// キャンセル、呼び出し処理
		private void Select()
		{
			int status, folder_index, file_index;
			string folder, file;
			string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
			if (FOLDER_G.FOLDER_R.SelectedIndex == -1 || FILE_G.FILE_R.SelectedItem == null)
			{
				// ファイルが選択されていない
				MessageBox.Show(m_main.m_dt.Rows[(int)LANGUAGE_DATA.MESS_NOT_SELECT_FILE][lang].ToString(), m_main.m_dt.Rows[(int)LANGUAGE_DATA.MESS_ERROR_MESSAGE][lang].ToString(), MessageBoxButton.OK, MessageBoxImage.Question);
			}
			else
			{
				// ファイルが選択された
				folder_index = FOLDER_G.FOLDER_R.SelectedIndex;
				file_index = FILE_G.FILE_R.SelectedIndex;
				folder = FOLDER_G.FOLDER_R.SelectedItem.ToString();
				file = FILE_G.FILE_R.SelectedItem.ToString();

				// 数秒間ロックをかけて、ファイルの選択操作をすると新規ファイルが作成された時に、
				// エラーが発生するので、ファイル関係の処理を旧の状態で再度確認する必要がある。
				// 保存用フォルダのファイルリストを呼び出し
				// 保存用ファイルのファイルリスト呼出し
				m_busy = true;
				// The loop runs once; break just ends the refresh at the first nonzero status,
				// which is then kept in status.
				while (true)
				{
					if (Convert.ToBoolean(status = FOLDER_G.Get_File_All()) == true)
					{
						break;
					}
					if (Convert.ToBoolean(status = FILE_G.Get_File_All(folder_index, folder)) == true)
					{
						break;
					}
					// Puts back the user's indices on the reloaded lists, so the name check below
					// compares the same positions.
					FOLDER_G.FOLDER_R.SelectedIndex = folder_index;
					FILE_G.FILE_R.SelectedIndex = file_index;
					break;
				}
				m_busy = false;

				if (Convert.ToBoolean(status) == true)
				{
					Quit(false);
				}
				else
				{
					// If the lists changed during the reload, the old index can point at another
					// name or at nothing (null). Either way the access error is shown instead of
					// returning a wrong file.
					if (folder != FOLDER_G.FOLDER_R.SelectedItem?.ToString() || file != FILE_G.FILE_R.SelectedItem?.ToString())
					{
						// メモリーカードへのアクセスが出来ない
						MessageBox.Show(m_main.m_dt.Rows[(int)LANGUAGE_DATA.MESS_NOT_FOUND_FILE][lang].ToString(), m_main.m_dt.Rows[(int)LANGUAGE_DATA.MESS_ERROR_MESSAGE][lang].ToString(), MessageBoxButton.OK, MessageBoxImage.Question);
					}
					else
					{
						// 選択場所を記憶
						if (m_mode)
						{
							m_main.m_config_app[0].index.folder_hd = folder_index;
							m_main.m_config_app[0].index.file_hd = file_index;
						}
						else
						{
							m_main.m_config_app[0].index.folder_sj = folder_index;
							m_main.m_config_app[0].index.file_sj = file_index;
						}
						m_index = folder_index;
						m_folder = folder;
						m_file = file;
						// 終了
						Quit(true);
					}
				}
			}
		}

		// ハードとソフトのモードが入れ替わるか
		private void Init_Mode()
		{
			FOLDER_G.m_mode = m_mode;
			FILE_G.m_mode = m_mode;
		}

		private void Init_DataContext()
		{
			DataContext = m_main.m_user_control;
		}
	}

	// Windowの最小化・最大化ボタンとサイズ変更枠を消す
	internal class Window_Style
	{
		/// <summary>
		/// 外す枠のスタイル : TOP leaves only the close box (SYSTEM.WS_CLOSE, as the dialogs use).
		/// </summary>
		public class STYLE_MODE
		{
			public readonly int TOP = SYSTEM.WS_CLOSE;
		}

		public readonly STYLE_MODE MODE = new STYLE_MODE();

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
		public void SourceInitialized(Window window, int mode)
		{
			IntPtr hWnd = new WindowInteropHelper(window).Handle;
			// -16 is the Win32 GWL_STYLE index; each bit set in mode is cleared and the rest are
			// written back.
			int style = GetWindowLong(hWnd, -16);
			style &= ~mode;
			SetWindowLong(hWnd, -16, style);
		}
	}
}
