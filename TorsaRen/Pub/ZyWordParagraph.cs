/*
 * Stores a paragraph's text with an integer index and level as plain settable properties.
 */
using System;
using System.Windows.Forms;

namespace TorsaRen.Pub {
	public class ZyWordParagraph {
		string _text;

		public string Text {
			get { return _text; }
			set { _text = value; }
		}

		int _index;

		public int Index {
			get { return _index; }
			set { _index = value; }
		}

		/// <summary>
		/// Not validated; if never set, it stays zero.
		/// </summary>
		int _level;

		public int Level {
			get { return _level; }
			set { _level = value; }
		}
	}
}
