using System.IO;
using System.Reflection;
using System.Windows;

namespace SJ_FreeSoft_Main
{
	/// <summary> Check_DLLクラス </summary>
	public class CHECK_DLL
	{
		/// <summary> DLL拡張子名 （3桁単位） </summary>
		private const string DLL_EXT = "dll";
		/// <summary> 言語XMLファイル名 </summary>
		private const string XML_NAME = "Language_app.xml";
		/// <summary> DLL名リスト </summary>
		private string[] DLL_NAME = { "C1.WPF.4",
			"C1.WPF.4.5.2", "C1.WPF.BarCode.4.5.2", "C1.WPF.Bitmap.4.5.2", "C1.WPF.C1Chart.4",
			"C1.WPF.DateTimeEditors.4.5.2", "C1.WPF.Document.4.5.2", "C1.WPF.DX.4.5.2", "C1.WPF.Excel.4.5.2", "C1.WPF.FlexChart.4.5.2",
			"C1.WPF.FlexReport.4.5.2", "C1.WPF.FlexViewer.4.5.2", "C1.WPF.ImportServices.4.5.2", "C1.WPF.Pdf.4.5.2",
			"C1.WPF.Word.4.5.2", "C1.WPF.Zip.4.5.2", "RSDLL"
		};

		/// <summary> Dllチェック  </summary>
		/// <returns> true:必要ファイル無し </returns>
		public bool Check_Dll()
		{
			// カレントフォルダを取得する
			string path = GetCurrentAppDir() + "\\";
			// サポートするdllを網羅
			for(int i = 0; i < DLL_NAME.Length; i++) {
				// The first missing file stops the check, and only that one file is reported
				// before shutdown starts.
				if(Check_File(path, DLL_NAME[i] + "." + DLL_EXT)) return true;
			}
			// Xmlファイルを確認
			if(Check_File(path, XML_NAME)) return true;
			// 戻す。 必要ファイル有り
			return false;
		}

		/// <summary> ファイル有無確認 </summary>
		/// <param name="path"> カレントフォルダ </param>
		/// <param name="name"> ファイル名 </param>
		/// <returns> 戻し値 </returns>
		private bool Check_File(string path, string name)
		{
			// ファイルチェック
			if (File.Exists(path + name)) return false;
			// ファイルが見つからない場合に終了する
			MessageBox.Show(name + " cannot be found.", "Force Application Termination!", MessageBoxButton.OK, MessageBoxImage.Hand);
			// Shutdown is asynchronous, so callers must still act on the true return value rather
			// than expect execution to stop here.
			Application.Current.Shutdown();
			// 戻す 必要ファイル無し
			return true;
		}

		/// <summary> スタートアップフォルダ取得（exeが有る位置） </summary>
		/// <returns> スタートアップフォルダ戻し値 </returns>
		private string GetCurrentAppDir()
		{
			// Files are looked up next to the executing assembly, not in the process working
			// directory.
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
	}
}
