/*
 * Fills FOLDER_R with memory card folder names and raises a bubbling Click on each selection
 * change. When m_mode is true the names are the fixed set FOL-1 to FOL-20. Otherwise the device
 * returns them as one string, which is split on null characters. Get_File_All returns 0 on success
 * or the device's nonzero code.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace SJ_FreeSoft_Main {
    public partial class SJMemoryCardFolder : UserControl {

        /// <summary>
        /// Picks the source for Get_File_All: true lists the fixed names, false queries the device.
        /// </summary>
        public bool m_mode = false;
        /// <summary>
        /// Separator for the device's folder string: "A\0B" becomes rows A and B, and because empty
        /// pieces are kept, adjacent separators give blank rows.
        /// </summary>
        string[] DEL = { "\0" };
        const int FOLDER_NUM = 20;
        const int FOLDER_LENGTH = 10;
        const string FOLDER_HEAD_STR = "FOL-";
        MainWindow m_main = ((MainWindow)System.Windows.Application.Current.MainWindow);
        public event RoutedEventHandler Click {
            add { base.AddHandler(ClickEvent, value); }
            remove { base.RemoveHandler(ClickEvent, value); }
        }

        //オーバーロード
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMemoryCardFolder));


        public SJMemoryCardFolder() {
            //レイアウト
            InitializeComponent();
        }


        //リスト選択
        private void SelectionChanged_Folder(object sender, SelectionChangedEventArgs e) {
            //クリック
            RoutedEventArgs eex = new RoutedEventArgs(ClickEvent);
            this.RaiseEvent(eex);
        }

        //メモリーカード 決定
        public int Get_File_All() {
            int tmp_ret;

            //実行
            tmp_ret = m_mode ? Hd_Folder() : Sj_Folder();

            //return
            return tmp_ret;
        }


        //言語設定
        public void Init_Language_All() {

            //文字変更
            Set_Font();

            //各言語の文字列
            Init_Language();
        }

        //フォント変更
        private void Set_Font() {
            string tmp_font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            //文字選択
            this.FontFamily = new System.Windows.Media.FontFamily(tmp_font);

            //メモリーカード
            FOLDER_T.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
            FOLDER_R.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
        }

        //言語設定
        private void Init_Language() {
            string tmp_lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            //メモリーカード
            FOLDER_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FOLDER][tmp_lang].ToString();
        }


        //メモリーカード (フォルダ リスト)
        private int Hd_Folder() {
            int tmp_ret = 0;

            //一旦全部クリア
            FOLDER_R.Items.Clear();

            String tmp_start = m_main.m_config_app[0].file.card + "\\USER";

            // i runs from 0 to 19, which yields FOL-1 through FOL-20.
            for (int i = 0; i < FOLDER_NUM; i++) FOLDER_R.Items.Add(FOLDER_HEAD_STR + (i + 1).ToString());

            return tmp_ret;
        }

        //メモリーカード (フォルダ リスト)
        private int Sj_Folder() {

            int tmp_ret, i;
            CSTRING tmp_name = new CSTRING();

            //一旦全部クリア
            FOLDER_R.Items.Clear();

            //情報
            if (Convert.ToBoolean(tmp_ret = m_main.Sj_GetMemCardList_Folder(tmp_name))) return tmp_ret;
            else if (!Convert.ToBoolean(tmp_name.str.Length)) return tmp_ret;

            //フォルダ名
            string[] tmp_t = tmp_name.str.Split(DEL, System.StringSplitOptions.None);

            for (i = 0; i < tmp_t.Length; i++) FOLDER_R.Items.Add(tmp_t[i]);

            return tmp_ret;
        }
    }
}
