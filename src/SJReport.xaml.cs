/*
 * Builds a measurement report in a FlexReport from the main window's current results and shows it
 * in the viewer, or prints it or exports it to PDF without showing itself, depending on m_mode.
 * Every rebuild goes through Report_Data, which loads a fresh layout from the embedded report
 * file, fills the header, text rows and the evaluation and ADC/BAC charts, then pumps events until
 * rendering ends. Zoom, printer, chart limits and window bounds live in the main window's first
 * configuration record, which this window reads and writes directly, partly through pinned
 * pointers. Setup runs in two stages, before and after Loaded, and Closed saves state and closes
 * the comment window.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF.FlexReport;
using C1.WPF.FlexViewer;
using C1.WPF.Document;
using C1.WPF.Document.Export;
using System.Printing;
using System.Reflection;
using System.Windows.Documents;
using System.Drawing;
using System.Drawing.Imaging;

namespace SJ_FreeSoft_Main
{
	/// <summary>
	/// Interaction logic for SJReport.xaml
	/// </summary>
	public partial class SJReport : Window
	{
		/// <summary>
		/// Row of the page and printer combo boxes: i_id is the entry's position and r_list the
		/// text shown, which for printers is also the queue name saved on selection.
		/// </summary>
		public class COMBO_DATA
		{
			
			public int i_id { get; set;}
			public string r_list {get;set;}
		}

		/// <summary>
		/// Indexes into m_data_c; TOTAL is the number of combo lists and sizes that array.
		/// </summary>
		private enum ENUM_COMBO
		{
			PAGE,
			PRINTER,
			TOTAL,
		}
		
		/// <summary>
		/// One recordset row of the evaluation chart: x1 is the position along the profile and y
		/// the scaled value, while x2 is set only on the first and last rows and zero is always 0.
		/// </summary>
		public class DATA_ITEM_EVA
		{
			public double x1 { get;set;}
			public double x2 { get;set;}
			public double y {get;set;}
			public double zero { get;set;}
		}

		/// <summary>
		/// One recordset row of the ADC or BAC chart: x is the sample index and y the stored value.
		/// </summary>
		public class DATA_ITEM_AB
		{
			public double x { get;set;}
			public double y {get;set;}
		}
        		
		/// <summary>
		/// Embedded resources: the report layout file and the default header image used when no
		/// custom image is chosen.
		/// </summary>
		const string FLXR = "SJ_FreeSoft.Resources.Result_Layout.flxr";
		const string MIVORIO = "SJ_FreeSoft.Images.Other_Mivorio_O.png";
		/// <summary>
		/// MARGIN_RATIO_X is added to the X maximum to push it just past the major value;
		/// MARGIN_RATIO_Y is the part of the field size by which Get_MajorUnit_Eva widens the Y
		/// range.
		/// </summary>
		const double MARGIN_RATIO_X = 0.0000001;
		const double MARGIN_RATIO_Y			= 115.5;
		/// <summary>
		/// AXIS_DIV_NO is the number of Y divisions; the precision bounds are what Set_Chart checks
		/// a typed chart maximum against, in stored units.
		/// </summary>
		const int AXIS_DIV_NO = 5;
		const double AXIS_PRECISION_MIN = 0.0001;
		const double AXIS_PRECISION_MAX = 9999;

		/// <summary>
		/// Number of numbered parameter rows per column in the layout; Init_Font_F sets fonts on
		/// rows 01 to 82 and Set_Text stops once the count passes it.
		/// </summary>
		const int REPORT_ELEM_TOTAL = 82;
		
		/// <summary>
		/// Two-digit format for row numbers, so row 7 reads "07".
		/// </summary>
		const string DIGIT = "00";
		
		/// <summary>
		/// Viewer property names whose change notifications Set_Change treats as a zoom change.
		/// </summary>
		string[] ZOOM = { "ZoomFactor" , "ZoomMode" };

		/// <summary>
		/// Layout names by [paper, option]: paper comes from Get_Chart_Paper and option from
		/// Get_Option.
		/// </summary>
		string[,] REPORT_NAME = new string[,]
											{
												{ "SJ_Report_A4","SJ_Report_A4_L","SJ_Report_A4_BA"},
												{ "SJ_Report_L" ,"SJ_Report_L_L" ,"SJ_Report_L_BA"}
											};
											
		/// <summary>
		/// Parameter rows filled by Set_Text_All for each option, indexed like the columns of
		/// REPORT_NAME.
		/// </summary>
		int[] REPORT_ELEM_MODE = new int[] { 48, 24, 24};

		PageMediaSizeName[] MEDIA = new PageMediaSizeName[] { PageMediaSizeName.ISOA4, PageMediaSizeName.NorthAmerica9x11 };
		
		/// <summary>
		/// The first two page-combo entries are localised view names from these text rows, and the
		/// percentage entries follow, so combo indices 0 and 1 are the view modes.
		/// </summary>
		int[] COMBO_CONT_VIEW = new int[] { (int)LANGUAGE_DATA.PAGEWIDTH, (int)LANGUAGE_DATA.WHOLEPAGE };
		
		string[] COMBO_CONT_PER  = new string[] { "25%" , "50%" , "75%" , "100%" , "125%" , "150%" , "200%" , "400%" , "800%" , "---%" };

		/// <summary>
		/// Data source and chart field names in the layout; AB_NAME and AB_FIELD are indexed 0 for
		/// ADC and 1 for BAC, as in Set_Adc_Bac.
		/// </summary>
		string EVA_NAME = "Chart(Eva)";
		string EVA_FIELD = "Field_Chart_Eva";
		string[] AB_NAME = new string[] { "Chart(Adc)" , "Chart(Bac)" };
		string[] AB_FIELD = new string[] { "Field_Chart_Adc" , "Field_Chart_Bac" };

		string[] LABEL_DATE_TITLE = new string[] { "LabelCtl_Top_Date" , "LabelCtl_Top_Title" };

		string MIVORIO_TOP = "Field_Mivorio_Top";
		
		string LABEL_BOTTOM = "LabelCtl_Bottom";

		/// <summary>
		/// Comment title and value labels, four of each, filled in order from comment_t and
		/// comment_r.
		/// </summary>
		string[] LABEL_C_T = new string[] { "LabelCtl_T_Comment_0" , "LabelCtl_T_Comment_1" , "LabelCtl_T_Comment_2" , "LabelCtl_T_Comment_3"};
		string[] LABEL_C_R = new string[] { "LabelCtl_R_Comment_0" , "LabelCtl_R_Comment_1" , "LabelCtl_R_Comment_2" , "LabelCtl_R_Comment_3"};

		/// <summary>
		/// Condition title and value labels, matched by position to cond_t and cond_r in
		/// Set_Text_All.
		/// </summary>
		string[] LABEL_O_T = new string[] { "LabelCtl_T_Standard" , "LabelCtl_T_Profile" , "LabelCtl_T_Ls" , "LabelCtl_T_N" , "LabelCtl_T_L" , "LabelCtl_T_Filter"};
		string[] LABEL_O_R = new string[] { "LabelCtl_R_Standard" , "LabelCtl_R_Profile" , "LabelCtl_R_Ls" , "LabelCtl_R_N" , "LabelCtl_R_L" , "LabelCtl_R_Filter"};

		/// <summary>
		/// Prefixes of the numbered parameter row fields; the row number in DIGIT form is appended,
		/// and ENUM_CODE picks the prefix.
		/// </summary>
		string[] PARAM_TRJ = new string[] { "LabelCtl_T_Param_" , "LabelCtl_R_Param_" , "LabelCtl_J_Param_"};
		
		/// <summary>
		/// Pairs of page-combo index and viewer zoom mode value, read by Get_View_Ratio; any other
		/// index gives PageHeight.
		/// </summary>
		int[,] ZOOM_MODE = new int[,] { {0,1} , {1,2} };

		/// <summary>
		/// m_mode chooses preview, print or export in View_Select, Run_Event and Init_Window;
		/// m_height is the height used when no window size has been saved; m_fin is set once Finish
		/// has run.
		/// </summary>
		public bool m_fin =false;
		public int m_mode = 0;
		public double m_height = 0;
		
		/// <summary>
		/// Comment editor window, created on first use and reused until Peri_Close closes it.
		/// </summary>
		public SJComment m_comment = null;

		/// <summary>
		/// Replaced by a new instance on every Report_Data, so field edits never carry over from an
		/// earlier build.
		/// </summary>
		C1FlexReport _flexReport = new C1FlexReport();

		/// <summary>
		/// m_data_c holds the combo lists, m_data_e the evaluation rows and m_data_ab the ADC and
		/// BAC rows; Init fills both arrays with empty lists before any use.
		/// </summary>
		ObservableCollection<COMBO_DATA>[] m_data_c = new ObservableCollection<COMBO_DATA>[(int)ENUM_COMBO.TOTAL];
		List<DATA_ITEM_EVA> m_data_e = new List<DATA_ITEM_EVA>();
		List<DATA_ITEM_AB>[] m_data_ab = new List<DATA_ITEM_AB>[2];

		/// <summary>
		/// One dialog object is reused for every print from this window.
		/// </summary>
		PrintDialog m_pDlg = new PrintDialog();

		/// <summary>
		/// Read once at construction; the window expects the application's main window to be a
		/// MainWindow.
		/// </summary>
		MainWindow m_main = (MainWindow)Application.Current.MainWindow;
		
		/// <summary>
		/// m_busy is true during a rebuild or zoom reload so viewer notifications are ignored;
		/// m_throw makes Update_Zoom_All drop one zoom notification after a view-mode zoom is
		/// chosen.
		/// </summary>
		bool m_busy = false;
		bool m_throw = false;

		public SJReport()
		{
			InitializeComponent();
			
			// Init_Pre only allocates lists, sets input modes and binds; everything needing the
			// loaded window, including the first build and the print or export run, waits for
			// Loaded.
			Init_Pre();
			
			Loaded += (s,e) => Init_After();
			Closed += (s,e) => Finish();
			
		}
		protected override void OnSourceInitialized(EventArgs e)
		{
			Window_Style Style = new Window_Style();
			
			base.OnSourceInitialized(e);

			// Passes the window and the WS_MINIMIZEBOX value to Window_Style after the base call,
			// once the native window exists.
			Style.SourceInitialized(this,System.Convert.ToInt32(SYSTEM.WS_MINIMIZEBOX));

		}
		
        private void Changed(object sender, EventArgs e)
        {
            // Notifications raised while Report_Data or Report_Zoom_All runs are ignored, so zoom
            // values set by the code are not taken for user changes.
            if(!m_busy) Set_Change((PropertyChangedEventArgs)e);
        }

		private void Button_Click_Print(object sender, RoutedEventArgs e)
		{
			Set_Print();
		}

		private void Button_Click_Export(object sender, RoutedEventArgs e)
		{
			Set_Export();
		}
        
        private void Button_Click_Language(object sender, RoutedEventArgs e)
        {
            Change_Lang();
        }
        
        private void Button_Click_Comment(object sender, RoutedEventArgs e)
        {
            Change_Comment();
        }
        
        private void Button_Click_Other(object sender, RoutedEventArgs e)
        {
            Change_Other();
        }
        
		private void Button_Click_Close(object sender, RoutedEventArgs e)
		{
			Close();
		}
		
		private void Changed_Combo_Page(object sender, RoutedEventArgs e)
		{
			Combo_Page();
		}

		private void Changed_Combo_Printer(object sender, RoutedEventArgs e)
		{
			Combo_Printer();
		}

		private void Update_Eva(object sender,RoutedEventArgs e)
		{
			unsafe
			{
				// Pins the evaluation maximum in the configuration so Set_Chart can write the
				// parsed value straight into it; true marks that the box shows display units.
				fixed(double *p = &m_main.m_config_app[0].chart.eva)
				{
					Set_Chart(EVA_CHART_MAX,p,true);
				}
			}
		}

		private void Update_Adc(object sender,RoutedEventArgs e)
		{
			unsafe
			{
				// Same for the ADC maximum, which is stored as typed, so no unit ratio applies.
				fixed(double *p = &m_main.m_config_app[0].chart.adc)
				{
					Set_Chart(ADC_CHART_MAX,p,false);
				}
			}
		}

		public void Update()
		{
			Report_Data();
		}

		void Init_Pre()
		{
			// Init comes first because Init_DataContext hands the combo lists it creates to the
			// combo boxes.
			Init();
			Init_Mode();
			Init_DataContext();
		}

		void Init_After()
		{
			Init_Language_All();
			View_Select();
			Init_Combo();
			Init_Text();
			Init_Comm();
			Init_Window(false);
			Report_Data();
			// Run_Event comes last because it needs the built report, and in print and export
			// modes it closes the window.
			Run_Event();
			
		}

		void Finish()
		{
			// Chart-limit boxes are flagged, the comment window closed and bounds saved (preview
			// only) before m_fin is set.
			Key_Close();
            Peri_Close();
			Init_Window(true);
			m_fin = true;
		}

		void Set_Change(PropertyChangedEventArgs e)
		{
			// Any property name in ZOOM triggers one Update_Zoom_All; other notifications do
			// nothing.
			for(int i=0; i<ZOOM.Length; i++)
            {
                    if(e.PropertyName == ZOOM[i])
                    {
                        Update_Zoom_All();
                        return;
                    }
            }
		}

        void Change_Lang()
        {
            SJLanguage Lang = new SJLanguage();
            
            Lang.Left = Left;
            Lang.Top = Top;
            Lang.m_mode = true;
            Lang.ShowDialog();

            // Rebuilds only when the language dialog reports a change; Init_Comment runs before
            // the rebuild so both the comment window and the report see its result.
            if(!Lang.m_change) return;

            Init_Comment();
			Report_Data();
        }

        void Change_Comment()
        {
            // Created once and kept; if already open it is only focused, otherwise it is linked
            // back to this report and shown modeless at this window's position.
            if(m_comment==null) m_comment = new SJComment();
			
			if(m_comment.IsVisible)
			{
				m_comment.Focus();
			}
			else
			{
				m_comment.m_report = this;
				m_comment.Left = Left;
				m_comment.Top  = Top;
				m_comment.Show();
			}
        }

        void Change_Other()
        {
            SJOther Other = new SJOther();
            
            Other.Left = Left;
            Other.Top  = Top;
            Other.ShowDialog();

            if(!Other.m_change) return;

			Report_Data();
        }

		void Set_Print()
		{
			// If looking up the saved printer name throws, printing goes through the print dialog
			// instead of straight to the printer.
			bool flag = false;
			C1PrintOptions po = new C1PrintOptions();
            po.PrintJobName = "SJ_FreeSoft";

			using (LocalPrintServer local_server = new LocalPrintServer())
			{
				try
				{
					po.PrintQueue = local_server.GetPrintQueue(m_main.m_config_app[0].other.printer);
				}
				catch
				{
					flag = true;
				}

				// Both paths render the report before printing it.
				if(flag) Report_Print_Dlg();
				else	 Report_Print_Flex(po);
			}
		}

		void Report_Print_Dlg()
		{
			// The dialog offers all pages of the current report, 1 to PageCount; a cancelled or
			// closed dialog (false or null result) prints nothing.
			m_pDlg.UserPageRangeEnabled = true;
			m_pDlg.PageRangeSelection = PageRangeSelection.UserPages;
			m_pDlg.PageRange = new PageRange(1, _flexReport.PageCount);
			m_pDlg.MinPage = 1;
			m_pDlg.MaxPage = (uint)_flexReport.PageCount;

			if(!Convert.ToBoolean(m_pDlg.ShowDialog())) return;
			
			C1PrintOptions po = new C1PrintOptions();

			po.PrintQueue = m_pDlg.PrintQueue;
			po.PrintTicket = m_pDlg.PrintTicket;
			// Only a user page choice becomes an output range; otherwise the whole report prints.
			if(m_pDlg.PageRangeSelection == PageRangeSelection.UserPages) po.OutputRange = new OutputRange(m_pDlg.PageRange.PageFrom, m_pDlg.PageRange.PageTo);
			_flexReport.Render();
			_flexReport.Print(po);		
		}
		
		void Report_Print_Flex(C1PrintOptions po)
		{
			// Starts from the queue's default ticket and takes the first paper capability whose
			// name matches the layout paper size; with no match the default size stays.
			po.PrintTicket = po.PrintQueue.DefaultPrintTicket;

			PrintCapabilities capabilities = po.PrintQueue.GetPrintCapabilities();
			
			foreach(PageMediaSize item in capabilities.PageMediaSizeCapability)
			{
				if(item.PageMediaSizeName == _flexReport.Layout.PaperSize )
				{
					po.PrintTicket.PageMediaSize = item;
					break;
				}
			}

			// Orientation follows the layout; any other value leaves the ticket's default.
			switch(_flexReport.Layout.Orientation)
			{
				case OrientationEnum.Portrait:  po.PrintTicket.PageOrientation = PageOrientation.Portrait;  break;
				case OrientationEnum.Landscape: po.PrintTicket.PageOrientation = PageOrientation.Landscape; break;
			}
			_flexReport.Render();
			_flexReport.Print(po);		
		}

		unsafe void Set_Export()
		{
			// The saved PDF path seeds the file dialog; Export_Text_All runs first, and a true
			// result from Set_File ends the export before anything is written.
			CSTRING file;
			
			file = new CSTRING();
			file.str = m_main.m_config_app[0].file.pdf;
			m_main.Export_Text_All();
			
			fixed(int *filter = &m_main.m_config_app[0].filter.pdf)
			{
				if(m_main.Set_File("pdf",file,filter)) return;	
			}
			
			// The chosen path is saved before the report is written to it.
			m_main.m_config_app[0].file.pdf = file.str;

			Report_Pdf();
		}

		void Report_Pdf()
		{
			// Renders into the PDF filter and exports to the saved path; used by the export button
			// and by the export mode of Run_Event.
			C1.WPF.Document.Export.PdfFilter filter = new C1.WPF.Document.Export.PdfFilter();
			
			filter.FileName = m_main.m_config_app[0].file.pdf;

			_flexReport.RenderToFilter(filter);
			_flexReport.Export(filter);			
		}

		void Combo_Page()
		{
			// Ignores the event when the index equals the saved zoom, which covers Init_Combo
			// setting the index and Update_Zoom switching to FREE.
			if(m_main.m_config_app[0].other.zoom==COMBOBOX_PAGE.SelectedIndex) return;
			
			m_main.m_config_app[0].other.zoom = COMBOBOX_PAGE.SelectedIndex;

			Report_Zoom_All();
		}

		void Combo_Printer()
		{
			// With nothing selected the first entry is used.
			int index = COMBOBOX_PRINTER.SelectedIndex < 0 ? 0 : COMBOBOX_PRINTER.SelectedIndex;
			m_main.m_config_app[0].other.printer = m_data_c[(int)ENUM_COMBO.PRINTER][index].r_list;
		}

		public void Init_Comment()
		{
			m_main.Init_Comment();
			if(m_comment!=null) m_comment.Update_Text();
		}

		void Report_Data()
		{
			// The whole rebuild runs with m_busy set; the layout must be loaded before any field
			// lookup, fonts are set before the texts, and Wait_Completed comes last.
			m_busy = true;
			
			_flexReport = new C1FlexReport();
			
			LoadReportList();
			Report_Zoom();
			Init_Font_F();
			Head_Text();
			Set_Language();
			Set_Text_All();
			Set_Eva();
			Set_Adc_Bac();
			Set_Other();
			Wait_Completed();
			
			m_busy = false;
		}

		void Report_Zoom_All()
		{
			m_busy = true;
			
			Report_Zoom();
			Wait_Completed();
			
			// Indices 0 and 1 are the view-mode entries, where the viewer picks its own factor;
			// m_throw then drops the next zoom notification so it does not switch the combo to
			// FREE.
			m_throw = (m_main.m_config_app[0].other.zoom <= 1);
			m_busy = false;
		}

		void LoadReportList()
		{
			// paper picks the REPORT_NAME row and option the column.
			int paper = Convert.ToInt32(m_main.Get_Chart_Paper());
			int option = Get_Option();
			
			Assembly assembly = Assembly.GetExecutingAssembly();
			using (Stream s = assembly.GetManifestResourceStream(FLXR))
			{
				_flexReport.Load(s, REPORT_NAME[paper,option]);
			}
			// The viewer is pointed at the new instance each time, since Report_Data replaced the
			// old one.
			fv.DocumentSource = _flexReport;
		}
		
		unsafe void Set_Chart(U_TextBlockTextBox text,double *data,bool mode)
		{
			double temp;
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int eva = m_data_e.Count;
			int unit = m_main.m_meas[target].basee.unit;
			// For the evaluation box the text is in display units, turned back into stored units
			// by dividing by PREFIX_RATIO/UNIT_RATIO of the measurement unit; the ADC box uses a
			// ratio of 1.
			double ratio = (mode ? m_main.PREFIX_RATIO[unit] / m_main.UNIT_RATIO[unit] : 1);

			string str = text.TEXTBOX.TextBox.Text;
			
			// Text that does not parse leaves the stored value unchanged.
			if(!double.TryParse(str,out temp)) return;
			
			temp = temp / ratio;

			// Zero passes unchecked; a nonzero value below 0.0001 or above 9999 in stored units
			// has the box text replaced by that bound shown in display units.
			if(temp!=0)
			{
				if(temp < AXIS_PRECISION_MIN ) text.TEXTBOX.TextBox.Text = (AXIS_PRECISION_MIN * ratio ).ToString();
				if(temp > AXIS_PRECISION_MAX ) text.TEXTBOX.TextBox.Text = (AXIS_PRECISION_MAX * ratio ).ToString();
			}

			// An unchanged value returns without a rebuild.
			if((*data).CompareTo(temp)==0) return;

			*data = temp;

			// A new ADC maximum rebuilds only when the ADC/BAC charts are part of the layout.
			if(mode == false)
			{
				if(!m_main.Get_Chart_BacAdc()) return;
			}

			Report_Data();

			// Wait_Completed disables and re-enables the window during the rebuild, so focus is
			// put back into the box afterwards.
			text.TEXTBOX.TextBox.Focus();
		}
																					
		void Head_Text()
		{
			// With image set to 1 the custom image bytes are used when there are any, else the
			// field keeps the layout's picture; any other setting loads the embedded default
			// image.
			ImageField Note1Field = (ImageField)_flexReport.Fields[MIVORIO_TOP];
			
			if(m_main.m_config_app[0].other.image==1)
			{
				if(Convert.ToBoolean(m_main.m_config_app[0].other.image_s.Length))
				{
					Note1Field.Picture = m_main.m_config_app[0].other.image_s;
				}
			}
			else
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				using (Stream s = assembly.GetManifestResourceStream(MIVORIO))
				using (BinaryReader br = new BinaryReader(s))
				{
					Note1Field.Picture = br.ReadBytes((int)s.Length);
				}
			}

			TextField Note2Field = (TextField)_flexReport.Fields[LABEL_BOTTOM];
			Note2Field.Text = m_main.m_config_app[0].other.foot;								                                                
		}
		
		void Set_Language()
		{
			// Report texts use the report language lang_r, while the window's own texts use
			// lang_a.
			string DB_COL = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_r];
			TextField Note2Field = (TextField)_flexReport.Fields[LABEL_DATE_TITLE[1]];
			Note2Field.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_REPORT_TITLE][DB_COL].ToString();																												
		}
		
		unsafe void Set_Eva()
		{
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int eva_n = m_main.m_data[target].eva.Length;
			int unit = m_main.m_meas[target].basee.unit;
			
			m_data_e.Clear();

			// Example: row 3 with pitch 0.5 and UNIT_RATIO 1 gets x1 = 1.5; y is the stored value
			// divided by UNIT_RATIO and scaled by PREFIX_RATIO.
			for (int i = 0; i < eva_n; i++) 
			{
				m_data_e.Add
				(
					new DATA_ITEM_EVA()
					{
						x1   = (m_main.m_major[target].pitch / m_main.UNIT_RATIO[unit]) * i,
						y    = ((m_main.m_data[target].eva[i] / m_main.UNIT_RATIO[unit]) * m_main.PREFIX_RATIO[unit]),
						zero = 0.0
					}
				); 
			}
												
			// The recordset is bound even when empty; axes, header and visibility are set only
			// when there is data.
			_flexReport.DataSourceName = EVA_NAME;
			_flexReport.DataSource.Recordset = m_data_e; 
			
			if(!Convert.ToBoolean(eva_n)) return;
			
			double unit_x,min_xx,max_xx;
			double unit_y,min_yy,max_yy;
			CSTRING str_x = new CSTRING(); 
			CSTRING str_y = new CSTRING();
			CSTRING form_x = new CSTRING();
			CSTRING form_y = new CSTRING();
			FlexChartField field = (FlexChartField)_flexReport.Fields[EVA_FIELD];
			
			// The field's Height goes into the width parameter, which sets the Y margin.
			Get_MajorUnit_Eva(&unit_x,&min_xx,&max_xx,str_x,form_x,&unit_y,&min_yy,&max_yy,str_y,form_y,field.Height);
				
			field.AxisX.Format = form_x.str;
			field.AxisX.MajorUnit = unit_x;
			field.AxisX.Min = min_xx;
			field.AxisX.Max = max_xx;
			field.AxisX.Title = str_x.str;
			field.AxisY.Format = form_y.str;
			field.AxisY.MajorUnit = unit_y;
			field.AxisY.Min = min_yy;
			field.AxisY.Max = max_yy;
			field.AxisY.Title = str_y.str + "\n\n";			
															
			string DB_COL = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_r];
			field.Header.Content = m_main.m_dt.Rows[(int)DB_ENUM.INF_EVA_AB][DB_COL].ToString();
											
			// Only the first and last rows carry x2, set to the X axis ends.
			m_data_e[0].x2 = min_xx;
			m_data_e[m_data_e.Count-1].x2 = max_xx;
			
			field.Visible = true;											
													
											
		}
	
		unsafe void Set_Adc_Bac()
		{
			// Nothing is drawn without the ADC/BAC layout or without evaluation data.
			if(!m_main.Get_Chart_BacAdc()) return;

			int target = System.Convert.ToInt32(m_main.m_user_control.r_target);
			
			if(!Convert.ToBoolean(m_main.m_data[target].eva.Length)) return;
				
			int[]		adc_bac_n = new int[]	{ m_main.m_data[target].adc.Length , m_main.m_data[target].bac.Length };
			float[][]	adc_bac_d = new float[][]{ m_main.m_data[target].adc , m_main.m_data[target].bac };
				
			for(int i = 0; i < 2; i++) 
			{
				// The list is bound first and then cleared and refilled in place, so the bound
				// reference stays the same list.
				_flexReport.DataSourceName = AB_NAME[i];
        		_flexReport.DataSource.Recordset = m_data_ab[i]; 
														
				m_data_ab[i].Clear();

				// An empty array leaves that chart unconfigured, and Visible is not set.
				if(!Convert.ToBoolean(adc_bac_n[i])) continue;

				for (int j = 0; j < adc_bac_n[i]; j++) 
				{
					m_data_ab[i].Add
					(
						new DATA_ITEM_AB()
						{
							x = j,
							y = adc_bac_d[i][j]
						}
					);
				}
			
				double unit_x,min_xx,max_xx;
				double unit_y,min_yy,max_yy;
				CSTRING form_x = new CSTRING(); 
				CSTRING form_y = new CSTRING();
				FlexChartField field = (FlexChartField)_flexReport.Fields[AB_FIELD[i]];
				
				// Get_MajorUnit_Adc_Bac reads the list's last row, so it runs only after the list
				// has been filled.
				Get_MajorUnit_Adc_Bac(&unit_x,&min_xx,&max_xx,form_x,&unit_y,&min_yy,&max_yy,form_y,field.Width,i);
				
				field.AxisX.Format = form_x.str;
				field.AxisX.MajorUnit = unit_x;
				field.AxisX.Min = min_xx;
				field.AxisX.Max = max_xx;
				field.AxisY.Format = form_y.str;
				field.AxisY.MajorUnit = unit_y;
				field.AxisY.Min = min_yy;
				field.AxisY.Max = max_yy;
				
				field.Visible = true;
			}
		}
		
		void Set_Other()
		{
			TextField Note1Field = (TextField)_flexReport.Fields[LABEL_DATE_TITLE[0]];					
			// The date label is the current local time in the default string format.
			Note1Field.Text = System.DateTime.Now.ToString();
		}

		unsafe void Wait_Completed()
		{
			DO_EVENTS v = new DO_EVENTS();

			// The window is disabled and the app marked busy while events are pumped until
			// BusyState returns to 0, so rendering ends before printing, export or the next step.
			IsEnabled = false;
            m_main.Set_Busy_App(true);
			
			while((int)_flexReport.BusyState!=0) v.DoEvents();
			
            m_main.Set_Busy_App(false);
			
			// The ratio fields from ratio_0 on are used as an array indexed by the zoom combo
			// index; the viewer's resulting factor goes into the current slot, so a view mode's
			// computed factor is remembered.
			fixed(double *p = &m_main.m_config_app[0].ratio.ratio_0)
			{
				p[m_main.m_config_app[0].other.zoom] = fv.ZoomFactor;
			}

			IsEnabled = true;
		}
		
		unsafe void Report_Zoom()
		{
			fixed(double *p = &m_main.m_config_app[0].ratio.ratio_0)
			{
				// The factor is set before the mode; combo indices past the two view modes get
				// PageHeight from Get_View_Ratio.
				fv.ZoomFactor = p[m_main.m_config_app[0].other.zoom];
			}

			fv.ZoomMode = Get_View_Ratio();
		}
		
		FlexViewerZoomMode Get_View_Ratio()
		{
			// ZOOM_MODE.Length is 4, so two pairs are checked.
			for(int i=0; i<ZOOM_MODE.Length/2; i++)
			{
				if(ZOOM_MODE[i,0]==m_main.m_config_app[0].other.zoom) return (FlexViewerZoomMode)ZOOM_MODE[i,1];
			}

			return FlexViewerZoomMode.PageHeight;
		}
		
		void Update_Zoom_All()
		{
			// One notification is skipped when m_throw is set, and the flag is cleared either way.
			if(!m_throw) Update_Zoom();
			m_throw = false;
		}

		unsafe void Update_Zoom()
		{
			double temp = fv.ZoomFactor;

			fixed(double *p = &m_main.m_config_app[0].ratio.ratio_0)
			{
				// A factor equal to the current slot is no change; otherwise it goes in the FREE
				// slot and both the saved zoom and the combo move to FREE, which Combo_Page then
				// sees as unchanged.
				if(temp==p[m_main.m_config_app[0].other.zoom]) return;
				p[(int)ENUM_APP.PAPER_VIEW.FREE] = temp;
			}

			m_main.m_config_app[0].other.zoom = (int)ENUM_APP.PAPER_VIEW.FREE;
			COMBOBOX_PAGE.SelectedIndex = m_main.m_config_app[0].other.zoom;
        }

		double Get_MajorMax_Eva()
		{
			int i;
			double[] data_y = new double[m_data_e.Count];

			// Copies the y values so Get_MajorMax can scan them.
			for(i=0; i<m_data_e.Count; i++) data_y[i] = m_data_e[i].y;

			return Get_MajorMax(data_y);
		}

		double Get_MajorMax_Adc_Bac(int mode)
		{
			int i;
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			double[] data_y = new double[m_data_ab[mode].Count];

			for(i=0; i<m_data_ab[mode].Count; i++) data_y[i] = m_data_ab[mode][i].y;

			return Get_MajorMax(data_y);
		}
		
		double Get_MajorMax(double[] data)
		{
			int i;
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			
			double local_min = 1e+308;
			double local_max = -1e+308;
			
			for(i=0; i<data.Length; i++)
			{
				if(local_max<data[i]) local_max = data[i];
				if(local_min>data[i]) local_min = data[i];
			}
			
			// Returns the largest absolute value: {-3, 2} gives 3; an empty array gives 1e+308
			// because the start values stay.
			return Math.Max(Math.Abs(local_min),Math.Abs(local_max));
		}

		unsafe void Get_MajorUnit_Eva(
									  double *unit_x,
									  double *min_xx,
									  double *max_xx,
									  CSTRING str_x,
									  CSTRING form_x,
									  double *unit_y,
									  double *min_yy,
									  double *max_yy,
									  CSTRING str_y,
									  CSTRING form_y,
									  double width)
		{
			Locale loc = new Locale();
			string DOT_STR = loc.Get_Locale_Str_Dot();
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int eva_n = m_data_e.Count - 1;
			int meas_unit = m_main.m_meas[target].basee.unit;
			int gost_x = Convert.ToInt32((meas_unit==0 && loc.Get_Gost()));
			
			// The X range comes from the evaluation length in display units; unit 0 uses
			// Get_Restriction_Value and other units round up with ROUDUP_CHART_X, and the major X
			// tick is a tenth of that.
			double eva_tra = (m_main.m_meas[target].eva.eva.eva_tra / m_main.UNIT_RATIO[meas_unit]);
			double major_unit_x = ((meas_unit==0) ? m_main.Get_Restriction_Value(eva_tra,m_main.UNIT_DIGIT_MM[1,meas_unit]) : m_main.Get_Roundup_Value(eva_tra,m_main.ROUDUP_CHART_X));
			double max_x = major_unit_x + MARGIN_RATIO_X;
			
			double chart_max = (m_main.m_config_app[0].chart.eva / m_main.UNIT_RATIO[meas_unit]) * m_main.PREFIX_RATIO[meas_unit];
			// A positive configured maximum fixes the Y half-range; otherwise the largest absolute
			// data value plus MARGIN_DIGIT_VAL goes through Get_Restriction_Value.
			double valid = (chart_max > 0) ? chart_max : m_main.Get_Restriction_Value(Get_MajorMax_Eva() + m_main.MARGIN_DIGIT_VAL[meas_unit],m_main.UNIT_DIGIT_UM[meas_unit]);
			 
			// Widens the half-range by MARGIN_RATIO_Y over the rest of the field size: with valid
			// 10 and width 415.5, extra_y = 10 + 10/300*115.5 = 13.85, and unit_y = 10/5 = 2; the
			// Y axis then runs from -13.85 to 13.85.
			double extra_y = (valid + (valid / (width-MARGIN_RATIO_Y)) * MARGIN_RATIO_Y);

			*unit_x = major_unit_x / 10;
			*unit_y = valid / AXIS_DIV_NO;
			
			*min_xx = 0;
			*max_xx = max_x;
			
			*min_yy = -extra_y;
			*max_yy =  extra_y;
			
			form_x.str = Get_Axis_Format_All(*unit_x,false);
			form_y.str = Get_Axis_Format_All(*unit_y,false);

			// gost_x is 1 only for measurement unit 0 with a Gost locale, which selects the other
			// row of unit labels.
			str_x.str = "[" + m_main.UNIT_STR_MM[gost_x,meas_unit] + "]";
			str_y.str = "[" + m_main.UNIT_STR_UM[gost_x,meas_unit] + "]";
		}
		
		unsafe void Get_MajorUnit_Adc_Bac(
									  double *unit_x,
									  double *min_xx,
									  double *max_xx,
									  CSTRING form_x,
									  double *unit_y,
									  double *min_yy,
									  double *max_yy,
									  CSTRING form_y,
									  double width,
									  int mode)
		{
			// This local constant hides the class MARGIN_RATIO_Y and is half its value.
			const double MARGIN_RATIO_Y = 57.75;
			bool flag = (mode==(int)ENUM_SJ.ANALYSIS_DATA_NO.BAC);
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int data_n = m_data_ab[mode].Count - 1;

			// Rows are numbered from 0, so the last x is Count-1; the list must not be empty.
			double max_x = m_data_ab[mode][data_n].x;
			double major_unit_x = m_main.Get_Restriction_Value(max_x,m_main.UNIT_DIGIT_PER);
			double max_x_margin = major_unit_x + MARGIN_RATIO_X;

			double chart_max = m_main.m_config_app[0].chart.adc;

			double major_unit_y = ((flag) ? 100 : (chart_max>0) ? chart_max : m_main.Get_Restriction_Value(Get_MajorMax_Adc_Bac(mode) + m_main.MARGIN_DIGIT_PER,m_main.UNIT_DIGIT_PER));
			// BAC uses a fixed 100 with no margin; for ADC, 50 with width 257.75 gives 50 +
			// 50/200*57.75 = 64.4375. The results are crossed: this value range goes to the X
			// outputs and the index range to the Y outputs.
			double max_y_margin = major_unit_y + (flag ? 0.0 : ((major_unit_y / (width-MARGIN_RATIO_Y)) * MARGIN_RATIO_Y));
			
			*unit_x = major_unit_y / AXIS_DIV_NO;
			*unit_y = major_unit_x / AXIS_DIV_NO;
			
			*min_xx = 0;
			*max_xx = max_y_margin;
			
			*min_yy = 0;
			*max_yy = major_unit_x;

			form_x.str = Get_Axis_Format_All(*unit_x,false);
			form_y.str = Get_Axis_Format_All(*unit_y,false);
		}
		
		string Get_Axis_Format_All(double value,bool mode)
		{
			Locale loc = new Locale();
			string DOT_STR = loc.Get_Locale_Str_Dot();
			
			// The decimal digit count uses the locale's decimal separator; mode true formats with
			// Get_Axis_Format_F from the value, false with Get_Axis_Format_Z from the digit count
			// alone.
			int form_x = m_main.Get_Decimal_Length(value,DOT_STR);
			string temp = (mode) ? m_main.Get_Axis_Format_F(value,form_x) : m_main.Get_Axis_Format_Z(form_x);
			
			return temp;
		}

		/// <summary>
		/// Fills the comment rows, the condition rows (titles and values in the report language)
		/// and one row per shown parameter result, cut results after their parameter, up to the
		/// rows the layout holds.
		/// </summary>
		unsafe void Set_Text_All()
		{
			int i,j,cut;
			int count = 0;
			int lang = m_main.m_config_app[0].other.lang_r;
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			// Row limit by option: 48 for option 0, 24 for the others.
			int rows = REPORT_ELEM_MODE[Get_Option()];

			string[] comment_t = { m_main.m_config_app[0].comment_t.str0, m_main.m_config_app[0].comment_t.str1, m_main.m_config_app[0].comment_t.str2, m_main.m_config_app[0].comment_t.str3 };
			string[] comment_r = { m_main.m_config_app[0].comment_r.str0, m_main.m_config_app[0].comment_r.str1, m_main.m_config_app[0].comment_r.str2, m_main.m_config_app[0].comment_r.str3 };

			for(i=0; i<LABEL_C_T.Length; i++)
			{
				((TextField)_flexReport.Fields[LABEL_C_T[i]]).Text = comment_t[i];
				((TextField)_flexReport.Fields[LABEL_C_R[i]]).Text = comment_r[i];
			}

			// Standard, Profile, Ls, N, L, Filter
			string[] cond_t = { m_main.Get_Title_Standard(lang), m_main.Get_Title_Curve(lang), m_main.Get_Title_Cutoffs(lang), m_main.Get_Title_Interval(lang,true,false), m_main.Get_Title_Cutoffc(lang,true), m_main.Get_Title_Filter(lang) };
			string[] cond_r = { m_main.Get_Eva_Standard(lang), m_main.Get_Eva_Curve(), m_main.Get_Eva_Cutoffs(lang), m_main.Get_Eva_Interval(), m_main.Get_Eva_Cutoffc(lang), m_main.Get_Eva_Filter(lang) };

			for(i=0; i<LABEL_O_T.Length; i++)
			{
				((TextField)_flexReport.Fields[LABEL_O_T[i]]).Text = cond_t[i];
				((TextField)_flexReport.Fields[LABEL_O_R[i]]).Text = cond_r[i];
			}

			// With the spot disabled only comments and conditions are filled.
			if(!m_main.m_spot[target].enable) return;

			// Scans 58 parameter slots, skipping disabled ones and stopping once count reaches
			// rows.
			for(i=0; i<58 && count<rows; i++)
			{
				if(!Convert.ToBoolean(m_main.m_meas[target].para.para.enable[i])) continue;

				// Set_Text returns true only when the count passes REPORT_ELEM_TOTAL, which ends
				// the fill.
				if(Set_Text(i,m_main.m_result[target].main_j[i],m_main.m_result[target].main_s[i],&count)) return;

				// -1 means the parameter has no cut results; a null result array is skipped too.
				if((cut = m_main.GetCutIndex(i)) == -1 || m_main.m_result[target].cut_s[cut] == null) continue;

				for(j=0; j<m_main.m_result[target].cut_s[cut].Length && count<rows; j++)
				{
					if(string.IsNullOrEmpty(m_main.m_result[target].cut_s[cut][j])) continue;

					// Empty cut texts take no row; a missing judge array counts as judge 0, which
					// leaves the judge cell blank.
					if(Set_Text(i,m_main.m_result[target].cut_j[cut] == null ? 0 : m_main.m_result[target].cut_j[cut][j],m_main.m_result[target].cut_s[cut][j],&count)) return;
				}
			}
		}

		unsafe bool Set_Text(int index,int judge,string code,int *count)
		{
			// A null code takes no row.
			if(code==null) return false;
			
			int  i,target;
			int data_n;
			string temp;
			TextField field;
	  		string[] CODE_BUF;
			
			// count is incremented before use, so rows are numbered from 01.
			if(++(*count) > REPORT_ELEM_TOTAL) return true;
				
			target = Convert.ToInt32(m_main.m_user_control.r_target);
			// Example: code "A B C D 1.5 x" at count 7 writes "A" into code field 07 and "1.5 x"
			// into value field 07; with five tokens only the fifth is written, and with four or
			// fewer the value field is left as loaded.
			CODE_BUF = code.Split(' ');
			
			data_n = CODE_BUF.Length;
			
			if(data_n >= 0)
			{
				field = (TextField)_flexReport.Fields[PARAM_TRJ[(int)ENUM_CODE.CODE] + (*count).ToString(DIGIT)];
				field.Text = CODE_BUF[0];
			}
				
			if(data_n > 4)
			{	
				field = (TextField)_flexReport.Fields[PARAM_TRJ[(int)ENUM_CODE.RARA] + (*count).ToString(DIGIT)];
				temp = CODE_BUF[4];
				
				if(data_n > 5) temp = temp + " " + CODE_BUF[5];
				
				field.Text = temp;
			}
				
			field = (TextField)_flexReport.Fields[PARAM_TRJ[(int)ENUM_CODE.JUDGE] + (*count).ToString(DIGIT)];
			// Judge 0 gives an empty cell; judge n shows STR_PARARESULT_JUDGE[n-1].
			temp = Convert.ToBoolean(judge) ? m_main.STR_PARARESULT_JUDGE[judge-1] : "";
			field.Text = temp;
			
			return false;
		}

		int Get_Option()
		{
			// The ADC/BAC layout takes precedence over the large chart; the result indexes
			// REPORT_NAME columns and REPORT_ELEM_MODE.
			return (m_main.Get_Chart_BacAdc() ? (int)ENUM_REPORT_COMBO.COMBO_2 :
			       (m_main.Get_Chart_Large()  ? (int)ENUM_REPORT_COMBO.COMBO_1 :
			                                    (int)ENUM_REPORT_COMBO.COMBO_0 ));
		}
																						
		void Init_Combo()
		{
			int i;
			int current = 0;
			// Adds to the lists without clearing them, so it runs once per window; combo texts use
			// the window language lang_a.
			string DB_COL = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
			
			for(i=0; i<COMBO_CONT_VIEW.Length; i++)
			{
				// ids run on across both loops: two view names at 0 and 1, then the ten
				// percentages at 2 to 11.
				m_data_c[(int)ENUM_COMBO.PAGE].Add( new COMBO_DATA(){ i_id = current++, r_list = m_main.m_dt.Rows[COMBO_CONT_VIEW[i]][DB_COL].ToString() } );
			}
			
			for(i=0; i<COMBO_CONT_PER.Length; i++)
			{
				m_data_c[(int)ENUM_COMBO.PAGE].Add( new COMBO_DATA(){ i_id = current++, r_list = COMBO_CONT_PER[i] } );
			}
			
			COMBOBOX_PAGE.SelectedIndex = m_main.m_config_app[0].other.zoom;
			
			string[] PRINTER_NAME = m_main.Get_Printer_Name();
			
			// One empty entry follows the printer names; the entry equal to the saved printer is
			// selected, and if none matches the selection stays unset.
			for(i=0; i<PRINTER_NAME.Length+1; i++)
			{
				m_data_c[(int)ENUM_COMBO.PRINTER].Add( new COMBO_DATA(){ i_id = i, r_list = (i < PRINTER_NAME.Length) ? PRINTER_NAME[i] : "" } );
				if(m_data_c[(int)ENUM_COMBO.PRINTER][i].r_list==m_main.m_config_app[0].other.printer) COMBOBOX_PRINTER.SelectedIndex = i;
			}
		}

		void Init_Text()
		{
			int target = Convert.ToInt32(m_main.m_user_control.r_target);
			int meas_unit = m_main.m_meas[target].basee.unit;
			
			// ratio converts stored evaluation values to display units, as in Set_Chart.
			double ratio = m_main.PREFIX_RATIO[meas_unit] / m_main.UNIT_RATIO[meas_unit],temp_d;
			
			string eva_txt,adc_txt;
			
			// mode is true only when a unit was saved (not -1) and it equals the current
			// measurement unit.
			bool mode = (m_main.m_config_app[0].other.unit!=-1 && m_main.m_config_app[0].other.unit==meas_unit);
			
			if(mode && m_main.m_config_app[0].chart.eva > 0)
			{
				eva_txt = Get_Axis_Format_All((m_main.m_config_app[0].chart.eva*ratio),true);
			}
			else
			{
				// Otherwise the value is formatted with the unit's digits and parsed back, so the
				// stored value is rounded to what the box shows; a failed parse stores 0.
				eva_txt = (m_main.m_config_app[0].chart.eva * ratio).ToString(m_main.UNIT_DIGIT_UM[meas_unit]);
				double.TryParse(eva_txt,out temp_d);
				m_main.m_config_app[0].chart.eva = temp_d / ratio;
			}

			if(mode && m_main.m_config_app[0].chart.adc > 0)
			{
				adc_txt = Get_Axis_Format_All((m_main.m_config_app[0].chart.adc),true);
			}
			else
			{
				adc_txt = m_main.m_config_app[0].chart.adc.ToString(m_main.UNIT_DIGIT_PER);
				double.TryParse(adc_txt,out temp_d);
				m_main.m_config_app[0].chart.adc = temp_d;
			}

			EVA_CHART_MAX.TEXTBOX.Set_Text(eva_txt);

			ADC_CHART_MAX.TEXTBOX.Set_Text(adc_txt);
			
			// Saving the unit makes later opens take the formatted path while the unit stays the
			// same.
			m_main.m_config_app[0].other.unit = meas_unit;
		}

		void Init_Comm()
		{
			COMM.Text = m_main.Get_Port_Name();
		}

		void Init_Font_F()
		{
			int i,j;
			// Every report label, including all 82 rows of each parameter column, gets the font of
			// the report language.
			string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_r];
			
			TextField label;
			
			for(i=0; i<LABEL_DATE_TITLE.Length; i++)
			{
				label = (TextField)_flexReport.Fields[LABEL_DATE_TITLE[i]];
				label.Font.Name = font;	
			}
			
			for(i=0; i<LABEL_C_T.Length; i++)
			{
				label = (TextField)_flexReport.Fields[LABEL_C_T[i]];
				label.Font.Name = font;	
			}
			
			for(i=0; i<LABEL_C_R.Length; i++)
			{
				label = (TextField)_flexReport.Fields[LABEL_C_R[i]];
				label.Font.Name = font;	
			}
			
			for(i=0; i<LABEL_O_T.Length; i++)
			{
				label = (TextField)_flexReport.Fields[LABEL_O_T[i]];
				label.Font.Name = font;	
			}
			
			for(i=0; i<LABEL_O_R.Length; i++)
			{
				label = (TextField)_flexReport.Fields[LABEL_O_R[i]];
				label.Font.Name = font;	
			}
			
			for(i=0; i<PARAM_TRJ.Length; i++)
			{
				for(j=0; j<REPORT_ELEM_TOTAL; j++)
				{
					label = (TextField)_flexReport.Fields[PARAM_TRJ[i] + (j+1).ToString(DIGIT)];
					label.Font.Name = font;
				}
			}

			label = (TextField)_flexReport.Fields[LABEL_BOTTOM];
			label.Font.Name = font;
		}

		void Init_Language_All()
		{
			Init_Font_C();
			Init_Language();
		}

		void Init_Font_C()
		{
			// Window controls get the font of the window language lang_a.
			string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

			FontFamily = new System.Windows.Media.FontFamily(font);
			
			EVA_CHART_MAX.FontFamily = new System.Windows.Media.FontFamily(font);
			ADC_CHART_MAX.FontFamily = new System.Windows.Media.FontFamily(font);
			
			REPORT_PRINT_R.FontFamily = new System.Windows.Media.FontFamily(font);
			REPORT_EXPORT_R.FontFamily = new System.Windows.Media.FontFamily(font);
			REPORT_LANGUAGE_R.FontFamily = new System.Windows.Media.FontFamily(font);
			REPORT_COMMENT_R.FontFamily = new System.Windows.Media.FontFamily(font);
			REPORT_OTHER_R.FontFamily = new System.Windows.Media.FontFamily(font);
			REPORT_CLOSE_R.FontFamily = new System.Windows.Media.FontFamily(font);
			
			COMM.FontFamily = new System.Windows.Media.FontFamily(font);
		}
		
		void Init_Language()
		{
			string DB_COL = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
			
			Title = m_main.m_dt.Rows[(int)DB_ENUM.INF_REPORT][DB_COL].ToString();
			EVA_CHART_MAX.TEXTBLOCK.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_EVA][DB_COL].ToString() + "(" + m_main.m_dt.Rows[(int)DB_ENUM.INF_WINDOW_UM][DB_COL].ToString() + ")";
			// The ADC label is a fixed "ADC" with the localised unit in parentheses.
			ADC_CHART_MAX.TEXTBLOCK.Text = "ADC" + "(" + m_main.m_dt.Rows[(int)DB_ENUM.INF_WINDOW_UM][DB_COL].ToString() + ")";

			REPORT_PRINT_R.TextBlock.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_PRINT][DB_COL].ToString();
			REPORT_EXPORT_R.TextBlock.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_EXPORT_PDF][DB_COL].ToString();
			REPORT_LANGUAGE_R.TextBlock.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_LANGUAGE][DB_COL].ToString();
			REPORT_COMMENT_R.TextBlock.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_COMMENT][DB_COL].ToString();
			REPORT_OTHER_R.TextBlock.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_SETTING][DB_COL].ToString();
			REPORT_CLOSE_R.TextBlock.Text = m_main.m_dt.Rows[(int)DB_ENUM.INF_EXIT][DB_COL].ToString();											
		}

		void View_Select()
		{
			// Only preview shows the window; print and export hide it, and Run_Event then does the
			// job and closes it.
			if(m_mode == (int)ENUM_APP.PRINT.PREVIEW)
			{
				WindowStyle = WindowStyle.SingleBorderWindow;
			}
			else
			{
				Hide();
			}
		}

		void Run_Event()
		{
			if(m_mode == (int)ENUM_APP.PRINT.PREVIEW) return;
			
			switch(m_mode)
			{
				case (int)ENUM_APP.PRINT.PRINT :	Set_Print();
															break;
				case (int)ENUM_APP.PRINT.EXPORT :	Report_Pdf();
															break;
			}

			Close();
		}
		
        void Peri_Close()
        {
            if(m_comment!=null) m_comment.Close();
        }

		void Key_Close()
		{
			// Sets m_end on both chart-limit boxes before the window goes.
			EVA_CHART_MAX.TEXTBOX.m_end = true;
		    ADC_CHART_MAX.TEXTBOX.m_end = true;
		}

		void Init_Mode()
		{
            EVA_CHART_MAX.TEXTBOX.m_mode = (int)ENUM_NUMERIC_MODE.VAL_POSU_USE;
            EVA_CHART_MAX.TEXTBOX.m_type = (int)ENUM_NUMERIC_TYPE.TYPE_REA;
            EVA_CHART_MAX.TEXTBOX.Set_Nonuse_Ime();

            ADC_CHART_MAX.TEXTBOX.m_mode = (int)ENUM_NUMERIC_MODE.VAL_POSU_USE;
            ADC_CHART_MAX.TEXTBOX.m_type = (int)ENUM_NUMERIC_TYPE.TYPE_REA;
            ADC_CHART_MAX.TEXTBOX.Set_Nonuse_Ime();
		}

		void Init()
		{
			int i;

			// Must run before Init_DataContext and any report build, which use these lists.
			for(i=0;i<(int)ENUM_COMBO.TOTAL;i++) m_data_c[i] = new ObservableCollection<COMBO_DATA>();
			for(i=0;i<2;i++) m_data_ab[i] = new List<DATA_ITEM_AB>();
		}

		void Init_Window(bool mode)
		{
			// Bounds are kept only in preview. On close they are saved unless width and height are
			// both 0; on open saved bounds are used when either is nonzero, else the window sizes
			// to its content width with height m_height.
			if(m_mode!=(int)ENUM_APP.PRINT.PREVIEW) return;

			if(mode)
			{
				if(!Convert.ToBoolean(Width) && !Convert.ToBoolean(Height)) return;
				
				m_main.m_config_app[0].window.report.left = Left;
				m_main.m_config_app[0].window.report.top = Top;
				m_main.m_config_app[0].window.report.width = Width;
				m_main.m_config_app[0].window.report.height = Height;
			}
			else
			{
				if(Convert.ToBoolean(m_main.m_config_app[0].window.report.width) || Convert.ToBoolean(m_main.m_config_app[0].window.report.height))
				{					
					Left = m_main.m_config_app[0].window.report.left;
					Top = m_main.m_config_app[0].window.report.top;
					Width = m_main.m_config_app[0].window.report.width;
					Height = m_main.m_config_app[0].window.report.height;
				}
				else
				{
					SizeToContent = SizeToContent.Width;
					Height = m_height;
				}
			}
		}

		void Init_DataContext()
		{
			// The window binds to the main window's user control data, and each combo box to its
			// own list.
			DataContext = m_main.m_user_control;
			
			COMBOBOX_PAGE.DataContext    = m_data_c[(int)ENUM_COMBO.PAGE];
			COMBOBOX_PRINTER.DataContext = m_data_c[(int)ENUM_COMBO.PRINTER];		
		}
	}

	/// <summary>
	/// U_TextBoxCr.m_mode of the report's chart-limit boxes: checked on Enter and on leaving.
	/// </summary>
	public enum ENUM_NUMERIC_MODE
	{
		VAL_POSU_USE = U_TextBoxCr.M_ENTER | U_TextBoxCr.M_LOST,
	}

	/// <summary>
	/// U_TextBoxCr.m_type of the report's chart-limit boxes: a positive number.
	/// </summary>
	public enum ENUM_NUMERIC_TYPE
	{
		TYPE_REA = TEXTBOX_PREVIEW.TEXT_PRE_MODE.DOUBLE_P,
	}
}
