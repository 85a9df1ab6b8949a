/*
 * Decides whether typed or pasted text may enter a TextBox; each public method returns true to
 * reject. Check_Num checks typed input and, in TEXT mode, also trims text that has reached the
 * length limit. Check_Code always cancels the paste itself and builds the text with the selection
 * removed and the pasted text inserted at the caret. It writes that text back only when it passes,
 * with the caret after the paste. The numeric modes reject text holding the mark Check_Dot picks
 * or text that does not parse as a double, and DOUBLE_P also rejects a leading minus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace SJ_FreeSoft_Main
{
    public class TEXTBOX_PREVIEW
    {
        public enum TEXT_PRE_MODE
        {
            DOUBLE,
            DOUBLE_P,
            TEXT
        }

        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        /// <summary>
        /// Returns true to reject the input. An empty input or empty text returns false. In TEXT
        /// mode, text that reaches the limit is cut to len - 1 characters.
        /// </summary>
        public bool Check_Num(TextBox text, string input, int mode, int len)
        {
            bool rc = false;

            // Empty input or an empty box returns false before any check, so the first character
            // typed into an empty box is accepted in every mode.
            if (!Convert.ToBoolean(input.Length)) return rc;
            if (!Convert.ToBoolean(text.Text.Length)) return rc;

            switch (mode)
            {
                case (int)TEXT_PRE_MODE.TEXT:
                    // In TEXT mode rc is true once the limit is reached, and only then is the text
                    // cut.
                    if (!(rc = Check_Char(text.Text, len))) return rc;
                    Limit_Text(text, len);
                    break;

                default:
                    if (rc = Check_Value_All(text, input, mode)) return rc;
                    break;
            }
            return rc;
        }

        public bool Check_Code(TextBox text, DataObjectPastingEventArgs e, int mode, int len)
        {
            e.CancelCommand();

            string val
                = e.DataObject.GetData(DataFormats.UnicodeText) as string;
            if (!Convert.ToBoolean(val.Length))
                return true;

            string code = Check_Code_Select(text);

            int caret = text.CaretIndex;
            TextBox buff = new TextBox();
            // The paste is inserted at the original CaretIndex, into the text with its selection
            // removed.
            buff.Text = code.Insert(caret, val);

            bool rc;
            switch (mode)
            {
                case (int)TEXT_PRE_MODE.TEXT:
                    if (rc = Check_Char(buff.Text, len)) return rc;
                    break;

                default:
                    if (rc = Check_Value_All(buff, "", mode)) return rc;
                    break;
            }

            // This is reached only when the pasted text passes, so rc is false here.
            Set_Text(text, buff.Text, caret + val.Length);

            return rc;
        }

        private bool Check_Char(string code, int len)
        {
            // A len of 0 or below means no limit; e.g. with len 5, a 4-character text already
            // returns true.
            if (len > 0) return code.Length + 1 >= len;
            return false;
        }

        private bool Check_Value_All(TextBox text, string input, int mode)
        {
            bool rc;

            // Builds the text as it would read after the input replaces the selection.
            string code = text.Text.Remove(text.SelectionStart, text.SelectionLength).Insert(text.SelectionStart, input);

            if (rc = Check_Dot(code)) return rc;
            if (rc = Check_Value(code, mode)) return rc;

            return rc;
        }

        private bool Check_Dot(string code)
        {
            string dot = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // If the culture's separator equals DIGIT_CODE[0], DIGIT_CODE[1] is searched for;
            // otherwise DIGIT_CODE[0] is. A match after the first character rejects the text.
            dot = m_main.DIGIT_CODE[Convert.ToInt32(dot == m_main.DIGIT_CODE[0])];
            return code.IndexOf(dot) > 0;
        }

        private bool Check_Value(string code, int mode)
        {
            double value;

            string chk = code;
            string sign = chk.Substring(0, 1);
            // A leading minus gets a 0 appended so that a lone minus parses as -0. code is never
            // empty here, because both callers insert non-empty text.
            if (sign == "-") chk += "0";

            if (!double.TryParse(chk, out value))
                return true;

            if (mode == (int)TEXT_PRE_MODE.DOUBLE_P && sign == "-")
                return true;

            return false;
        }

        private void Limit_Text(TextBox text, int len)
        {
            int position = text.CaretIndex;
            // Keeps len - 1 characters, e.g. len 10 leaves 9, then puts the caret back where it
            // was.
            text.Text = text.Text.Substring(0, len - 1);
            text.CaretIndex = position;
        }

        private void Set_Text(TextBox text, string code, int caret)
        {
            text.Text = code;
            text.CaretIndex = caret;
        }

        private string Check_Code_Select(TextBox text)
        {
            string code = text.Text;
            if (!(text.SelectionLength > 0)) return code;

            string text_chk = "";
            // For example, abcdef with two characters selected from index 2 gives ab plus ef,
            // which is abef.
            int rt_chk = text.SelectionStart + text.SelectionLength;
            int ls_chk = code.Length - rt_chk;

            text_chk += code.Substring(0, text.SelectionStart);
            text_chk += code.Substring(rt_chk, ls_chk);

            return text_chk;
        }
    }
}
