/*
 * Defines fixed-layout value types that mirror a binary message format, together with the
 * constants that size their inline arrays. Each message struct starts with one of three headers
 * (HEAD_L, HEAD_G or HEAD_W), all of which begin with the 4-byte HEAD_1, and most then carry a
 * MID_1, MID_2 or MID_3 block before their payload. Arrays are fixed buffers held inside the
 * struct, so each struct is one contiguous block whose size and field offsets follow only from
 * field order, field sizes and packing. Many structs share field lists with a counterpart
 * (C_2350_W and A_2350_R, C_7107_E_W and A_7107_E_R, C_0009 and A_0009), so changing one layout
 * without the other makes the pair diverge.
 */
using System.Runtime.InteropServices;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// 構造体クラス
    /// </summary>
    public class StructDll
    {
        /// <summary>
        /// 定数
        /// </summary>
        public const int A_8011_CODE     = 13;      //型式名文字数 12+1
        public const int A_8011_SERIAL   = 21;      //ｼﾘｱﾙ番号文字数 20+1

        /// <summary>
        /// Sizes both arrays of A_2340: the byte array is 100 bytes, and the float array is 400
        /// bytes (100 × 4).
        /// </summary>
        public const int MEAS_ORG_MAX    = 100;

        /// <summary>
        /// Length in bytes of A_7002_B.ans, which brings that struct to 16 bytes (8 header + 4
        /// MID_1 + 4).
        /// </summary>
        public const int A_7002_B_ANS    = 4;

        /// <summary>
        /// Length of A_7001_B.ans; with the 8-byte header and the 4-byte MID_1 the struct is 24
        /// bytes.
        /// </summary>
        public const int A_7001_B_ANS    = 12;
        public const int A_7103_B_ANS    = 3;

        /// <summary>
        /// A_7006_FO.code is sized by the product of this constant and A_7006_FO_CODE_2 (20 × 10 =
        /// 200 bytes). Its MarshalAs repeats that size as the literal 10*20, so changing either
        /// constant alone makes the two sizes disagree.
        /// </summary>
        public const int A_7006_FO_CODE_1 = 20;     //3+17 (16 without the null)
        public const int A_7006_FO_CODE_2 = 10;     //寸法ﾃﾞｰﾀ1

        /// <summary>
        /// Length of A_7006_FI.code: 8 header + 4 MID_1 + 12 for dummy[3] + 15 gives 39 bytes,
        /// padded to 40 by the 2-byte header alignment.
        /// </summary>
        public const int A_7006_FI_CODE  = 15;

        public const int C_7007_MODE_R   = 3;
        public const int C_7007_MODE_C   = 9;
        public const int C_7007_MODE_D   = 1; 
        /// <summary>
        /// Shared by the code buffers of A_7007_D, A_7007_N and C_7007. In each of them the buffer
        /// follows a 1-byte item at offset 12, so a length of 11 ends it at offset 24 and puts the
        /// following int on a 4-byte boundary with no padding. Any other length moves that int.
        /// </summary>
        public const int C_7007_CODE     = 11;		//① 10+1        共通

        public const int A_7007_CODE     = 500;

        /// <summary>
        /// Number of floats in A_7004_05_D.value: 500 × 4 = 2000 bytes, after a 16-byte prefix.
        /// </summary>
        public const int A_7004_05_D_CODE     = 500;
                                                                    //これ以降はU型(CURV_N)独自定数

        public const int A_F050_CODE     = 10;

        /// <summary>
        /// Float count of HEAD_4.data: 496 × 4 = 1984 bytes. It therefore sets the size of HEAD_4,
        /// HEAD_W and C_W.
        /// </summary>
        public const int HEAD_4_CODE     = 496;

        public const int STND_CURV_PARAMETER_NO = 50;               //規格曲線種類
        public const int STND_CURV_PARAMETER_MAX = 5;               //規格曲線セットパラメーター

        /// <summary>
        /// Length of MEAS_DATE.data. The MarshalAs on that field uses the literal 20, which matches
        /// only while this stays 20.
        /// </summary>
        public const int MEAS_DATE_NO = 20;

        /// <summary>
        /// 構造体
        /// </summary>
        public struct A_0009
        {
            /// <summary>
            /// HEAD_L (8 bytes) followed by MID_2 (2 bytes) gives 10 bytes, the same layout as
            /// C_0009.
            /// </summary>
            public HEAD_L head;
            public MID_2 mid;
        }

        /// <summary>
        /// Layout: the header takes 0–7, len 8–11, flag 12–111, and value starts at 112, which is
        /// already 4-byte aligned, and runs to 511. The struct is 512 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_2340
        {
            public HEAD_L head;
            public int len;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.MEAS_ORG_MAX, ArraySubType = UnmanagedType.U1)]
            public fixed byte flag[StructDll.MEAS_ORG_MAX];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.MEAS_ORG_MAX, ArraySubType = UnmanagedType.R4)]
            public fixed float value[StructDll.MEAS_ORG_MAX];
        }


        /// <summary>
        /// Same field list as C_2350_W: the short mode at offset 8 and the 20-byte date at 10–29,
        /// 30 bytes in all.
        /// </summary>
        public struct A_2350_R
        {
            public HEAD_L head;
            public short mode;
            public MEAS_DATE date;
        }

        /// <summary>
        /// ans (short) sits at offset 8 and meas at 10. The 11 bytes of fields are padded to 12.
        /// </summary>
        public struct A_2440
        {
            public HEAD_L head;
            public short ans;
            public byte meas;
        }

        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7001_B
        {
            public HEAD_L head;
            public MID_1 mid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_7001_B_ANS, ArraySubType = UnmanagedType.U1)]
            public fixed byte ans[StructDll.A_7001_B_ANS];
        }

        /// <summary>
        /// The first six floats and the next eight bytes line up with MEAS_EVA_G (eva_tra through
        /// motif_a). Where MEAS_EVA_G has dummy_b, pitch, dummy_c and dummy_d, this struct has only
        /// two filler bytes, so its payload is 34 bytes, not 36.
        /// </summary>
        public struct A_7001_G
        {
            public HEAD_L head;
            public MID_1 mid;
            public float eva_tra;
            public float any_tra;
            public float motif1;
            public float motif2;
            public float motif3;
            public float motif4;
            public byte stand;
            public byte curve;
            public byte filter;
            public byte front;
            public byte cutoffs;
            public byte cutoffc;
            public byte inter;
            public byte motif;
            public byte dummy2;
            public byte dummy3;
        }

        /// <summary>
        /// Carries a MEAS_TRAVERSE, two floats in min-then-max order, at offset 12.
        /// </summary>
        public struct A_7001_T
        {
            public HEAD_L head;
            public MID_1 mid;
            public MEAS_TRAVERSE value;
        }

        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7002_B
        {
            public HEAD_L head;
            public MID_1 mid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_7002_B_ANS, ArraySubType = UnmanagedType.U1)]
            public fixed byte ans[StructDll.A_7002_B_ANS];
        }

        /// <summary>
        /// Offsets: traverse at 12, dummy2 at 16, range at 20, dummy3 at 21 and speed at 22. The
        /// total is 23 bytes, padded to 24.
        /// </summary>
        public struct A_7002_G
        {
            public HEAD_L head;
            public MID_1 mid;
            public float traverse;
            public float dummy2;
            public byte range;
            public byte dummy3;
            public byte speed;
        }

        /// <summary>
        /// A_7003_J and A_7003_R have identical fields: 8 + 4 + 1 = 13 bytes, padded to 14.
        /// </summary>
        public struct A_7003_J
        {
            public HEAD_L head;
            public MID_1 mid;
            public byte ans;
        }
        public struct A_7003_R
        {
            public HEAD_L head;
            public MID_1 mid;
            public byte ans;
        }


        /// <summary>
        /// dummy and ans fill offsets 8–15, so value starts at 16 and the struct is 2016 bytes. Its
        /// first 16 bytes match A_7004_05_N.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7004_05_D
        {
            public HEAD_L head;
            public int dummy;
            public int ans;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_7004_05_D_CODE, ArraySubType = UnmanagedType.R4)]
            public fixed float value[StructDll.A_7004_05_D_CODE];
        }
	
	    /// <summary>
	    /// The same 16 bytes as the prefix of A_7004_05_D, without the float array.
	    /// </summary>
	    public struct A_7004_05_N
	    {
		    public HEAD_L head;
		    public int dummy;
		    public int ans;
	    }

        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7006_FI
        {
            public HEAD_L head;
            public MID_1 mid;
            [MarshalAs(UnmanagedType.ByValArray,SizeConst=3, ArraySubType=UnmanagedType.I4)]
            public fixed int dummy[3];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_7006_FI_CODE, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.A_7006_FI_CODE];
        }
        
        /// <summary>
        /// dummy sits at offset 12 and code at 13–212. The 213 bytes are padded to 214 because
        /// HEAD_L holds shorts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7006_FO
        {
            public HEAD_L head;
            public MID_1 mid;
            public byte dummy;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10*20, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.A_7006_FO_CODE_2 * StructDll.A_7006_FO_CODE_1];
        }

        /// <summary>
        /// ans is a short at offset 10, right after MID_2, so the struct is 12 bytes.
        /// </summary>
        public struct A_7006_N
        {
            public HEAD_L head;
            public MID_2 mid;
            public short ans;
        }

        /// <summary>
        /// Offsets: MID_3 at 8, item at 12, code at 13–23, ans at 24 and code1 at 28–31, 32 bytes
        /// in all. The first 24 bytes match C_7007, and the first 28 match A_7007_N.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7007_D
        {
            public HEAD_L head;
            public MID_3 mid;
            public byte item;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.C_7007_CODE, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.C_7007_CODE];
            public int ans;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U1)]
            public fixed byte code1[4];
        }

        /// <summary>
        /// Has no StructLayout attribute, but C# structs are sequential by default, so its first 28
        /// bytes lay out exactly like A_7007_D.
        /// </summary>
        public unsafe struct A_7007_N
        {
            public HEAD_L head;
            public MID_3 mid;
            public byte item;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.C_7007_CODE, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.C_7007_CODE];
            public int ans;
        }


        public struct A_7024_25
        {
            public HEAD_L head;
            public byte mode;
            public byte value;
        }


        /// <summary>
        /// value has 58 bytes, the same count as MEAS_PARA_G.enable and the TOL_PARAMETER_CON
        /// arrays. The struct is 8 + 2 + 58 = 68 bytes.
        /// </summary>
        public unsafe struct A_7102
        {
            public HEAD_L head;
            public MID_2 mid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 58, ArraySubType = UnmanagedType.U1)]
            public fixed byte value[58];
        }

        /// <summary>
        /// 8 + 4 + 3 = 15 bytes, padded to 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7103_I
        {
            public HEAD_L head;
            public MID_1 mid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_7103_B_ANS, ArraySubType = UnmanagedType.U1)]
            public fixed byte ans[StructDll.A_7103_B_ANS];
        }
        /// <summary>
        /// The two floats sit at offsets 12 and 16, the same positions as value1 and value2 in
        /// C_7103_F.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_7103_T
        {
            public HEAD_L head;
            public MID_1 mid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public fixed float ans[2];
        }

        /// <summary>
        /// The three A_7107 variants share a prefix: header, MID_3, and sum as an int at offset 12,
        /// with the payload starting at 16. Each variant matches the field list of the C_7107 write
        /// struct with the same letter.
        /// </summary>
        public struct A_7107_E_R
        {
            public HEAD_L head;
            public MID_3 mid;
            public int sum;
            public MEAS_EVA_G_A eva;
        }
        public struct A_7107_M_R
        {
            public HEAD_L head;
            public MID_3 mid;
            public int sum;
            public MEAS_COND_G_A cond;
        }
        public struct A_7107_P_R
        {
            public HEAD_L head;
            public MID_3 mid;
            public int sum;
            public MEAS_PARA_G_A para;
        }

        /// <summary>
        /// Same fields as A_0009 and C_0009 (10 bytes).
        /// </summary>
        public struct A_7108
        {
            public HEAD_L head;
            public MID_2 mid;
        }

        /// <summary>
        /// code occupies offsets 12–24 and serial 25–45. The 46 bytes need no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_8011
        {
            public HEAD_L head;
            public MID_1 mid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_8011_CODE, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.A_8011_CODE];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_8011_SERIAL, ArraySubType = UnmanagedType.U1)]
            public fixed byte serial[StructDll.A_8011_SERIAL];
        }

        /// <summary>
        /// Uses the 12-byte HEAD_G in place of HEAD_L, so ans is at offset 12 and the size is 13,
        /// padded to 14.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
	    public unsafe struct A_A
	    {
		    public HEAD_G head;
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.U1)]
            public fixed byte ans[1];
	    }

        /// <summary>
        /// mode sits at offset 8 and code at 9–18. The 19 bytes are padded to 20.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct A_F050
        {
            public HEAD_L head;
            public byte mode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.A_F050_CODE, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.A_F050_CODE];
        }

        public struct C_0009
        {
            public HEAD_L head;
            public MID_2 mid;
        }

        public struct C_0011
        {
            public HEAD_L head;
            public MID_1 mid;
        }

        /// <summary>
        /// req is an int at offset 8, which makes the struct 12 bytes.
        /// </summary>
        public struct C_2340
        {
            public HEAD_L head;
            public int req;
        }

        public struct C_2350_R
        {
            public HEAD_L head;
            public short mode;
        }
        /// <summary>
        /// Holds the same fields, in the same order, as A_2350_R.
        /// </summary>
        public struct C_2350_W
        {
            public HEAD_L head;
            public short mode;
            public MEAS_DATE date;
        }

        public struct C_2440
        {
            public HEAD_L head;
        }

        /// <summary>
        /// A single float at offset 12 gives 16 bytes.
        /// </summary>
        public struct C_7001_F
        {
            public HEAD_L head;
            public MID_1 mid;
            public float value;
        }
        public struct C_7001_I_R
        {
            public HEAD_L head;
            public MID_1 mid;
        }
        /// <summary>
        /// value plus three filler bytes bring the struct to 16 bytes, a multiple of 4, with no
        /// implicit padding.
        /// </summary>
        public struct C_7001_I_W
	    {
		    public HEAD_L head;
		    public MID_1 mid;
		    public byte value;
		    public byte dummy2;
		    public byte dummy3;
            public byte dummy4;
        }

        public struct C_7002_R
        {
            public HEAD_L head;
            public MID_1 mid;
        }
        /// <summary>
        /// One filler byte after value makes 14 bytes, which is even, so no padding is added.
        /// </summary>
        public struct C_7002_W
	    {
		    public HEAD_L head;
		    public MID_1 mid;
		    public byte value;
		    public byte dummy2;
	    }

        public struct C_7003
        {
            public HEAD_L head;
            public MID_1 mid;
        }

        /// <summary>
        /// no (an int) sits at offset 12, giving 16 bytes.
        /// </summary>
        public struct C_7004_05
        {
            public HEAD_L head;
            public MID_1 mid;
            public int no;
        }

        public struct C_7006
        {
            public HEAD_L head;
            public MID_3 mid;
            public byte item;
        }

        /// <summary>
        /// These 24 bytes are the same as the start of A_7007_D and A_7007_N.
        /// </summary>
        public unsafe struct C_7007
        {
            public HEAD_L head;
            public MID_3 mid;
            public byte item;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.C_7007_CODE, ArraySubType = UnmanagedType.U1)]
            public fixed byte code[StructDll.C_7007_CODE];
        }

        /// <summary>
        /// C_7010, C_7022, C_7024_25 and C_7050 all share one layout: the header plus one mode
        /// byte, 9 bytes padded to 10.
        /// </summary>
        public struct C_7010
        {
            public HEAD_L head;
            public byte mode;
        }
        public struct C_7022
        {
            public HEAD_L head;
            public byte mode;
        }
        public struct C_7024_25
        {
            public HEAD_L head;
            public byte mode;
        }
        public struct C_7050
        {
            public HEAD_L head;
            public byte mode;
        }

        public struct C_7102
        {
            public HEAD_L head;
            public MID_1 mid;
        }
        /// <summary>
        /// The two floats are at offsets 12 and 16, the same places where A_7103_T holds its ans
        /// array.
        /// </summary>
        public struct C_7103_F
        {
            public HEAD_L head;
            public MID_1 mid;
            public float value1;
            public float value2;
        }
        public struct C_7103_I
        {
            public HEAD_L head;
            public MID_1 mid;
        }

        /// <summary>
        /// The read variants (E_R, M_R, P_R and plain C_7107_R) carry only the header and MID_3, 12
        /// bytes. The write variants add sum and a payload in the same order as the A_7107 structs.
        /// </summary>
        public struct C_7107_E_R
        {
            public HEAD_L head;
            public MID_3 mid;
        }
        public struct C_7107_E_W
        {
            public HEAD_L head;
            public MID_3 mid;
            public int sum;
            public MEAS_EVA_G_A eva;
        }
        public struct C_7107_M_R
        {
            public HEAD_L head;
            public MID_3 mid;
        }
        public struct C_7107_M_W
        {
            public HEAD_L head;
            public MID_3 mid;
            public int sum;
            public MEAS_COND_G_A cond;
        }
        public struct C_7107_P_R
        {
            public HEAD_L head;
            public MID_3 mid;
        }
        public struct C_7107_P_W
        {
            public HEAD_L head;
            public MID_3 mid;
            public int sum;
            public MEAS_PARA_G_A para;
        }
        public struct C_7107_R
        {
            public HEAD_L head;
            public MID_3 mid;
        }

        public struct C_7108
        {
            public HEAD_L head;
            public byte mode;
        }

        /// <summary>
        /// A header-only struct built on HEAD_G, 12 bytes.
        /// </summary>
        public struct C_A
        {
            public HEAD_G head;
        }

        /// <summary>
        /// Consists solely of HEAD_W, so its size is 2004 bytes.
        /// </summary>
        public struct C_W
        {
            public HEAD_W head;
        }

        /// <summary>
        /// Every message struct here begins with these 4 bytes, because HEAD_L, HEAD_G and HEAD_W
        /// all open with HEAD_1. size is the short at offset 2.
        /// </summary>
        public struct HEAD_1
        {
            public byte     id;
            public byte     dummy;
            public short    size;
        }

        public struct HEAD_2
        {
            public byte     version;
            public byte     error;
            public short    command;
        }

        /// <summary>
        /// Offsets: version 0, mode 1, error 2, timeout 4, type 6, mess 7, 8 bytes with no padding.
        /// </summary>
        public struct HEAD_3
        {
            public byte     version;
            public byte     mode;
            public short    error;
            public short    timeout;
            public byte     type;
            public byte     mess;
        }

        /// <summary>
        /// With Pack=1 there is no padding: 1 + 1 + 2 + 4 + 1984 = 1992 bytes. The fields are
        /// already naturally aligned, so the packing mainly lets HEAD_W place this struct directly
        /// after HEAD_3.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1)]
        public unsafe struct HEAD_4
        {
            public byte     mode;
            public byte     type;
            public short    no;
            public int      total;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StructDll.HEAD_4_CODE, ArraySubType = UnmanagedType.R4)]
            public fixed float data[StructDll.HEAD_4_CODE];
        }

        /// <summary>
        /// HEAD_1 plus HEAD_3 makes 12 bytes.
        /// </summary>
        public struct HEAD_G
        {
            public HEAD_1  head1;
            public HEAD_3  head3;
        }

        /// <summary>
        /// HEAD_1 plus HEAD_2 makes 8 bytes. Every message struct except A_A, C_A and C_W starts
        /// with it.
        /// </summary>
        public struct HEAD_L
        {
            public HEAD_1  head1;
            public HEAD_2  head2;
        }

        /// <summary>
        /// Packed without gaps: HEAD_1 at 0, HEAD_3 at 4 and HEAD_4 at 12, for 4 + 8 + 1992 = 2004
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1)]
        public struct HEAD_W
        {
            public HEAD_1  head1;
            public HEAD_3  head3;
            public HEAD_4  head4;
        }

        /// <summary>
        /// The two floats and two bytes make 10 bytes. The float alignment pads this to 12.
        /// </summary>
        public unsafe struct HSC_PARA
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public fixed float blevel[2];
            public byte        basee;
            public byte        unit;
        }

        /// <summary>
        /// Two floats and four bytes make 12 bytes with no padding.
        /// </summary>
        public struct MEAS_COND_G
        {
            public float   meas_l;
            public float   meas_t;
            public byte    range;
            public byte    over;
            public byte    speed;
            public byte    pitch;
        }

        public struct MEAS_COND_G_A
        {
            public int            meas_p;
            public MEAS_COND_G    cond;
        }

        public unsafe struct MEAS_DATE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.U1)]
            public fixed byte data[StructDll.MEAS_DATE_NO];
        }

        /// <summary>
        /// Six floats (24 bytes) plus twelve bytes make 36 bytes. In MEAS_EVA_G_A it follows two
        /// ints, which brings that struct to 44 bytes.
        /// </summary>
        public struct MEAS_EVA_G
        {
            public float   eva_tra;
            public float   any_tra;
            public float   motif1;
            public float   motif2;
            public float   motif3;
            public float   motif4;
            public byte    stand;
            public byte    curve;
            public byte    filter;
            public byte    front;
            public byte    cutoffs;
            public byte    cutoffc;
            public byte    inter;
            public byte    motif_a;
            public byte    dummy_b;
            public byte    pitch;
            public byte    dummy_c;
            public byte    dummy_d;
        }

        public struct MEAS_EVA_G_A
        {
            public int          meas_p;
            public int          meas_e;
            public MEAS_EVA_G   eva;
        }

        /// <summary>
        /// An int followed by two floats, 12 bytes.
        /// </summary>
        public struct MEAS_JUDGE
        {
            public int   enable;
            public float   max;
            public float   min;
        }

        /// <summary>
        /// Sequential layout: sm 0–11, mr 12–27, dc 28–55, motif 56–57, then 2 padding bytes so
        /// that hsc, which is float-aligned, starts at 60. After that come mrc 72–91, judge 92–615,
        /// enable 616–673 and param 674–1881, rounded up to 1884 bytes.
        /// </summary>
        public unsafe struct MEAS_PARA_G
        {
            public SM_PARA      sm;
            public MR_PARA      mr;
            public RDC_PARA     dc;
            public MOTIF_PARA   motif;
            public HSC_PARA     hsc;
            public MRC_PARA     mrc;
            public TOL_PARAMETER_CON   judge;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 58, ArraySubType = UnmanagedType.U1)]
            public fixed byte enable[58];
            public STND_CURV_PARAMETER param;
        }

        /// <summary>
        /// spc follows the 1884-byte para, giving 1885 bytes, padded to 1888. The P-variant 7107
        /// structs that carry it are therefore 16 + 1888 = 1904 bytes.
        /// </summary>
        public struct MEAS_PARA_G_A
        {
            public MEAS_PARA_G  para;
            public byte         spc;
        }
        public struct MEAS_TRAVERSE
        {
            public float   min;
            public float   max;
        }



        /// <summary>
        /// Four bytes with no padding. In every struct that uses it, it starts at offset 8, right
        /// after HEAD_L.
        /// </summary>
        public struct MID_1
        {
            public byte     mode;
            public byte     type;
            public byte     item;
            public byte     item1;
        }

        public struct MID_2
        {
            public byte mode;
            public byte ans;
        }

        /// <summary>
        /// item1 is a short at offset 2, so the block is 4 bytes and keeps the field after it
        /// 4-byte aligned.
        /// </summary>
        public struct MID_3
        {
            public byte mode;
            public byte item;
            public short item1;
        }

        public struct MOTIF_PARA
        {
            public byte     mode;
            public byte     type;
        }

        /// <summary>
        /// Four floats and four bytes make 20 bytes. num and dummy end the struct on a 4-byte
        /// boundary.
        /// </summary>
        public unsafe struct MRC_PARA
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public fixed float level1[2];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public fixed float level2[2];
            public byte        basee;
            public byte        unit;
            public byte        num;
            public byte        dummy;
        }

        /// <summary>
        /// level, then depth[2], then four bytes make 16 bytes.
        /// </summary>
        public unsafe struct MR_PARA
        {
            public float   level;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public fixed float  depth[2];
            public byte        num;
            public byte        hight;
            public byte        unit;
            public byte        normal;
        }

        /// <summary>
        /// Six floats and two bytes make 26 bytes. The float alignment adds 2 trailing padding
        /// bytes, for 28.
        /// </summary>
        public unsafe struct RDC_PARA
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public fixed float blevel[3];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public fixed float clevel[3];
            public byte        num;
            public byte        dummy;
        }

        /// <summary>
        /// Eight bytes of floats and two bytes make 10, padded to 12.
        /// </summary>
        public unsafe struct SM_PARA
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public fixed float level[2];
            public byte    height;
            public byte    unit;
        }

        /// <summary>
        /// All buffers are bytes, so the fields pack without gaps: 100 + 50 + 250 + 250 + 50 + 150
        /// + 250 + 100 + 8 = 1208 bytes.
        /// </summary>
        public unsafe struct STND_CURV_PARAMETER
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100, ArraySubType = UnmanagedType.U1)]
            public fixed byte  JIS82[100];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50, ArraySubType = UnmanagedType.U1)]
            public fixed byte JIS94[50];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250, ArraySubType = UnmanagedType.U1)]
            public fixed byte JIS01[250];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250, ArraySubType = UnmanagedType.U1)]
            public fixed byte ISO[250];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50  , ArraySubType = UnmanagedType.U1)]
            public fixed byte ANSI[50];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 150 , ArraySubType = UnmanagedType.U1)]
            public fixed byte VDA[150];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250 , ArraySubType = UnmanagedType.U1)]
            public fixed byte FREE[250];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100 , ArraySubType = UnmanagedType.U1)]
            public fixed byte ISO21920[100];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8 , ArraySubType = UnmanagedType.U1)]
            public fixed byte CUSTOMIZE_CRV[8];      //カスタマイズ規格曲線
        }

        /// <summary>
        /// up and down take 232 bytes each, then rule, judge (58) and dummy follow. The total is
        /// 464 + 1 + 58 + 1 = 524, a multiple of 4, so no hidden padding is added.
        /// </summary>
        public unsafe struct TOL_PARAMETER_CON
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 58, ArraySubType = UnmanagedType.R4)]
            public fixed float up[58];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 58, ArraySubType = UnmanagedType.R4)]
            public fixed float down[58];
            public byte                           rule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 58, ArraySubType = UnmanagedType.U1)]
            public fixed byte judge[58];
            public byte dummy;
        }
    }
}
