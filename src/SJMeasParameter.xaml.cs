/*
 * Provides the measurement-parameter window, which hands its work to the main window and to its
 * ELEMENT_G, RULE_G, PARAM_G and JUDGE_G panels. Control changes go through Category, which runs
 * main-window checks, one setter, a recalculation and a reload, and stops at the first nonzero
 * result. Update rebuilds labels, masks and other settings on a forced refresh or when the state
 * has changed; otherwise it refreshes only the spot values. Closing is refused while the window is
 * disabled, and the position is saved and restored through the app configuration.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;	// HwndSource
using System.Collections;		// typeof
using System.IO.Ports;
using System.Data;				// DataTable
using System.ComponentModel;
using System.Windows.Threading;	// DispatcherTimer
using System.Windows.Media;


using Microsoft.Win32;


namespace SJ_FreeSoft_Main {
	public partial class SJMeasParameter : Window {
		#region 列挙体
		/// <summary>
		/// The T modes pass the index selected in PARAM_G or JUDGE_G, the C and DU modes act on
		/// ELEMENT_G's current element, and RULE uses RULE_G.
		/// </summary>
		enum CATEGORY {
			PARAM_T = 0,
			JUDGE_T,
			RULE,
			PARAM_C,
			JUDGE_C,
			PARAM_DU
		}
		#endregion
		#region メンバ変数
		/// <summary>
		/// These cache the state last applied by Set_View and Update so that repeated calls can
		/// skip work.
		/// </summary>
		private bool			m_onoff		= false;					// 稼動状態
		private bool			m_mode		= false;					// 波形状態
		private bool			m_one_v		= false;					// View初期化済み
		private bool			m_one_u		= false;					// 初期化済み
		private int				m_target;								// ポート
		/// <summary>
		/// Holds the last unit per target; only targets 0 and 1 fit.
		/// </summary>
		private int[]			m_unit	= new int[ 2 ];					// 測定単位
		private MainWindow		m_main
			= ( MainWindow )Application.Current.MainWindow;
		#endregion
		#region コンストラクタ
		/// <summary>メインフォームクラスのコンストラクタ</summary>
		public SJMeasParameter() {
			InitializeComponent();
			Init_Pre();
			Loaded	+= ( s, e ) => Init_After();
			// The Closing handler may cancel the close; see Close(CancelEventArgs).
			Closing	+= ( s, e ) => Close( e );
			Closed	+= ( s, e ) => Finish();
			StateChanged	+= Window_StateChanged;
			}
		protected override void OnSourceInitialized( EventArgs e ) {
			Window_Style style	= new Window_Style();
			base.OnSourceInitialized( e );
			// Applied once the window handle exists; the argument is passed through unchanged.
			style.SourceInitialized( this, 458752 );
			}
		#endregion
		#region イベント処理
		#region WindowsUI
		private void Mouse_Down( object sender, MouseEventArgs e ) { m_main.Start_Syncro(); }
		private void Window_StateChanged( object sender, EventArgs e ) { Window_Size_Changed(); }
		private void Button_Click_Param( object sender, RoutedEventArgs e ) { Category( ( Int32 )CATEGORY.PARAM_T ); }
		private void Button_Click_Judge( object sender, RoutedEventArgs e ) { Category( ( Int32 )CATEGORY.JUDGE_T ); }
		private void Radio_Click_Rule( object sender, RoutedEventArgs e ) { Category( ( Int32 )CATEGORY.RULE ); }
		private void Change_E( object sender, RoutedEventArgs e ) { Category( ( Int32 )CATEGORY.PARAM_C ); }
		private void Change_J( object sender, RoutedEventArgs e ) { Category( ( Int32 )CATEGORY.JUDGE_C ); }
		private void Change_DU( object sender, RoutedEventArgs e ) { Category( ( Int32 )CATEGORY.PARAM_DU ); }
		/// <summary>
		/// Goes through the Closing handler, so it has no effect while the window is disabled.
		/// </summary>
		private void Button_Click_Close( object sender, RoutedEventArgs e ) { base.Close(); }
		#endregion
		#endregion
		#region 公開イベント処理
		/// <summary>処理の完了(スレッド利用)</summary>
		public void Finished() { ELEMENT_G.Finished(); }
		/// <summary>言語背景画面表示変更</summary>
		public void Change_Language() { Init_Language_All(); }
		/// <summary>情報最新化</summary>
		public void View_Update( bool mode ) { Update( mode ); }
		/// <summary>測定動作終了→Viewのみ</summary>
		public void Set_View_All() { Set_View(); }
		/// <summary>通信ポート名称表示の更新</summary>
		public void Init_Comm_All() { Init_Comm(); }
		/// <summary>キー操作表示中ﾀﾞｲｱﾛｸﾞを閉じる</summary>
		public void Key_Close_All() { ELEMENT_G.Key_Close(); }
		/// <summary>更新有無格納</summary>
		public bool Get_Change_All() { return ELEMENT_G.Get_Change(); }
		#endregion
		#region 内部処理
		#region UI制御
		/// <summary>
		/// The loop body runs at most once and each break skips the remaining steps. The change
		/// flag for PARAM_DU is cleared afterwards whatever happened.
		/// </summary>
		private void Category( Int32 mode ) {
			Int32	r			= 0;
			while( true ) {
				if( Convert.ToBoolean( m_main.Check_Change_Base_All() ) ) break;
				if( Convert.ToBoolean( m_main.Machine_GotoHome() ) ) break;
				switch( mode ) {
					case( Int32 )CATEGORY.PARAM_T: {
						// The total setters receive the index currently held by PARAM_G or
						// JUDGE_G.
						r	= ELEMENT_G.SetParameter_E_Total( PARAM_G.m_index );
						break;
						}
					case( Int32 )CATEGORY.JUDGE_T: {
						r	= ELEMENT_G.SetParameter_J_Total( JUDGE_G.m_index );
						break;
						}
					case( Int32 )CATEGORY.RULE: {
						r	= RULE_G.SetParameter_Rule_All();
						break;
						}
					case( Int32 )CATEGORY.PARAM_C: {
						r	= ELEMENT_G.SetParameter_E_Check();
						break;
						}
					case( Int32 )CATEGORY.JUDGE_C: {
						r	= ELEMENT_G.SetParameter_J_Check();
						break;
						}
					case( Int32 )CATEGORY.PARAM_DU: {
						r	= ELEMENT_G.SetParameter_DU_Check();
						break;
						}
					}
				if( Convert.ToBoolean( r ) ) break;
				// e is ELEMENT_G's index for the three element modes and -1 otherwise.
				Int32		e		= -1;
				switch( mode ) {
					case( Int32 )CATEGORY.PARAM_C: {
						e	= ELEMENT_G.m_index;
						break;
						}
					case( Int32 )CATEGORY.JUDGE_C: {
						e	= ELEMENT_G.m_index;
						break;
						}
					case( Int32 )CATEGORY.PARAM_DU: {
						e	= ELEMENT_G.m_index;
						break;
						}
					}
				Int32		g;
				// g is 2 for RULE, PARAM_DU and JUDGE_C and 3 otherwise; PARAM_C passes an element
				// index but uses 3.
				switch( mode ) {
					 case( Int32 )CATEGORY.RULE:
					 case( Int32 )CATEGORY.PARAM_DU:
					 case( Int32 )CATEGORY.JUDGE_C: {
						g	= 2;
						break;
						}
					 default: {
						g	= 3;
						break;
						}
					 }
				// This check overrides both values. For JUDGE_C with index 4, the reload gets (68,
				// 4, 2, -1), or (68, -1, 3, -1) when the check is true.
				if( m_main.Check_Non_Result_Param() ) {
					e	= -1;
					g	= 3;
					}
				if( Convert.ToBoolean( m_main.Machine_Recalc() ) ) break;
				Int32	m_map_id2	= 68;
				// The reload runs only after a successful recalculation, and its result only
				// decides whether to break, which happens either way.
				if( Convert.ToBoolean( m_main.Update_Reload_Main( m_map_id2, e, g, -1 ) ) ) break;
				break;
				}
			switch( mode ) {
				case( Int32 )CATEGORY.PARAM_DU: {
					ELEMENT_G.Clear_Change();
					break;
					}
				}
			}
		private void Close( CancelEventArgs e ) {
			// Cancels the close while the window is disabled.
			e.Cancel		= !IsEnabled;
			}
		#endregion
		#region window Init
		private void Init_Pre() {
			// バインディング
			Init_DataContext();
			}
		private void Init_After() {
			// 画面表示を最新化
			Init_Language_All();
			Init_Comm();
			// 設定情報
			Init_Window( false );
			}
		private void Finish() {
			// 設定情報
			Init_Window( true );
			m_main.m_meas_para	= null;
			}
		private void Window_Size_Changed() { m_main.WindowState	= WindowState; }
		private void Set_View() {
			int target = Convert.ToInt32( m_main.m_user_control.r_target );
			bool b_onoff = !m_main.Check_Busy_All();
			// Unlike the condition window, waveform mode here depends on index_m being -1.
			bool b_mode = m_main.Check_Diseble_File() || ( m_main.m_update.index_m == -1 );
			if( m_one_v && ( m_onoff == b_onoff ) && ( m_mode == b_mode ) ) return;
			//
			ELEMENT_G.Set_View( b_onoff, b_mode );
			//
			RULE_G.IsEnabled = b_onoff;
			PARAM_G.IsEnabled = b_onoff;
			JUDGE_G.IsEnabled = b_onoff;
			m_one_v = true;
			m_onoff = b_onoff;
			m_mode = b_mode;
			}
		/// <summary>
		/// Returns early when the target's spot is disabled. A full rebuild happens on the first
		/// call, when mode is true, when index_m is -1, or when the unit or target changed;
		/// otherwise only the spot values are refreshed.
		/// </summary>
		private void Update( bool mode ) {
			int target = Convert.ToInt32( m_main.m_user_control.r_target );
			if( !m_main.m_spot[ target ].enable ) return;		//所属のスポットが無いとき
			bool b_unit = ( m_unit[ target ] != m_main.m_meas[ target ].basee.unit );
			bool b_index = ( m_main.m_update.index_m == -1 );
			bool b_target = ( m_target != target );
			if( !m_one_u || mode || b_index || b_unit || b_target ) {
				RULE_G.SetParameter_Mask();
				ELEMENT_G.SetParameter_Label_Unit();
				RULE_G.SetParameter_Label();
				ELEMENT_G.SetParameter_Other_Total();
				ELEMENT_G.SetParameter_Mask();
				RULE_G.SetParameter_Other();
				}
			else {
				ELEMENT_G.SetParameter_Other_Spot();
				}
			// The cache is stored after the refresh, for the next comparison.
			m_one_u = true;
			m_target = target;
			m_unit[ target ] = m_main.m_meas[ target ].basee.unit;
			}
		// 通信 Init-------------------------------------------
		private void Init_Comm() { ELEMENT_G.Init_Comm(); }
		// 言語背景画面 Init------------------------------------
		private void Init_Language_All() {
			// The window's font and title are set before any panel updates its text.
			Init_Language_App();
			PARAM_G.Init_Language_All();
			RULE_G.Init_Language_All();
			JUDGE_G.Init_Language_All();
			ELEMENT_G.Init_Language_All();
			}
		private void Init_Language_App() {
			Set_Font();
			Init_Language();
			}
		private void Set_Font() {
			string ss	= m_main.FONT_FAMILY[ m_main.m_config_app[ 0 ].other.lang_a ];
			FontFamily	= new System.Windows.Media.FontFamily( ss );
			}
		private void Init_Language() {
			string ss	= m_main.DB_LANG_COL[ m_main.m_config_app[ 0 ].other.lang_a ];
			Title	= m_main.m_dt.Rows[ (int)LANGUAGE_DATA.PARAM_CUSTMIZE ][ ss ].ToString();
			}
		// 設定情報---------------------------------------
		private void Init_Window( bool mode ) {
			// Closing stores the position and sets width to 1 as a marker; opening restores the
			// position only when that marker is nonzero.
			if( mode ) {
				m_main.m_config_app[ 0 ].window.param.left	= Left;
				m_main.m_config_app[ 0 ].window.param.top	= Top;
				m_main.m_config_app[ 0 ].window.param.width	= 1;
				}
			else if( Convert.ToBoolean( m_main.m_config_app[ 0 ].window.param.width ) ) {
				Left	= m_main.m_config_app[ 0 ].window.param.left;
				Top	= m_main.m_config_app[ 0 ].window.param.top;
				}
			}
		#endregion
		private void Init_DataContext() { DataContext = m_main.m_user_control; }		// オブジェクトをメインウィンドウと連携させる
		#endregion
		}
	}
