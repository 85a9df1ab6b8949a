/*
 * Keeps per-port state in three named memory-mapped blocks, Base, Status and Action, which another
 * process can open under the same names. Start creates or opens all three, each sized for
 * CHANEL_NO records, and must run before any port method; Fin disposes them. Each port number
 * selects one record at offset port times the record size, and every port method returns at once
 * for port -1. Open_Port fills the Base record and Close_Port zeroes all three records.
 * Write_Status edits the Status record, and Read_Action and Clear_Action read and clear bits of
 * the Action record.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.MemoryMappedFiles;

namespace SJ_FreeSoft_Main
{
    public class Share
    {
        public enum TYPE_STATUS
        {
            APP,
            PROGRESS,
            FUNC,
            WAIT,
        };
        public enum STATUS
        {
            SJ,
            APP
        }
        public enum ACTION
        {
            MEAS,
        }
        private enum TYPE
        {
            BASE,
            STATUS,
            ACTION,
            TOTAL
        }
        private struct Data_Base
        {
            public bool connect;
            /// <summary>
            /// The port name is kept as zero-terminated chars, because Open_Port fills at most 259
            /// of the 260 and the new struct leaves the rest zero.
            /// </summary>
            public unsafe fixed char name[260];
        }
        private struct Data_Status
        {
            public int app;
            public int sj;
        }
        private struct Data_Action
        {
            public int action;
        }

        private string GUID = "SJ_FreeSoft_A636BA10-B49D-4EC7-A184-BCBA86F120F4_";
        private string[] UNIQ = { "Base", "Status", "Action" };
        private UInt32[] DATA_LEN = {
            (UInt32)Marshal.SizeOf(typeof(Data_Base)),
            (UInt32)Marshal.SizeOf(typeof(Data_Status)),
            (UInt32)Marshal.SizeOf(typeof(Data_Action))
        };
        private unsafe int[] SIZE =
        {
            sizeof(Data_Base),
            sizeof(Data_Status),
            sizeof(Data_Action)
        };
        private MemoryMappedFile[] m_memoryMappedFile = new MemoryMappedFile[(int)TYPE.TOTAL];
        private MemoryMappedViewAccessor[] m_accessor = new MemoryMappedViewAccessor[(int)TYPE.TOTAL];

        private const int CHANEL_NO = 128;
        private const int BUF_LEN_FILE_PATH = 260;

        unsafe public void Start()
        {
            for (int i = 0; i < (int)TYPE.TOTAL; i++)
            {
                // Each block is created if missing, or opened if another process already made it,
                // with room for CHANEL_NO records of DATA_LEN bytes.
                m_memoryMappedFile[i] = MemoryMappedFile.CreateOrOpen(GUID + UNIQ[i], DATA_LEN[i] * CHANEL_NO);
                m_accessor[i] = m_memoryMappedFile[i].CreateViewAccessor();
            }
        }

        unsafe public void Fin()
        {
            for (int i = 0; i < (int)TYPE.TOTAL; i++) { m_accessor[i].Dispose(); m_memoryMappedFile[i].Dispose(); }
        }

        unsafe public void Open_Port(int port)
        {
            if (port == -1) return;

            Data_Base base_b = new Data_Base();
            base_b.connect = true;
            // Port 0 is named Bluetooth and any other port is named COM plus its number, e.g. 3
            // gives COM3.
            string name = port == 0 ? "Bluetooth" : "COM" + port;
            for (int i = 0; i < name.Length && i < BUF_LEN_FILE_PATH - 1; i++) base_b.name[i] = name[i];
            m_accessor[(int)TYPE.BASE].Write<Data_Base>(port * SIZE[(int)TYPE.BASE], ref base_b);
        }

        unsafe public void Close_Port(int port)
        {
            if (port == -1) return;

            Data_Base base_b = new Data_Base();
            // Writing default structs clears connect, the name, both status words and the action
            // bits of this port.
            m_accessor[(int)TYPE.BASE].Write<Data_Base>(port * SIZE[(int)TYPE.BASE], ref base_b);

            Data_Status status_b = new Data_Status();
            m_accessor[(int)TYPE.STATUS].Write<Data_Status>(port * SIZE[(int)TYPE.STATUS], ref status_b);

            Data_Action action_b = new Data_Action();
            m_accessor[(int)TYPE.ACTION].Write<Data_Action>(port * SIZE[(int)TYPE.ACTION], ref action_b);
        }

        unsafe public void Write_Status(int port, int status, bool mode, int type)
        {
            if (port == -1) return;

            Data_Status base_b = new Data_Status();
            m_accessor[(int)TYPE.STATUS].Read<Data_Status>(port * SIZE[(int)TYPE.STATUS], out base_b);
            // The record is read, changed and written back. APP replaces the whole sj value,
            // PROGRESS sets or clears one bit of app, and FUNC or WAIT write the record back
            // unchanged.
            switch (type)
            {
                case (int)TYPE_STATUS.APP:
                    base_b.sj = status;
                    break;
                case (int)TYPE_STATUS.PROGRESS:
                    // status is a bit index; e.g. status 3 with mode true sets the bit worth 8,
                    // and with mode false clears it while keeping the other bits.
                    int bit = 1 << status;
                    if (mode) base_b.app |= bit;
                    else base_b.app &= ~bit;
                    break;
            }
            m_accessor[(int)TYPE.STATUS].Write<Data_Status>(port * SIZE[(int)TYPE.STATUS], ref base_b);
        }

        unsafe public int Read_Action(int port)
        {
            if (port == -1) return 0;

            Data_Action base_b = new Data_Action();
            m_accessor[(int)TYPE.ACTION].Read<Data_Action>(port * SIZE[(int)TYPE.ACTION], out base_b);
            // Returns the whole bit set; port -1 reads as no bits.
            return base_b.action;
        }

        unsafe public void Clear_Action(int port, int action)
        {
            if (port == -1) return;

            Data_Action act_b = new Data_Action();
            m_accessor[(int)TYPE.ACTION].Read<Data_Action>(port * SIZE[(int)TYPE.ACTION], out act_b);
            // Only the bit numbered action is cleared, e.g. action 0 turns 0b11 into 0b10.
            act_b.action &= ~(1 << action);
            m_accessor[(int)TYPE.ACTION].Write<Data_Action>(port * SIZE[(int)TYPE.ACTION], ref act_b);
        }
    }
}
