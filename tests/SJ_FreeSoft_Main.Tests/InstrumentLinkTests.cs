/*
 * Drives SjDll calls against the Instrument that the PtyInstrument fixture answers with, and
 * checks both the values read back and the return codes. Most tests follow one of two patterns.
 * Some set fields on the fixture's Instrument and read them through SjDll; others send settings
 * and then read them back. The last three tests check error codes instead: they swap the device
 * for a fixed reply, or use no port. The codes seen here are 0 for success, -1 with no port
 * chosen, -2 for a reply that is short or never comes, -3 after SJClose, and the device's own
 * error code passed through as the return value.
 */
using System;
using System.Linq;
using System.Text;
using SJ_FreeSoft_Main.Stubs;
using Xunit;

namespace SJ_FreeSoft_Main.Tests
{
    /// <summary>Each device job through SjDll → Rs → RSDLL stand-in → tty → instrument stand-in.</summary>
    public unsafe class InstrumentLinkTests : IClassFixture<PtyInstrument>, IDisposable
    {
        private readonly PtyInstrument m_pty;
        private readonly SjDll m_dll = new SjDll();

        public InstrumentLinkTests(PtyInstrument pty)
        {
            m_pty = pty;
            // xUnit shares one fixture across the whole class, and some tests null Device or set
            // Canned. The constructor clears both so that no test inherits another's reply.
            m_pty.Canned = null;
            m_pty.Device = new Instrument();
            m_dll.SJSetPort(1);
            bool status, connect;
            // Every test starts with the link open on port 1, and the open must succeed.
            Assert.Equal(0, m_dll.SJOpen(&status, &connect));
        }

        /// <summary>
        /// Connect_Reads_Close_And_Status closes the link itself, so this second SJClose ignores
        /// its return code.
        /// </summary>
        public void Dispose() { m_dll.SJClose(); }

        [Fact]
        public void Connect_Reads_Close_And_Status()
        {
            // The reads at every connect (Machine_GetBaseCondition_One, Machine_GetBase).
            Instrument device = m_pty.Device;
            // These device values are what the reads below must return unchanged.
            device.UnitSw = 1; device.Other[0] = 4; device.Other[1] = 1; device.Other[2] = 2;
            int value;
            Assert.Equal(0, m_dll.SJGetUnitSw(&value));
            Assert.Equal(1, value);
            // Every measuring-mask index is expected to report 0xF.
            for (int i = 0; i < (int)ENUM_SJ.MEASURE_MASK_NO.TOTAL; i++) { Assert.Equal(0, m_dll.SJGetMeasCondition_B(i, &value)); Assert.Equal(0xF, value); }
            Assert.Equal(0, m_dll.SJGetParameter_B(&value));
            Assert.Equal(7, value);
            for (int mode = 0; mode < device.Other.Length; mode++) { Assert.Equal(0, m_dll.SJGetOther(mode, &value)); Assert.Equal(device.Other[mode], value); }
            CSTRING code = new CSTRING(), serial = new CSTRING();
            Assert.Equal(0, m_dll.SJGetCodeSerial(code, serial));
            Assert.Equal(device.Code, code.str);
            Assert.Equal(device.Serial, serial.str);

            // Status starts at -1, so reading 0 proves the call wrote it.
            int status = -1;
            Assert.Equal(0, m_dll.SJGetStatus(&status));
            Assert.Equal(0, status);
            Assert.Equal(0, m_dll.SJClose());
            // Once the link is closed, a status request returns -3 instead of reaching the device.
            Assert.Equal(-3, m_dll.SJGetStatus(&status));
        }

        [Fact]
        public void Measuring_Conditions_Round_Trip()
        {
            var cond = new StructDll.MEAS_COND_G_A();
            cond.cond.meas_l = 4.0f; cond.cond.speed = 1; cond.cond.range = 2;
            Assert.Equal(0, m_dll.SJSetMeasCondition_G(&cond));
            Assert.Equal(0, m_dll.SJSetMeasCondition_I((int)ENUM_SJ.MEASURE_COND_NO.SPEED, 3));
            var back = new StructDll.MEAS_COND_G_A();
            Assert.Equal(0, m_dll.SJGetMeasCondition_G(&back));
            Assert.Equal(4.0f, back.cond.meas_l);
            Assert.Equal(2, back.cond.range);
            Assert.Equal(3, back.cond.speed);
            int mask;
            Assert.Equal(0, m_dll.SJGetMeasCondition_B((int)ENUM_SJ.MEASURE_COND_NO.RANGE, &mask));
            // The mask comes from the device and does not depend on the values just written.
            Assert.Equal(0xF, mask);
        }

        [Fact]
        public void Evaluation_Conditions_Round_Trip_And_Clamp()
        {
            var eva = new StructDll.MEAS_EVA_G_A();
            eva.eva.stand = 3; eva.eva.inter = 21; eva.eva.any_tra = 1.5f;
            Assert.Equal(0, m_dll.SJSetEvaCondition_G(&eva));
            Assert.Equal(0, m_dll.SJSetEvaCondition_I((int)ENUM_SJ.EVALUATION_COND_NO.CUTOFF_C, 4));
            Assert.Equal(0, m_dll.SJSetEvaCondition_T(2.5f));
            var back = new StructDll.MEAS_EVA_G_A();
            Assert.Equal(0, m_dll.SJGetEvaCondition_G(&back));
            Assert.Equal(3, back.eva.stand);
            Assert.Equal(4, back.eva.cutoffc);
            Assert.Equal(0, back.eva.inter);           // out of range → 0
            Assert.Equal(2.5f, back.eva.any_tra);
            var tra = new StructDll.MEAS_TRAVERSE();
            Assert.Equal(0, m_dll.SJGetEvaCondition_T(&tra));
            // The traverse limits come from the device; the test only requires a non-empty range.
            Assert.True(tra.min < tra.max);
            int mask;
            Assert.Equal(0, m_dll.SJGetEvaCondition_B((int)ENUM_SJ.EVALUATION_COND_NO.STAND, &mask));
            // STAND reports mask 0xFF, while the DUMMY index reports 0.
            Assert.Equal(0xFF, mask);
            Assert.Equal(0, m_dll.SJGetEvaCondition_B((int)ENUM_SJ.EVALUATION_COND_NO.DUMMY, &mask));
            Assert.Equal(0, mask);
        }

        [Fact]
        public void Parameters_And_Judging_Round_Trip()
        {
            var para = new StructDll.MEAS_PARA_G_A();
            para.para.enable[5] = 1; para.spc = 7;
            Assert.Equal(0, m_dll.SJSetParameter_A(&para));
            var judge = new StructDll.MEAS_JUDGE { enable = 1, max = 2.5f, min = 0.5f };
            Assert.Equal(0, m_dll.SJSetParameter_J(3, &judge));
            Assert.Equal(0, m_dll.SJSetParameter_R((int)ENUM_SJ.RULE_NO.PER));
            // The arguments 1 and 9 are expected to show up as enable[9] equal to 1 below.
            Assert.Equal(0, m_dll.SJSetParameter_E(1, 9));

            var back = new StructDll.MEAS_PARA_G_A();
            Assert.Equal(0, m_dll.SJGetParameter_A(&back));
            Assert.Equal(1, back.para.enable[5]);
            Assert.Equal(1, back.para.enable[9]);
            Assert.Equal(2.5f, back.para.judge.up[3]);
            Assert.Equal(0.5f, back.para.judge.down[3]);
            Assert.Equal(1, back.para.judge.judge[3]);
            Assert.Equal((int)ENUM_SJ.RULE_NO.PER, back.para.judge.rule);
            Assert.Equal(0, back.spc);                  // spc is never sent

            // The buffer holds one byte per parameter entry, 58 in all.
            byte* info = stackalloc byte[58];
            Assert.Equal(0, m_dll.SJGetParameter_I(info));
            for (int i = 0; i < 58; i++) Assert.Equal(1, info[i]);  // it has every parameter, on or off
            float* tol = stackalloc float[2];
            // tol[0] returns the judge maximum and tol[1] the minimum, as set for item 3 above.
            Assert.Equal(0, m_dll.SJGetParameter_T(3, tol));
            Assert.Equal(2.5f, tol[0]);
            Assert.Equal(0.5f, tol[1]);
            int mask;
            Assert.Equal(0, m_dll.SJGetParameter_B(&mask));
            Assert.Equal(7, mask);
        }

        [Fact]
        public void Measurement_Started_Data_And_Results_Read()
        {
            // A 0 to 100 range on item 0 is wide enough that the result below is expected to judge
            // OK.
            var judge = new StructDll.MEAS_JUDGE { enable = 1, max = 100f, min = 0f };
            Assert.Equal(0, m_dll.SJSetParameter_J(0, &judge));
            Assert.Equal(0, m_dll.SJMeasStart());
            int status, started;
            Assert.Equal(0, m_dll.SJGetMeasStartStatus(&started));
            Assert.NotEqual(0, started);
            int polls = 0;
            // The loop polls status up to ten times until the device reports 0, meaning it is
            // idle.
            do { Assert.Equal(0, m_dll.SJGetStatus(&status)); } while (status != 0 && ++polls < 10);
            Assert.Equal(0, status);

            int count;
            Assert.Equal(0, m_dll.SJGetMeasData_No(0, 0, &count));
            Assert.Equal(1200, count);
            float[] data = new float[count];
            int read = 0, len;
            while (read < count)
                fixed (float* p = &data[read]) { Assert.Equal(0, m_dll.SJGetMeasData_Data(0, 0, p, &len)); Assert.True(len > 0); read += len; }
            // The returned profile has its mean removed: each point equals the raw Org value minus
            // the average of all Org values.
            Assert.Equal(m_pty.Device.Org[1000] - m_pty.Device.Org.Average(), data[1000]);

            int* item = stackalloc int[1];
            item[0] = 0;
            var text = new CSTRING();
            Assert.Equal(0, m_dll.SJGetParaResult_R(item, text));
            // The result text takes the form name;value;unit, where the value has three decimals.
            Assert.Matches(@"^P1;\d+\.\d{3};um$", text.str);
            int ans;
            Assert.Equal(0, m_dll.SJGetParaResult_J(item, &ans));
            Assert.Equal((int)ENUM_SJ.PARARESULT_JUDGE_NO.OK, ans);
        }

        [Fact]
        public void Memory_Card_Lists_And_File_Data()
        {
            var folders = new CSTRING();
            Assert.Equal(0, m_dll.SJGetMemCardList_Folder(folders));
            // Folder names come back separated by NUL characters; here there is one folder.
            Assert.Equal(new[] { "FOL-1" }, folders.str.Split('\0'));
            int files;
            Assert.Equal(0, m_dll.SJGetMemCardList_No(1, 0, &files));
            Assert.Equal(2, files);
            int* item = stackalloc int[2];
            // The two ints form the index pair that selects a file; with 1 and 0 the device
            // answers FILE-2.
            item[0] = 1; item[1] = 0;
            var name = new CSTRING();
            Assert.Equal(0, m_dll.SJGetMemCardList_File(item, name));
            Assert.Equal("FILE-2", name.str);

            int size, len;
            Assert.Equal(0, m_dll.GetMemCardData_No(StructDll.C_7007_MODE_D, 0, name.str, &size));
            Assert.Equal(75048, size);
            byte[] sja = new byte[size];
            // The first chunk request passes phase 3 and every later one passes phase 2, until
            // size bytes have arrived.
            int got = 0, phase = 3;
            while (got < size)
                fixed (byte* p = &sja[got]) { Assert.Equal(0, m_dll.GetMemCardData_Data(phase, StructDll.C_7007_MODE_D, 0, name.str, &len, p)); Assert.True(len > 0); got += len; phase = 2; }
            // The file data must begin with the ASCII tag MEDT.
            Assert.Equal("MEDT", Encoding.ASCII.GetString(sja, 0, 4));

            var res = new CSTRING();
            Assert.Equal(0, m_dll.GetMemCardData_Res(3, 0, name.str, &len, res));
            Assert.StartsWith("Mode;ALL", res.str);
        }

        [Fact]
        public void Recalculate_From_Sent_Data_And_Go_Home_Pass_Through_Busy()
        {
            float[] org = new float[200];
            for (int i = 0; i < org.Length; i++) org[i] = 5 + (i % 2 == 0 ? 0.25f : -0.25f);
            // Clear announces the point count before Data sends the values.
            Assert.Equal(0, m_dll.SJSetMeasData_Org_Clear(org.Length));
            // The values alternate 5.25 and 4.75 around a mean of 5.
            Assert.Equal(0, m_dll.SJSetMeasData_Org_Data(org));
            var judge = new StructDll.MEAS_JUDGE { enable = 1, max = 0.4f, min = 0f };
            Assert.Equal(0, m_dll.SJSetParameter_J(1, &judge));
            int status;
            Assert.Equal(0, m_dll.SJReCalc());
            Assert.Equal(0, m_dll.SJGetStatus(&status));
            // Right after SJReCalc the first poll reports CALCULATION and the next reports idle.
            Assert.Equal(Instrument.CALCULATION, status);
            Assert.Equal(0, m_dll.SJGetStatus(&status));
            Assert.Equal(0, status);
            int* item = stackalloc int[1];
            item[0] = 1;
            var text = new CSTRING();
            Assert.Equal(0, m_dll.SJGetParaResult_R(item, text));
            Assert.Equal("P2;0.500;um", text.str);           // Ra 0.25 about the mean line 5
            Assert.Equal(0, m_dll.SJGetParaResult_J(item, &status));
            // The result 0.500 is above the judge maximum of 0.4 set on item 1, so the expected
            // verdict is NG_P.
            Assert.Equal((int)ENUM_SJ.PARARESULT_JUDGE_NO.NG_P, status);
            Assert.Equal(0, m_dll.SJGotoHome());
            Assert.Equal(0, m_dll.SJGetStatus(&status));
            // After SJGotoHome the device reports AXIS_MOVING.
            Assert.Equal(Instrument.AXIS_MOVING, status);
        }

        [Fact]
        public void Date_Round_Trip()
        {
            var date = new StructDll.MEAS_DATE();
            byte[] text = Encoding.ASCII.GetBytes("2026/12/13 10:20:30");
            // The date text is copied byte by byte into the fixed data buffer. Only those 19 bytes
            // are compared on the way back.
            for (int i = 0; i < text.Length; i++) date.data[i] = text[i];
            Assert.Equal(0, m_dll.SJSetMeasDate(&date));
            var back = new StructDll.MEAS_DATE();
            Assert.Equal(0, m_dll.SJGetMeasDate(&back));
            for (int i = 0; i < text.Length; i++) Assert.Equal(text[i], back.data[i]);
        }

        [Fact]
        public void Original_Data_Sent_And_Read_Back()
        {
            float[] org = new float[150];
            for (int i = 0; i < org.Length; i++) org[i] = i * 0.25f;
            Assert.Equal(0, m_dll.SJSetMeasData_Org_Clear(org.Length));
            Assert.Equal(0, m_dll.SJSetMeasData_Org_Data(org));
            // This resets the read position, so the chunked reads below start from the first
            // point.
            Assert.Equal(0, m_dll.SJGetMeasData_Clear());
            float* buff = stackalloc float[StructDll.MEAS_ORG_MAX];
            int len, total = 0;
            while (true)
            {
                Assert.Equal(0, m_dll.SJGetMeasData_Org(buff, &len, false));
                // A negative len marks the end. For the 150 points here, the chunks must add up to
                // exactly 150 and match org in order.
                if (len < 0) break;
                for (int i = 0; i < len; i++) Assert.Equal(org[total + i], buff[i]);
                total += len;
            }
            Assert.Equal(org.Length, total);
        }

        [Fact]
        public void Unknown_Command_Reports_Illegal_Data()
        {
            var code = new CSTRING();
            // The wireless ID is read while the real device model still answers.
            Assert.Equal(0, m_dll.SJGetWirelessId(code));
            Assert.Equal("BT-000001", code.str);
            m_pty.Device = null;
            // The fixed reply carries Instrument.ILLEGAL_DATA, and SJGetStatus is expected to
            // return that code itself.
            m_pty.Canned = new byte[] { 0xFF, 0x30, 8, 0, 0x20, Instrument.ILLEGAL_DATA, 0xFF, 0xFF };
            int status;
            Assert.Equal(Instrument.ILLEGAL_DATA, m_dll.SJGetStatus(&status));
        }

        [Fact]
        public void Reply_Too_Short_Or_Too_Late_Gives_Minus_Two()
        {
            int status;
            // This fixed reply is only four bytes long, which is too short to decode, so the call
            // gives -2.
            m_pty.Canned = new byte[] { 0xFF, 0x30, 4, 0 };
            Assert.Equal(-2, m_dll.SJGetStatus(&status));
            m_pty.Canned = null;
            // With no device and no fixed reply, nothing answers, and the call also ends with -2.
            m_pty.Device = null;
            Assert.Equal(-2, m_dll.SJGetStatus(&status));
        }

        [Fact]
        public void No_Port_Chosen_Gives_Minus_One()
        {
            var dll = new SjDll();
            // Port -1 means no port is chosen, so open, status and close all return -1 without
            // touching the link.
            dll.SJSetPort(-1);
            bool status, connect;
            int value;
            Assert.Equal(-1, dll.SJOpen(&status, &connect));
            Assert.Equal(-1, dll.SJGetStatus(&value));
            Assert.Equal(-1, dll.SJClose());
        }
    }
}
