/*
 * Provides the set-all and clear-all buttons of the judge parameter panel and reports presses to
 * the parent through a bubbling Click routed event. Each press stores true (set) or false (clear)
 * in m_index before the event is raised, so a handler reads m_index to tell the two buttons apart.
 * Init_Language_All applies the font and captions chosen by the main window's current language
 * index, and it must run again after that index changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main {
    public partial class SJMeasParameterJudge : UserControl {

        /// <summary>
        /// Holds the last press, true after set-all and false after clear-all, and keeps that value
        /// until the next press.
        /// </summary>
        public bool m_index = false;
        /// <summary>
        /// Read once when the control is built, and cast on the assumption that the application's
        /// main window is a MainWindow.
        /// </summary>
        MainWindow m_main = ((MainWindow)System.Windows.Application.Current.MainWindow);
        public event RoutedEventHandler Click
        {
            add { base.AddHandler(ClickEvent, value); }
            remove { base.RemoveHandler(ClickEvent, value); }
        }

        //オーバーロード
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasParameterJudge));

        public SJMeasParameterJudge()
        {
            //レイアウト
            InitializeComponent();
        }


        //ボタン
        private void Button_Click_Judge_Set(object sender, RoutedEventArgs e)
        {
            //クリック
            Click_Event(true);
        }

        //ボタン
        private void Button_Click_Judge_Clear(object sender, RoutedEventArgs e)
        {
            //クリック
            Click_Event(false);
        }

        //言語設定
        public void Init_Language_All()
        {
            //文字変更
            Set_Font();

            //各言語の文字列
            Init_Language();
        }

        //フォント変更
        private void Set_Font()
        {
            // The language index in the first application config entry selects the font name, so
            // it must be a valid index into FONT_FAMILY.
            string tmp_font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            //文字選択
            this.FontFamily = new System.Windows.Media.FontFamily(tmp_font);

            //ジャッジパラメータ表示
            JUDGE_T.FontFamily = new System.Windows.Media.FontFamily(tmp_font);

            //ボタン
            JUDGE_ALL_S.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
            JUDGE_ALL_C.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
        }

        //言語設定
        private void Init_Language()
        {
            string tmp_lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            //ジャッジパラメータ表示
            JUDGE_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.JUDGE][tmp_lang].ToString();

            //ボタン
            JUDGE_ALL_S.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.ALL_SET][tmp_lang].ToString();
            JUDGE_ALL_C.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.ALL_CLEAR][tmp_lang].ToString();
        }

        //クリック
        private void Click_Event(bool index)
        {
            // Assigned before RaiseEvent because handlers run synchronously inside it and read
            // this field.
            m_index = index;

            //クリックイベント
            RoutedEventArgs e = new RoutedEventArgs(ClickEvent);
            this.RaiseEvent(e);
        }
    }
}
