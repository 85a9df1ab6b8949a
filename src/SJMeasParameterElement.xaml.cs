/*
 * Shows one row per measurement parameter, each with an enable check box, a judge check box and
 * lower and upper tolerance boxes. It turns user edits into bubbling routed events instead of
 * writing to the device itself. A click or entry stores the row and its new state in m_index,
 * m_onoff, m_dir and m_value, then raises ChangeE, ChangeJ or ChangeDU. The matching public
 * SetParameter_*_Check method reads those fields, sends the value through MainWindow and, only on
 * a zero return, copies it into m_meas[0], so it has to run before another event overwrites the
 * fields. Rows are built in the constructor and filled from MainWindow's measurement record once
 * Loaded fires. A rejected entry is redrawn from that record, and the Update button passes through
 * a DispatcherTimer gate owned by MainWindow before asking it to reload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
	public partial class SJMeasParameterElement : UserControl
	{
		#region ===============================================================================================変数定義===============================================================================================
		/// <summary>
		/// Raised only from Set_Click_Event, after an enable check box really differs from the
		/// cached state of a parameter the device reports. At that point m_index and m_onoff hold
		/// the row and its new state for SetParameter_E_Check. Bubble routing lets any ancestor
		/// element subscribe.
		/// </summary>
		public static readonly RoutedEvent ChangeEventE = EventManager.RegisterRoutedEvent("ChangeE", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasParameterElement));
		public event RoutedEventHandler ChangeE {
			add { AddHandler(ChangeEventE, value); }
			remove { RemoveHandler(ChangeEventE, value); }
		}
		/// <summary>
		/// Same contract as ChangeE, but for a judge check box; the fields it leaves are read by
		/// SetParameter_J_Check.
		/// </summary>
		public static readonly RoutedEvent ChangeEventJ = EventManager.RegisterRoutedEvent("ChangeJ", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasParameterElement));
		public event RoutedEventHandler ChangeJ {
			add { AddHandler(ChangeEventJ, value); }
			remove { RemoveHandler(ChangeEventJ, value); }
		}
		/// <summary>
		/// Raised from Set_Click_Event_DU once a tolerance entry parses and differs from the drawn
		/// limit. m_index, m_dir and m_value then describe the edit for SetParameter_DU_Check.
		/// </summary>
		public static readonly RoutedEvent ChangeEventDU = EventManager.RegisterRoutedEvent("ChangeDU", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasParameterElement));
		public event RoutedEventHandler ChangeDU {
			add { AddHandler(ChangeEventDU, value); }
			remove { RemoveHandler(ChangeEventDU, value); }
		}
		/// <summary>
		/// Raised by the Close button with no other work here; whatever closes or hides the control
		/// must listen for it.
		/// </summary>
		public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasParameterElement));
		public event RoutedEventHandler Close {
			add { AddHandler(CloseEvent, value); }
			remove { RemoveHandler(CloseEvent, value); }
		}
		/// <summary>
		/// Values that Run switches on. UPDATE is the only member, and Button_Click_Update is the
		/// only place m_mode is assigned.
		/// </summary>
		private enum CATEGORY {
			UPDATE = 0
		}
		#endregion
		#region ===============================================================================================グローバル変数===============================================================================================
		//判定結果画面カラー
		//							ALL
		private Color[] JUDGE_COLOR = new Color [] {SystemColors.ControlColor, Color.FromArgb(0xff, 0x80, 0xff, 0x80), Color.FromArgb(0xff, 0x80, 0x80, 0xff), Color.FromArgb(0xff, 0xff, 0x80, 0x80)};
		//warn
		private Color WARN_COLOR = Color.FromArgb(0xff, 0xff, 0xff, 0x00);
		#endregion
		#region ===============================================================================================インスタンス定義===============================================================================================
		//メインインスタンス
		private MainWindow m_main = ((MainWindow)Application.Current.MainWindow);
		#endregion
		#region ===============================================================================================メンバ変数定義===============================================================================================
		/// <summary>
		/// Row index of the last enable, judge or tolerance event; SetParameter_Other_Spot also
		/// redraws this row. It is public and overwritten by every event raised, so a listener must
		/// act on it before the next click.
		/// </summary>
		public int m_index = 0;
		/// <summary>
		/// True when the last tolerance event came from the lower (DOWN) box, false for the upper
		/// (UP) box; set only in Set_Click_Event_DU and read in SetParameter_DU.
		/// </summary>
		private bool m_dir = false;
		/// <summary>
		/// New check-box state of the last enable or judge event, read by SetParameter_E and
		/// SetParameter_J.
		/// </summary>
		private bool m_onoff = false;
		/// <summary>
		/// Last accepted tolerance entry. It has already been divided by the unit ratio in
		/// Check_Click_Event_DU, so it is in the record's units rather than the displayed ones.
		/// </summary>
		private double m_value = 0;
		/// <summary>
		/// Supplies the PARAMETER name table used by Get_Name_Default and TYPE_INDEX, which picks
		/// each row's unit tooltip in SetParameter_Unit.
		/// </summary>
		private CONST_PA m_pa = new CONST_PA();
		/// <summary>
		/// Starts as an array of nulls and is replaced in Init_Control_Table. Every loop here runs
		/// to PARAMETER_NAME_NO.TOTAL, so the table must hold at least that many rows.
		/// </summary>
		private U_ParamElement[] PARAM = new U_ParamElement[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL];
		/// <summary>
		/// Per row, [0] is the lower and [1] the upper limit as last drawn by
		/// SetParameter_Other_Core, in record units. Check_Click_Event_DU compares edits against
		/// these values, and a row's entry is null until that row has been drawn once.
		/// </summary>
		private float[][] m_tol = new float[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL][];
		/// <summary>
		/// Branch selector for Run; set just before Run_All by the Update button.
		/// </summary>
		private int m_mode = 0;
		/// <summary>
		/// Gate for the Update action. MainWindow configures its interval in Init_Timer, its Tick
		/// drives Timer_Event, and Finished hands it back to MainWindow to end.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer m_timer = new System.Windows.Threading.DispatcherTimer();
		#endregion
		#region ===============================================================================================インスタンスコンストラクタ===============================================================================================
		/// <summary>
		/// Construction happens in two stages. Controls and the timer are set up now, while values
		/// that depend on MainWindow's measurement data are drawn when Loaded fires.
		/// </summary>
		public SJMeasParameterElement()
		{
			// Creates the named PARAM_* rows, buttons and headers, so it must come before
			// Init_Pre, whose table reads those fields.
			InitializeComponent();
			
			Init_Pre();
			
			// Each time Loaded fires, labels, units, values and the mask are redrawn and all
			// pending edit flags are cleared.
			this.Loaded += new RoutedEventHandler((s, e) => Init_After());
		}
		/// <summary>
		/// DispatcherTimer Tick handler; it only forwards to Timer_Event, which applies
		/// MainWindow's gate before running.
		/// </summary>
		private void MyTimerMethod(System.Object sender, System.EventArgs e)
		{
			Timer_Event();
		}
		#endregion
		#region ===============================================================================================コントロールイベント===============================================================================================
		//有効無効
		private void Update_Enable_Ra(object sender, RoutedEventArgs e)
		{
			// Enable handlers pass mode false, which selects the ENABLE box and the ChangeE event.
			// Every Update_Enable_* handler follows the same pattern with its own
			// PARAMETER_NAME_NO value, which must equal the row's position in PARAM.
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RA, false);
		}
		private void Update_Enable_Rq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RQ, false);
		}
		private void Update_Enable_Rz(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ, false);
		}
		private void Update_Enable_Ry(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RY, false);
		}
		private void Update_Enable_Rp(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RP, false);
		}
		private void Update_Enable_Rv(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RV, false);
		}
		private void Update_Enable_R3z(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3Z, false);
		}
		private void Update_Enable_Rsk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSK, false);
		}
		private void Update_Enable_Rku(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKU, false);
		}
		private void Update_Enable_Rc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RC, false);
		}
		private void Update_Enable_Pc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.PC, false);
		}
		private void Update_Enable_Rsm(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSM, false);
		}
		private void Update_Enable_S(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.S, false);
		}
		private void Update_Enable_Hsc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.HSC, false);
		}
		private void Update_Enable_Rzjis(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZJIS, false);
		}
		private void Update_Enable_Rppi(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPPI, false);
		}
		private void Update_Enable_Rda(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDA, false);
		}
		private void Update_Enable_Rdq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDQ, false);
		}
		private void Update_Enable_Rlr(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RLR, false);
		}
		private void Update_Enable_Rmr(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMR, false);
		}
		private void Update_Enable_Rmrc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMRC, false);
		}
		private void Update_Enable_Rdc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDC, false);
		}
		private void Update_Enable_Htp(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.HTP, false);
		}
		private void Update_Enable_Tp(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.TP, false);
		}
		private void Update_Enable_Rt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RT, false);
		}
		private void Update_Enable_Rz1max(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ1MAX, false);
		}
		private void Update_Enable_R3zm(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3ZM, false);
		}
		private void Update_Enable_Rpm(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPM, false);
		}
		private void Update_Enable_Rk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RK, false);
		}
		private void Update_Enable_Rpk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPK, false);
		}
		private void Update_Enable_Rvk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVK, false);
		}
		private void Update_Enable_Mr1(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR1, false);
		}
		private void Update_Enable_Mr2(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR2, false);
		}
		private void Update_Enable_A1(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.A1, false);
		}
		private void Update_Enable_A2(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.A2, false);
		}
		private void Update_Enable_Vo(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.VO, false);
		}
		private void Update_Enable_K(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.K, false);
		}
		private void Update_Enable_Rzxl(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZXL, false);
		}
		private void Update_Enable_Rdt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDT, false);
		}
		private void Update_Enable_Rdl(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDL, false);
		}
		private void Update_Enable_Rdr(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDR, false);
		}
		private void Update_Enable_Rsmx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMX, false);
		}
		private void Update_Enable_Rcx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCX, false);
		}
		private void Update_Enable_Rsmq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMQ, false);
		}
		private void Update_Enable_Rcq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCQ, false);
		}
		private void Update_Enable_Rpc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPC, false);
		}
		private void Update_Enable_Rpt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPT, false);
		}
		private void Update_Enable_Rvt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVT, false);
		}
		private void Update_Enable_R(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.R, false);
		}
		private void Update_Enable_Rx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RX, false);
		}
		private void Update_Enable_Ar(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.AR, false);
		}
		private void Update_Enable_W(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.W, false);
		}
		private void Update_Enable_Wx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.WX, false);
		}
		private void Update_Enable_Aw(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.AW, false);
		}
		private void Update_Enable_Wte(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.WTE, false);
		}
		private void Update_Enable_Rke(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKE, false);
		}
		private void Update_Enable_Rpke(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPKE, false);
		}
		private void Update_Enable_Rvke(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVKE, false);
		}
		//公差
		private void Update_Judge_Ra(object sender, RoutedEventArgs e)
		{
			// Judge handlers pass mode true, which selects the JUDGE box and the ChangeJ event;
			// the rest of the path is shared with the enable handlers.
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RA, true);
		}
		private void Update_Judge_Rq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RQ, true);
		}
		private void Update_Judge_Rz(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ, true);
		}
		private void Update_Judge_Ry(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RY, true);
		}
		private void Update_Judge_Rp(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RP, true);
		}
		private void Update_Judge_Rv(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RV, true);
		}
		private void Update_Judge_R3z(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3Z, true);
		}
		private void Update_Judge_Rsk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSK, true);
		}
		private void Update_Judge_Rku(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKU, true);
		}
		private void Update_Judge_Rc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RC, true);
		}
		private void Update_Judge_Pc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.PC, true);
		}
		private void Update_Judge_Rsm(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSM, true);
		}
		private void Update_Judge_S(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.S, true);
		}
		private void Update_Judge_Hsc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.HSC, true);
		}
		private void Update_Judge_Rzjis(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZJIS, true);
		}
		private void Update_Judge_Rppi(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPPI, true);
		}
		private void Update_Judge_Rda(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDA, true);
		}
		private void Update_Judge_Rdq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDQ, true);
		}
		private void Update_Judge_Rlr(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RLR, true);
		}
		private void Update_Judge_Rmr(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMR, true);
		}
		private void Update_Judge_Rmrc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMRC, true);
		}
		private void Update_Judge_Rdc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDC, true);
		}
		private void Update_Judge_Htp(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.HTP, true);
		}
		private void Update_Judge_Tp(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.TP, true);
		}
		private void Update_Judge_Rt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RT, true);
		}
		private void Update_Judge_Rz1max(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ1MAX, true);
		}
		private void Update_Judge_R3zm(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3ZM, true);
		}
		private void Update_Judge_Rpm(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPM, true);
		}
		private void Update_Judge_Rk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RK, true);
		}
		private void Update_Judge_Rpk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPK, true);
		}
		private void Update_Judge_Rvk(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVK, true);
		}
		private void Update_Judge_Mr1(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR1, true);
		}
		private void Update_Judge_Mr2(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR2, true);
		}
		private void Update_Judge_A1(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.A1, true);
		}
		private void Update_Judge_A2(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.A2, true);
		}
		private void Update_Judge_Vo(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.VO, true);
		}
		private void Update_Judge_K(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.K, true);
		}
		private void Update_Judge_Rzxl(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZXL, true);
		}
		private void Update_Judge_Rdt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDT, true);
		}
		private void Update_Judge_Rdl(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDL, true);
		}
		private void Update_Judge_Rdr(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDR, true);
		}
		private void Update_Judge_Rsmx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMX, true);
		}
		private void Update_Judge_Rcx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCX, true);
		}
		private void Update_Judge_Rsmq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMQ, true);
		}
		private void Update_Judge_Rcq(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCQ, true);
		}
		private void Update_Judge_Rpc(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPC, true);
		}
		private void Update_Judge_Rpt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPT, true);
		}
		private void Update_Judge_Rvt(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVT, true);
		}
		private void Update_Judge_R(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.R, true);
		}
		private void Update_Judge_Rx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RX, true);
		}
		private void Update_Judge_Ar(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.AR, true);
		}
		private void Update_Judge_W(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.W, true);
		}
		private void Update_Judge_Wx(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.WX, true);
		}
		private void Update_Judge_Aw(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.AW, true);
		}
		private void Update_Judge_Wte(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.WTE, true);
		}
		private void Update_Judge_Rke(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKE, true);
		}
		private void Update_Judge_Rpke(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPKE, true);
		}
		private void Update_Judge_Rvke(object sender, RoutedEventArgs e)
		{
			Click_Event_EJ_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVKE, true);
		}
		//数値
		private void Update_Down_Ra(object sender, RoutedEventArgs e)
		{
			// Down handlers pass dir true, meaning the lower box, DOWN, whose limit is
			// m_tol[index][0].
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RA, true);
		}
		private void Update_Down_Rq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RQ, true);
		}
		private void Update_Down_Rz(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ, true);
		}
		private void Update_Down_Ry(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RY, true);
		}
		private void Update_Down_Rp(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RP, true);
		}
		private void Update_Down_Rv(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RV, true);
		}
		private void Update_Down_R3z(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3Z, true);
		}
		private void Update_Down_Rsk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSK, true);
		}
		private void Update_Down_Rku(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKU, true);
		}
		private void Update_Down_Rc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RC, true);
		}
		private void Update_Down_Pc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.PC, true);
		}
		private void Update_Down_Rsm(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSM, true);
		}
		private void Update_Down_S(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.S, true);
		}
		private void Update_Down_Hsc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.HSC, true);
		}
		private void Update_Down_Rzjis(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZJIS, true);
		}
		private void Update_Down_Rppi(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPPI, true);
		}
		private void Update_Down_Rda(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDA, true);
		}
		private void Update_Down_Rdq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDQ, true);
		}
		private void Update_Down_Rlr(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RLR, true);
		}
		private void Update_Down_Rmr(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMR, true);
		}
		private void Update_Down_Rmrc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMRC, true);
		}
		private void Update_Down_Rdc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDC, true);
		}
		private void Update_Down_Htp(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.HTP, true);
		}
		private void Update_Down_Tp(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.TP, true);
		}
		private void Update_Down_Rt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RT, true);
		}
		private void Update_Down_Rz1max(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ1MAX, true);
		}
		private void Update_Down_R3zm(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3ZM, true);
		}
		private void Update_Down_Rpm(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPM, true);
		}
		private void Update_Down_Rk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RK, true);
		}
		private void Update_Down_Rpk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPK, true);
		}
		private void Update_Down_Rvk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVK, true);
		}
		private void Update_Down_Mr1(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR1, true);
		}
		private void Update_Down_Mr2(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR2, true);
		}
		private void Update_Down_A1(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.A1, true);
		}
		private void Update_Down_A2(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.A2, true);
		}
		private void Update_Down_Vo(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.VO, true);
		}
		private void Update_Down_K(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.K, true);
		}
		private void Update_Down_Rzxl(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZXL, true);
		}
		private void Update_Down_Rdt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDT, true);
		}
		private void Update_Down_Rdl(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDL, true);
		}
		private void Update_Down_Rdr(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDR, true);
		}
		private void Update_Down_Rsmx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMX, true);
		}
		private void Update_Down_Rcx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCX, true);
		}
		private void Update_Down_Rsmq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMQ, true);
		}
		private void Update_Down_Rcq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCQ, true);
		}
		private void Update_Down_Rpc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPC, true);
		}
		private void Update_Down_Rpt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPT, true);
		}
		private void Update_Down_Rvt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVT, true);
		}
		private void Update_Down_R(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.R, true);
		}
		private void Update_Down_Rx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RX, true);
		}
		private void Update_Down_Ar(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.AR, true);
		}
		private void Update_Down_W(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.W, true);
		}
		private void Update_Down_Wx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.WX, true);
		}
		private void Update_Down_Aw(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.AW, true);
		}
		private void Update_Down_Wte(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.WTE, true);
		}
		private void Update_Down_Rke(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKE, true);
		}
		private void Update_Down_Rpke(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPKE, true);
		}
		private void Update_Down_Rvke(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVKE, true);
		}
		private void Update_Up_Ra(object sender, RoutedEventArgs e)
		{
			// Up handlers pass dir false, meaning the upper box, UP, whose limit is
			// m_tol[index][1].
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RA, false);
		}
		private void Update_Up_Rq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RQ, false);
		}
		private void Update_Up_Rz(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ, false);
		}
		private void Update_Up_Ry(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RY, false);
		}
		private void Update_Up_Rp(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RP, false);
		}
		private void Update_Up_Rv(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RV, false);
		}
		private void Update_Up_R3z(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3Z, false);
		}
		private void Update_Up_Rsk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSK, false);
		}
		private void Update_Up_Rku(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKU, false);
		}
		private void Update_Up_Rc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RC, false);
		}
		private void Update_Up_Pc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.PC, false);
		}
		private void Update_Up_Rsm(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSM, false);
		}
		private void Update_Up_S(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.S, false);
		}
		private void Update_Up_Hsc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.HSC, false);
		}
		private void Update_Up_Rzjis(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZJIS, false);
		}
		private void Update_Up_Rppi(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPPI, false);
		}
		private void Update_Up_Rda(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDA, false);
		}
		private void Update_Up_Rdq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDQ, false);
		}
		private void Update_Up_Rlr(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RLR, false);
		}
		private void Update_Up_Rmr(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMR, false);
		}
		private void Update_Up_Rmrc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RMRC, false);
		}
		private void Update_Up_Rdc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDC, false);
		}
		private void Update_Up_Htp(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.HTP, false);
		}
		private void Update_Up_Tp(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.TP, false);
		}
		private void Update_Up_Rt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RT, false);
		}
		private void Update_Up_Rz1max(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZ1MAX, false);
		}
		private void Update_Up_R3zm(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.R3ZM, false);
		}
		private void Update_Up_Rpm(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPM, false);
		}
		private void Update_Up_Rk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RK, false);
		}
		private void Update_Up_Rpk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPK, false);
		}
		private void Update_Up_Rvk(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVK, false);
		}
		private void Update_Up_Mr1(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR1, false);
		}
		private void Update_Up_Mr2(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.MR2, false);
		}
		private void Update_Up_A1(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.A1, false);
		}
		private void Update_Up_A2(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.A2, false);
		}
		private void Update_Up_Vo(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.VO, false);
		}
		private void Update_Up_K(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.K, false);
		}
		private void Update_Up_Rzxl(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RZXL, false);
		}
		private void Update_Up_Rdt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDT, false);
		}
		private void Update_Up_Rdl(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDL, false);
		}
		private void Update_Up_Rdr(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RDR, false);
		}
		private void Update_Up_Rsmx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMX, false);
		}
		private void Update_Up_Rcx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCX, false);
		}
		private void Update_Up_Rsmq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RSMQ, false);
		}
		private void Update_Up_Rcq(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RCQ, false);
		}
		private void Update_Up_Rpc(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPC, false);
		}
		private void Update_Up_Rpt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPT, false);
		}
		private void Update_Up_Rvt(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVT, false);
		}
		private void Update_Up_R(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.R, false);
		}
		private void Update_Up_Rx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RX, false);
		}
		private void Update_Up_Ar(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.AR, false);
		}
		private void Update_Up_W(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.W, false);
		}
		private void Update_Up_Wx(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.WX, false);
		}
		private void Update_Up_Aw(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.AW, false);
		}
		private void Update_Up_Wte(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.WTE, false);
		}
		private void Update_Up_Rke(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RKE, false);
		}
		private void Update_Up_Rpke(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RPKE, false);
		}
		private void Update_Up_Rvke(object sender, RoutedEventArgs e)
		{
			Click_Event_DU_All((int)ENUM_SJ.PARAMETER_NAME_NO.RVKE, false);
		}
		#endregion
		#region ===============================================================================================ボタンイベントメソッド===============================================================================================
		//クリックイベント：更新
		private void Button_Click_Update(object sender, RoutedEventArgs e)
		{
			// The mode is set before Run_All because Run, reached now or later from a tick,
			// decides what to do by m_mode.
			m_mode = (int)CATEGORY.UPDATE;
			Run_All();
		}
		//クリックイベント：閉じる
		private void Button_Click_Close(object sender, RoutedEventArgs e)
		{
			// The event is raised from this control, so routing starts here and bubbles to its
			// ancestors.
			RoutedEventArgs args = new RoutedEventArgs(SJMeasParameterElement.CloseEvent);
			RaiseEvent(args);
		}
		#endregion
		#region ===============================================================================================p-publicメソッド===============================================================================================
		//終了
		public void Finished()
		{
			// Ends the Update gate through MainWindow; call it when the control is being torn
			// down.
			m_main.EndTimer_B(m_timer);
		}
		//設定
		public int SetParameter_E_Total(bool onoff)
		{
			//_
			m_main.Set_Busy_App(true);
			//_
			this.Set_Parameter_E_Ready(false);
			//_
			int ret = SetParameter_E_Core(onoff);
			//_
			this.Set_Parameter_E_Ready(true);
			//_
			m_main.Set_Busy_App(false);
			//_
			if(Convert.ToBoolean(ret))
				return ret;
			else
			{
				//★
				GetMeasCondition_Sel();
				//_
				return ret;
			}
		}
		/// <summary>
		/// Locks the JUDGE column while every present parameter's judge flag is sent with its
		/// current limits. Unlike the enable counterpart, it does not rebuild the
		/// measurement-condition selection afterwards. The device's return code is passed back
		/// unchanged.
		/// </summary>
		public int SetParameter_J_Total(bool onoff)
		{
			//_
			m_main.Set_Busy_App(true);
			//_
			this.Set_Parameter_J_Ready(false);
			//_
			int ret = SetParameter_J_Core(onoff);
			//_
			this.Set_Parameter_J_Ready(true);
			//_
			m_main.Set_Busy_App(false);
			//_
			return ret;
		}
		//部分
		//機能：許容差
		//整理：─
		public int SetParameter_E_Check()
		{
			// Sends the single row from m_index and m_onoff. A nonzero return is passed back at
			// once with the cache untouched; on zero the measurement-condition selection is
			// rebuilt from the target record.
			int ret = 0;
			//_
			if(Convert.ToBoolean((ret = SetParameter_E())))
				return ret;
			else
			{
				//★
				GetMeasCondition_Sel();
				//_
				return ret;
			}
		}
		//機能：判定
		//整理：─
		public int SetParameter_J_Check()
		{
			// Changes only the judge flag of row m_index; the limits sent are the ones already
			// cached in record 0.
			return SetParameter_J();
		}
		//機能：数値
		//整理：─
		public int SetParameter_DU_Check()
		{
			// Sends the tolerance edit described by m_index, m_dir and m_value; see
			// SetParameter_DU for how the other limit is kept.
			return SetParameter_DU();
		}
		//機能：ラベル
		//整理：無し[index]
		public void SetParameter_Other_Total()
		{
			// Redraws every row from the target record. Unlike SetParameter_Other_Core_Init, it
			// leaves the edit flags as they are.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				SetParameter_Other_Core(i);
		}
		//機能：ラベル
		//整理：有り[index]
		public void SetParameter_Other_Spot()
		{
			// Redraws only row m_index, the row of the last event, for example after its value was
			// written.
			SetParameter_Other_Core(m_index);
		}
		//機能：ラベル
		//整理：─
		public void SetParameter_Label_Unit()
		{
			//_
			SetParameter_Label();
			//_
			SetParameter_Unit();
		}
		//機能：通信番号
		//整理：─
		public void Init_Comm()
		{
			// The port name comes from MainWindow each time this is called; nothing is stored
			// here.
			COMM.Text = m_main.Get_Port_Name();
		}
		//機能：フォント・言語
		//整理：─
		public void Init_Language_All()
		{
			//_
			Set_Font();
			//_
			Init_Language();
		}
		//機能：表示/非表示
		public void Set_View(bool onoff, bool mode)
		{
			// Passes both flags straight to every row; their meaning is decided by
			// U_ParamElement.Set_Enable.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].Set_Enable(onoff, mode);
		}
		//機能：キーを閉じる
		public void Key_Close()
		{
			// Asks every row to close, through U_ParamElement.Set_Close, whatever that row has
			// open.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].Set_Close();
		}
		//機能：状態保持
		public bool Get_Change()
		{
			// True as soon as any DOWN or UP box of any row has its edit flag set; the scan stops
			// at the first one found.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
			{
				if(PARAM[i].DOWN.m_change || PARAM[i].UP.m_change)
					return true;
			}
			//_
			return false;
		}
		public void Clear_Change()
		{
			// Clears the flags of all rows, not only one. Click_Event_DU_All relies on this after
			// a rejected entry, and initial drawing relies on it so that drawn text does not count
			// as an edit.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].DOWN.m_change = PARAM[i].UP.m_change = false;
		}
		#endregion
		#region ===============================================================================================p-privateメソッド===============================================================================================
		//機能：マスク (本体に無いパラメータは選べない)
		public unsafe void SetParameter_Mask()
		{
			// A row whose info byte in record 0 is zero is disabled as a whole. The same byte also
			// makes Check_Click_Event and SetParameter_Info skip that parameter.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].IsEnabled = Convert.ToBoolean(m_main.m_meas[0].info[i]);
		}
		//機能：書込み中は列を止める
		private void Set_Parameter_E_Ready(bool onoff)
		{
			// The Total methods call this with false before a bulk write and true after, so the
			// ENABLE column cannot raise click events midway.
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].ENABLE.IsEnabled = onoff;
		}
		/// <summary>
		/// Same lock as above, for the JUDGE column during SetParameter_J_Total.
		/// </summary>
		private void Set_Parameter_J_Ready(bool onoff)
		{
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].JUDGE.IsEnabled = onoff;
		}
		//機能：全設定/全クリア (本体にあるパラメータ)
		private int SetParameter_E_Core(bool onoff)
		{
			// Every present parameter receives the same onoff; the first nonzero device return
			// stops the run.
			return SetParameter_Info(i => Set_Enable(i, onoff));
		}
		private unsafe int SetParameter_J_Core(bool onoff)
		{
			// Each parameter is sent its own cached lower and upper limit, so only the judge flag
			// changes.
			return SetParameter_Info(i => Set_Judge(i, onoff, m_main.m_meas[0].para.para.judge.down[i], m_main.m_meas[0].para.para.judge.up[i]));
		}
		//機能：本体にあるパラメータごとに set、最初のエラーで止める
		private unsafe int SetParameter_Info(Func<int, int> set)
		{
			// Applies set to each parameter present on the device and returns its code. It returns
			// 0 when every call succeeds or no parameter is present. For example, if rows 0 and 2
			// are present, set(0) returns 0 and set(2) returns 5, the result is 5: row 0 is
			// already changed and later rows are not attempted.
			int ret = 0;
			//_
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
			{
				// Absent parameters are skipped without a call, so they never produce an error.
				if(!Convert.ToBoolean(m_main.m_meas[0].info[i]))
					continue;
				//_
				if(Convert.ToBoolean(ret = set(i)))
					return ret;
			}
			return ret;
		}
		//機能：一行 (m_index, m_onoff)
		private int SetParameter_E()
		{
			// Row and state come from the fields left by the last ChangeE event.
			return Set_Enable(m_index, m_onoff);
		}
		private unsafe int SetParameter_J()
		{
			// The stored limits are resent with the new flag, so the device keeps the same range.
			return Set_Judge(m_index, m_onoff, m_main.m_meas[0].para.para.judge.down[m_index], m_main.m_meas[0].para.para.judge.up[m_index]);
		}
		//機能：一行の下限 (m_dir true) / 上限 (m_value は本体の単位)
		private unsafe int SetParameter_DU()
		{
			// The current judge flag is kept; only one limit is replaced by m_value. For example,
			// with m_dir true, m_value 0.4 and a cached upper limit of 1.2, the device gets min
			// 0.4 and max 1.2. With m_dir false it gets the cached lower limit and max 0.4.
			bool onoff = Convert.ToBoolean(m_main.m_meas[0].para.para.judge.judge[m_index]);
			float down = m_dir ? (float)m_value : m_main.m_meas[0].para.para.judge.down[m_index];
			float up = m_dir ? m_main.m_meas[0].para.para.judge.up[m_index] : (float)m_value;
			//_
			return Set_Judge(m_index, onoff, down, up);
		}
		/// <summary>
		/// The device is written first, and the cached enable byte in record 0 changes only when
		/// Sj_SetParameter_E returns 0. Any nonzero code is returned as the failure.
		/// </summary>
		private unsafe int Set_Enable(int index, bool onoff)
		{
			int ret;
			//_
			if(Convert.ToBoolean(ret = m_main.Sj_SetParameter_E(Convert.ToInt32(onoff), index)))
				return ret;
			//_
			m_main.m_meas[0].para.para.enable[index] = Convert.ToByte(onoff);
			return ret;
		}
		private unsafe int Set_Judge(int index, bool onoff, float down, float up)
		{
			int ret;
			// Taking the address of this local to pass to Sj_SetParameter_J is what requires the
			// unsafe context.
			StructDll.MEAS_JUDGE judge = new StructDll.MEAS_JUDGE();
			//_
			judge.enable = Convert.ToInt32(onoff);
			judge.max = up;
			judge.min = down;
			// On a nonzero return nothing below runs, so the cache keeps the old flag and limits
			// while the caller gets the code.
			if(Convert.ToBoolean(ret = m_main.Sj_SetParameter_J(index, &judge)))
				return ret;
			//_
			m_main.m_meas[0].para.para.judge.judge[index] = Convert.ToByte(onoff);
			// These writes happen only after the device accepted the values, so the cache in
			// record 0 tracks what was sent successfully.
			m_main.m_meas[0].para.para.judge.down[index] = down;
			m_main.m_meas[0].para.para.judge.up[index] = up;
			return ret;
		}
		//機能：一行の表示 (有効、判定、下限/上限を表示の単位で)
		private unsafe void SetParameter_Other_Core(int index)
		{
			// Drawing reads the record chosen by r_target, and the unit, ratio and format are all
			// taken for this row and that record's unit.
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int unit = m_main.m_meas[target].basee.unit;
			// Limits are stored in record units and multiplied for display. For example, if the
			// ratio were 1000, a stored 0.0025 would show as 2.5, formatted with the digit string.
			double ratio = m_main.Get_Unit_Ratio(index, unit);
			string digit = m_main.Get_Digit(index, unit);
			//_
			m_tol[index] = new float[] { m_main.m_meas[target].para.para.judge.down[index], m_main.m_meas[target].para.para.judge.up[index] };
			//_
			PARAM[index].ENABLE.IsChecked = Convert.ToBoolean(m_main.m_meas[target].para.para.enable[index]);
			// The boxes and texts mirror the target record, and m_tol is refreshed in the same
			// pass, so later comparisons use exactly what is shown.
			PARAM[index].JUDGE.IsChecked = Convert.ToBoolean(m_main.m_meas[target].para.para.judge.judge[index]);
			PARAM[index].DOWN.Set_Text((m_tol[index][0] * ratio).ToString(digit));
			PARAM[index].UP.Set_Text((m_tol[index][1] * ratio).ToString(digit));
		}
		private void SetParameter_Other_Core_Init()
		{
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				SetParameter_Other_Core(i);
			//_
			Clear_Change();
		}
		//機能：単位 (下限/上限の欄に、その種類の単位)
		private void SetParameter_Unit()
		{
			// The unit tooltip on both tolerance boxes of each row depends on the target record's
			// unit, the Get_Gost locale flag and the row's type.
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int unit = m_main.m_meas[target].basee.unit;
			// The Boolean flag becomes 0 or 1 and selects the first dimension of MainWindow's unit
			// string tables.
			int gost = Convert.ToInt32(new Locale().Get_Gost());
			//						D							N							P							S							M							G
			string[] str = { m_main.UNIT_STR_UM[gost, unit], m_main.UNIT_STR_UM[gost, unit], m_main.UNIT_STR_UM[gost, unit], m_main.UNIT_STR_MMS[gost, unit], m_main.UNIT_STR_MM[gost, unit], "%" };
			//_
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
				PARAM[i].DOWN.ToolTip = PARAM[i].UP.ToolTip = str[m_pa.TYPE_INDEX[i]];
		}
		//機能：クリック true : 無視 (本体に無い、又は変化なし)
		private unsafe bool Check_Click_Event(int index, out bool onoff, bool mode)
		{
			// The box is read first so that the out value is assigned even when the click is
			// ignored. The result is true, meaning ignore, when the device lacks the parameter or
			// the box already matches the cached byte; for example, a checked box against an
			// enable byte of 1 raises nothing.
			onoff = ((mode ? PARAM[index].JUDGE : PARAM[index].ENABLE).IsChecked == true);
			//_
			if(!Convert.ToBoolean(m_main.m_meas[0].info[index]))
				return true;
			//_
			byte now = mode ? m_main.m_meas[0].para.para.judge.judge[index] : m_main.m_meas[0].para.para.enable[index];
			return onoff == Convert.ToBoolean(now);
		}
		//機能：数値 true : 拒否 (変化なし). value は表示の単位から本体の単位へ
		private bool Check_Click_Event_DU(int index, bool dir, ref double value)
		{
			// Converts the entry to record units in place, so the caller gets the converted value
			// through ref; the unit comes from record 0. The comparison is made in float. For
			// example, if the ratio were 1000, an entry of 2.5 would become 0.0025, and if
			// m_tol[index][0] already held 0.0025f the edit would count as unchanged and be
			// rejected.
			int target = 0;
			int unit = m_main.m_meas[target].basee.unit;
			//_
			value = value / m_main.Get_Unit_Ratio(index, unit);
			//_
			return (float)value == (dir ? m_tol[index][0] : m_tol[index][1]);
		}
		private void Run_All()
		{
			// When MainWindow's gate returns true, Run is not called here; the timer path through
			// Timer_Event is the other way Run is reached.
			if(m_main.CheckTimer_B(m_timer, true))
				return;
			//_
			Run();
		}
		private void Run()
		{
			// Only UPDATE is handled; any other m_mode value does nothing.
			switch(m_mode)
			{
				case (int)CATEGORY.UPDATE:	 	//更新
					Update_Sync();
					break;
			}
		}
		//更新
		private void Timer_Event()
		{
			// Each tick asks MainWindow's gate first and runs the pending mode only when the gate
			// returns false.
			if(m_main.EventTimer_B(m_timer, false))
				return;
			//_
			Run();
		}
		//フォントセット
		private void Set_Font()
		{
			//_
			string str = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
			//_
			this.FontFamily = new FontFamily(str);
			//JUDGE
			PARAM_TOP_1.FontFamily = new FontFamily(str);
			// Headers, rows, the port label and both buttons all take the family chosen by the
			// lang_a setting of m_config_app[0]. Init_Language uses the same index for its text
			// column, so font and text switch together.
			PARAM_TOP_2.FontFamily = new FontFamily(str);
			PARAM_TOP_3.FontFamily = new FontFamily(str);
			//EJ
			for(int i = 0; i < PARAM.Length; i++)
				PARAM[i].FontFamily = new FontFamily(str);
			//PORT
			COMM.FontFamily = new FontFamily(str);
			//ボタン
			UPDATE.FontFamily = new FontFamily(str);
			CLOSE.FontFamily = new FontFamily(str);
		}
		//言語セット
		private void Init_Language()
		{
			//_
			string dst = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
			//JUDGE
			PARAM_TOP_1.title = PARAM_TOP_2.title = PARAM_TOP_3.title = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_PARAMETER][dst].ToString();
			// The three header blocks share the same title, judge, lower and upper captions. Each
			// caption is the LANGUAGE_DATA row of m_dt in the column dst named for the language.
			PARAM_TOP_1.judge = PARAM_TOP_2.judge = PARAM_TOP_3.judge = m_main.m_dt.Rows[(int)LANGUAGE_DATA.JUDGE][dst].ToString();
			PARAM_TOP_1.down = PARAM_TOP_2.down = PARAM_TOP_3.down = m_main.m_dt.Rows[(int)LANGUAGE_DATA.DOWN][dst].ToString();
			PARAM_TOP_1.up = PARAM_TOP_2.up = PARAM_TOP_3.up = m_main.m_dt.Rows[(int)LANGUAGE_DATA.UP][dst].ToString();
			//ボタン
			UPDATE.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.MEAS_DATA][dst].ToString();
			// The Update button shows the MEAS_DATA text, and Close shows the CLOSE text, both
			// from the same column.
			CLOSE.text = m_main.m_dt.Rows[(int)LANGUAGE_DATA.CLOSE][dst].ToString();
		}
		//表示更新
		private void SetParameter_Label()
		{
			// Each row name is chosen by Get_Name_Default from the target record's curve and
			// stand, then passed to MainWindow.Change_Parameter_Name with that target for its
			// final text.
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			//_
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
			{
				PARAM[i].NAME.Text = m_main.Change_Parameter_Name(i, Get_Name_Default(i), target);
			}
		}
		/// <summary>
		/// Rebuilds the measurement-condition selection for the target record and then has
		/// MainWindow prepare all parameter settings again; called after a successful enable
		/// change.
		/// </summary>
		private void GetMeasCondition_Sel()
		{
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			//_
			m_main.Create_MeasCondition_Sel(target);
			//_
			m_main.Pre_SetParameter_All();
		}
		/// <summary>
		/// Order matters here. The table must exist before Init_Mode loops over PARAM, and the
		/// timer needs nothing else from this control.
		/// </summary>
		private void Init_Pre()
		{
			//テーブル作成
			Init_Control_Table();
			//初期化
			Init_Mode();
			//タイマ設定
			Init_Timer();
		}
		/// <summary>
		/// Names and units come first, then values, which also fill m_tol and clear edit flags, and
		/// then the mask, which disables rows for parameters the device lacks.
		/// </summary>
		private void Init_After()
		{
			//表示更新
			SetParameter_Label_Unit();
			SetParameter_Other_Core_Init();
			SetParameter_Mask();
		}
		//機能：パラメータ名
		//整理：名称１[／解像度１][@倍率１]
		//整理：名称２[／解像度２][@倍率２]
		private string Get_Name_Default(int index)
		{
			// Picks the column of m_pa.PARAMETER for this row from the target record's curve and
			// stand.
			int n_target = Convert.ToInt32(m_main.m_user_control.r_target);
			//_
			int curve = m_main.m_meas[n_target].eva.eva.curve;
			// The column defaults to 0 when curve is 0 and to 1 for any other curve; only the rows
			// listed below override it.
			int stand = m_main.m_meas[n_target].eva.eva.stand;
			//_
			int ind = Convert.ToInt32((curve != 0));
			//_
			switch(index)
			{
				// Only rows 2, 10, 11, 20 and 25 have names that depend on stand; every other row
				// keeps the default.
				case 2:
				case 10:
				case 11:
				case 20:
				case 25:
					switch(index)
					{
						// Row 2 with stand 0 uses column 1 whatever the curve; any other stand
						// keeps the default.
						case 2:
							switch(stand)
							{
								case 0:
									ind = 1;
									break;
							}
							break;
						// Rows 10 and 20 switch to column 2 only for stand 1.
						case 10:
						case 20:
							switch(stand)
							{
								case 1:
									ind = 2;
									break;
							}
							break;
						// Row 11 uses column 4 for stand 1. For stand 7, curve 0 gives column 2
						// and curve 1 gives column 3; for example, stand 7 with curve 2 matches
						// neither case and keeps the default column 1.
						case 11:
							switch(stand)
							{
								case 1:
									ind = 4;
									break;
								case 7:
									switch(curve)
									{
										case 0:
											ind = 2;
											break;
										case 1:
											ind = 3;
											break;
									}
									break;
							}
							break;
						// Row 25 has the most cases. For example, stand 5 with curve 0 gives
						// column 2, stand 5 with curve 2 gives column 3, and stand 0 with curve 1
						// matches no inner case and keeps the default 1.
						case 25:
							switch(stand)
							{
								case 0:
									switch(curve)
									{
										case 0:
											ind = 3;
											break;
									}
									break;
								case 4:
									switch(curve)
									{
										case 1:
											ind = 3;
											break;
									}
									break;
								case 5:
									switch(curve)
									{
										case 0:
											ind = 2;
											break;
										case 1:
										case 2:
											ind = 3;
											break;
									}
									break;
								case 7:
									switch(curve)
									{
										case 0:
											ind = 0;
											break;
										case 1:
										case 2:
											ind = 1;
											break;
									}
									break;
							}
							break;
					}
					break;
			}
			//_
			return m_pa.PARAMETER[index, ind];
		}
		//同期
		private void Update_Sync()
		{
			// All reloading is done by MainWindow; the fixed arguments are interpreted there, not
			// here.
			m_main.Update_Reload_Main(127, -1, 3, -1);
		}
		//Mode/IME初期化
		private void Init_Mode()
		{
			for(int i = 0; i < (int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL; i++)
			{
				// Both tolerance boxes of every row report on Enter and on leaving the box, with the
				// input method turned off.
				PARAM[i].DOWN.m_mode = U_TextBoxCr.M_ENTER | U_TextBoxCr.M_LOST;
				PARAM[i].DOWN.Set_Nonuse_Ime();
				//_
				PARAM[i].UP.m_mode = U_TextBoxCr.M_ENTER | U_TextBoxCr.M_LOST;
				PARAM[i].UP.Set_Nonuse_Ime();
			}
		}
		//テーブル
		private void Init_Control_Table()
		{
			// The position in this array is the parameter index used everywhere else, so it follows
			// PARAMETER_NAME_NO, the index each Update_* handler passes. Adding a row means
			// extending this list and that enum.
			PARAM = new U_ParamElement [] {
							PARAM_RA, PARAM_RQ, PARAM_RZ, PARAM_RY, PARAM_RP, PARAM_RV, PARAM_R3Z, PARAM_RSK, PARAM_RKU, PARAM_RC, PARAM_PC, PARAM_RSM, PARAM_S, PARAM_HSC, PARAM_RZJIS, PARAM_RPPI, PARAM_RDA, PARAM_RDQ, PARAM_RLR, PARAM_RMR, PARAM_RMRC, PARAM_RDC, PARAM_HTP, PARAM_TP, PARAM_RT, PARAM_RZ1MAX, PARAM_R3ZM, PARAM_RPM, PARAM_RK, PARAM_RPK, PARAM_RVK, PARAM_MR1, PARAM_MR2, PARAM_A1, PARAM_A2, PARAM_VO, PARAM_K, PARAM_RZXL, PARAM_RDT, PARAM_RDL, PARAM_RDR, PARAM_RSMX, PARAM_RCX, PARAM_RSMQ, PARAM_RCQ, PARAM_RPC, PARAM_RPT, PARAM_RVT, PARAM_R, PARAM_RX, PARAM_AR, PARAM_W, PARAM_WX, PARAM_AW, PARAM_WTE, PARAM_RKE, PARAM_RPKE, PARAM_RVKE
							};
		}
		//タイマ初期化
		private void Init_Timer()
		{
			// The interval is set by MainWindow before Tick is attached. Tick is attached only
			// here, once per control, so each tick runs Timer_Event once.
			m_main.SetupTimerInterval_B(m_timer);
			m_timer.Tick += new EventHandler(MyTimerMethod);
		}
		//機能：公差パラメータ
		private void Click_Event_EJ_All(int index, bool mode)
		{
			// Enable and judge clicks share this path; the mode flag chooses the box read and the
			// event raised.
			bool onoff;
			//_
			if(Check_Click_Event(index, out onoff, mode))
				return;
			//_
			Set_Click_Event(index, onoff, mode);
		}
		//イベント通知
		private void Set_Click_Event(int index, bool onoff, bool mode)
		{
			// The array is indexed by the mode flag, so false (0) gives ChangeEventE and true (1)
			// gives ChangeEventJ; the order must stay as it is.
			RoutedEvent[] list = {SJMeasParameterElement.ChangeEventE, SJMeasParameterElement.ChangeEventJ};
			//
			m_index = index;
			// The fields are set before RaiseEvent because routed handlers run synchronously
			// inside RaiseEvent and read them there.
			m_onoff = onoff;
			//_
			RoutedEventArgs args = new RoutedEventArgs(list[Convert.ToInt32(mode)]);
			RaiseEvent(args);
		}
		//機能：数値パラメータ
		private void Click_Event_DU_All(int index, bool dir)
		{
			//★外部キー操作
			if(Key_Click_Event_DU(index, dir))
				return;
			//_
			while(true)
			{
				//_
				double value;
				//_
				if(Get_Click_Event_DU(index, dir, out value))
					break;
				//★数値管理
				if(Check_Click_Event_DU(index, dir, ref value))
					break;
				//_
				Set_Click_Event_DU(index, dir, value);
				//_
				return;
			}
			//_
			SetParameter_Other_Core(index);
			//_
			Clear_Change();
		}
		/// <summary>
		/// First step of Click_Event_DU_All, which then parses the box text, converts and compares
		/// it, and raises ChangeDU only when all three pass. On a parse result of true or an
		/// unchanged value, it redraws the row from the target record and clears every row's edit
		/// flag. After a raised event the flags are left set.
		/// </summary>
		private bool Key_Click_Event_DU(int index, bool dir)
		{
			// Returns true when the chosen box has no pending edit, so Enter or leaving an
			// untouched box does nothing at all.
			return !(dir ? PARAM[index].DOWN.m_change : PARAM[index].UP.m_change);
		}
		private bool Get_Click_Event_DU(int index, bool dir, out double value)
		{
			// dir picks the DOWN or UP box; MainWindow's Get_Update_Event decides whether the text
			// yields a value.
			string str = (dir ? PARAM[index].DOWN : PARAM[index].UP).TextBox.Text;
			//_
			return m_main.Get_Update_Event(str, out value);
		}
		private void Set_Click_Event_DU(int index, bool dir, double value)
		{
			// These fields must be set before RaiseEvent, since the ChangeDU listener reads them
			// through SetParameter_DU_Check during the call.
			m_dir = dir;
			m_index = index;
			m_value = value;
			// The event carries no data of its own; everything it describes is in m_dir, m_index
			// and m_value.
			RoutedEventArgs args = new RoutedEventArgs(SJMeasParameterElement.ChangeEventDU);
			RaiseEvent(args);
		}
		#endregion
	}
}
