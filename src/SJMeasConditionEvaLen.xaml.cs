using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace SJ_FreeSoft_Main
{
	/// <summary>
	/// SJMeasConditionEvaLen.xaml の相互作用ロジック
	/// </summary>
	public partial class SJMeasConditionEvaLen : UserControl
	{
        // 親フォームのオブジェクト
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        //************************************
        // SJMeasConditionEvaLen ウィンドウ起動処理
        // 引　数：　なし
        // 戻り値：　なし
        //************************************/
        public SJMeasConditionEvaLen()
		{
			// デザイナーサポート
			this.InitializeComponent();
		}

        //************************************
        // SetEvaLength : 処理長さ設定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 処理長さ設定
        /// </summary>
        public void SetEvaLength()
        {
            // 測定条件 設定
            int i_targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);

            //処理長さ
            EVA_LENGTH_R.Text = m_main.Get_Unit_Length(m_main.FloatToDouble(m_main.m_meas[i_targetMeas].eva.eva.eva_tra), true);
        }

        //************************************
        // Init_Unit : 単位・小数点 初期化
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 単位 初期化
        /// </summary>
        public void Init_Unit()
        {
            // 測定条件 設定
            EVA_LENGTH_U.Text = m_main.Get_Unit_M();             // 测定单位
        }

        //************************************
        // Init_Language_All : 言語 初期化
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 言語 初期化
        /// </summary>
        public void Init_Language_All()
        {
            // フォント設定 初期化
            Set_Font();

            // 言語 初期化 親IF
            Init_Language();
        }

        /// <summary>
        /// フォント設定 
        /// </summary>
        private void Set_Font()
        {
            // フォント設定
            string fontName = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            // The per-language font goes to the control, the header and both text blocks. This
            // control has no button table.
            FontFamily = new System.Windows.Media.FontFamily(fontName);

            EVA_LENGTH_T.FontFamily = new System.Windows.Media.FontFamily(fontName);
            EVA_LENGTH_R.FontFamily = new System.Windows.Media.FontFamily(fontName);
            EVA_LENGTH_U.FontFamily = new System.Windows.Media.FontFamily(fontName);
        }

        /// <summary>
        /// 言語 初期化 親IF
        /// </summary>
        private void Init_Language()
        {
            // 処理長さ
            EVA_LENGTH_T.Header = m_main.Get_Title_EvaLen();
        }
	}
}
