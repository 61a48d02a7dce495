using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace BrinozaTools {
	/// <summary>
	/// holds the texts of one loca file, &lt;loca&gt;&lt;section name="S"&gt;&lt;text id="ID"&gt;..., found as "S.ID".
	/// </summary>
	public class ILocaManager {
		private static ILocaManager instance;

		private Dictionary<string, string> texts = new Dictionary<string, string>();

		public static ILocaManager Instance() {
			if (instance == null) {
				instance = new ILocaManager();
			}
			return instance;
		}

		/// <summary>
		/// replaces what was loaded before
		/// </summary>
		public void LoadFromText(byte[] _bytes) {
			texts.Clear();
			XmlDocument doc = new XmlDocument();
			doc.Load(new MemoryStream(_bytes));
			foreach (XmlElement section in doc.DocumentElement.GetElementsByTagName("section")) {
				foreach (XmlElement text in section.GetElementsByTagName("text")) {
					texts[section.GetAttribute("name") + "." + text.GetAttribute("id")] = text.InnerText;
				}
			}
		}

		/// <summary>
		/// null for an unknown id
		/// </summary>
		public string this[string _id] {
			get {
				string s;
				texts.TryGetValue(_id, out s);
				return s;
			}
		}

		/// <summary>
		/// every character the loaded texts use, each once
		/// </summary>
		public string GetUsedCharacterSet() {
			HashSet<char> used = new HashSet<char>();
			StringBuilder sb = new StringBuilder();
			foreach (string s in texts.Values) {
				foreach (char c in s) {
					if (used.Add(c)) {
						sb.Append(c);
					}
				}
			}
			return sb.ToString();
		}
	}
}
