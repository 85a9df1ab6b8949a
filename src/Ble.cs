using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;

namespace SJ_FreeSoft_Main
{
	/// <summary> Ble操作 </summary>
	public partial class Ble
	{
		#region 定数宣言

		/// <summary> 長さ位置 </summary>
		private const int BLE_POS = 2;
		/// <summary> BLE-ペイロード最大数 </summary>
		private const int MTU_SIZE = 20;
		/// <summary> 受信最大回数 </summary>
		private const int RECIVE_MAX = 2048;
		/// <summary> アドバタイジング制限時間 </summary>
		private const int TIME_OUT_ADVA_L = 10000;
		/// <summary> アドバタイジング確認間隔 </summary>
		private const int TIME_OUT_ADVA_S = 500;
		/// <summary> Gatt接続制限時間 </summary>
		private const int TIME_OUT_GATT_L = 10000;
		/// <summary> Gatt待機時間 </summary>
		private const int TIME_OUT_GATT_S = 200;
		/// <summary> Notify登録制限時間 </summary>
		private const int TIME_OUT_NOTIFY = 10000;
		/// <summary> 送信制限時間 </summary>
		private const int TIME_OUT_WRITE = 10000;
		/// <summary> 受信制限時間 </summary>
		private const int TIME_OUT_READ = 3000;
		/// <summary> Service UUID </summary>
		private const string UUID = "69b05e90-aa43-4c29-9be5-49d81b2f9107";
		/// <summary> Characteristic UUID </summary>
		private const string CHRID = "69b05e91-aa43-4c29-9be5-49d81b2f9107";
		/// <summary> オルタネイト1 照合数 </summary>
		private const int WAIT_RECV_CHECK_LEN_1 = 8;
		/// <summary> オルタネイト2 照合数 </summary>
		private const int WAIT_RECV_CHECK_LEN_2 = 8;

		#endregion // 定数宣言

		#region 変数宣言

		/// <summary> 受信データ </summary>
		public byte[] m_data_all;
		/// <summary> 接続デバイス </summary>
		private Windows.Devices.Bluetooth.BluetoothLEDevice m_device;
		/// <summary> Characteristic </summary>
		private Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic m_characteristic;
		/// <summary> Service </summary>
		private Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService m_srv;
		/// <summary> アドバタイジング処理スレッド </summary>
		private System.Threading.Thread m_thr;
		/// <summary> 作業開始時間 </summary>
		private DateTime m_start;
		/// <summary> エラー値 </summary>
		private int m_error;
		/// <summary> オルタネイト1 送信データ </summary>
		private byte[] WAIT_SEND_1 = new byte[] { 255, 48, 8, 0, 32, 0, 64, 36 };
		/// <summary> オルタネイト1 受信データ </summary>
		private byte[] WAIT_RECV_1 = new byte[] { 255, 48, 12, 0, 32, 0, 64, 164, 0, 0, 0, 0 };
		/// <summary> オルタネイト2 送信データ </summary>
		private byte[] WAIT_SEND_2 = new byte[] { 255, 48, 8, 0, 32, 0, 255, 255 };
		/// <summary> オルタネイト2 受信データ </summary>
		private byte[] WAIT_RECV_2 = new byte[] { 255, 48, 8, 0, 32, 30, 255, 255 };
		/// <summary> ウォッチャー </summary>
		private Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher m_watcher =
			new Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher();
		/// <summary> アドバタイジング結果 </summary>
		private int m_thread_res = (int)WATCHER_RES.NON;
		/// <summary> BLE_PHASE </summary>
		private int m_standby = (int)BLE_PHASE.INIT;
		/// <summary> 前回受信データ量 </summary>
		private int m_read_index = 0;
		/// <summary> 受信データ超過 </summary>
		private bool m_read_over = false;
		/// <summary> 受信回数 </summary>
		private int m_read_counter = 0;
		/// <summary> 受信データ格納先 </summary>
		private byte[][] m_data = new byte[2048][];
		/// <summary> 排他処理 </summary>
		private System.Threading.SemaphoreSlim m_semaphore = new System.Threading.SemaphoreSlim(1, 1);

		#endregion // 変数宣言

		#region 主処理

		/// <summary> 初期化関数 </summary>
		public Ble() { Init_Pre(); }
		/// <summary>
		/// 接続関数
		/// ※ ステータス要求が10秒で発生
		/// </summary>
		/// <param name="status"> BLE_PHASE=WAITになったか </param>
		/// <param name="connect"> BLE_PHASE=GATTになっているか </param>
		/// <returns> 接続完了せずの場合に戻します </returns>
		unsafe public int Open(bool* status, bool* connect)
		{
			// 時間の掛かる追加作業を開始する
			if (m_standby == (int)BLE_PHASE.INIT) Open_Start();
			// 状態判定する
			BLE_PHASE phase = (BLE_PHASE)m_standby;
			// ステータスを返す。
			*status = (phase == BLE_PHASE.WAIT) ? true : false;
			// ステータスを返す。
			*connect = (phase == BLE_PHASE.GATT) ? true : false;
			// エラーを返す。
			return m_error;
		}

		/// <summary>
		/// 切断関数
		/// ※ ステータス要求が0.5秒で発生
		/// </summary>
		/// <returns> 処理失敗の場合に戻します </returns>
		public int Close()
		{
			// 動作完了の場合
			if (m_standby == (int)BLE_PHASE.INIT) return 0;
			// 処理を停止する
			Wait_End();		// 停止後に関数戻す
							// END.
			Close_Core();
			// BLE_PHASE処理を戻す。
			m_standby = (int)BLE_PHASE.INIT;
			// 戻す。
			return 0;
		}

		/// <summary>
		/// 送受信関数
		/// ※ ステータス要求が0.5秒で発生
		/// </summary>
		/// <param name="buff"> 送信先 </param>
		/// <returns> 処理失敗の場合に戻します </returns>
		unsafe public int WriteRead(byte* buff)
		{
			// Gatt接続以外はエラー
			if(!(m_standby == (int)BLE_PHASE.GATT)) return CONST_SJ.SJ_INVALID_NO_OPEN;
			// 排他処理を掛ける
			m_semaphore.Wait();
			// 処理変数を初期化する
			Value_Init_R();
			// ret always receives a value before the loop exits, because the first statement
			// assigns it; the loop runs at most once and only gives early exit via break.
			int ret;
			while (true) {
				// 送信
				if (Convert.ToBoolean(ret = Write_All(buff))) break;
				// 受信
				if (Convert.ToBoolean(ret = Read())) break;
				// Send and receive run once; a non-zero result from Write_All skips Read, and ret
				// carries that code (-1 or -6) or Read's code (-2, -4, -5 or 0) back to the
				// caller.
				break;
			}
			// 排他処理を開ける
			m_semaphore.Release();
			// The semaphore is released before returning, so Wait_End and Close_Core can take it
			// once this exchange is done.
			return ret;
		}

		#endregion // 主処理

		#region 子処理

		/// <summary> 開始処理 </summary>
		private void Open_Start()
		{
			// 処理変数を初期化する
			Value_Init_A();
			// standby状態に移行する
			m_standby = (int)BLE_PHASE.ADVA;
			// BLEの操作に入る
			m_thr = new System.Threading.Thread(Open_Thread);

			// アドバタイジング処理を行う
			m_thr.Start();
		}

		/// <summary> アドバタイジング処理を行うスレッド </summary>
		private void Open_Thread()
		{
			// Single-pass loop: a failed advertisement step or a failed handshake breaks out to
			// set m_error to -3, while full success reaches the return and leaves m_error
			// untouched.
			while (true) {
				// BLE設備確認のアドバタイジング
				if (Watcher_Start()) break;
				// BLE設備毎の確認動作
				if (Wait_Start()) break;
				// Both steps returned false, so the phase has already moved through WAIT to GATT.
				return;
			}
			// エラー処理をする。
			m_error = CONST_SJ.SJ_INVALID_NO_OPEN;
		}

		/// <summary> アドバタイジング処理完了作業 </summary>
		private void Wait_End()
		{
			// 排他処理を掛ける
			m_semaphore.Wait();
			// スレッドを終了する
			m_thr.Abort();
			// 終了を待つ
			m_thr.Join();
			// 排他処理を開ける
			m_semaphore.Release();
		}

		/// <summary> 終了作業 </summary>
		private void Close_Core()
		{
			// 排他処理を掛ける
			m_semaphore.Wait();
			// ウォッチャーを切る
			m_watcher.Stop();
			// イベントを切る
			if (!(m_standby < (int)BLE_PHASE.WAIT)) Change_Event_S(false);
			// BLE関連クラスを殺す
			Delete_Class();
			// 排他処理を開ける
			m_semaphore.Release();
		}

		#endregion // 子処理

		#region 送信処理

		/// <summary>
		/// Write QD.
		///  ※ Characteristic Write.
		/// </summary>
		/// <param name="buff"> 準備データ </param>
		/// <returns> 処理結果 </returns>
		unsafe private int Write_All(byte* buff)
		{
			// Notify is registered again before every command, so replies are caught even if the
			// subscription lapsed.
			if (Change_Descriptor()) return CONST_SJ.SJ_INVALID_NOTIFY;

			// 処理結果
			return Write(buff);
		}

		/// <summary>
		/// Write Core.(Characteristic Value)
		///  ※ 送信データ渡し
		/// </summary>
		/// <param name="buff">  準備データ </param>
		/// <returns> 処理結果 </returns>
		unsafe private int Write(byte* buff)
		{
			// 戻し値
			int ret = 0;
			// インデックス
			int i;
			// 位置
			int pos = 0;
			// 長さ
			var len = buff[BLE_POS] + (buff[BLE_POS + 1] << 8);
			// 残数
			int len_t;
			// BLE-ペイロード：MTUまで送信
			while ((len_t = len - pos) > 0)
			{
				// BLE-ペイロード数
				if (len_t > MTU_SIZE) len_t = MTU_SIZE;
				// Write Extended Property に値をセットする。
				byte[] sendbuff = new byte[len_t];
				// The frame length is taken from bytes 2 and 3 as little-endian, and the caller's
				// buffer must hold at least that many bytes. For a 45-byte frame the chunks are
				// 20, 20 and 5.
				for (i = 0; i < len_t; i++) sendbuff[i] = buff[pos++];
				// Write Extended Property に値をセットする。
				if (Write_Core(sendbuff)) return CONST_SJ.SJ_INVALID_WRITE;
			}
			// 戻す。
			return ret;
		}

		#endregion // 送信処理

		#region 受信処理

		/// <summary>
		/// Read.
		///  ※ Characteristic Value.
		/// </summary>
		/// <returns> 処理結果 </returns>
		private int Read()
		{
			// 時間管理変数
			int now, before = 0;
			// 処理カウンタ・受信データ数
			int count, total = -1;
			// 最終時間
			DateTime stamp = DateTime.Now;

			// 合計値を戻す。
			do
			{
				// 確認
				if (!ConnectStatus()) return CONST_SJ.SJ_INVALID_DEVICE;
				// 受信データが尽きた場合
				if (m_read_over) return CONST_SJ.SJ_INVALID_OVER;
				// 判定時間
				DateTime check_time = DateTime.Now;
				// TimeOut設定
				if (check_time - stamp > TimeSpan.FromMilliseconds(TIME_OUT_READ)) return CONST_SJ.SJ_INVALID_READ;
				// 処理データ数
				count = m_read_counter;
				// 初回
				if (total < 0) total = Get_Size(count);
				// 受信データ量取得
				now = Get_Length(count);
				// 完了有無
				if (before != now) stamp = check_time;
				// 判定結果記入
				before = now;
			}
			while ((total < 0) || (now < total));

			// データセット
			Set_Buff(count, total);
			// 合計値を戻す。
			return 0;
		}

		#endregion // 受信処理

		#region Open 開始～終了処理

		/// <summary>
		/// BluetoothLEAdvertisementReceivedEventへ登録
		///  ※ 設備が見つかり次第、イベントが発生する。
		/// </summary>
		/// <returns> 戻り値 </returns>
		unsafe private bool Watcher_Start()
		{
			// ウォッチャー開始
			m_watcher.Start();
			// 現在の時刻を基準点に設定
			m_start = DateTime.Now;

			// 指定の時間を経過したとき、または停止されるまで待機
			while (true)
			{
				// 0.5秒待つ。
				System.Threading.Thread.Sleep(TIME_OUT_ADVA_S);
				// 判定で例外有り or 完了有りで処理を抜ける。
				bool ret, res;
				// ret true means a timeout or NG result and ends the thread as a failure; res true
				// means the watcher found the characteristic.
				if (ret = Watcher_Limit_All(&res)) return ret;
				// 完了処理をする。
				if (res) break;
			}
			// 処理成功
			Set_Stdby_Wait();
			// 戻す。
			return false;
		}

		/// <summary>
		/// アドバタイジングの開始から10秒経過で通知をキャンセルさせる。
		/// </summary>
		/// <param name="ans"> true:完了で処理終了 false:それ以外 </param>
		/// <returns> true:例外発生 false:それ以外 </returns>
		unsafe private bool Watcher_Limit_All(bool* ans)
		{
			// 排他処理を掛ける
			m_semaphore.Wait();
			// 戻り値
			bool ret = false;
			// 時間判定
			bool flag_t = (DateTime.Now - m_start > TimeSpan.FromMilliseconds(TIME_OUT_ADVA_L));
			// 判定結果
			if (flag_t || (m_thread_res != (int)WATCHER_RES.NON))
			{
				// 設備探索中止
				m_watcher.Stop();
				// 規定外の場合
				if (m_thread_res == (int)WATCHER_RES.NG) ret = true;
				// 完了時間
				else if (m_thread_res == (int)WATCHER_RES.OK) *ans = true;
				// 時間切れの場合
				else if (flag_t) ret = true;
			}
			// 排他処理を開ける
			m_semaphore.Release();
			// 戻す。
			return ret;
		}

		/// <summary> 完了作業 (bue_thread_wait) </summary>
		private void Set_Stdby_Wait()
		{
			// 排他処理を掛ける
			m_semaphore.Wait();
			// BLEの状態を戻す。
			Change_Event_S(true);
			// standby状態に移行する
			m_standby = (int)BLE_PHASE.WAIT;
			// 排他処理を開ける
			m_semaphore.Release();
		}

		/// <summary> 完了作業 (bue_thread_gatt) </summary>
		private void Set_Stdby_Gatt()
		{
			// BLEの状態をstandby状態に移行する
			m_standby = (int)BLE_PHASE.GATT;
		}

		/// <summary> ウォッチャーで得た情報を元にGatt接続する </summary>
		unsafe private bool Wait_Start()
		{
			// 戻し値
			bool ans;
			// ループ完了確認
			bool flag_e = false;
			// データ送信フラグ
			bool flag_c = false;

			// 処理変数を初期化する
			Value_Init_R();
			// 作業開始時間
			m_start = DateTime.Now;
			// 初回処理作業
			if (ans = Wait_Start_Action()) return ans;
			// 完了まで待機
			while (!flag_e) {
				// 終了判定作業
				if (ans = Wait_Start_End()) return ans;
				// オルタネイト判定作業
				if (ans = Wait_Start_Confirm((flag_c = !flag_c), &flag_e)) return ans;
			}
			// 完了作業
			Set_Stdby_Gatt();
			// 戻す。
			return ans;
		}

		/// <summary> 初回作業 </summary>
		private bool Wait_Start_Action()
		{
			// 戻し値
			bool ans;
			// 処理繰り返し
			while(true) {
				// 送信
				if (ans = Wait_Gatt_S_All(false)) break;
				// 待機
				if (ans = Wait_Gatt_M_All()) break;
				// 受信判定
				if (Wait_Gatt_E_N(false)) break;
			}
			// 戻す。
			return ans;
		}

		/// <summary> 完了判定作業 </summary>
		private bool Wait_Start_End()
		{
			// 戻し値
			bool ans;
			// 処理繰り返し
			do {
				// 待機
				if (ans = Wait_Gatt_M_All()) break;
				// データ数が変化終了で抜ける
			} while (!Wait_Gatt_E_E());
			// 戻す。
			return ans;
		}

		/// <summary> オルタネイト作業 </summary>
		unsafe private bool Wait_Start_Confirm(bool mode, bool* ans)
		{
			// 戻し値
			bool ret;
			// 送信
			if (ret = Wait_Gatt_S_All(mode)) return ret;
			// 待機
			if (ret = Wait_Gatt_M_All()) return ret;
			// 判定
			*ans = Wait_Gatt_E_N(mode);
			// 戻す。
			return ret;
		}

		/// <summary>
		/// アドバタイジング後初回処理（Gattで指定時間以内に送信）
		///  ※ mode true:オルタネイト2 false:オルタネイト1
		/// </summary>
		/// <returns> 送信結果 </returns>
		private bool Wait_Gatt_S_All(bool mode)
		{
			// 戻し値
			bool ret;

			// Notify または Indicate を通知するように登録
			if (ret = Change_Descriptor()) return ret;
			// 指定のデータを送る。
			return Write_Core(mode ? WAIT_SEND_2 : WAIT_SEND_1);
		}

		/// <summary>
		/// アドバタイジング後の待機処理（データ回答一致まで待機）
		///  ※ 200msでGatt切断処理
		/// </summary>
		/// <returns> 終了処理を行うか返す（BLE通信切断希望） </returns>
		private bool Wait_Gatt_M_All()
		{
			// 時間基準値
			DateTime now = DateTime.Now;

			// 指定の時間を経過したとき、または停止されるまで待機
			while (DateTime.Now - now <= TimeSpan.FromMilliseconds(TIME_OUT_GATT_S))
			{
				// 時間切れならend
				if (DateTime.Now - m_start > TimeSpan.FromMilliseconds(TIME_OUT_GATT_L)) return true;
			}
			// 200ms待つ
			return false;
		}

		/// <summary>
		/// アドバタイジング後の待機処理（処理後合致判定）
		///  ※ 200msでGatt切断処理
		/// </summary>
		/// <returns> データの一致結果 </returns>
		private bool Wait_Gatt_E_N(bool mode)
		{
			// 位置
			int i;
			// 処理数
			var count = m_read_counter;
			// 受信データ量取得
			var total = Get_Length(count);
			// 今回数保存
			var pos = m_read_index;
			// 今回数保存
			m_read_index = total;

			// 変数
			var len1 = mode ? WAIT_RECV_2.Length : WAIT_RECV_1.Length;
			// Only the first eight bytes are compared. For WAIT_RECV_1, which is 12 bytes long,
			// the last four bytes are taken but not checked.
			var len2 = mode ? WAIT_RECV_CHECK_LEN_2 : WAIT_RECV_CHECK_LEN_1;

			// 受信データ数不正で処理終了
			if (total - pos != len1) return false;
			// データセット
			Set_Buff(count, len1 + pos);
			// 合致判定
			for (i = 0; i < len2; i++) if (m_data_all[i + pos] !=
					(mode ? WAIT_RECV_2[i] : WAIT_RECV_1[i])) return false;
			// 合致
			return true;
		}

		/// <summary>
		/// アドバタイジング後の待機処理（データが変わるまで待機）
		/// </summary>
		/// <returns> データの変化結果 </returns>
		private bool Wait_Gatt_E_E()
		{
			// 処理数
			var count = m_read_counter;
			// 受信データ量取得
			var total = Get_Length(count);
			// 変化判定
			if (m_read_index == total) return true;
			// 更新
			m_read_index = total;
			// 変化あり
			return false;
		}

		#endregion // Open 開始～終了処理

		#region Open 内部処理

		/// <summary>
		/// BLEコールバック登録
		///  ※ 他の作業の前に動かす
		/// </summary>
		private void Change_Event_M()
		{
			// Registered once at construction. The handler stays attached across Open and Close
			// cycles, and m_thread_res gates it so it acts only while the result is NON.
			m_watcher.Received += Watcher_Received;
		}

		/// <summary>
		/// Characteristicコールバック登録 / 解除
		/// </summary>
		/// <param name="mode"> true:登録 false:解除 </param>
		private void Change_Event_S(bool mode)
		{
			if (m_characteristic == null) return;
			if (mode) m_characteristic.ValueChanged += CharacteristicChanged;
			else m_characteristic.ValueChanged -= CharacteristicChanged;
		}

		/// <summary>
		/// BLE関連クラスの解放処理
		///  ※ Dispose()
		/// </summary>
		private void Delete_Class()
		{
			// service
			if (m_characteristic != null)
			{
				// The service is reached through the characteristic. Once it is disposed, m_srv
				// may point at the same object, which is why both are set to null.
				m_characteristic.Service.Dispose();
				m_characteristic = null;
			}
			// service
			if (m_srv != null)
			{
				m_srv.Dispose();
				m_srv = null;
			}
			// クラスの削除
			if (m_device != null)
			{
				m_device.Dispose();
				m_device = null;
			}
		}

		/// <summary>
		/// Notify または Indicate を通知するように登録
		/// </summary>
		/// <returns> 戻し値 </returns>
		private bool Change_Descriptor()
		{
			// エラー値退避
			var ret = false;

			// Notify または Indicate を通知するように登録
			try { ret = !Task.Run(async () => {
					// Wait returns false on timeout, so ret becomes true, which means failure. An
					// exception inside the task also ends up as failure through the catch. The
					// GATT status that comes back is not inspected.
					return await m_characteristic.WriteClientCharacteristicConfigurationDescriptorAsync(
                            Windows.Devices.Bluetooth.GenericAttributeProfile.
							GattClientCharacteristicConfigurationDescriptorValue.Notify);
				}).Wait(TIME_OUT_WRITE);
			}
			// 結果からエラー値決定
			catch { ret = true; } var ans = ret;
			// Wait
			return ans;
		}

		/// <summary>
		/// Write
		/// </summary>
		/// <param name="buff"> 処理データ </param>
		/// <returns> 戻り値 </returns>
		private bool Write_Core(byte[] buff)
		{
			// エラー値退避
			var ret = false;

			// 値を送信する
			try { ret = !Task.Run(async () => {
					// As with the descriptor write, only a timeout or an exception counts as
					// failure here; the GattWriteResult status is not checked.
					return await m_characteristic.WriteValueWithResultAsync(buff.AsBuffer());
				}).Wait(TIME_OUT_WRITE);
			}
			// 結果からエラー値決定
			catch { ret = true; }
			// Wait
			return ret;
		}

		/// <summary> 処理変数初期化 : アドバタイジング </summary>
		private void Value_Init_A()
		{
			// A new Open starts searching fresh, with no result and no error.
			m_thread_res = (int)WATCHER_RES.NON;
			m_error = 0;
		}

		/// <summary> 処理変数初期化 : 送受信 </summary>
		private void Value_Init_R()
		{
			// The indexes must be cleared before any notification arrives, because
			// CharacteristicChanged writes at m_read_counter.
			m_read_index = 0;
			m_read_counter = 0;
			m_read_over = false;
			// A new array is allocated here, so any buffers captured earlier are left behind.
			// Get_Length relies on every slot below m_read_counter being non-null.
			m_data = new byte[RECIVE_MAX][];
			for (int i = 0; i < RECIVE_MAX; i++) m_data[i] = null;
		}

		/// <summary>
		/// 受信したデータサイズを取得する。
		/// ※  0xFFの送信を行っている場合を想定
		/// </summary>
		/// <param name="count"> 処理カウンタ </param>
		/// <returns> データサイズ </returns>
		private int Get_Size(int count)
		{
			// 大小記入
			int i, j;
			// データ数
			int pos = 0;
			// 取得数
			const int total = BLE_POS + 2;
			// 一時退避箇所
			byte[] check = new byte[total];

			// 規定数分を蓄積
			for (i = 0; i < count; i++)
				for (j = 0; j < m_data[i].Length; j++)
				{
					// The first four received bytes are collected even when they arrive spread
					// across several notifications. Bytes 2 and 3 give the little-endian total
					// frame length, so 0x2D,0x00 gives 45.
					check[pos++] = m_data[i][j];
					if (pos < total) continue;
					return check[BLE_POS] + (check[BLE_POS + 1] << 8);
				}
			// データ無し  ※ 通常はあり得ない
			return -1;
		}

		/// <summary>
		/// 受信したデータ数を取得する。
		/// </summary>
		/// <param name="count"> 処理カウンタ </param>
		/// <returns> 戻し値 </returns>
		private int Get_Length(int count)
		{
			// 回数
			int i;
			// 取得数
			int total = 0;

			// 取得数の取得
			for (i = 0; i < count; i++) total += m_data[i].Length;
			// 戻す。
			return total;
		}

		/// <summary>
		/// Bufferの初期化・データ取り込み処理
		/// </summary>
		/// <param name="count"> 処理カウンタ </param>
		/// <param name="total"> 受信データ量 </param>
		private void Set_Buff(int count, int total)
		{
			// 回数
			int i, j;
			// 取得数
			int pos = 0;
			// Bufferの確保
			m_data_all = new byte[total];
			// Bufferへの確保
			for (i = 0; i < count; i++)
				for (j = 0; j < m_data[i].Length; j++)
				{
					// Copying stops once total bytes are reached, so any extra bytes from later
					// notifications are dropped. If fewer bytes have arrived, the rest stays zero.
					m_data_all[pos++] = m_data[i][j];
					if (pos < total) continue;
					// 校正終了
					return;
				}
		}

		#endregion // Open 内部処理

		#region 初期化処理

		/// <summary> アプリケーション開始時にまず行う処理 </summary>
		private void Init_Pre()
		{
			// ウォッチャーの初期化
			Watcher_Init();
			// BLEコールバック登録
			Change_Event_M();
		}

		/// <summary> ウォッチャーの初期化 </summary>
		private void Watcher_Init()
		{
			// アドバタイズパターンの設定
			m_watcher.ScanningMode = Windows.Devices.Bluetooth.Advertisement.BluetoothLEScanningMode.Active;
		}

		#endregion // 初期化処理

		#region コールバック

		/// <summary>
		/// ウォッチャーコールバック
		/// </summary>
		/// <param name="sender"> ウォッチャー </param>
		/// <param name="args"> アドバタイジング情報 </param>
		async private void Watcher_Received(Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher sender,
            Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementReceivedEventArgs args)
		{
			// 排他処理を掛ける
			m_semaphore.Wait();
			// 作業完了済みには入らない
			if (m_thread_res == (int)WATCHER_RES.NON)
			{
				// COM情報クラスの作成
				BluetoothPortInfo com = new BluetoothPortInfo();
				// UUIDのリストを取得する。
				IList<Guid> list = args.Advertisement.ServiceUuids;
				// 取得できたUUIDのループ
				foreach (Guid item in list)
				{
					// 項目が違う場合に飛ばす。
					if (item.ToString() != UUID) continue;
					// 取得できたアドレスを基に接続を行う
					try
					{
						// device接続
						m_device =
							await Windows.Devices.Bluetooth.
								BluetoothLEDevice.FromBluetoothAddressAsync(args.BluetoothAddress);

						// デバイスの情報がCOMから探索不能な場合
						if (com.Get_Address(m_device.Name) != m_device.BluetoothAddress) continue;

						// 接続するデバイス情報のService情報を取得する。
						Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceServicesResult srvs =
							await m_device.GetGattServicesForUuidAsync(new Guid(UUID));
						// 内容物を列挙
						for (int i = 0; i < srvs.Services.Count; i++)
						{
							// Service情報を取得する。
							m_srv = srvs.Services[i];
							// 同じサービスか判定し間違い場合に飛ばす
							if (!m_srv.Uuid.Equals(new Guid(UUID))) continue;
							// Serviceから、Characteristic情報を取得する。
							Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicsResult chrs =
								await m_srv.GetCharacteristicsForUuidAsync(new Guid(CHRID));
							// 処理繰り返し
							if (chrs.Characteristics.Count > 0)
							{
								// Characteristicの情報を取得する。
								m_characteristic = chrs.Characteristics.First();
								// アドバタイジング処理を終える。
								m_thread_res = (int)WATCHER_RES.OK;
								// The break only leaves the service loop; the check after the
								// catch is what ends the advertisement UUID loop.
								break;
							}
						}
					}
					// 応答がエラーの場合
					catch { m_thread_res = (int)WATCHER_RES.NG; }
					// 完了済みで抜ける
					if (m_thread_res == (int)WATCHER_RES.OK) break;
					// 次の項目へ
				}
			}
			// 排他処理を開ける
			m_semaphore.Release();
		}

		/// <summary>
		/// 接続状態確認
		/// </summary>
		/// <returns> true:接続中 </returns>
		private bool ConnectStatus()
		{
			// m_device must already be set, which only happens after a successful advertisement
			// match.
			return (m_device.ConnectionStatus == Windows.Devices.Bluetooth.BluetoothConnectionStatus.Connected);
		}

		/// <summary>
		/// Read Extended Property コールバック
		/// </summary>
		/// <param name="sender"> BLE情報 </param>
		/// <param name="eventArgs"> 値 </param>
		private void CharacteristicChanged(Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic sender,
			Windows.Devices.Bluetooth.GenericAttributeProfile.GattValueChangedEventArgs eventArgs)
		{
			// 無効値で無視する
			if (eventArgs.CharacteristicValue.Length == 0) return;
			// 情報の取得先のBufferの確保
			m_data[m_read_counter] = new byte[eventArgs.CharacteristicValue.Length];
			// ロジックで扱いやすいように、データを取得する。
			Windows.Storage.Streams.DataReader reader =
				Windows.Storage.Streams.DataReader.FromBuffer(eventArgs.CharacteristicValue);
			// ロジックで扱いやすいように、データを取得する。
			reader.ReadBytes(m_data[m_read_counter]);
			// 最終到達で次回初期化対応
			if (m_read_counter == RECIVE_MAX - 1) m_read_over = true;
			// 処理カウントアップ
			else m_read_counter++;
		}

		#endregion // コールバック

		#region 列挙型

		/// <summary> BLEの状態 </summary>
		public enum BLE_PHASE : int
		{
			/// <summary>
			/// The numbers are ordered, and Close_Core uses a comparison with WAIT to decide
			/// whether notify events were attached.
			/// </summary>
			INIT = 0,
			ADVA = 1,
			WAIT = 2,
			GATT = 3,
		}

		/// <summary> アドバタイジング結果 </summary>
		private enum WATCHER_RES : int
		{
			NON = 0,
			OK = 1,
			NG = 2,
		}

		#endregion // 列挙型
	}
}
