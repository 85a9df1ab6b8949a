/*
 * Finds and offers the ports the instrument can be reached on: a paired Bluetooth instrument
 * first, then the USB virtual serial ports, in the PORT_R combo box. Start_Combo starts both
 * searches once and Finished stops them. Refresh_Combo may be called again and again: it only
 * rebinds the list when the set of port numbers changes and never while connected. Whatever ends
 * up selected, whether by the user or after a rebind, goes through Set_Port into
 * m_config_app[0].main.port, where -1 means no port, and on to the library by Sj_Port.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// 通信ポートの選択 : the instrument's USB serial ports and a paired Bluetooth instrument
    /// (port 0). The choice is kept in main.port and handed to the library by Sj_Port.
    /// </summary>
    public partial class MainWindowPortSub : UserControl
    {
        public class PORT_ITEM
        {
            public int Port { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Port number 0 marks the Bluetooth entry both in the list and in the saved main.port.
        /// </summary>
        private const int BLE_PORT = 0;
        private const string BLE_NAME = "Bluetooth";

        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;
        private BluetoothPortInfo m_ble = new BluetoothPortInfo();
        private List<PORT_ITEM> m_list = new List<PORT_ITEM>();
        /// <summary>
        /// True while Refresh_Combo swaps ItemsSource and sets SelectedIndex, so the
        /// SelectionChanged handler does not pass the half-built selection on; Refresh_Combo calls
        /// Set_Port once itself afterwards.
        /// </summary>
        private bool m_busy = false;

        public MainWindowPortSub()
        {
            InitializeComponent();
        }

        /// <summary>探索開始 (初回)</summary>
        public void Start_Combo()
        {
            SerialPortInfo.gSerialPortInfo.Start();
            m_ble.Start();
            Refresh_Combo();
        }

        /// <summary>接続していない間、見つかったポートで一覧を作り直す</summary>
        public void Refresh_Combo()
        {
            // While connected the list is left as it is, so the port in use stays selected.
            if (m_main.m_user_control.r_connect) return;

            List<PORT_ITEM> list = new List<PORT_ITEM>();
            if (m_ble.Check_Pairing()) list.Add(new PORT_ITEM() { Port = BLE_PORT, Name = BLE_NAME });

            int count = SerialPortInfo.gSerialPortInfo.ListupVCPDevice();
            for (int i = 0; i < count; i++)
            {
                VCPDeviceList device = SerialPortInfo.gSerialPortInfo.GetVCPDeviceList(i);
                list.Add(new PORT_ITEM() { Port = device.ID, Name = device.PortName });
            }

            // Only the port numbers are compared, in order. For example, [0, 3] found again
            // against [0, 3] returns here, which keeps the user's current choice and avoids
            // calling Sj_Port on each refresh, even if a port name has changed.
            if (list.Select(x => x.Port).SequenceEqual(m_list.Select(x => x.Port))) return;

            m_list = list;
            m_busy = true;
            PORT_R.ItemsSource = m_list;
            // FindIndex gives -1 when the saved port is not in the new list; the next line then
            // falls back to the first entry. An empty list stays at -1, and Set_Port saves -1.
            PORT_R.SelectedIndex = m_list.FindIndex(x => x.Port == m_main.m_config_app[0].main.port);
            if (PORT_R.SelectedIndex < 0 && m_list.Count > 0) PORT_R.SelectedIndex = 0;
            m_busy = false;

            Set_Port();
        }

        /// <summary>true : 今は接続しない (ポート未選択)</summary>
        public bool Check_Enable()
        {
            return m_main.m_config_app[0].main.port == -1 || PORT_R.SelectedIndex < 0;
        }

        /// <summary>Bluetooth の接続待ち</summary>
        public void Progress_Combo()
        {
            STATUS_T.Text = "...";
        }

        /// <summary>接続できた : 接続中はポートを変えられない</summary>
        public bool Open_Combo()
        {
            PORT_R.IsEnabled = false;
            STATUS_T.Text = "";
            return false;
        }

        /// <summary>切断 : 再探索に戻す</summary>
        public void Close_Combo()
        {
            PORT_R.IsEnabled = true;
            STATUS_T.Text = "";
        }

        /// <summary>異常切断の後、ポートを探し直す</summary>
        public void Set_Spot(bool mode)
        {
            if (!mode) return;
            // Emptying the kept list makes the next comparison fail, so the list is rebound and
            // the saved port is reselected and handed on again. If no port is found at all, both
            // lists are empty and compare equal, so nothing is rebound.
            m_list = new List<PORT_ITEM>();
            Refresh_Combo();
        }

        public string Get_Port_Name()
        {
            PORT_ITEM item = PORT_R.SelectedItem as PORT_ITEM;
            return item == null ? "" : item.Name;
        }

        public void Finished()
        {
            SerialPortInfo.gSerialPortInfo.Finish();
            m_ble.Finish();
        }

        public void Change_Language_App()
        {
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            FontFamily = new System.Windows.Media.FontFamily(font);
        }

        private void Changed_Combo_Port(object sender, SelectionChangedEventArgs e)
        {
            if (m_busy) return;
            Set_Port();
        }

        /// <summary>選択を設定に残し、ライブラリに渡す</summary>
        private void Set_Port()
        {
            PORT_ITEM item = PORT_R.SelectedItem as PORT_ITEM;
            // With nothing selected, -1 is saved, which Check_Enable reads as "do not connect
            // now".
            m_main.m_config_app[0].main.port = item == null ? -1 : item.Port;
            m_main.Sj_Port();
        }
    }
}
