/*
 * Reads the Windows culture to pick a language index and a decimal separator, and rewrites the
 * current culture so that numbers format with the separator chosen on the instrument. The
 * MainWindow reference is taken once, when a Locale is created, so it must be built after the main
 * window exists. Both r_target and the target argument pick an m_meas slot, 0 or 1.
 */
using System;
using System.Globalization;
using System.Windows;

namespace SJ_FreeSoft_Main {
  class Locale {
    /// <summary>
    /// Cast once at construction; if no main window is set yet, the field stays null and every
    /// method below fails.
    /// </summary>
    private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

    //------------------------------------------------------------------------------------------
    // GOST判定
    //------------------------------------------------------------------------------------------
    public bool Get_Gost() {
      // Convert.ToInt32 on the bool r_target gives 0 for false and 1 for true, which selects the
      // m_meas slot.
      int target = Convert.ToInt32(m_main.m_user_control.r_target);
      // True only when that slot's sw is 1 and its language setting is Russian; either condition
      // alone gives false.
      return (m_main.m_meas[target].sw == 1 && m_main.m_meas[target].basee.lang == (int)CDefine.LANGUAGE.RUS);
    }

    //------------------------------------------------------------------------------------------
    // 数値記号取得
    //------------------------------------------------------------------------------------------
    public int Get_Locale_Language() {
      // LCIDコード
      int language = 1;
      // Compares the exact culture Name. Any name not listed keeps the default 1, including
      // neutral names such as "ja" and every English culture.
      switch (CultureInfo.CurrentCulture.Name) {
      // 日本語
      case "ja-JP":        
        language = 0;
        break;
      // ドイツ語
      case "de-AT":
      case "de-CH":
      case "de-DE":
      case "de-LI":
      case "de-LU":
        language = 2;
        break;
      // フランス語
      case "fr-BE":
      case "fr-CA":
      case "fr-CH":
      case "fr-FR":
      case "fr-LU":
      case "fr-MC":
        language = 3;
        break;
      // イタリア語
      case "it-CH":
      case "it-IT":
        language = 4;
        break;
      // スペイン語
      case "es-AR":
      case "es-BO":
      case "es-CL":
      case "es-CO":
      case "es-CR":
      case "es-DO":
      case "es-EC":
      case "es-ES":
      case "es-GT":
      case "es-HN":
      case "es-MX":
      case "es-NI":
      case "es-PA":
      case "es-PE":
      case "es-PR":
      case "es-PY":
      case "es-SV":
      case "es-UY":
      case "es-VE":
        language = 5;
        break;
      // ポルトガル語
      case "pt-BR":
      case "pt-PT":
        language = 6;
        break;
      // 韓国語(一般)
      case "ko-KR":
        language = 7;
        break;
      // 中国語(繁体字)
      case "zh-CHT":
      case "zh-TW":
        language = 8;
        break;
      // 中国語(簡体字)
      case "zh-CHS":
      case "zh-CN":
      case "zh-HK":
      case "zh-MO":
      case "zh-SG":
        language = 9;
        break;
      // チェコ語
      case "cs-CZ":
        language = 10;
        break;
      // ポーランド語
      case "pl-PL":
        language = 11;
        break;
      // ハンガリー語
      case "hu-HU":
        language = 12;
        break;
      // トルコ語
      case "tr-TR":
        language = 13;
        break;
      // スエーデン語
      case "sv-FI":
      case "sv-SE":
        language = 14;
        break;
      // オランダ語
      case "nl-BE":
      case "nl-NL":
        language = 15;
        break;
      // ロシア語
      case "ru-RU":
        language = 16;
        break;
      // スロベニア語
      case "sl-SI":
        language = 17;
        break;
      // ルーマニア語
      case "ro-RO":
        language = 18;
        break;
      // ブルガリア語
      case "bg-BG":
        language = 19;
        break;
      // フィンランド語
      case "fi-FI":
        language = 20;
        break;
      // タイ語
      case "th-TH":
        language = 21;
        break;
      // マレーシア語
      case "ms-BN":
      case "ms-MY":
        language = 22;
        break;
      // インドネシア語
      case "id-ID":
        language = 23;
        break;
      // ベトナム語
      case "vi-VN":
        language = 24;
        break;
      }
      return language;
    }

    //------------------------------------------------------------------------------------------
    // 数値記号取得
    //------------------------------------------------------------------------------------------
    public string Get_Locale_Str_Dot() {
      // Called after Change_Locale has run, this returns the instrument's separator rather than
      // the Windows one.
      return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
    }

    //------------------------------------------------------------------------------------------
    // ドットコード → ドット(文字)
    //------------------------------------------------------------------------------------------
    public string Get_Locale_Dot_Str(int target) {
      // basee.dot is an index into DIGIT_CODE; an index outside that table throws.
      return m_main.DIGIT_CODE[m_main.m_meas[target].basee.dot];
    }

    //------------------------------------------------------------------------------------------
    // ロケール設定
    //------------------------------------------------------------------------------------------
    public void Change_Locale(int target) {
      string cu_code = CultureInfo.CurrentCulture.Name;
      // A fresh CultureInfo built from the current name is the one edited, so the object currently
      // held by CurrentCulture is not changed in place.
      CultureInfo c_culture = new CultureInfo(cu_code);
      // Keeps the date and time formats now in effect, so only the decimal separator differs from
      // the present culture.
      c_culture.DateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat;
      c_culture.NumberFormat.NumberDecimalSeparator = Get_Locale_Dot_Str(target);
      // Assigning CurrentCulture changes only the calling thread's culture; other threads keep
      // theirs.
      CultureInfo.CurrentCulture = c_culture;
    }
  }
}
