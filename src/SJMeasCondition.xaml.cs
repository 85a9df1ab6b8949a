/*
 * Provides the measurement-condition window, which hands almost all work to the application's main
 * window and to its child condition panels. Radio clicks and field edits go through Run_B, which
 * runs main-window checks, one panel setter, a recalculation and a reload, and stops at the first
 * step that returns nonzero. The Update button first passes through the main window's
 * dispatcher-timer gate. The main window pushes language, port name, enable state and refreshed
 * values in through the public methods, and cached flags let Set_View and Init_Unit_All skip work
 * that is already done. On close, the window position is saved and the main window's m_meas_cond
 * is set to null.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;	// HwndSource
using System.Collections;		// typeof
using System.Data;				// DataTable
using Microsoft.Win32;
using System.IO.Ports;
using System.Windows.Threading;	// DispatcherTimer

namespace SJ_FreeSoft_Main {
	/// <summary>SJMeasCondition.xaml の相互作用ロジック</summary>
	public partial class SJMeasCondition : System.Windows.Window {
		#region 列挙体
		/// <summary>
		/// Run_B passes one of these values as the last argument of Update_Reload_Main: INTER for
		/// INTER_F, MOTIF for MOTIF_F, and -1 for every other mode.
		/// </summary>
		enum EDIT {
			INTER = 0,
			MOTIF
		}
		/// <summary>
		/// Selects the action in Run_A through m_mode_a; UPDATE is the only member.
		/// </summary>
		enum CATEGORY_A {
			UPDATE = 0
		}
		/// <summary>
		/// Each event handler passes one of these values to Run_B to choose the panel setter.
		/// INTER_F and MOTIF_F are value edits, and they are the only modes that clear a change
		/// flag afterwards.
		/// </summary>
		enum CATEGORY_T {
			STAND = 0,
			CURVE,
			FILTER,
			CUTOFF_C,
			CUTOFF_S,
			SPEED,
			INTER_I,
			MOTIF_I,
			FRONT,
			RANGE,
			INTER_F,
			MOTIF_F
		}
		#endregion
		#region メンバ変数
		/// <summary>
		/// Set_View caches the enable and waveform states it last applied so it can return early
		/// when neither has changed.
		/// </summary>
		private bool							m_onoff		= false;				// 稼動状態
		private bool							m_mode		= false;				// 波形状態
		/// <summary>
		/// While false, Set_View applies its states even if they match the cache.
		/// </summary>
		private bool							m_one_v		= false;				// View初期化済み
		/// <summary>
		/// While false, Init_Unit_All re-initialises every unit panel.
		/// </summary>
		private bool							m_one_u		= false;				// Any初期化済み
		private int								m_target;							// ポート
		/// <summary>
		/// The last unit and decimal digits applied, one entry per target. With two entries, a
		/// target outside 0..1 throws IndexOutOfRangeException.
		/// </summary>
		private int[]							m_unit	= new int[ 2 ];				// 測定単位
		private int[]							m_dot	= new int[ 2 ];				// 小数点桁数
		private Int32							m_mode_a	= 0;					// 制御モード(A)
		/// <summary>
		/// The main window starts and stops this timer, and each Tick calls Timer_Event.
		/// </summary>
		private DispatcherTimer					m_timer		= new DispatcherTimer();// ディスパッチタイマー
		/// <summary>
		/// Set during construction, so the application's MainWindow must already be a MainWindow,
		/// or the cast throws InvalidCastException.
		/// </summary>
		private MainWindow						m_main
			= ( MainWindow )Application.Current.MainWindow;
		#endregion
		#region コンストラクタ
		/// <summary>メインフォームクラスのコンストラクタ</summary>
		public SJMeasCondition() {
			InitializeComponent();
			// Runs before the window is shown, so the DataContext and the timer are in place from
			// the start.
			Init_Pre();
			// Language, port name and saved position are applied only once the window has loaded.
			Loaded	+= ( s, e ) => Init_After();
			Closed	+= ( s, e ) => Finish();
			StateChanged	+= Window_StateChanged;
        }
		protected override void OnSourceInitialized( EventArgs e ) {
			Window_Style style	= new Window_Style();
			base.OnSourceInitialized( e );
			// Applied after base.OnSourceInitialized, once the window handle exists; the numeric
			// argument is passed through unchanged.
			style.SourceInitialized( this, 458752 );
			}
		private void MyTimerMethod( object sender, EventArgs e ) { Timer_Event(); }
		#endregion
		#region イベント処理
		/// <summary>
		/// Any mouse press on the window calls Start_Syncro on the main window.
		/// </summary>
		private void Mouse_Down( object sender, MouseEventArgs e ) { m_main.Start_Syncro(); }
		/// <summary>
		/// Copies this window's state (minimised, maximised, normal) to the main window.
		/// </summary>
		private void Window_StateChanged( object sender, EventArgs e ) { Window_Size_Changed(); }
		private void Radio_Click_Std( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.STAND	); }
		private void Radio_Click_Cur( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.CURVE	); }
		private void Radio_Click_Fil( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.FILTER	); }
		private void Radio_Click_CutC( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.CUTOFF_C	); }
		private void Radio_Click_CutS( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.CUTOFF_S	); }
		private void Radio_Click_Speed( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.SPEED	); }
		private void Radio_Click_Interval( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.INTER_I	); }
		private void Radio_Click_Motif( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.MOTIF_I	); }
		private void Radio_Click_Front( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.FRONT	); }
		private void Radio_Click_Range( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.RANGE	); }
		/// <summary>
		/// Value edits, unlike the radio selections above, also clear the panel's change flag once
		/// Run_B finishes.
		/// </summary>
		private void Update_Interval( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.INTER_F	); }
		private void Update_Motif( object sender, RoutedEventArgs e ) { Run_B( ( Int32 )CATEGORY_T.MOTIF_F	); }
		private void Button_Click_Update( object sender, RoutedEventArgs e ) {
			// The mode is set first because Run_A reads m_mode_a, and the timer path may call
			// Run_A later.
			m_mode_a	= ( Int32 )CATEGORY_A.UPDATE;
			Run_A_All();
			}
		private void Button_Click_Close( object sender, RoutedEventArgs e ) { Close(); }
		#endregion
		#region 公開イベント処理
		/// <summary>処理の完了(スレッド利用)</summary>
		public void Finished() { m_main.EndTimer_B( m_timer ); }
		/// <summary>言語背景画面の初期化</summary>
		public void Change_Language() { Init_Language_All(); }
		/// <summary>最新の情報を画面表示</summary>
		public void View_Update() { Update(); }
		/// <summary>測定動作終了→Viewのみ</summary>
		public void Set_View_All() { Set_View(); }
		/// <summary>通信ポート名称表示の更新</summary>
		public void Init_Comm_All() { Init_Comm(); }
		/// <summary>キー操作表示中ﾀﾞｲｱﾛｸﾞを閉じる</summary>
		public void Key_Close_All() {
			INTERVAL_G.INTERVAL_G.Key_Close();
			MOTIF_G.MOTIF_G.Key_Close();
         }
		/// <summary>更新有無格納</summary>
		public bool Get_Change_All() {
			// Returns true when either panel reports a change; MOTIF_G is asked only if INTERVAL_G
			// reports none.
			if( INTERVAL_G.INTERVAL_G.Get_Change() ) return true;
			else if( MOTIF_G.MOTIF_G.Get_Change() ) return true;
			else return false;
			}
		#endregion
		#region 制御処理
		private void Run_A_All() {
			// If CheckTimer_B returns true, the update is left to the timer; otherwise it runs
			// now.
			if( m_main.CheckTimer_B( m_timer, false ) ) return;
			Run_A();
			}
		/// <summary>
		/// Any value of m_mode_a other than UPDATE does nothing.
		/// </summary>
		private void Run_A() {
			switch( m_mode_a )  {
				case( Int32 )CATEGORY_A.UPDATE: {
					Update_Sync();
					break;
               }
			}
			}
		private void Timer_Event() {
			// The same gate as Run_A_All, checked through EventTimer_B on each tick.
			if( m_main.EventTimer_B( m_timer, false ) ) return;
			Run_A();
			}
		private void Run_B( Int32 mode ) {
			// The loop body runs at most once and breaks at the first nonzero result.
			// Convert.ToBoolean on an Int32 is true for any nonzero value, so a setter returning 1
			// means neither Machine_Recalc nor Update_Reload_Main runs.
			while( true ) {
				Int32	r			= 0;
				// Both main-window checks run before any panel setter; a nonzero result from
				// either skips the whole update.
				if( Convert.ToBoolean( m_main.Check_Change_Base_All() ) ) break;
				if( Convert.ToBoolean( m_main.Machine_GotoHome() ) ) break;
				switch( mode ) {
					case ( Int32 )CATEGORY_T.STAND: {
                        r = STANDARD_G.SetEvaCondition_All();
						break;
                    }
					case( Int32 )CATEGORY_T.CURVE: {
						r	= CURVE_G.SetEvaCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.FILTER: {
						r	= FILTER_G.SetEvaCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.CUTOFF_C: {
						r	= CUTOFFC_G.SetEvaCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.CUTOFF_S: {
						r	= CUTOFFS_G.SetEvaCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.SPEED: {
						r	= SPEED_G.SetMeasCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.INTER_I: {
						r	= INTERVAL_G.INTERVAL_G.SetEvaCondition_Index_All();
						break;
						}
					case( Int32 )CATEGORY_T.MOTIF_I: {
						r	= MOTIF_G.MOTIF_G.SetEvaCondition_Index_All();
						break;
						}
					case( Int32 )CATEGORY_T.FRONT: {
						r	= FRONT_G.SetEvaCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.RANGE: {
						r	= RANGE_G.SetMeasCondition_All();
						break;
						}
					case( Int32 )CATEGORY_T.INTER_F: {
						r	= INTERVAL_G.INTERVAL_G.SetEvaCondition_Value_All();
						break;
						}
					case( Int32 )CATEGORY_T.MOTIF_F: {
						r	= MOTIF_G.MOTIF_G.SetEvaCondition_Value_All();
						break;
						}
					}
				// A nonzero setter result ends the update before any recalculation.
				if( Convert.ToBoolean( r ) ) break;
				Int32	e	= -1;
				switch( mode ) {
					case( Int32 )CATEGORY_T.INTER_F: {
						e	= ( Int32 )EDIT.INTER;
						break;
						}
					case( Int32 )CATEGORY_T.MOTIF_F: {
						e	= ( Int32 )EDIT.MOTIF;
						break;
						}
					}
				// The recalculation must succeed (return 0) before the reload is requested.
				if( Convert.ToBoolean( m_main.Machine_Recalc() ) ) break;
				Int32	m_map_id1	= 110;
				// The ids are passed exactly as set, with -1 and 3 for the middle arguments and e
				// from above. The final break ends the loop even when the reload succeeds.
				if( Convert.ToBoolean( m_main.Update_Reload_Main( m_map_id1, -1, 3, e ) ) ) break;
				break;
				}
			// Runs however the loop ended, so an edit's change flag is cleared even when a step
			// failed.
			switch( mode ) {
				case( Int32 )CATEGORY_T.INTER_F: {
					INTERVAL_G.INTERVAL_G.Clear_Change();
					break;
					}
				case( Int32 )CATEGORY_T.MOTIF_F: {
					MOTIF_G.MOTIF_G.Clear_Change();
					break;
					}
				}
			}
		#endregion
		#region 内部処理
		private void Init_Pre() {
			// バインディング
			Init_DataContext();
			Init_Timer();
			}
		private void Init_After() {
			//// タイトル・フォント・ラベルに言語セット
			Init_Language_All();
			//// メンテナンス
			Init_Comm();
			// 設定情報
			Init_Window( false );
			}
		/// <summary>
		/// Saves the window position first, then sets the main window's m_meas_cond to null.
		/// </summary>
		private void Finish() {
			// 設定情報
			Init_Window( true );
			m_main.m_meas_cond	= null;
			}
		private void Window_Size_Changed() { m_main.WindowState = WindowState; }
		/// <summary>
		/// Every condition panel applies its mask; Update calls this before SetCondition_Value.
		/// </summary>
		private void SetCondition_Mask() {
			STANDARD_G.SetCondition_Mask();
			CURVE_G.SetCondition_Mask();
			FILTER_G.SetCondition_Mask();
			CUTOFFC_G.SetCondition_Mask();
			CUTOFFS_G.SetCondition_Mask();
			INTERVAL_G.INTERVAL_G.SetCondition_Mask();
			MOTIF_G.MOTIF_G.SetCondition_Mask();
			FRONT_G.SetCondition_Mask();
			SPEED_G.SetCondition_Mask();
			RANGE_G.SetCondition_Mask();
		}
		/// <summary>
		/// Each panel sets its values first, then measure length, interval widths and the
		/// any-lengths are set, with the evaluation length last.
		/// </summary>
		private void SetCondition_Value() {
			STANDARD_G.SetCondition_Value();
			CURVE_G.SetCondition_Value();
			FILTER_G.SetCondition_Value();
			CUTOFFC_G.SetCondition_Value();
			CUTOFFS_G.SetCondition_Value();
			INTERVAL_G.INTERVAL_G.SetCondition_Value();
			MOTIF_G.MOTIF_G.SetCondition_Value();
			FRONT_G.SetCondition_Value();
			SPEED_G.SetCondition_Value();
			RANGE_G.SetCondition_Value();
			MEASLEN_G.SetMeasLength();
			INTERVAL_G.INTERVAL_G.SetInterWidth();
			MOTIF_G.MOTIF_G.SetInterWidth();
			CUTOFFC_G.SetAnyLength_All();
			INTERVAL_G.INTERVAL_G.SetAnyLength_All();
			MOTIF_G.MOTIF_G.SetAnyLength_All();
			EVALEN_G.SetEvaLength();
		}
		private void Init_View_All() {
			CUTOFFC_G.Init_View();
			INTERVAL_G.INTERVAL_G.Init_View();
			MOTIF_G.MOTIF_G.Init_View();
		}
		/// <summary>
		/// Returns early, leaving the cache unchanged, when the target's spot is disabled.
		/// Unit-and-dot panels are re-initialised when the unit, decimal digits or target changed;
		/// unit-only panels only when the unit changed. For example, if the digits for target 0 go
		/// from 2 to 3 with the same unit, only the first group runs.
		/// </summary>
		private void Init_Unit_All() {
			int target = Convert.ToInt32( m_main.m_user_control.r_target );
			if( !m_main.m_spot[ target ].enable ) return;		//所属のスポットが無いとき
			bool b_unit = ( m_unit[ target ] != m_main.m_meas[ target ].basee.unit );
			bool b_dot = ( m_dot[ target ] != m_main.m_meas[ target ].basee.dot );
			bool b_target = ( m_target != target );
			if( !m_one_u || b_unit || b_dot || b_target ) {
				CUTOFFC_G.Init_Unit_Dot();
				CUTOFFS_G.Init_Unit_Dot();
				SPEED_G.Init_Unit_Dot();
				MOTIF_G.MOTIF_G.Init_Unit_Dot();
				}
			if( !m_one_u || b_unit ) {
				INTERVAL_G.INTERVAL_G.Init_Unit();
				RANGE_G.Init_Unit();
				MEASLEN_G.Init_Unit();
				EVALEN_G.Init_Unit();
				}
			// The cache is written after the panels are updated, so the next call compares against
			// the values just applied.
			m_one_u = true;
			m_target = target;
			m_unit[ target ]	= m_main.m_meas[ target ].basee.unit;
			m_dot[ target ]	= m_main.m_meas[ target ].basee.dot;
			}
		private void Init_Length() {
			 // IsChecked is a bool?, so r_length is true only when the box is explicitly
			 // unchecked; null gives false.
			 m_main.m_user_control.r_length	= ( CURVE_G.CUR_R_MOT_R.IsChecked == false );
			}
		private void Set_View() {
			int target = Convert.ToInt32( m_main.m_user_control.r_target );
			// Controls are enabled only while the main window reports nothing busy.
			bool b_onoff = !m_main.Check_Busy_All();
			// Waveform mode is set when files are disabled or no c index is selected (index_c is
			// -1).
			bool b_mode = m_main.Check_Diseble_File() || ( m_main.m_update.index_c == -1 );
			// Returns without work when both states match those already applied.
			if( m_one_v && ( m_onoff == b_onoff ) && ( m_mode == b_mode ) ) return;
			//
			INTERVAL_G.INTERVAL_G.Set_View( b_onoff, b_mode );
			MOTIF_G.MOTIF_G.Set_View( b_onoff, b_mode );
			//
			STANDARD_G.IsEnabled = b_onoff;
			CURVE_G.IsEnabled = b_onoff;
			FILTER_G.IsEnabled = b_onoff;
			CUTOFFC_G.IsEnabled = b_onoff;
			CUTOFFS_G.IsEnabled = b_onoff;
			SPEED_G.IsEnabled = b_onoff;
			FRONT_G.IsEnabled = b_onoff;
			MEASLEN_G.IsEnabled = b_onoff;
			EVALEN_G.IsEnabled = b_onoff;
			RANGE_G.IsEnabled = b_onoff;
			m_one_v = true;
			m_onoff = b_onoff;
			m_mode = b_mode;
			}
		/// <summary>
		/// Masks are applied before values, and panel text is refreshed before units and the length
		/// flag.
		/// </summary>
		private void Update() {
			SetCondition_Mask();
			SetCondition_Value();
			Init_View_All();
			Init_Language_S();
			Init_Unit_All();
			Init_Length();
			}
		private void Update_Sync() {
			Int32	s_map_id1	= 127;
			// The reload result is ignored.
			m_main.Update_Reload_Main( s_map_id1, -1, 3, -1 );			// WPF->WinForm:再読込み
			}
		// メンテナンス Init----------------------------------
		private void Init_Comm() { COMM.Text = m_main.Get_Port_Name(); }
		// 言語背景画面 Init------------------------------------
		private void Init_Language_All() {
			Set_Font();
			Init_Language_M();
			Init_Language_S();
			}
		private void Set_Font() {
			// The app language index selects the font family.
			string ss	= m_main.FONT_FAMILY[ m_main.m_config_app[ 0 ].other.lang_a ];
			// The window font is set, and COMM, UPDATE and CLOSE are also set explicitly.
			FontFamily	= new System.Windows.Media.FontFamily( ss );
			COMM.FontFamily	= new System.Windows.Media.FontFamily( ss );
			UPDATE.FontFamily	= new System.Windows.Media.FontFamily( ss );
			CLOSE.FontFamily	= new System.Windows.Media.FontFamily( ss );
			}
		private void Init_Language_M() {
			// The language index picks the column name, and each text is taken from the language
			// table row given by LANGUAGE_DATA.
			string ss	= m_main.DB_LANG_COL[ m_main.m_config_app[ 0 ].other.lang_a ];
			Title	= m_main.m_dt.Rows[ (int)LANGUAGE_DATA.MEAS_SETTING ][ ss ].ToString();					// 測定条件
			UPDATE.text	= m_main.m_dt.Rows[ (int)LANGUAGE_DATA.MEAS_DATA ][ ss ].ToString();					// 更新
			CLOSE.text		= m_main.m_dt.Rows[ (int)LANGUAGE_DATA.CLOSE ][ ss ].ToString();				// 閉じる
			}
		private void Init_Language_S() {
			STANDARD_G.Init_Language_All();
			CURVE_G.Init_Language_All();
			FILTER_G.Init_Language_All();
			CUTOFFC_G.Init_Language_All();
			CUTOFFS_G.Init_Language_All();
			INTERVAL_G.INTERVAL_G.Init_Language_All();
			MOTIF_G.MOTIF_G.Init_Language_All();
			SPEED_G.Init_Language_All();
			FRONT_G.Init_Language_All();
			RANGE_G.Init_Language_All();
			MEASLEN_G.Init_Language_All();
			EVALEN_G.Init_Language_All();
			}
		// 設定情報---------------------------------------
		private void Init_Window( bool mode ) {
			// When closing, the position is stored and width is set to 1, marking that a position
			// exists. When opening, the position is restored only if that marker is nonzero.
			if( mode ) {
				m_main.m_config_app[ 0 ].window.meas.left	= Left;
				m_main.m_config_app[ 0 ].window.meas.top	= Top;
				m_main.m_config_app[ 0 ].window.meas.width	= 1;
				}
			else if( Convert.ToBoolean( m_main.m_config_app[ 0 ].window.meas.width ) ) {
				Left	= m_main.m_config_app[ 0 ].window.meas.left;
				Top	= m_main.m_config_app[ 0 ].window.meas.top;
				}
			}
		/// <summary>
		/// Bindings in this window read the same object the main window holds.
		/// </summary>
		private void Init_DataContext() { DataContext = m_main.m_user_control; }		// オブジェクトをメインウィンドウと連携させる
		private void Init_Timer() {
			// The main window sets the interval before the Tick handler is attached.
			m_main.SetupTimerInterval_B( m_timer );
			m_timer.Tick += MyTimerMethod;
			}																			// ディスパッチャ
		#endregion
		}
	}
