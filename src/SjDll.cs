using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SJ_FreeSoft_Main
{
    public partial class SjDll
    {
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
        private int[] GET_EVA_BIND = { 8, 8, 8, 8, 8, 11, -1, 11, 11 };
        private const int ILLEGAL_DATA = 30;

        /// <summary>
        /// A port of -1 selects no interface, 0 selects BLE, and any other value selects serial.
        /// The serial port is stored zero-based, so 3 becomes 2.
        /// </summary>
        unsafe public void SJSetPort(int port)
        {
            m_if = port == (-1) ? (int)PORT.NON : Convert.ToBoolean(port) ? (int)PORT.RS : (int)PORT.BLE;

            if (m_if != (int)PORT.RS) return;

            m_rs.m_port = port - 1;
        }

        /// <summary>
        /// Returns -1 while no interface is selected. SJClose and WriteRead follow the same rule.
        /// </summary>
        unsafe public int SJOpen(bool* status, bool* connect)
        {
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

        /// <summary>
        /// Every getter follows one pattern. A nonzero rc from WriteRead returns before any reply
        /// is read; otherwise the reply from GetData is cast to the layout the command expects.
        /// </summary>
        unsafe public int SJGetMeasCondition_G(StructDll.MEAS_COND_G_A* value)
        {
            int rc;
            StructDll.C_7107_R meas_b = new StructDll.C_7107_R();

            Set_Head_L(&meas_b.head, 0x7107, sizeof(StructDll.C_7107_R));
            meas_b.mid.mode = 0; meas_b.mid.item = 0;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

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

            // After the copy, each index above its limit is replaced by 0, so a stand of 9 becomes
            // 0. The limits are stand 8, curve 6, filter 4, front 2, cutoffs 5, cutoffc 6, inter
            // 20 and motif_a 5.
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

            Set_Head_L(&eva_b.head, 0x7001, sizeof(StructDll.C_7001_I_R));
            // Mode 2 reads item 6, and SJSetEvaCondition_T writes the same item with mode 1.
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

        /// <summary>
        /// Item and value are narrowed to byte, so values above 255 wrap; 300 is sent as 44.
        /// </summary>
        unsafe public int SJSetMeasCondition_I(int item, int value)
        {
            int rc;
            StructDll.C_7002_W meas_b = new StructDll.C_7002_W();

            Set_Head_L(&meas_b.head, 0x7002, sizeof(StructDll.C_7002_W));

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
            // The checksum starts at meas_l and covers the struct size less 4 bytes. It must be
            // computed after cond is copied in.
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
            // Here the checksum starts at eva_tra and skips 8 bytes of the struct.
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
            para_b.mid.item = (byte)item; para_b.mid.item1 = (byte)(*cond).enable;
            // The limits are narrowed to float, so the instrument receives float precision.
            para_b.value1 = (float)(*cond).max; para_b.value2 = (float)(*cond).min;
            if (Convert.ToBoolean(rc = WriteRead((byte*)&para_b)))
                return rc;

            return rc;
        }

        unsafe public int SJSetParameter_A(StructDll.MEAS_PARA_G_A* value)
        {
            int rc;
            StructDll.C_7107_P_W para_b = new StructDll.C_7107_P_W();

            // The header size here is the packet size less 4, unlike the other setters. The
            // checksum covers the whole parameter struct.
            Set_Head_L(&para_b.head, 0x7107, sizeof(StructDll.C_7107_P_W) - 4);

            para_b.mid.mode = 1; para_b.mid.item = 2;
            para_b.para = *value;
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

            Set_Head_L(&meas_b, 0x7030, sizeof(StructDll.HEAD_L));

            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        /// <summary>
        /// The header is built by hand rather than with Set_Head_L, so version and command stay
        /// zero. head3 and head4 carry 'D', 'D' and 'W', and total carries no.
        /// </summary>
        unsafe public int SJSetMeasData_Org_Clear(int no)
        {
            int rc;
            StructDll.C_W meas_b = new StructDll.C_W();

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

        /// <summary>
        /// The element count is narrowed to Int16 and the floats are copied into the fixed buffer
        /// head4.data. The caller must keep data within that buffer's capacity.
        /// </summary>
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

            meas_b.head.head4.type = 1;
            meas_b.head.head4.no = (Int16)data.Length;
            Marshal.Copy(data, 0, (IntPtr)meas_b.head.head4.data, data.Length);

            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            return rc;
        }

        unsafe public int SJGetMeasDate(StructDll.MEAS_DATE* datee)
        {
            int rc;
            StructDll.C_2350_R meas_b = new StructDll.C_2350_R();

            Set_Head_L(&meas_b.head, 0x2350, sizeof(StructDll.C_2350_R));
            if (Convert.ToBoolean(rc = WriteRead((byte*)&meas_b)))
                return rc;

            StructDll.A_2350_R* meas_a = (StructDll.A_2350_R*)GetData(false, &rc);

            *datee = (*meas_a).datee;

            return rc;
        }

        unsafe public int SJSetMeasDate(StructDll.MEAS_DATE* datee)
        {
            int rc;
            StructDll.C_2350_W meas_b = new StructDll.C_2350_W();

            Set_Head_L(&meas_b.head, 0x2350, sizeof(StructDll.C_2350_W));

            meas_b.mode = 0x0001;
            meas_b.datee = *datee;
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
        /// All commands go through here, so a change of interface with SJSetPort takes effect on
        /// the next call.
        /// </summary>
        unsafe private int WriteRead(byte* buff)
        {
            return
                m_if == (int)PORT.NON ? -1 :
                m_if == (int)PORT.RS ? m_rs.WriteRead(buff) :
                m_ble.WriteRead(buff);
        }

        /// <summary>
        /// Returns 0 while no interface is selected.
        /// </summary>
        private int GetDataNum()
        {
            if (m_if == (int)PORT.NON) return 0;
            return m_if == (int)PORT.RS ? m_rs.m_data_all.Length : m_ble.m_data_all.Length;
        }

        /// <summary>
        /// When mode is true, reading stops at the first NUL, as in a C string. When false, NULs
        /// are dropped and later characters kept, so "AB\0C" gives "AB" or "ABC".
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
        /// This is the header every command packet shares. Size is the byte count of the whole
        /// packet, and command selects the instrument function.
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
        /// A plain byte sum in an int that is never folded to a byte, so 0xFF and 0x02 give 257.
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
    }
}
