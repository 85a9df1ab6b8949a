using System;
using System.Management;
using System.Threading;

namespace SJ_FreeSoft_Main
{
	/// <summary> COM番号取るためのクラス </summary>
	internal class BluetoothPortInfo
	{
		#region 定数宣言

		/// <summary> スキャン間隔 </summary>
		private const int WAIT = 500;
		/// <summary> 登録名 </summary>
		private const string DEVICE_NAME = "SJ220-";
		/// <summary> 検索対象のエントリー </summary>
		private const string ENTRY_NAME = "Win32_PnPEntity";
		/// <summary> 取得対象のプロパティー ソフト対応 </summary>
		private const string PROPERTY_ID = "DeviceID";
		/// <summary> 取得対象のプロパティー ハード対応 </summary>
		private const string PROPERTY_NAME = "Name";
		/// <summary> アドレス位置 </summary>
		private const string SEPA = "&";

		#endregion // 定数宣言

		#region 担当処理

		/// <summary> ペアリングの状態を確認するためのスレッドを起動する。 </summary>
		public void Start()
		{
			// The thread is neither tracked nor set as background, so it keeps running until
			// Finish sets m_end.
			m_end = false;
			m_code = DEVICE_NAME;
			Thread thr = new Thread(Watch_Start);
			thr.Start();
		}

		/// <summary> ペアリングの状態を確認するためのスレッドを終了する。 </summary>
		public void Finish()
		{
			// The watch loop notices this only after its current sleep and scan, which takes up to
			// about 0.5 s plus a WMI query.
			m_end = true;
		}

		/// <summary>
		/// 対象のDeviceがペアリング状態か確認するための処理
		/// </summary>
		/// <returns> ペアリングの状態 </returns>
		public bool Check_Pairing()
		{
			// Returns the value of the last scan and is false until the first scan finishes.
			return m_pos;
		}

		/// <summary>
		/// Returns 0 when no PnP entity name contains the registered prefix. The code argument is
		/// not used for matching; DEVICE_NAME is always used.
		/// </summary>
		public ulong Get_Address(string code)
		{
			// A return of 0 never equals a real address, so the caller skips that device.
			ulong ret = 0;
			// 検索した場合に該当情報の格納先
			CSTRING str = new CSTRING();
			// 条件に合う場合に処理
			if (!Get_Pos(code, str)) return ret;
			// ターゲットのIDを取得する。
			string id = str.str;
			// The text after the last '&' in the DeviceID is parsed as hex. If that text is not
			// hex, ulong.Parse throws, and the caller's catch marks the result as NG.
			int loc = id.LastIndexOf(SEPA); id = id.Substring(loc + 1, id.Length - loc - 1);
			// アドレスに置き換えて
			ret = ulong.Parse(id, System.Globalization.NumberStyles.HexNumber);
			// 戻す。
			return ret;
		}

		#endregion // 担当処理

		#region ローカル関数

		/// <summary>
		/// ペアリング状態を確認する処理
		/// </summary>
		private void Watch_Start()
		{
			// 処理が続く限り
			while (!m_end)
			{
				// Deviceがあるか確認する。
				m_pos = Get_Pos(m_code, null);
				// スキャン間隔
				Thread.Sleep(WAIT);
			}
		}

		/// <summary>
		/// 取得処理
		/// </summary>
		/// <param name="code"> 各エントリー名 </param>
		/// <param name="ans"> 得た値 </param>
		/// <returns> true:機器有り </returns>
		private bool Get_Pos(string code, CSTRING ans)
		{
			// 名称退避
			string name;
			// 単一の管理ができるクラスを作成
			using (ManagementClass mc = new ManagementClass(ENTRY_NAME))
			using (ManagementObjectCollection moc = mc.GetInstances())
			// 各エントリーから登録されている情報を探索する
			foreach (ManagementObject mo in moc)
			using (mo)
			{
				// ハードウェアのアドレスが得られた場合
				if (ans != null) ans.str = (string)mo.GetPropertyValue(PROPERTY_ID);
				// 名称無しは無視する
				if ((name = (string)mo.GetPropertyValue(PROPERTY_NAME)) == null) continue;
				// 登録名一致で戻る
				if (name.IndexOf(DEVICE_NAME) != -1) return true;
			}
			// 見つからなかった場合に戻す。
			return false;
		}

		/// <summary> 検索ループの終了フラグ </summary>
		private volatile bool m_end = false;

		/// <summary> ペアリング情報 whileで0.5秒毎に更新する </summary>
		private bool m_pos = false;

		/// <summary> 捜索情報 </summary>
		private string m_code = "";

		#endregion  // ローカル関数
	}
}
