/*
 * Four parallel tables describe 58 entries by row index. For each row they hold a type code, up to
 * five name strings, a pair of integers and a flag. Every member is an instance field that is set
 * when the object is constructed. Nothing here checks that the rows line up, so adding, removing
 * or reordering an entry means editing the same index in all four tables.
 */
using System;

namespace SJ_FreeSoft_Main
{
    class CONST_PA
    {
       /// <summary>
       /// Type code for each row, with values from 0 to 5; for example, index 15 ("Pppi") is 3.
       /// </summary>
       public int[] TYPE_INDEX = new int[58]      
        {
	        0, 0, 0, 0, 0, 0, 0, 
	        5, 5, 0, 2, 0, 0, 2, 
	        0, 3, 5, 5, 5, 4, 4, 0,
	        0, 4, 0, 0, 0, 0, 0, 0,
	        0, 4, 4, 5, 5, 5, 4, 0,
	        5, 1, 4, 0, 0, 0, 0, 2,
	        0, 0, 0, 0, 1, 0, 0, 1, 
            0, 5, 5, 5 
        };

        /// <summary>
        /// Matches the second dimension of PARAMETER.
        /// </summary>
        public int PARAMETER_COL = 5;
        /// <summary>
        /// Each row holds up to five names for one entry, and empty strings pad rows that have
        /// fewer names. For example, row 10 holds "PPc", "RPc" and "Pc".
        /// </summary>
        public String[,] PARAMETER = new String[58, 5]
         { 
        {"Pa","Ra","","",""},
        {"Pq","Rq","","",""},
		{"Pz","Rz","","",""}, 
		{"Py","Ry","","",""},
		{"Pp","Rp","","",""},
		{"Pv","Rv","","",""},
		{"P3z","R3z","","",""},
		{"Psk","Rsk","","",""},
		{"Pku","Rku","","",""},
		{"Pc","Rc","","",""},
		{"PPc","RPc","Pc","",""},
		{"PSm","RSm","Psm","Rsm","Sm"},
		{"S","S","","",""},
		{"HSC","HSC","","",""},
		{"PzJIS","RzJIS","","",""},
		{"Pppi","Rppi","","",""},
		{"PDa","RDa","Pda","Rda",""},
		{"PDq","RDq","Pdq","Rdq",""},
		{"Plr","Rlr","","",""},
		{"Pmr","Rmr","","",""},
		{"Pmr(c)","Rmr(c)","mr(c)","",""},
		{"Pdc","Rdc","","",""},
		{"Htp","Htp","","",""},
		{"tp","tp","","",""},
		{"Pt","Rt","","",""},
		{"Pz1max","Rz1max","Pmax","Rmax",""},
		{"P3zm","R3zm","","",""},
		{"Ppm","Rpm","","",""},
		{"Rk","Rk","","",""},
		{"Rpk","Rpk","","",""},
		{"Rvk","Rvk","","",""},
		{"Mr1","Mr1","","",""},
		{"Mr2","Mr2","","",""},
		{"A1","A1","","",""},
		{"A2","A2","","",""},
		{"Vo","Vo","","",""},
		{"K","K","","",""},
		{"Pzx(l)","Rzx(l)","","",""},
		{"Pdt","Rdt","","",""},
		{"Pdl","Rdl","","",""},
		{"Pdr","Rdr","","",""},
		{"Psmx","Rsmx","","",""},
		{"Pcx","Rcx","","",""},
		{"Psmq","Rsmq","","",""},
		{"Pcq","Rcq","","",""},
		{"Ppc","Rpc","","",""},
		{"Ppt","Rpt","","",""},
		{"Pvt","Rvt","","",""},
		{"R","R","","",""},
		{"Rx","Rx","","",""},
		{"AR","AR","","",""},
		{"W","W","","",""},
		{"Wx","Wx","","",""},
		{"AW","AW","","",""},
		{"Wte","Wte","","",""},
		{"Rke","Rke","","",""},
		{"Rpke","Rpke","","",""},
		{"Rvke","Rvke","","",""}     	
         };

        /// <summary>
        /// Two integers per row, in the same row order as PARAMETER; for example, row 35 ("Vo") is
        /// {4, 4}.
        /// </summary>
        public int[,] DIGIT = new int[58, 2]
        {
	        {3, 2}, {3, 2}, {3, 2}, {3, 2}, {3, 2}, {3, 2}, {3, 2},
			{3, 3}, {3, 3}, {3, 2}, {2, 2}, {2, 1}, {2, 1}, {2, 2},
			{3, 2}, {2, 2}, {3, 3}, {3, 3}, {3, 3}, {3, 3}, {3, 3},
			{3, 2}, {3, 2}, {3, 3}, {3, 2}, {3, 2}, {3, 2}, {3, 2},
			{3, 2}, {3, 2}, {3, 2}, {3, 3}, {3, 3}, {2, 2}, {2, 2},
			{4, 4}, {4, 4}, {3, 2}, {3, 3}, {4, 5}, {3, 3}, {2, 1},
			{3, 2}, {2, 1}, {3, 2}, {2, 2}, {3, 2}, {3, 2}, {3, 2},
			{3, 2}, {3, 4}, {3, 2}, {3, 2}, {3, 4}, {3, 2}, {2, 2},
			{2, 2}, {2, 2}
        };
        /// <summary>
        /// True only at rows 11 and 19 through 23 ("PSm", "Pmr", "Pmr(c)", "Pdc", "Htp", "tp").
        /// </summary>
        public bool[] NUM = new bool[58]
        {
	        false,false,false,false,false,false,false,
	        false,false,false,false, true,false,false,
	        false,false,false,false,false, true, true,
            true, true, true,false,false,false,false,
            false,false,false,false,false,false,false,
            false,false,false,false,false,false,false,
            false,false,false,false,false,false,false,
            false,false,false,false,false,false,false,
            false,false
        };
    }
}
