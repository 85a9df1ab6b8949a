/*
 * Sends a request frame through RSDLL on a numbered serial port and reads back one reply frame.
 * Both directions take the frame length from bytes 2 and 3, low byte first, and loop until that
 * many bytes have moved, failing after 3000 ms without progress. WriteRead returns 0 on success
 * and leaves the reply, header included, in m_data_all.
 */
using System;
using System.Runtime.InteropServices;

namespace SJ_FreeSoft_Main {
  public class Rs {
    /// <summary>
    /// Offset of the two-byte, low-byte-first length in every frame.
    /// </summary>
    private const int RS_POS = 2;
    /// <summary>
    /// Milliseconds allowed with no bytes moving; each transfer that moves data restarts the wait.
    /// </summary>
    private const int TIME_OUT_RS = 3000;

    [DllImport("RSDLL.dll")]
    public static extern int Com_OpenComm(int port);

    [DllImport("RSDLL.dll")]
    public static extern int Com_CloseComm(int port);

    [DllImport("RSDLL.dll")]
    public static extern unsafe int Com_WriteComm(int port, byte* buff, int len, int* len1);

    [DllImport("RSDLL.dll")]
    public static extern unsafe int Com_ReadComm(int port, byte* buff, int len, int* len1);

    [DllImport("RSDLL.dll")]
    public static extern int Com_IsConnected(int port);

    public int m_port = 1;
    public byte[] m_data_all;

    //------------------------------------------------------------------------------------------
    // ポートオープン
    //------------------------------------------------------------------------------------------
    public unsafe int Open(bool* status, bool* connect) {
      *status = false;
      *connect = true;
      // status is cleared and connect is set to true before the port opens, whatever Com_OpenComm
      // returns. A failure to load RSDLL or to find its entry point is caught and reported as
      // SJ_INVALID_DLL.
      try {
        return Com_OpenComm(m_port);
      } catch {
        return CONST_SJ.SJ_INVALID_DLL;
      }
    }

    //------------------------------------------------------------------------------------------
    // ポートクローズ
    //------------------------------------------------------------------------------------------
    public int Close() {
      try {
        return Com_CloseComm(m_port);
      } catch {
        return CONST_SJ.SJ_INVALID_DLL;
      }
    }

    //------------------------------------------------------------------------------------------
    // 送受信
    //------------------------------------------------------------------------------------------
    public unsafe int WriteRead(byte* buff) {
      // A port that is not connected gives SJ_INVALID_NO_OPEN without sending anything.
      if (!Convert.ToBoolean(Com_IsConnected(m_port))) return CONST_SJ.SJ_INVALID_NO_OPEN;
      int comm_err;
      if (Convert.ToBoolean(comm_err = Write(buff))) return comm_err;
      if (Convert.ToBoolean(comm_err = Read())) return comm_err;
      return comm_err;
    }

    //------------------------------------------------------------------------------------------
    // 送信
    //------------------------------------------------------------------------------------------
    private unsafe int Write(byte* buff) {
      int error = 0;
      int no;
      int wr_len;
      int wr_buff = 0;
      // Total frame length, header included: bytes of 0x10 and 0x00 give 16 bytes to send.
      int d_size = buff[RS_POS] + (buff[RS_POS + 1] << 8);
      DateTime time_out = DateTime.Now;

      try {
        do {
          if (DateTime.Now - time_out > TimeSpan.FromMilliseconds(TIME_OUT_RS)) return CONST_SJ.SJ_INVALID_WRITE;

          no = d_size - wr_buff;

          // Each call sends from the first unsent byte, and wr_len returns how many went out.
          if (Convert.ToBoolean(Com_WriteComm(m_port, buff + wr_buff, no, &wr_len))) return CONST_SJ.SJ_INVALID_WRITE;
          wr_buff += wr_len;
          // Only progress restarts the timeout, so a port that accepts nothing fails after 3000
          // ms.
          if (Convert.ToBoolean(wr_len)) time_out = DateTime.Now;

        } while (wr_buff != d_size);

      } catch {
        error = CONST_SJ.SJ_INVALID_DLL;
      }
      return error;
    }

    //------------------------------------------------------------------------------------------
    // 受信
    //------------------------------------------------------------------------------------------
    private int Read() {
      int comm_err;
      int rd_no;
      // ヘッダー
      int head_no = 4;
      byte[] head_code = new byte[head_no];
      if (Convert.ToBoolean(comm_err = Get_Buff(head_code, head_no))) return comm_err;

      // The header's length counts the whole frame, so the 4 header bytes are taken off: 20 gives
      // 16 data bytes. A frame of 4 bytes or fewer is rejected.
      if ((rd_no = (head_code[RS_POS] + (head_code[RS_POS + 1] << 8)) - head_no) < 1) return CONST_SJ.SJ_INVALID_READ;
      // データ部
      byte[] buff = new byte[rd_no];
      if (Convert.ToBoolean(comm_err = Get_Buff(buff, rd_no))) return comm_err;
      // Header and data are joined so that m_data_all holds the frame as it was received.
      m_data_all = new byte[head_no + rd_no];

      // 結合
      int a = 0;
      for (; a < head_no; a++) m_data_all[a] = head_code[a];
      for (a = 0; a < rd_no; a++) m_data_all[a + head_no] = buff[a];

      return comm_err;
    }

    //------------------------------------------------------------------------------------------
    // データ取得
    //------------------------------------------------------------------------------------------
    private unsafe int Get_Buff(byte[] buff, int no) {
      int error = 0;
      int rs_no;
      int rs_buff = 0;
      DateTime time_out = DateTime.Now;

      try {
        do {
          if (DateTime.Now - time_out > TimeSpan.FromMilliseconds(TIME_OUT_RS)) return CONST_SJ.SJ_INVALID_READ;
          // Pins buff at the next free index, so each read lands after what has already been
          // received.
          fixed (byte* buff_offset = &buff[rs_buff]) {
            rs_no = no - rs_buff;
            // rs_no goes in as the number of bytes still wanted and comes back as the number read.
            if (Convert.ToBoolean(Com_ReadComm(m_port, buff_offset, rs_no, &rs_no))) return CONST_SJ.SJ_INVALID_READ;
            rs_buff += rs_no;
            if (Convert.ToBoolean(rs_no)) time_out = DateTime.Now;
          }
        } while (rs_buff != no);

      } catch {
        error = CONST_SJ.SJ_INVALID_DLL;
      }
      return error;
    }
  }
}
