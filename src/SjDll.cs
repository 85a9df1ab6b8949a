/*
 * Builds request frames for a device, sends them over one of two links and turns the replies into
 * values for the caller. SJSetPort picks the link. Every request then fills its header with
 * Set_Head_L, sets its mode and item bytes and goes through WriteRead; a nonzero result is
 * returned at once without reading a reply. On success, GetData copies the last reply into one
 * shared unmanaged buffer and takes the result code from the reply's error byte, and the method
 * casts that buffer to the expected reply struct. m_meas_no keeps the read position between
 * SJGetMeasData_No and SJGetMeasData_Data.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SJ_FreeSoft_Main
{
    public partial class SjDll
    {
        /// <summary>
        /// These are the command codes for SJGetMeasData_No and _Data: mode 0 selects 0x7004, mode
        /// 1 selects 0x7005, and any other mode throws when indexing.
        /// </summary>
        int[] MODE_7004_7005 = { 0x7004, 0x7005 };
        private enum PORT
        {
            NON,
            BLE,
            RS,
        }
        private Ble m_ble = new Ble();
        private Rs m_rs = new Rs();
        private int m_if = -1;
        /// <summary>
        /// Option counts per evaluation item for SJGetEvaCondition_B, indexed by item 0 to 8; an
        /// item outside that range throws after the request has already been sent.
        /// </summary>
        private int[] GET_EVA_BIND = { 8, 8, 8, 8, 8, 11, -1, 11, 11 };
        private const int ILLEGAL_DATA = 30;

        unsafe public void SJSetPort(int port)
        {
            // -1 selects no link, 0 the BLE link and any other value the RS link, e.g. port 3
            // gives RS with m_port 2.
            m_if = port == -1 ? (int)PORT.NON : Convert.ToBoolean(port) ? (int)PORT.RS : (int)PORT.BLE;

            if (m_if != (int)PORT.RS) return;

            m_rs.m_port = port - 1;
        }

        unsafe public int SJOpen(bool* status, bool* connect)
        {
            // With no link selected, open and close return -1 without reaching either link.
            return
                m_if == (int)PORT.NON ? -1 :
                m_if == (int)PORT.RS ? m_rs.Open(status, connect) :
                m_ble.Open(status, connect);
        }

        public int SJClose()
        {
            return
                m_if == (int)PORT.NON ? -1 :
                m_if == (int)PORT.RS ? m_rs.Close() :
                m_ble.Close();
        }

        unsafe public int SJGetMeasCondition_G(StructDll.MEAS_COND_G_A* value)
        {
            int rc;
            StructDll.C_7107_R meas_b = new StructDll.C_7107_R();

            // The getters send 0x7107 with mode 0 and the setters with mode 1; item 0 selects the
            // measurement condition, 1 the evaluation condition and 2 the parameters.
            Set_Head_L(&meas_b.head, 0x7107, sizeof(StructDll.C_7107_R));
            meas_b.mid.mode = 0; meas_b.mid.item = 0;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            // This is reached only when WriteRead returned 0. rc is then replaced by the reply's
            // own error byte, and the condition is copied even when that byte is nonzero.
            StructDll.A_7107_M_R* meas_a = (StructDll.A_7107_M_R*)GetData(false, &rc);
            *value = (*meas_a).cond;
            return rc;
        }

        unsafe public int SJGetEvaCondition_G(StructDll.MEAS_EVA_G_A* value)
        {
            int rc;
            StructDll.C_7107_R eva_b = new StructDll.C_7107_R();

            Set_Head_L(&eva_b.head, 0x7107, sizeof(StructDll.C_7107_R));

            eva_b.mid.mode = 0; eva_b.mid.item = 1;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&eva_b)))
                return rc;

            // After the whole block is copied, each option byte above its largest valid value is
            // replaced by 0, e.g. a curve of 7 becomes 0 while 6 stays; inter allows up to 20.
            StructDll.A_7107_E_R* eva_a = (StructDll.A_7107_E_R*)GetData(false, &rc);
            *value = (*eva_a).eva;

            (*value).eva.stand = (*eva_a).eva.eva.stand > 8 ? (byte)0 : (*eva_a).eva.eva.stand;
            (*value).eva.curve = (*eva_a).eva.eva.curve > 6 ? (byte)0 : (*eva_a).eva.eva.curve;
            (*value).eva.filter = (*eva_a).eva.eva.filter > 4 ? (byte)0 : (*eva_a).eva.eva.filter;
            (*value).eva.front = (*eva_a).eva.eva.front > 2 ? (byte)0 : (*eva_a).eva.eva.front;
            (*value).eva.cutoffs = (*eva_a).eva.eva.cutoffs > 5 ? (byte)0 : (*eva_a).eva.eva.cutoffs;
            (*value).eva.cutoffc = (*eva_a).eva.eva.cutoffc > 6 ? (byte)0 : (*eva_a).eva.eva.cutoffc;
            (*value).eva.inter = (*eva_a).eva.eva.inter > 20 ? (byte)0 : (*eva_a).eva.eva.inter;
            (*value).eva.motif_a = (*eva_a).eva.eva.motif_a > 5 ? (byte)0 : (*eva_a).eva.eva.motif_a;

            return rc;
        }

        unsafe public int SJGetEvaCondition_T(StructDll.MEAS_TRAVERSE* value)
        {
            int rc;
            StructDll.C_7001_I_R eva_b = new StructDll.C_7001_I_R();

            // Item 6 of command 0x7001 is the traverse value: mode 2 reads it here, and
            // SJSetEvaCondition_T writes it with mode 1.
            Set_Head_L(&eva_b.head, 0x7001, sizeof(StructDll.C_7001_I_R));
            eva_b.mid.mode = 2;
            eva_b.mid.item = 6;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&eva_b)))
                return rc;

            StructDll.A_7001_T* eva_a = (StructDll.A_7001_T*)GetData(false, &rc);
            *value = (*eva_a).value;

            return rc;
        }

        unsafe public int SJGetParameter_A(StructDll.MEAS_PARA_G_A* value)
        {
            int rc;
            StructDll.C_7107_R para_b = new StructDll.C_7107_R();

            Set_Head_L(&para_b.head, 0x7107, sizeof(StructDll.C_7107_R));
            para_b.mid.mode = 0; para_b.mid.item = 2;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            StructDll.A_7107_P_R* para_a = (StructDll.A_7107_P_R*)GetData(false, &rc);
            *value = (*para_a).para;
            return rc;
        }

        unsafe public int SJSetMeasCondition_I(int item, int value)
        {
            int rc;
            StructDll.C_7002_W meas_b = new StructDll.C_7002_W();

            Set_Head_L(&meas_b.head, 0x7002, sizeof(StructDll.C_7002_W));

            // item and value are cut to one byte each, e.g. 300 is sent as 44.
            meas_b.mid.mode = 1; meas_b.mid.item = (byte)item; meas_b.value = (byte)value;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetMeasCondition_G(StructDll.MEAS_COND_G_A* value)
        {
            int rc;
            StructDll.C_7107_M_W meas_b = new StructDll.C_7107_M_W();

            Set_Head_L(&meas_b.head, 0x7107, sizeof(StructDll.C_7107_M_W));
            meas_b.mid.mode = 1; meas_b.mid.item = 0;
            meas_b.cond = *value;
            // The checksum is the plain byte sum over sizeof(MEAS_COND_G_A) - 4 bytes starting at
            // cond.cond.meas_l. It is computed after the block is copied in, so it covers the
            // bytes actually sent.
            meas_b.sum = Get_Check_Sum((byte*)&meas_b.cond.cond.meas_l, sizeof(StructDll.MEAS_COND_G_A) - 4);
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetEvaCondition_I(int item, int value)
        {
            int rc;
            StructDll.C_7001_I_W eva_b = new StructDll.C_7001_I_W();

            Set_Head_L(&eva_b.head, 0x7001, sizeof(StructDll.C_7001_I_W));
            eva_b.mid.mode = 1; eva_b.mid.item = (byte)item; eva_b.value = (byte)value;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&eva_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetEvaCondition_G(StructDll.MEAS_EVA_G_A* value)
        {
            int rc;
            StructDll.C_7107_E_W eva_b = new StructDll.C_7107_E_W();

            Set_Head_L(&eva_b.head, 0x7107, sizeof(StructDll.C_7107_E_W));
            eva_b.mid.mode = 1; eva_b.mid.item = 1;
            eva_b.eva = *value;
            // Uses the same byte sum as the measurement setter, here over sizeof(MEAS_EVA_G_A) - 8
            // bytes starting at eva.eva.eva_tra.
            eva_b.sum = Get_Check_Sum((byte*)&eva_b.eva.eva.eva_tra, sizeof(StructDll.MEAS_EVA_G_A) - 8);
            if (Convert.ToBoolean(rc = WriteRead((byte*)&eva_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetEvaCondition_T(float value)
        {
            int rc;
            StructDll.C_7001_F eva_b = new StructDll.C_7001_F();

            Set_Head_L(&eva_b.head, 0x7001, sizeof(StructDll.C_7001_F));
            eva_b.mid.mode = 1; eva_b.mid.item = 6;
            eva_b.value = value;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&eva_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetParameter_E(int mode, int item)
        {
            int rc;
            StructDll.C_7102 para_b = new StructDll.C_7102();

            Set_Head_L(&para_b.head, 0x7102, sizeof(StructDll.C_7102));

            para_b.mid.mode = (byte)mode; para_b.mid.item = (byte)item;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetParameter_R(int value)
        {
            int rc;
            StructDll.C_7103_I para_b = new StructDll.C_7103_I();

            Set_Head_L(&para_b.head, 0x7103, sizeof(StructDll.C_7103_I));

            // Only type and item1 are set; mode stays 0 from the new struct.
            para_b.mid.type = 1; para_b.mid.item1 = (byte)value;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetParameter_J(int item, StructDll.MEAS_JUDGE* cond)
        {
            int rc;
            StructDll.C_7103_F para_b = new StructDll.C_7103_F();

            Set_Head_L(&para_b.head, 0x7103, sizeof(StructDll.C_7103_F));

            para_b.mid.mode = 1; para_b.mid.type = 1;
            // enable goes into item1, and the upper and lower limits are sent as floats, max
            // first.
            para_b.mid.item = (byte)item; para_b.mid.item1 = (byte)(*cond).enable;
            para_b.value1 = (float)(*cond).max; para_b.value2 = (float)(*cond).min;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetParameter_A(StructDll.MEAS_PARA_G_A* value)
        {
            int rc;
            StructDll.C_7107_P_W para_b = new StructDll.C_7107_P_W();

            Set_Head_L(&para_b.head, 0x7107, sizeof(StructDll.C_7107_P_W) - 4);

            para_b.mid.mode = 1; para_b.mid.item = 2;
            para_b.para = *value;
            // This checksum covers the whole parameter block.
            para_b.sum = Get_Check_Sum((byte*)&para_b.para, sizeof(StructDll.MEAS_PARA_G_A));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            return rc;
        }

        unsafe public int SJMeasStart()
        {
            int rc;
            StructDll.C_7010 meas_b = new StructDll.C_7010();

            Set_Head_L(&meas_b.head, 0x7010, sizeof(StructDll.C_7010));

            meas_b.mode = 2;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJGetMeasData_Clear()
        {
            int rc;
            StructDll.HEAD_L meas_b = new StructDll.HEAD_L();

            // The frame is only the header, so its size is sizeof(HEAD_L).
            Set_Head_L(&meas_b, 0x7030, sizeof(StructDll.HEAD_L));

            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetMeasData_Org_Clear(int no)
        {
            int rc;
            StructDll.C_W meas_b = new StructDll.C_W();

            // The header is filled by hand instead of with Set_Head_L. head1 gets the same id,
            // dummy and size, and the 'D', 'D' and 'W' codes go into head3 and head4; total
            // carries no.
            meas_b.head.head1.id = 0xff;
            meas_b.head.head1.dummy = 0x30;
            meas_b.head.head1.size = (Int16)sizeof(StructDll.C_W);
            meas_b.head.head3.mode = (int)'D';
            meas_b.head.head3.type = (int)'D';
            meas_b.head.head4.mode = (int)'W';
            meas_b.head.head4.total = no;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetMeasData_Org_Data(float[] data)
        {
            int rc;
            StructDll.C_W meas_b = new StructDll.C_W();

            meas_b.head.head1.id = 0xff;
            meas_b.head.head1.dummy = 0x30;
            meas_b.head.head1.size = (Int16)sizeof(StructDll.C_W);
            meas_b.head.head3.mode = (int)'D';
            meas_b.head.head3.type = (int)'D';
            meas_b.head.head4.mode = (int)'W';

            // Unlike the clear frame, type is 1 and no gives the count of floats, cut to Int16.
            meas_b.head.head4.type = 1;
            meas_b.head.head4.no = (Int16)data.Length;
            // Marshal.Copy writes data.Length floats into the fixed array with no size check
            // against it, so the caller must keep data within head4.data.
            Marshal.Copy(data, 0, (IntPtr)meas_b.head.head4.data, data.Length);

            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJGetMeasDate(StructDll.MEAS_DATE* date)
        {
            int rc;
            StructDll.C_2350_R meas_b = new StructDll.C_2350_R();

            Set_Head_L(&meas_b.head, 0x2350, sizeof(StructDll.C_2350_R));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            StructDll.A_2350_R* meas_a = (StructDll.A_2350_R*)GetData(false, &rc);

            *date = (*meas_a).date;

            return rc;
        }

        unsafe public int SJSetMeasDate(StructDll.MEAS_DATE* date)
        {
            int rc;
            StructDll.C_2350_W meas_b = new StructDll.C_2350_W();

            Set_Head_L(&meas_b.head, 0x2350, sizeof(StructDll.C_2350_W));

            // mode is 1 here; SJGetMeasDate sends the same command with mode left at 0.
            meas_b.mode = 0x0001;
            meas_b.date = *date;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJReCalc()
        {
            int rc;
            StructDll.HEAD_L meas_b = new StructDll.HEAD_L();

            Set_Head_L(&meas_b, 0x7020, sizeof(StructDll.HEAD_L));

            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJGotoHome()
        {
            int rc;
            StructDll.C_7022 meas_b = new StructDll.C_7022();

            Set_Head_L(&meas_b.head, 0x7022, sizeof(StructDll.C_7022));

            meas_b.mode = 2;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        /// <summary>
        /// Sends the frame to the selected link. With no link, -1 makes every caller return -1
        /// without reading a reply.
        /// </summary>
        unsafe private int WriteRead(byte* buff)
        {
            return
                m_if == (int)PORT.NON ? -1 :
                m_if == (int)PORT.RS ? m_rs.WriteRead(buff) :
                m_ble.WriteRead(buff);
        }

        /// <summary>
        /// Gives the length of the selected link's last reply, used where a reply's text runs to
        /// its end.
        /// </summary>
        private int GetDataNum()
        {
            if (m_if == (int)PORT.NON) return 0;
            return m_if == (int)PORT.RS ? m_rs.m_data_all.Length : m_ble.m_data_all.Length;
        }

        /// <summary>
        /// Decodes len bytes as ASCII, so bytes above 127 become '?'. Mode true stops at the first
        /// NUL; mode false drops NULs and goes on, e.g. bytes A, B, 0, C give AB or ABC.
        /// </summary>
        unsafe private string Get_Code(byte* code, int len, bool mode)
        {
            int i;
            StringBuilder sb = new StringBuilder();

            string code_buf = Encoding.ASCII.GetString(code, len);

            for (i = 0; i < code_buf.Length; i++)
            {
                string buf = code_buf.Substring(i, 1);
                if (buf == "\0")
                {
                    if (mode) break;
                    continue;
                }
                sb.Append(buf);
            }

            return sb.ToString();
        }

        /// <summary>
        /// id 255, dummy 0x30 and version 0x20 are the same for every request. size is cut to
        /// Int16, and the other header bytes stay as the caller zeroed them.
        /// </summary>
        unsafe private void Set_Head_L(StructDll.HEAD_L* head, int command, int size)
        {
            (*head).head1.id = 255;
            (*head).head1.dummy = 0x30;
            (*head).head1.size = (Int16)size;
            (*head).head2.version = 0x20;
            (*head).head2.command = (Int16)command;
        }

        /// <summary>
        /// Adds each byte as an unsigned value, e.g. 1, 2 and 255 give 258; the result is the full
        /// int sum.
        /// </summary>
        unsafe private int Get_Check_Sum(byte* pt, int len)
        {
            int i;
            int sum = 0;

            for (i = 0; i < len; i++)
            {
                sum += pt[i];
            }
            return sum;
        }

        /// <summary>受信バッファ (ヘッダー込み、最大フレーム長)、ゼロで始まる</summary>
        private static readonly IntPtr m_recv = Marshal.AllocHGlobal(0x10000);
        /// <summary>受信バッファに前回の応答が残るバイト数</summary>
        private static int m_recv_len = 0x10000;
        /// <summary>測定データの読み出し位置 (SJGetMeasData_No でクリア)</summary>
        private int m_meas_no = 0;

        /// <summary>
        /// Copies the last reply, header included, into a buffer that stays valid after the call
        /// and is zero past the reply, so a short reply reads as zeros. rc gets the reply's error
        /// byte; mode true reads the error of a HEAD_G reply.
        /// </summary>
        unsafe private byte* GetData(bool mode, int* rc)
        {
            // The returned pointer is the shared static buffer, so it holds this reply only until
            // the next GetData from any instance overwrites it.
            byte* p = (byte*)m_recv;
            byte[] data = m_if == (int)PORT.RS ? m_rs.m_data_all : m_if == (int)PORT.BLE ? m_ble.m_data_all : null;
            // Replies longer than the buffer are cut to 0x10000 bytes.
            int len = data == null ? 0 : Math.Min(data.Length, 0x10000);

            // Zeroes only the tail left by the previous reply, e.g. a 40-byte reply followed by a
            // 24-byte one clears bytes 24 to 39. The starting length of 0x10000 makes the first
            // call clear the whole buffer, which AllocHGlobal does not clear.
            for (int i = len; i < m_recv_len; i++) p[i] = 0;
            if (len > 0) Marshal.Copy(data, 0, m_recv, len);
            m_recv_len = len;

            *rc = mode ? (*(StructDll.HEAD_G*)p).head3.error : (*(StructDll.HEAD_L*)p).head2.error;
            return p;
        }

        /// <summary>ans のバイトごとの有無をビットマスクにする</summary>
        unsafe private int Get_Mask(byte* ans, int len)
        {
            int mask = 0;
            // Byte i sets bit i when it is nonzero, e.g. 1, 0, 3 gives 0b101 = 5.
            for (int i = 0; i < len; i++) if (ans[i] != 0) mask |= 1 << i;
            return mask;
        }

        unsafe public int SJGetUnitSw(int* value)
        {
            int rc;
            StructDll.C_0009 unit_b = new StructDll.C_0009();

            Set_Head_L(&unit_b.head, 0x0009, sizeof(StructDll.C_0009));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&unit_b)))
                return rc;

            StructDll.A_0009* unit_a = (StructDll.A_0009*)GetData(false, &rc);
            *value = (*unit_a).mid.ans;
            return rc;
        }

        unsafe public int SJGetStatus(int* value)
        {
            int meas;
            // Both status getters send the same 0x2440 request and drop the result they do not
            // need.
            return Get_Status(value, &meas);
        }

        unsafe public int SJGetMeasStartStatus(int* value)
        {
            int status;
            return Get_Status(&status, value);
        }

        /// <summary>0x2440 : the status word and the measurement-start state.</summary>
        unsafe private int Get_Status(int* value, int* meas)
        {
            int rc;
            StructDll.C_2440 stat_b = new StructDll.C_2440();

            Set_Head_L(&stat_b.head, 0x2440, sizeof(StructDll.C_2440));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&stat_b)))
                return rc;

            // The cast to ushort keeps the low 16 bits of ans, so value lies between 0 and 65535.
            StructDll.A_2440* stat_a = (StructDll.A_2440*)GetData(false, &rc);
            *value = (ushort)(*stat_a).ans;
            *meas = (*stat_a).meas;
            return rc;
        }

        unsafe public int SJGetOther(int mode, int* value)
        {
            int rc;
            StructDll.C_7024_25 other_b = new StructDll.C_7024_25();

            Set_Head_L(&other_b.head, 0x7024, sizeof(StructDll.C_7024_25));
            other_b.mode = (byte)mode;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&other_b)))
                return rc;

            StructDll.A_7024_25* other_a = (StructDll.A_7024_25*)GetData(false, &rc);
            *value = (*other_a).value;
            return rc;
        }

        /// <summary>
        /// Mode 2 reads; type 1 asks for the options of item, one byte each, returned as a mask.
        /// </summary>
        unsafe public int SJGetMeasCondition_B(int item, int* value)
        {
            int rc;
            StructDll.C_7002_R meas_b = new StructDll.C_7002_R();

            Set_Head_L(&meas_b.head, 0x7002, sizeof(StructDll.C_7002_R));
            meas_b.mid.mode = 2; meas_b.mid.type = 1; meas_b.mid.item = (byte)item;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            // Only A_7002_B_ANS answer bytes go into the mask.
            StructDll.A_7002_B* meas_a = (StructDll.A_7002_B*)GetData(false, &rc);
            *value = Get_Mask((*meas_a).ans, StructDll.A_7002_B_ANS);
            return rc;
        }

        /// <summary>
        /// GET_EVA_BIND gives the number of options of each item; -1 (Any length) has none.
        /// </summary>
        unsafe public int SJGetEvaCondition_B(int item, int* value)
        {
            int rc;
            StructDll.C_7001_I_R eva_b = new StructDll.C_7001_I_R();

            Set_Head_L(&eva_b.head, 0x7001, sizeof(StructDll.C_7001_I_R));
            eva_b.mid.mode = 2; eva_b.mid.type = 1; eva_b.mid.item = (byte)item;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&eva_b)))
                return rc;

            // The count is clamped to 0 through A_7001_B_ANS, so item 6 with -1 gives a mask of 0,
            // and item 5 reads up to 11 bytes.
            StructDll.A_7001_B* eva_a = (StructDll.A_7001_B*)GetData(false, &rc);
            *value = Get_Mask((*eva_a).ans, Math.Max(0, Math.Min(GET_EVA_BIND[item], StructDll.A_7001_B_ANS)));
            return rc;
        }

        unsafe public int SJGetParameter_I(byte* value)
        {
            int rc;
            StructDll.C_7102 para_b = new StructDll.C_7102();

            Set_Head_L(&para_b.head, 0x7102, sizeof(StructDll.C_7102));
            para_b.mid.mode = 2;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            StructDll.A_7102* para_a = (StructDll.A_7102*)GetData(false, &rc);
            // value must have room for 58 bytes. A reply shorter than that yields zeros past its
            // end, because GetData clears the buffer.
            for (int i = 0; i < 58; i++) value[i] = (*para_a).value[i];
            return rc;
        }

        /// <summary>
        /// The result text of parameter item[0] follows the 12-byte head up to the reply's end.
        /// </summary>
        unsafe public int SJGetParaResult_R(int* item, CSTRING str)
        {
            int rc;
            StructDll.C_7003 res_b = new StructDll.C_7003();

            Set_Head_L(&res_b.head, 0x7003, sizeof(StructDll.C_7003));
            res_b.mid.mode = 2; res_b.mid.type = 0; res_b.mid.item = (byte)item[0];
            if (Convert.ToBoolean(rc = WriteRead((byte*)&res_b)))
                return rc;

            byte* res_a = GetData(false, &rc);
            // Mode true stops at the first NUL, and a reply of 12 bytes or fewer gives an empty
            // string.
            str.str = Get_Code(res_a + 12, Math.Max(0, GetDataNum() - 12), true);
            return rc;
        }

        unsafe public int SJGetParaResult_J(int* item, int* ans)
        {
            int rc;
            StructDll.C_7003 res_b = new StructDll.C_7003();

            Set_Head_L(&res_b.head, 0x7003, sizeof(StructDll.C_7003));
            res_b.mid.mode = 2; res_b.mid.type = 1; res_b.mid.item = (byte)item[0];
            if (Convert.ToBoolean(rc = WriteRead((byte*)&res_b)))
                return rc;

            StructDll.A_7003_J* res_a = (StructDll.A_7003_J*)GetData(false, &rc);
            *ans = (*res_a).ans;
            return rc;
        }

        unsafe public int SJGetParameter_B(int* value)
        {
            int rc;
            StructDll.C_7103_I para_b = new StructDll.C_7103_I();

            Set_Head_L(&para_b.head, 0x7103, sizeof(StructDll.C_7103_I));
            // With mode 2, type 0 reads the option bytes here, while type 1 in SJGetParameter_T
            // reads the limits of one item.
            para_b.mid.mode = 2; para_b.mid.type = 0;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            StructDll.A_7103_I* para_a = (StructDll.A_7103_I*)GetData(false, &rc);
            *value = Get_Mask((*para_a).ans, StructDll.A_7103_B_ANS);
            return rc;
        }

        /// <summary>value[0] gets the upper and value[1] the lower limit of item.</summary>
        unsafe public int SJGetParameter_T(int item, float* value)
        {
            int rc;
            StructDll.C_7103_I para_b = new StructDll.C_7103_I();

            Set_Head_L(&para_b.head, 0x7103, sizeof(StructDll.C_7103_I));
            para_b.mid.mode = 2; para_b.mid.type = 1; para_b.mid.item = (byte)item;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            StructDll.A_7103_T* para_a = (StructDll.A_7103_T*)GetData(false, &rc);
            value[0] = (*para_a).ans[0]; value[1] = (*para_a).ans[1];
            return rc;
        }

        /// <summary>C_7006 mode: 1 files in folder item, 2 folder names, 3 one file name.</summary>
        unsafe public int SJGetMemCardList_No(int mode, int item, int* value)
        {
            int rc;
            StructDll.C_7006 card_b = new StructDll.C_7006();

            Set_Head_L(&card_b.head, 0x7006, sizeof(StructDll.C_7006));
            card_b.mid.mode = (byte)mode; card_b.mid.item = (byte)item;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&card_b)))
                return rc;

            StructDll.A_7006_N* card_a = (StructDll.A_7006_N*)GetData(false, &rc);
            *value = (*card_a).ans;
            return rc;
        }

        /// <summary>Folder names, each in a slot of A_7006_FO_CODE_1 bytes, joined by NUL.</summary>
        unsafe public int SJGetMemCardList_Folder(CSTRING str)
        {
            int rc;
            StructDll.C_7006 card_b = new StructDll.C_7006();

            Set_Head_L(&card_b.head, 0x7006, sizeof(StructDll.C_7006));
            card_b.mid.mode = 2;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&card_b)))
                return rc;

            StructDll.A_7006_FO* card_a = (StructDll.A_7006_FO*)GetData(false, &rc);
            StringBuilder sb = new StringBuilder();
            // Stops at the first empty slot and puts a NUL only between names, e.g. slots A, B and
            // an empty one give A, NUL, B.
            for (int i = 0; i < StructDll.A_7006_FO_CODE_2; i++)
            {
                string name = Get_Code((*card_a).code + i * StructDll.A_7006_FO_CODE_1, StructDll.A_7006_FO_CODE_1, true);
                if (name.Length == 0) break;
                if (i > 0) sb.Append("\0");
                sb.Append(name);
            }
            str.str = sb.ToString();
            return rc;
        }

        /// <summary>item[0] is the file number, item[1] the folder number.</summary>
        unsafe public int SJGetMemCardList_File(int* item, CSTRING str)
        {
            int rc;
            StructDll.C_7006 card_b = new StructDll.C_7006();

            Set_Head_L(&card_b.head, 0x7006, sizeof(StructDll.C_7006));
            // The file number takes the 16-bit item1 field and the folder number the byte item.
            card_b.mid.mode = 3; card_b.mid.item = (byte)item[1]; card_b.mid.item1 = (short)item[0];
            if (Convert.ToBoolean(rc = WriteRead((byte*)&card_b)))
                return rc;

            StructDll.A_7006_FI* card_a = (StructDll.A_7006_FI*)GetData(false, &rc);
            str.str = Get_Code((*card_a).code, StructDll.A_7006_FI_CODE, true);
            return rc;
        }

        /// <summary>
        /// Request for a memory-card file: phase (0 size, 3 first chunk, 1/2 next chunks), part
        /// (C_7007_MODE_R/C/D), folder and file name.
        /// </summary>
        unsafe private void Set_Card_Data(StructDll.C_7007* card_b, int phase, int mode, int item, string str)
        {
            Set_Head_L(&(*card_b).head, 0x7007, sizeof(StructDll.C_7007));
            (*card_b).mid.mode = (byte)phase; (*card_b).mid.item = (byte)mode; (*card_b).item = (byte)item;
            // A null name is sent as empty, and non-ASCII characters become '?'.
            byte[] code = Encoding.ASCII.GetBytes(str ?? "");
            // At most C_7007_CODE - 1 bytes are copied, so the last byte of the zeroed code field
            // stays NUL as a terminator.
            for (int i = 0; i < code.Length && i < StructDll.C_7007_CODE - 1; i++) (*card_b).code[i] = code[i];
        }

        unsafe public int GetMemCardData_No(int mode, int item, string str, int* value)
        {
            int rc;
            StructDll.C_7007 card_b = new StructDll.C_7007();

            Set_Card_Data(&card_b, 0, mode, item, str);
            if (Convert.ToBoolean(rc = WriteRead((byte*)&card_b)))
                return rc;

            StructDll.A_7007_N* card_a = (StructDll.A_7007_N*)GetData(false, &rc);
            *value = (*card_a).ans;
            return rc;
        }

        /// <summary>The next chunk of the result text; its byte count goes to len.</summary>
        unsafe public int GetMemCardData_Res(int phase, int item, string str, int* len, CSTRING str1)
        {
            int rc;
            StructDll.C_7007 card_b = new StructDll.C_7007();

            Set_Card_Data(&card_b, phase, StructDll.C_7007_MODE_R, item, str);
            if (Convert.ToBoolean(rc = WriteRead((byte*)&card_b)))
                return rc;

            // ans is clamped to 0 through A_7007_CODE, so a negative count gives an empty chunk.
            // Mode false keeps any text after NUL bytes and drops the NULs.
            StructDll.A_7007_D* card_a = (StructDll.A_7007_D*)GetData(false, &rc);
            *len = Math.Max(0, Math.Min((*card_a).ans, StructDll.A_7007_CODE));
            str1.str = Get_Code((*card_a).code1, *len, false);
            return rc;
        }

        /// <summary>The next chunk of part mode of the file; its byte count goes to len.</summary>
        unsafe public int GetMemCardData_Data(int phase, int mode, int item, string str, int* len, byte* value)
        {
            int rc;
            StructDll.C_7007 card_b = new StructDll.C_7007();

            Set_Card_Data(&card_b, phase, mode, item, str);
            if (Convert.ToBoolean(rc = WriteRead((byte*)&card_b)))
                return rc;

            StructDll.A_7007_D* card_a = (StructDll.A_7007_D*)GetData(false, &rc);
            *len = Math.Max(0, Math.Min((*card_a).ans, StructDll.A_7007_CODE));
            // value must hold A_7007_CODE bytes, the largest count len can take.
            for (int i = 0; i < *len; i++) value[i] = (*card_a).code1[i];
            return rc;
        }

        /// <summary>Count of floats of one data set; the next SJGetMeasData_Data starts at 0.</summary>
        unsafe public int SJGetMeasData_No(int mode, int item, int* value)
        {
            int rc;
            StructDll.C_7004_05 data_b = new StructDll.C_7004_05();

            Set_Head_L(&data_b.head, MODE_7004_7005[mode], sizeof(StructDll.C_7004_05));
            data_b.mid.mode = 0; data_b.mid.item = (byte)item;
            // The position is reset before sending, so even a failed count request restarts the
            // read at 0.
            m_meas_no = 0;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&data_b)))
                return rc;

            StructDll.A_7004_05_N* data_a = (StructDll.A_7004_05_N*)GetData(false, &rc);
            *value = (*data_a).ans;
            return rc;
        }

        /// <summary>The next chunk (at most A_7004_05_D_CODE floats) from the read position.</summary>
        unsafe public int SJGetMeasData_Data(int mode, int item, float* value, int* len)
        {
            int rc;
            StructDll.C_7004_05 data_b = new StructDll.C_7004_05();

            Set_Head_L(&data_b.head, MODE_7004_7005[mode], sizeof(StructDll.C_7004_05));
            // no asks from the current position, e.g. after two chunks of 100 floats the next
            // request starts at 200.
            data_b.mid.mode = 1; data_b.mid.item = (byte)item; data_b.no = m_meas_no;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&data_b)))
                return rc;

            StructDll.A_7004_05_D* data_a = (StructDll.A_7004_05_D*)GetData(false, &rc);
            *len = Math.Max(0, Math.Min((*data_a).ans, StructDll.A_7004_05_D_CODE));
            // value must hold A_7004_05_D_CODE floats.
            for (int i = 0; i < *len; i++) value[i] = (*data_a).value[i];
            // The position advances only when WriteRead succeeded, so after a failed send the next
            // call asks for the same chunk again.
            m_meas_no += *len;
            return rc;
        }

        /// <summary>
        /// The next original values after SJGetMeasData_Clear, at most MEAS_ORG_MAX; len below 0
        /// ends the data.
        /// </summary>
        unsafe public int SJGetMeasData_Org(float* value, int* len, bool mode)
        {
            int rc;
            StructDll.C_2340 org_b = new StructDll.C_2340();

            Set_Head_L(&org_b.head, 0x2340, sizeof(StructDll.C_2340));
            org_b.req = mode ? 1 : 0;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&org_b)))
                return rc;

            // len is capped at MEAS_ORG_MAX but not raised to 0, so a negative len from the reply
            // reaches the caller, and the copy loop copies nothing.
            StructDll.A_2340* org_a = (StructDll.A_2340*)GetData(false, &rc);
            *len = Math.Min((*org_a).len, StructDll.MEAS_ORG_MAX);
            for (int i = 0; i < *len; i++) value[i] = (*org_a).value[i];
            return rc;
        }

        unsafe public int SJGetCodeSerial(CSTRING code, CSTRING serial)
        {
            int rc;
            StructDll.C_0011 code_b = new StructDll.C_0011();

            Set_Head_L(&code_b.head, 0x0011, sizeof(StructDll.C_0011));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&code_b)))
                return rc;

            StructDll.A_8011* code_a = (StructDll.A_8011*)GetData(false, &rc);
            // Both fields are cut at their first NUL.
            code.str = Get_Code((*code_a).code, StructDll.A_8011_CODE, true);
            serial.str = Get_Code((*code_a).serial, StructDll.A_8011_SERIAL, true);
            return rc;
        }

        unsafe public int SJGetCode(CSTRING str)
        {
            // Reuses the 0x0011 request and drops the serial into a throwaway CSTRING.
            CSTRING serial = new CSTRING();

            return SJGetCodeSerial(str, serial);
        }

        unsafe public int SJGetWirelessId(CSTRING str)
        {
            int rc;
            StructDll.C_7050 id_b = new StructDll.C_7050();

            Set_Head_L(&id_b.head, 0x7050, sizeof(StructDll.C_7050));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&id_b)))
                return rc;

            StructDll.A_F050* id_a = (StructDll.A_F050*)GetData(false, &rc);
            str.str = Get_Code((*id_a).code, StructDll.A_F050_CODE, true);
            return rc;
        }
    }
}
