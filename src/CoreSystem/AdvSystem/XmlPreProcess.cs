/*
 * Turns a scenario script file into a list of XML lines, expanding one-line <?...?> directives
 * into control Cut blocks. SetImportTxt reads the file line by line, drops blank lines and
 * optionally header lines, keeps comments, and records FILETAG and SUBTITLE values. It passes
 * other lines to SetPreProcess and then to every registered processor, and stamps each Cut opening
 * tag with its source line, file tag and subtitle. Output is appended to the caller's list in
 * input order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using EventSystems = UnityEngine.EventSystems;
using Object = UnityEngine.Object;

using CoreSystem;

namespace CoreSystem.AdvSystem 
{
	/// <summary>
	/// PrePostProcessクラスのベースクラス|基本的にこれを継承して記述する
	/// </summary>
	public abstract class XmlPrePostProcessBass{
		/// <summary>
		/// Each processor gets its own XmlDataBase from the base constructor. OnProcess receives
		/// the line's tokens and the output list.
		/// </summary>
		protected XmlDataBase _xdb;
		public XmlPrePostProcessBass(){
			_xdb=new XmlDataBase();
		}
		public abstract bool OnProcess(params object[] args);
	}

	///<summary>
	///XMLスクリプトの前処理
	///</summary>
	public class  XmlPreProcess{

		private int m_importCount = 0;
		private List<XmlPrePostProcessBass> _xmlPreProcess;

		public bool logOutEnable=false;

		//
		//コンストラクタ
		//
		public XmlPreProcess(List<XmlPrePostProcessBass> p)
		{
			_xmlPreProcess=p;
		}

		/// <summary>
		/// Returns an empty array unless the line is a &lt;?regex ... ?&gt; directive. Otherwise
		/// index 0 holds the whole line with quotes removed and later entries hold the
		/// space-separated arguments, so &lt;?GOTO a b?&gt; yields three entries. The match is a
		/// substring test on the whole line.
		/// </summary>
		public static string[] GetXmlTags2(string str,string regex)
		{
			List<string> p = new List<string>();
			str = str.Replace("\"", string.Empty);
			if (str.Contains("<?") && str.Contains("?>") && str.Contains("<?" + regex))
			{
				p.Add(str);
				string[] text = str.Replace("<?"+ regex, string.Empty).Replace("?>", string.Empty).Trim().Split(new char[]
				{
					' '
				});
				for (int i = 0; i < text.Length; i++)
				{
					if (!string.IsNullOrEmpty(text[i]))
					{
						p.Add(text[i].Trim());
					}
				}
			}
			return p.ToArray();
		}

		public static string[] GetXmlTags2(string str)
		{
			// Fixed at ten slots: unused slots stay null and index 0 holds the directive name. A
			// line with more than ten tokens throws IndexOutOfRangeException.
			string[] array = new string[10];
			if (str.Contains("<?") && str.Contains("?>"))
			{
				string[] text = str.Replace("<?", string.Empty).Replace("?>", string.Empty).Trim().Split(new char[]
				{
					' '
				});
				int n = 0;
				for (int i = 0; i < text.Length; i++)
				{
					if (!string.IsNullOrEmpty(text[i]))
					{
						array[n] = text[i].Trim();
						n++;
					}
				}
			}
			return array;
		}

		public void SetImportTxt(string fn, List<string> preline, bool hsk , int now , int max)
		{
			//サブタイトル機構
			List<string> subTitle = new List<string>();
			string[] preworks = null;

			int import_line = 0;
			string filetag = string.Empty;
			string subtitle= string.Empty;

			//
			//共通処理
			//
			// XML変換の開始
			// テキストファイル（XML）を文字列として取り出す
			string[] fileLines=File.ReadAllLines(fn);
			string colum=string.Empty;

			for (int i = 0; i < fileLines.Length; i++)
			{
				colum=fileLines[i];


				// One-based source line number, written into each Cut tag as cutLine.
				import_line=i+1;

				//空？
				if (string.IsNullOrEmpty(colum))
				{
					continue;
				}
				//ヘッダ削除
				if (hsk)
				{
					if (colum.Contains("<?xml")) continue; 
					if (colum.Contains("<Scene")) continue;
					if (colum.Contains("</Scene")) continue;
				}

				//[<!--]が含まれる行はコメント
				if (colum.Contains(@"<!--"))
				{
					preline.Add(colum.Trim());
					continue;
				}
				
				// FILETAG and SUBTITLE lines only update state for later Cut tags and are not
				// written out. The FILETAG value gets a trailing semicolon.
				preworks = GetXmlTags2(colum,"FILETAG");
				if (preworks.Length > 0) {
					if (preworks.Length > 1) {
						filetag=preworks[1]+";";
					}
					continue;
				}
				preworks = GetXmlTags2(colum,"SUBTITLE");
				if (preworks.Length > 0) {
					if (preworks.Length > 1) {
						subtitle=preworks[1];
					}
					continue;
				}

				if (SetPreProcess(colum, preline)) continue;

				//
				//FInalize
				//
				if(_xmlPreProcess!=null){
					for (int j=0;j<_xmlPreProcess.Count;j++){
						// The processors' return values are ignored: every processor sees each
						// line, and the line is still written below.
						if(_xmlPreProcess[j].OnProcess(GetXmlTags2(colum),preline)){

						}
					}
				}

				//[<Cut type]
				if (colum.Contains("<Cut type=")) {
					string ins=string.Format(@"<Cut cutLine=""{0}"" filetag=""{1}"" subtitle=""{2}""",import_line,filetag,subtitle);
					preline.Add(colum.Replace("<Cut",ins));
				}
				else {
					preline.Add(colum.Trim(WhiteSpaceDelimiters));
				}

			}
			return;
		}

		/// <summary>
		/// Set the pre process.
		/// </summary>
		/// <returns>The pre process.</returns>
		/// <param name="str">String.</param>
		/// <param name="preline">Preline.</param>
		public bool SetPreProcess(string str,List<string> preline)
		{
			// Directives are tested in order, and the first match emits a complete Cut
			// type=control block and returns true, telling SetImportTxt the line is consumed.
			var emlist = GetXmlTags2(str,"QUIT");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				preline.Add(@"<JumpLabel name=""QUIT""/>");
				if (emlist.Length == 2) {
					preline.Add(@"<JumpOption name=""{0}""/>".Params(emlist[1]));
				}
				preline.Add("</Cut>");
				return true;
			}
			emlist = GetXmlTags2(str,"LABEL");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				// A LABEL directive must carry a name, since index 1 is read without a length
				// check.
				preline.Add(@"<LabelName name=""{0}""/>".Params(emlist[1]));
				preline.Add("</Cut>");
				return true;
			}
			emlist = GetXmlTags2(str,"IF");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				// Only three or four tokens emit a PreEvent; any other count leaves the control
				// Cut empty.
				switch (emlist.Length) {
					case 3://関数名 ラベル
						preline.Add(string.Format(@"<PreEvent func=""{0}"" arg="""" label=""{1}""/>",emlist[1],emlist[2]));
						break;
					case 4://関数名 ラベル 条件
						preline.Add(string.Format(@"<PreEvent func=""{0}"" arg="""" label=""{1}"" test=""{2}""/>",emlist[1],emlist[2],emlist[3]));
						break;
				}
				preline.Add("</Cut>");
				return true;
			}

			emlist = GetXmlTags2(str,"EXEC");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				switch (emlist.Length) {
					case 2://関数名
						preline.Add(@"<PreEvent func=""{0}"" arg=""""/>".Params(emlist[1]));
						break;
				}
				preline.Add("</Cut>");
				return true;
			}



			emlist = GetXmlTags2(str,"SUBTITLE");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				preline.Add(@"<SubSaveTitle name=""{0}""/>".Params(emlist[1]));
				preline.Add("</Cut>");
				return true;
			}

			emlist = GetXmlTags2(str,"GOTO");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				switch (emlist.Length) {
					case 2:
						preline.Add(@"<JumpLabel name=""{0}""/>".Params(emlist[1]));
						break;
					case 3:
						preline.Add(@"<JumpLabel name=""{0}""/>".Params(emlist[1]));
						preline.Add(@"<JumpFile name=""{0}""/>".Params(emlist[2]));
						break;
				}

				preline.Add("</Cut>");
				return true;
			}

			emlist = GetXmlTags2(str,"GOSUB");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				// GOSUB differs from GOTO only by this ControlCall type 1 line, and RETURN emits
				// type 2.
				preline.Add(@"<ControlCall type=""1""/>");
				switch (emlist.Length) {
					case 2:
						preline.Add(@"<JumpLabel name=""{0}""/>".Params(emlist[1]));
						break;
					case 3:
						preline.Add(@"<JumpLabel name=""{0}""/>".Params(emlist[1]));
						preline.Add(@"<JumpFile name=""{0}""/>".Params(emlist[2]));
						break;
				}
				preline.Add("</Cut>");
				return true;
			}

			emlist = GetXmlTags2(str,"RETURN");
			if (emlist.Length > 0) {
				preline.Add(@"<Cut type=""control"">");
				preline.Add(@"<ControlCall type=""2""/>");
				preline.Add("</Cut>");
				return true;
			}
			return false;
		}

		/// <summary>
		/// Used to trim non-Cut lines. Besides ASCII whitespace it covers no-break and Unicode
		/// spaces, U+200B and U+FEFF.
		/// </summary>
		static char[] WhiteSpaceDelimiters = new char[]
		{
			'\t',
			'\n',
			'\v',
			'\f',
			'\r',
			' ',
			'\u00A0',
			'\u2000',
			'\u2001',
			'\u2002',
			'\u2003',
			'\u2004',
			'\u2005',
			'\u2006',
			'\u2007',
			'\u2008',
			'\u2009',
			'\u200A',
			'\u200B',
			'\uFEFF',
		};
	}
}
