// Stand-in for the surface-roughness instrument, for machines without one. Given a request frame
// (FF 30 <size:2> 20 00 <command:2>), it answers with the reply frame SjDll expects: the same head
// with command | 0x8000, the reply layout of StructDll, and error 30 for an unknown command. It keeps
// what is written (conditions, parameters, judging, date, original data) and hands it back; it has
// all 58 parameters; a measurement start traces new original data and moves the status through
// measuring and calculating to done; a measurement or a recalculation works out the profile, its
// ADC/BAC and the result texts ("name;value;unit") from the original data it holds; its memory
// card holds one folder with two files (result text, .rcb conditions and .sja original data, in
// the layout the memory panel reads).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SJ_FreeSoft_Main.Stubs
{
    public class Instrument
    {
        /// <summary>Status bits (STATUS_NO order).</summary>
        public const int MEASURING = 1 << 2, CALCULATION = 1 << 3, AXIS_MOVING = 1 << 4;
        public const int ILLEGAL_DATA = 30;
        private const int PARA_SIZE = 1888, PARA_UP = 92, PARA_DOWN = 324, PARA_RULE = 556, PARA_JUDGE = 557, PARA_ENABLE = 616;
        private static readonly int[] EVA_OFFSET = { 32, 33, 34, 37, 36, 38, -1, 35, 39 };
        private static readonly int[] COND_OFFSET = { 12, 14 };
        private static readonly int[] EVA_OPTIONS = { 8, 6, 4, 5, 4, 11, 0, 2, 4 };

        public readonly byte[] Cond = new byte[16];
        public readonly byte[] Eva = new byte[44];
        public readonly byte[] Para = new byte[PARA_SIZE];
        public readonly byte[] Date = new byte[20];
        public readonly List<float> Org = new List<float>();
        public readonly int[] Other = { 1, 0, 0 };
        public float TraverseMin = 0.1f, TraverseMax = 16f;
        public int Status, UnitSw;
        public string Code = "SJ-STUB", Serial = "000001", WirelessId = "BT-000001";

        private readonly List<byte> m_input = new List<byte>();
        private readonly Dictionary<int, float[]> m_data = new Dictionary<int, float[]>();
        private readonly string[] m_result = new string[58];
        private readonly byte[] m_judge = new byte[58];
        private readonly List<KeyValuePair<string, List<KeyValuePair<string, byte[][]>>>> m_card =
            new List<KeyValuePair<string, List<KeyValuePair<string, byte[][]>>>>();
        private int m_org_pos, m_steps, m_card_pos;

        public Instrument()
        {
            var files = new List<KeyValuePair<string, byte[][]>>();
            for (int f = 1; f <= 2; f++)
            {
                byte[] res = Encoding.ASCII.GetBytes("Mode;ALL\nPitch;0.5;um\nSpeed;0.5;mm/s\n// CalcResult\nRa;" + (0.1 * f).ToString("0.000", CultureInfo.InvariantCulture)
                    + ";um\n// CalcData\nX;Z\num;um\n0.1\n0.2\n// ADCData\n10\n// BACData\n50\n// R-Motif Data\n");
                byte[] rcb = new byte[1948]; Encoding.ASCII.GetBytes("MECD").CopyTo(rcb, 0);
                byte[] sja = new byte[75048]; Encoding.ASCII.GetBytes("MEDT").CopyTo(sja, 0);
                for (int i = 0; i < 3; i++) PutF(sja, 12 + i * 4, 0.1f * (i + 1));   // data
                Put16(sja, 60020, 3);                                                  // no
                files.Add(new KeyValuePair<string, byte[][]>("FILE-" + f, new[] { res, rcb, sja }));
            }
            m_card.Add(new KeyValuePair<string, List<KeyValuePair<string, byte[][]>>>("FOL-1", files));
        }

        /// <summary>Takes received bytes and returns the replies of the frames they complete.</summary>
        public List<byte[]> Feed(byte[] bytes, int count)
        {
            var replies = new List<byte[]>();
            for (int i = 0; i < count; i++) m_input.Add(bytes[i]);
            while (m_input.Count >= 4)
            {
                int size = m_input[2] | (m_input[3] << 8);
                if (size < 4) { m_input.Clear(); break; }
                if (m_input.Count < size) break;
                byte[] frame = m_input.GetRange(0, size).ToArray();
                m_input.RemoveRange(0, size);
                replies.Add(Reply(frame));
            }
            return replies;
        }

        public byte[] Reply(byte[] f)
        {
            if (f.Length >= 20 && f[4] == 0 && f[5] == 'D' && f[10] == 'D' && f[12] == 'W') return Org_Write(f);
            int cmd = f.Length >= 8 ? (ushort)BitConverter.ToInt16(f, 6) : -1;
            int mode = f.Length > 8 ? f[8] : 0;
            switch (cmd)
            {
                case 0x0009: { var r = Head(cmd, 10); r[8] = (byte)mode; r[9] = (byte)UnitSw; return r; }
                case 0x0011: { var r = Head(cmd, 46); Put(r, 12, Code, 13); Put(r, 25, Serial, 21); return r; }
                case 0x2340: return Org_Read(cmd);
                case 0x2350:
                    if (BitConverter.ToInt16(f, 8) == 1) { Array.Copy(f, 10, Date, 0, 20); return Head(cmd, 8); }
                    { var r = Head(cmd, 30); Array.Copy(Date, 0, r, 10, 20); return r; }
                case 0x2440: { var r = Head(cmd, 12); Put16(r, 8, Status); r[10] = (byte)(Status & MEASURING); Step(); return r; }
                case 0x7001: return Eva_Item(cmd, f);
                case 0x7002: return Cond_Item(cmd, f);
                case 0x7003: return Result(cmd, f[9], f[10]);
                case 0x7004: case 0x7005: return Data(cmd, f);
                case 0x7006: return Card_List(cmd, f);
                case 0x7007: return Card_Data(cmd, f);
                case 0x7010: Measure(); return Head(cmd, 8);
                case 0x7020: Calculate(); Status |= CALCULATION; m_steps = 1; return Head(cmd, 8);
                case 0x7022: Status |= AXIS_MOVING; m_steps = 1; return Head(cmd, 8);
                case 0x7024: { var r = Head(cmd, 10); r[8] = (byte)mode; r[9] = (byte)(mode < Other.Length ? Other[mode] : 0); return r; }
                case 0x7030: m_org_pos = 0; return Head(cmd, 8);
                case 0x7050: { var r = Head(cmd, 20); Put(r, 9, WirelessId, 10); return r; }
                case 0x7102: return Enable(cmd, f);
                case 0x7103: return Judge(cmd, f);
                case 0x7107: return All(cmd, f);
            }
            var e = Head(cmd < 0 ? 0xFFFF : cmd, 8);
            e[5] = ILLEGAL_DATA;
            return e;
        }

        private static byte[] Head(int cmd, int size)
        {
            var r = new byte[size];
            r[0] = 0xFF; r[1] = 0x30; Put16(r, 2, size); r[4] = 0x20; Put16(r, 6, cmd | 0x8000);
            return r;
        }

        private static void Put16(byte[] r, int at, int v) { r[at] = (byte)v; r[at + 1] = (byte)(v >> 8); }
        private static void Put32(byte[] r, int at, int v) { BitConverter.GetBytes(v).CopyTo(r, at); }
        private static void PutF(byte[] r, int at, float v) { BitConverter.GetBytes(v).CopyTo(r, at); }

        private static void Put(byte[] r, int at, string text, int max)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            Array.Copy(b, 0, r, at, Math.Min(b.Length, max - 1));
        }

        /// <summary>Each status read moves a running action on by one step.</summary>
        private void Step()
        {
            if (Status == 0 || --m_steps > 0) return;
            if ((Status & MEASURING) != 0) { Status = CALCULATION; m_steps = 1; }
            else Status = 0;
        }

        /// <summary>
        /// Starts a measurement: traces new original data (1,200 points of a sine), works out the
        /// profile and results from it (Calculate) and dates it.
        /// </summary>
        private void Measure()
        {
            Org.Clear();
            for (int i = 0; i < 1200; i++) Org.Add((float)Math.Sin(i * 0.05));
            Calculate();
            Array.Clear(Date, 0, Date.Length);
            Encoding.ASCII.GetBytes(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)).CopyTo(Date, 0);
            Status = MEASURING; m_steps = 2;
        }

        /// <summary>
        /// From the original data held: the profile (the data about its mean line), its ADC (the
        /// share of points in each of 50 height classes) and BAC (the share at or above each class,
        /// from the top), and the results: P1 is the mean deviation (Ra), Pn n times it, each judged
        /// against the limits kept.
        /// </summary>
        private void Calculate()
        {
            float mean = Org.Count == 0 ? 0 : Org.Average();
            float[] eva = Org.Select(v => v - mean).ToArray(), adc = new float[50], bac = new float[50];
            float min = eva.Length == 0 ? 0 : eva.Min(), span = eva.Length == 0 ? 0 : eva.Max() - min, sum = 0;
            foreach (float v in eva) adc[span > 0 ? Math.Min(49, (int)((v - min) / span * 50)) : 0] += 1f / eva.Length;
            for (int i = 0; i < bac.Length; i++) bac[i] = sum += adc[49 - i];
            m_data[0x7004 << 8 | 0] = eva;
            m_data[0x7005 << 8 | 0] = adc;
            m_data[0x7005 << 8 | 1] = bac;
            double ra = eva.Length == 0 ? 0 : eva.Average(v => Math.Abs(v));
            for (int i = 0; i < m_result.Length; i++)
            {
                m_result[i] = "P" + (i + 1) + ";" + (ra * (i + 1)).ToString("0.000", CultureInfo.InvariantCulture) + ";um";
                float up = BitConverter.ToSingle(Para, PARA_UP + i * 4), down = BitConverter.ToSingle(Para, PARA_DOWN + i * 4);
                m_judge[i] = Para[PARA_JUDGE + i] == 0 ? (byte)0 : ra * (i + 1) > up ? (byte)3 : ra * (i + 1) < down ? (byte)2 : (byte)1;
            }
        }

        private byte[] Org_Write(byte[] f)
        {
            if (f[13] == 0) Org.Clear();
            else for (int i = 0; i < BitConverter.ToInt16(f, 14); i++) Org.Add(BitConverter.ToSingle(f, 20 + i * 4));
            return Head(0, 8);
        }

        private byte[] Org_Read(int cmd)
        {
            var r = Head(cmd, 512);
            int n = Math.Min(100, Org.Count - m_org_pos);
            Put32(r, 8, n > 0 ? n : -1);
            for (int i = 0; i < n; i++) { r[12 + i] = 1; PutF(r, 112 + i * 4, Org[m_org_pos + i]); }
            if (n > 0) m_org_pos += n;
            return r;
        }

        private byte[] Eva_Item(int cmd, byte[] f)
        {
            int item = f[10];
            if (f[8] == 2 && f[9] == 1)
            {
                var r = Head(cmd, 24);
                for (int i = 0; item < EVA_OPTIONS.Length && i < EVA_OPTIONS[item]; i++) r[12 + i] = 1;
                return r;
            }
            if (f[8] == 2) { var r = Head(cmd, 20); PutF(r, 12, TraverseMin); PutF(r, 16, TraverseMax); return r; }
            if (item == 6) Array.Copy(f, 12, Eva, 12, 4);
            else if (item < EVA_OFFSET.Length) Eva[EVA_OFFSET[item]] = f[12];
            return Head(cmd, 8);
        }

        private byte[] Cond_Item(int cmd, byte[] f)
        {
            if (f[8] == 2) { var r = Head(cmd, 16); for (int i = 0; i < 4; i++) r[12 + i] = 1; return r; }
            if (f[10] < COND_OFFSET.Length) Cond[COND_OFFSET[f[10]]] = f[12];
            return Head(cmd, 8);
        }

        private byte[] Result(int cmd, int type, int item)
        {
            if (item >= m_result.Length) item = 0;
            if (type == 1) { var r = Head(cmd, 14); r[12] = m_judge[item]; return r; }
            byte[] text = Encoding.ASCII.GetBytes(m_result[item] ?? "*****");
            var t = Head(cmd, 12 + text.Length + 1);
            text.CopyTo(t, 12);
            return t;
        }

        private byte[] Data(int cmd, byte[] f)
        {
            float[] data;
            if (!m_data.TryGetValue(cmd << 8 | f[10], out data)) data = new float[0];
            if (f[8] == 0) { var r = Head(cmd, 16); Put32(r, 12, data.Length); return r; }
            int from = Math.Max(0, BitConverter.ToInt32(f, 12)), n = Math.Max(0, Math.Min(500, data.Length - from));
            var d = Head(cmd, 2016);
            Put32(d, 12, n);
            for (int i = 0; i < n; i++) PutF(d, 16 + i * 4, data[from + i]);
            return d;
        }

        private byte[] Card_List(int cmd, byte[] f)
        {
            int mode = f[8], folder = f[9], file = BitConverter.ToInt16(f, 10);
            var files = folder < m_card.Count ? m_card[folder].Value : new List<KeyValuePair<string, byte[][]>>();
            if (mode == 1) { var r = Head(cmd, 12); Put16(r, 10, files.Count); return r; }
            if (mode == 2)
            {
                var r = Head(cmd, 214);
                for (int i = 0; i < m_card.Count && i < 10; i++) Put(r, 13 + i * 20, m_card[i].Key, 20);
                return r;
            }
            var n = Head(cmd, 40);
            if (file < files.Count) Put(n, 24, files[file].Key, 15);
            return n;
        }

        private byte[] Card_Data(int cmd, byte[] f)
        {
            int phase = f[8], part = f[9] == 3 ? 0 : f[9] == 9 ? 1 : 2, folder = f[12];
            string name = Encoding.ASCII.GetString(f, 13, 11).TrimEnd('\0');
            byte[] data = new byte[0];
            if (folder < m_card.Count)
                foreach (var file in m_card[folder].Value) if (file.Key == name) data = file.Value[part];
            if (phase == 0) { var r = Head(cmd, 28); Put32(r, 24, data.Length); return r; }
            if (phase == 3) m_card_pos = 0;
            int n = Math.Max(0, Math.Min(500, data.Length - m_card_pos));
            var d = Head(cmd, 28 + Math.Max(n, 4));
            Put32(d, 24, n);
            Array.Copy(data, m_card_pos, d, 28, n);
            m_card_pos += n;
            return d;
        }

        private byte[] Enable(int cmd, byte[] f)
        {
            if (f[8] == 2) { var r = Head(cmd, 68); for (int i = 0; i < 58; i++) r[10 + i] = 1; return r; }
            for (int i = 0; i < 58; i++) if (f[10] >= 58 || f[10] == i) Para[PARA_ENABLE + i] = (byte)(f[8] == 0 ? 0 : 1);
            return Head(cmd, 8);
        }

        private byte[] Judge(int cmd, byte[] f)
        {
            int mode = f[8], type = f[9], item = Math.Min((int)f[10], 57);
            if (mode == 2 && type == 0) { var r = Head(cmd, 16); r[12] = r[13] = r[14] = 1; return r; }
            if (mode == 2) { var r = Head(cmd, 20); Array.Copy(Para, PARA_UP + item * 4, r, 12, 4); Array.Copy(Para, PARA_DOWN + item * 4, r, 16, 4); return r; }
            if (mode == 0) { Para[PARA_RULE] = f[11]; return Head(cmd, 8); }
            Para[PARA_JUDGE + item] = f[11];
            Array.Copy(f, 12, Para, PARA_UP + item * 4, 4);
            Array.Copy(f, 16, Para, PARA_DOWN + item * 4, 4);
            return Head(cmd, 8);
        }

        private byte[] All(int cmd, byte[] f)
        {
            byte[] store = f[9] == 0 ? Cond : f[9] == 1 ? Eva : Para;
            if (f[8] == 1) { Array.Copy(f, 16, store, 0, Math.Min(store.Length, f.Length - 16)); return Head(cmd, 8); }
            var r = Head(cmd, 16 + store.Length);
            store.CopyTo(r, 16);
            return r;
        }
    }
}
