/*
 * Enumerations shared by the instrument code: the nested ENUM_SJ sets index settings, data sets,
 * parameters and status bits, while the top-level enums give status-word masks, data-command slots
 * and error codes. Nested members number from zero. A trailing TOTAL in a set equals how many
 * members come before it, so it can size an array indexed by that set; CURVE_NO.TOTAL, for
 * example, is 6.
 */
namespace SJ_FreeSoft_Main {
  /// <summary>
  /// Holds only nested enums, so each one is named through the class, as in ENUM_SJ.CURVE_NO.W.
  /// </summary>
  internal class ENUM_SJ {
    public enum ANALYSIS_DATA_NO {
      ADC,
      BAC,
      TOTAL
    };

    public enum CURVE_NO {
      P,
      R,
      DF,
      R_MOTIF,
      W_MOTIF,
      W,
      TOTAL
    };

    public enum CUTOFF_C_NO {
      C_0,
      C_1,
      C_2,
      C_3,
      C_4,
      C_5,
      TOTAL
    };

    public enum CUTOFF_S_NO {
      S_0,
      S_1,
      S_2,
      S_3,
      S_4,
      TOTAL
    };

    /// <summary>
    /// Same members in the same order as EVALUATION_MASK_NO without its TOTAL, so a value of one
    /// casts to the matching value of the other. Adding a member to one needs the same change in
    /// the other.
    /// </summary>
    public enum EVALUATION_COND_NO {
      STAND,
      CURVE,
      FILTER,
      CUTOFF_C,
      CUTOFF_S,
      INTER,
      DUMMY,
      FRONT,
      MOTIF
    }; 

    public enum EVALUATION_MASK_NO {
      STAND,
      CURVE,
      FILTER,
      CUTOFF_C,
      CUTOFF_S,
      INTER,
      DUMMY,
      FRONT,
      MOTIF,
      TOTAL
    };

    public enum FILTER_NO {
      CR75,
      PC75,
      GAUSS,
      NON,
      TOTAL
    };

    public enum FRONT_NO {
      OFF,
      ON,
      TOTAL
    };

    /// <summary>
    /// ANY is 0 and E_01 to E_19 take 1 to 19, so the number in each name equals its value; TOTAL
    /// is 20.
    /// </summary>
    public enum INTERVAL_NO {
      ANY,
      E_01,
      E_02,
      E_03,
      E_04,
      E_05,
      E_06,
      E_07,
      E_08,
      E_09,
      E_10,
      E_11,
      E_12,
      E_13,
      E_14,
      E_15,
      E_16,
      E_17,
      E_18,
      E_19,
      TOTAL
    };

    public enum KEYMASK_NO {
      OFF,
      ON
    };

    /// <summary>
    /// Paired with MEASURE_MASK_NO, whose RANGE and SPEED carry the same values, 0 and 1.
    /// </summary>
    public enum MEASURE_COND_NO {
      RANGE,
      SPEED
    };

    public enum MEASURE_MASK_NO {
      RANGE,
      SPEED,
      TOTAL
    };

    public enum MEAS_DATA_NO {
      EVALUATION,
      ANALYSIS
    };

    public enum MEMORY_CARD {
      FOLDER,
      FILE
    }; 

    public enum MOTIF_A_NO {
      M_0,
      M_1,
      M_2,
      M_3,
      M_4,
      TOTAL
    };

    public enum OTHER_NO {
      LANGUAGE,
      UNIT,
      DECIMAL
    };

    /// <summary>
    /// Counting from RA at 0 puts RVKE at 57 and TOTAL at 58. That matches the 58 main judges and
    /// texts that the file save and load write and read.
    /// </summary>
    public enum PARAMETER_NAME_NO {
      RA,
      RQ,
      RZ,
      RY,
      RP,
      RV,
      R3Z,
      RSK,
      RKU,
      RC,
      PC,
      RSM,
      S,
      HSC,
      RZJIS,
      RPPI,
      RDA,
      RDQ,
      RLR,
      RMR,
      RMRC,
      RDC,
      HTP,
      TP,
      RT,
      RZ1MAX,
      R3ZM,
      RPM,
      RK,
      RPK,
      RVK,
      MR1,
      MR2,
      A1,
      A2,
      VO,
      K,
      RZXL,
      RDT,
      RDL,
      RDR,
      RSMX,
      RCX,
      RSMQ,
      RCQ,
      RPC,
      RPT,
      RVT,
      R,
      RX,
      AR,
      W,
      WX,
      AW,
      WTE,
      RKE,
      RPKE,
      RVKE,
      TOTAL
    };

    public enum PARARESULT_JUDGE_NO {
      NON,
      OK,
      NG_M,
      NG_P
    };

    public enum PARARESULT_SELECT_NO {
      INFO,
      ENABLE
    }; 

    public enum PITCH_NO {
      P_0,
      P_1,
      P_2,
      TOTAL
    };

    public enum RANGE_NO {
      R_0,
      R_1,
      R_2,
      R_3,
      TOTAL
    };

    public enum RULE_NO {
      NON,
      MAX,
      PER,
      AVERAGE,
      TOTAL
    };

    public enum SPEED_NO {
      S_0,
      S_1,
      S_2,
      S_3,
      TOTAL
    };

    public enum STANDARD_NO {
      JIS1982,
      JIS1994,
      JIS2013,
      ISO1997,
      ASME,
      VDA,
      FREE,
      ISO21920,
      TOTAL
    };

    /// <summary>
    /// Each member is a bit position in the instrument's status word, from ORIGIN_LIMIT at 0 to
    /// PANEL at 15; STATUS_INFO turns these positions into masks.
    /// </summary>
    public enum STATUS_NO {
      ORIGIN_LIMIT,
      RUNAWAY_LIMIT,
      MEASURING,
      CALUCLATION,
      AXIS_MOVING,
      PRINTING,
      CARD_ACCESS,
      INITLIZING,
      SDC_OUT,
      MEAS_STOP,
      KEY_DISEBLED,
      RESERVED,
      SELF_TIMER,
      RESERVED1,
      KEY_DISEBLED1,
      PANEL
    };

    public enum TYPE_NO {
      UM,
      MM,
      CM,
      E,
      PER,
      NON
    };

    public enum UNIT_NO {
      MM,
      INCH
    };
  }

  /// <summary>
  /// Returned by the Sj_* wrappers while no instrument is connected; the same code as
  /// SJ_STATUS_BUSY, so If_Error reads it as busy.
  /// </summary>
  public enum INTEGER_CALC {
    BUSY = 11
  };

  /// <summary>
  /// Masks on the instrument's status word (bit positions in ENUM_SJ.STATUS_NO).
  /// </summary>
  public enum STATUS_INFO {
    COMP_STYLUS = CONST_SJ.ORIGIN,
    PROGRESS = CONST_SJ.MEAS,
    PROGRESS2 = CONST_SJ.MEAS | CONST_SJ.CALC,
    CALCULATION = CONST_SJ.CALC,
    RESTORE = CONST_SJ.AFTER,
    /// <summary>
    /// AXIS_MOVING is position 4, so this mask is 1 &lt;&lt; 4 = 16.
    /// </summary>
    RETURN_H = 1 << ENUM_SJ.STATUS_NO.AXIS_MOVING,
    IS_BUSY = CONST_SJ.BUSY
  };

  /// <summary>
  /// Index of the data command in SjDll.MODE_7004_7005: MEAS 0x7004, HIST 0x7005.
  /// </summary>
  public enum STRUCT_MEASDATA_MODE {
    MEAS,
    HIST
  };

  /// <summary>
  /// Data set of a data command: the profile (or ADC), and the transfer (BAC) data.
  /// </summary>
  public enum STRUCT_MEASDATA_AQ {
    PROF,
    TRAN
  };

  /// <summary>
  /// Unit switch of the instrument (SJGetUnitSw); MEAS is the measuring side that reports its unit.
  /// </summary>
  public enum LIBRARY_MODE {
    MEAS = 1
  };

  /// <summary>
  /// Exit codes, returned negated: the CONST_SJ.SJ_INVALID_* codes.
  /// </summary>
  public enum EXIT_CODE {
    MULTIPLE = -CONST_SJ.SJ_INVALID_DUPLICATE,
    TIMEOUT = -CONST_SJ.SJ_INVALID_TIME_OUT,
    FILESIZE = -CONST_SJ.SJ_INVALID_FILE_SIZE
  };
}
