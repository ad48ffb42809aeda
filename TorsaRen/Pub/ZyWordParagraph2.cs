/*
 * Extends the paragraph record with an untyped paragraph object and integer start and end
 * positions.
 */
using System.Windows.Forms;

namespace TorsaRen.Pub {
	public class ZyWordParagraph2 : ZyWordParagraph {
		object _p;

		public object Paragraph {
			get { return _p; }
			set { _p = value; }
		}

		int _start;

		public int Start {
			get { return _start; }
			set { _start = value; }
		}

		/// <summary>
		/// Nothing keeps End at or after Start.
		/// </summary>
		int _end;

		public int End {
			get { return _end; }
			set { _end = value; }
		}

	}
}
