/*
 * Finds the serial ports of USB devices whose device ID contains VID_0FE7. Start launches a thread
 * that rebuilds the device list from WMI every 500 ms until Finish is called. ListupVCPDevice
 * takes the latest list and keeps the entries whose parsed ID fields match and whose port appears
 * in SerialPort.GetPortNames. It stores them to be read by position through GetVCPDeviceList.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;

namespace SJ_FreeSoft_Main {
  internal class SerialPortInfo {
    #region 変数
    private const int WAIT = 500;

    /// <summary>
    /// Result of the last ListupVCPDevice; index 0 is the first accepted port.
    /// </summary>
    private List<VCPDeviceList> gVCPDeviceList = new List<VCPDeviceList>();
    /// <summary>
    /// volatile, so the polling thread sees the write made by Finish.
    /// </summary>
    private volatile bool m_end = false;
    /// <summary>
    /// Replaced as a whole by the polling thread on each pass and never changed in place, so a
    /// caller holding the list sees it stay fixed.
    /// </summary>
    private List<VCPDevice> m_list = new List<VCPDevice>();
    #endregion

    #region プロパティ
    public int VCPDeviceCount { get; set; }          // VCPデバイス数
    #endregion

    #region インスタンス
    internal static readonly SerialPortInfo gSerialPortInfo = new SerialPortInfo();
    #endregion

    #region 開始
    public void Start() {
      m_end = false;
      // A new Thread is a foreground thread by default, so this loop keeps the process alive until
      // Finish is called.
      Thread _t = new Thread(new ThreadStart(Watch_Start));
      _t.Start();
    }
    #endregion

    #region 修了
    public void Finish() {
      m_end = true;
    }
    #endregion

    #region 一覧取得
    public List<VCPDevice> GetUSBDevices() {
      return m_list;
    }
    #endregion

    #region 監視
    private void Watch_Start() {
      while (!m_end) {
        m_list = GetUSBDevices1();
        Thread.Sleep(WAIT);
      }
    }
    #endregion

    #region USBデバイス取得1
    public List<VCPDevice> GetUSBDevices1() {
      List<VCPDevice> _Devices = new List<VCPDevice>();

      // The name must contain COM followed by one to three digits, the first not 0.
      Regex reg1 = new Regex("(COM[1-9][0-9]?[0-9]?)");
      Regex reg2 = new Regex("VID_0FE7");

      using (ManagementClass mcPnPEntity = new ManagementClass("Win32_PnPEntity"))
      using (ManagementObjectCollection manageObjCol = mcPnPEntity.GetInstances())
      foreach (var manageObj in manageObjCol)
      using (manageObj) {
        object name = manageObj.GetPropertyValue("Name");
        if (name == null) continue;
        object deviceID = manageObj.GetPropertyValue("PNPDeviceID");
        if (deviceID == null) continue;
        string strName = name.ToString();
        string strDeviceID = deviceID.ToString();
        // Both the port name and the device ID must match.
        if (reg1.IsMatch(strName) & reg2.IsMatch(strDeviceID)) {
          VCPDevice device;
          device = new VCPDevice();
          device.Name = (String)manageObj.GetPropertyValue("Name");
          device.PnpDeviceID = (String)manageObj.GetPropertyValue("PNPDeviceID");
          _Devices.Add(device);
        }
      }
      
      return _Devices;
    }
    #endregion

    #region 一覧作成
    /// <summary>
    /// 一覧作成
    /// </summary>
    public int ListupVCPDevice() {
      string[] shadowCopyPortNames;
      try {
        // If listing the ports fails, returns 0 and leaves the previous list unchanged.
        shadowCopyPortNames = SerialPort.GetPortNames();
      } catch {
        return 0;
      }

      gVCPDeviceList.Clear();

      int _Index = 1;
      char[] DelimSet = new char[] { '(', ')', '\\', '&', '_', '+' }; //デバイス検索時に利用するデリミタに使う文字セット
      string[] tempName;
      string[] tempDeviceID;
      int _rtn = 0;
      string PnpData = "";
      string PortNo = "";
      string SerialNo = "";
      string strVID = "";
      string strPID = "";
      string strCID = "";
      int _m = 0;

      List<VCPDevice> _Devices = GetUSBDevices();
      for (int _i = 0; _i < _Devices.Count(); _i++) {
         //デバイス名
         PnpData = _Devices[_i].Name;
         // Splitting "USB Serial (COM3)" gives "USB Serial ", "COM3" and "", so element 1 is the
         // port.
         tempName = PnpData.Split(DelimSet);
         //デバイスID
         PnpData = _Devices[_i].PnpDeviceID;
         // "USB\VID_0FE7&PID_3020\XYZ" splits into USB, VID, 0FE7, PID, 3020 and XYZ, giving
         // strVID at 2, strCID at 4 and the serial number at 5.
         tempDeviceID = PnpData.Split(DelimSet);
         //ポートNo
         PortNo = tempName[1];
         //シリアルNo
         SerialNo = tempDeviceID[5];
         strCID   = tempDeviceID[4];
         strVID   = tempDeviceID[2];
        
         // 判定
         if (strVID != "0FE7" || strCID != "3020") continue;

        // 表示名
        string _serialType = "";
        _serialType = "SJ";
        // Only devices whose port the system currently reports are kept.
        _m = Array.IndexOf(shadowCopyPortNames, PortNo);
        if (_m != -1) {
          // For "COM12" the text after M is "12", so ID is 12; text that does not parse falls back
          // to 1.
          int i = PortNo.IndexOf("M"); //「COM」の「M」を探す
          string strTemp = PortNo.Substring(i + 1); //「COM」の「M」より後ろを文字列として切り出す。

          int ID;
          if (!int.TryParse(strTemp, out ID)) ID = 1;

          VCPDeviceList deviceList;
          deviceList = new VCPDeviceList();
          deviceList.ID = ID;
          deviceList.PortName = PortNo;
          deviceList.SerialNo = SerialNo;
          deviceList.Type = _serialType;
          // _rtn stays 0, so every entry gets GroupID 0.
          deviceList.GroupID = _rtn;

          gVCPDeviceList.Add(deviceList); //リストの末尾にデータを追加
          _Index = _Index + 1;
        }
      }
      _m = gVCPDeviceList.Count;
      return _m; //全数取得
    }
    #endregion

    #region リスト読込
    /// <summary>
    /// nId is a position in the list, from 0 to count − 1, not the ID field.
    /// </summary>
    public VCPDeviceList GetVCPDeviceList(int nId) {
      return gVCPDeviceList[nId];
    }
    #endregion
  }

  #region 構造体
  #region リスト
  /// <summary>
  /// シリアルポートの情報を格納するための構造体
  /// </summary>
  public struct VCPDevice {
    public string Name { get; set; }        // 名称
    public string PnpDeviceID { get; set; } // ペアリングデバイス
  }
  #endregion

  #region リスト
  /// <summary>
  /// シリアルポートの情報を格納するための構造体
  /// </summary>
  public struct VCPDeviceList {
    public int ID { get; set; }           // SJ-モデルID
    public string PortName { get; set; }  // 名称
    public string SerialNo { get; set; }  // ペアリングデバイス
    public string Type { get; set; }      // タイプ
    public int GroupID { get; set; }      // グループID
  }
  #endregion
  #endregion
}
