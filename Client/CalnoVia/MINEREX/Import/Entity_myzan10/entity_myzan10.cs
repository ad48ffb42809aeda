/*
 * Declares plain data holders for a timetable database: rooms, settings, teachers, two teacher
 * pairing tables, subject or teacher slot restrictions, period times and users. Each entity class
 * carries an OrmEntity attribute naming a table, and each property carries an OrmValue attribute
 * whose FieldName and Title both equal the property's own name. The properties only read and write
 * a private backing field, with no validation, conversion or change tracking. Solution_myzan10
 * gathers lists of these and other entity types into one object under a Name, holding the list
 * references exactly as assigned.
 */
namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	/// <summary>
	/// 开课记录
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "roombd")]
	public class EnRoombd
	{
		/// <summary>
		/// Backing fields start at their defaults (0 for int, null for string) until a setter runs,
		/// because the constructor assigns nothing.
		/// </summary>
		private int _roomid;
		private string _roomname;
		private int _roomnum;
		private int _roomsize;

		/// <summary>
		/// 主键
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "roomid", Title = "roomid")]
		public int roomid
		{
			get
			{
				return this._roomid;
			}
			set
			{
				this._roomid = value;
			}
		}

		/// <summary>
		/// 名称
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "roomname", Title = "roomname")]
		public string roomname
		{
			get
			{
				return this._roomname;
			}
			set
			{
				this._roomname = value;
			}
		}

		/// <summary>
		/// 数量
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "roomnum", Title = "roomnum")]
		public int roomnum
		{
			get
			{
				return this._roomnum;
			}
			set
			{
				this._roomnum = value;
			}
		}

		/// <summary>
		/// Unlike the other three properties, this one has no summary; it maps to the roomsize
		/// field in the same way.
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "roomsize", Title = "roomsize")]
		public int roomsize
		{
			get
			{
				return this._roomsize;
			}
			set
			{
				this._roomsize = value;
			}
		}

		/// <summary>
		/// Parameterless and empty, so a new instance has roomid 0, roomname null, roomnum 0 and
		/// roomsize 0.
		/// </summary>
		public EnRoombd()
		{
		}

	}





	/// <summary>
	/// 系统设置
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "setting")]
	public class EnSetting
	{
		/// <summary>
		/// A name/value pair of strings; the class declares no key attribute, so nothing here stops
		/// two rows from sharing a setName.
		/// </summary>
		private string _setName;
		private string _setVar;

		/// <summary>
		/// Holds whatever string is assigned, including null or empty, with no trimming or lookup.
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "setName", Title = "setName")]
		public string setName
		{
			get
			{
				return this._setName;
			}
			set
			{
				this._setName = value;
			}
		}

		[TorsaRen.Framework.ORM.OrmValue(FieldName = "setVar", Title = "setVar")]
		public string setVar
		{
			get
			{
				return this._setVar;
			}
			set
			{
				this._setVar = value;
			}
		}

		/// <summary>
		/// Leaves both strings null until they are set.
		/// </summary>
		public EnSetting()
		{
		}

	}





	/// <summary>
	/// 教师
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "teabd")]
	public class EnTeabd
	{
		private int _teaid;
		private string _teaname;
		private string _teaname2;
		/// <summary>
		/// Stored as a byte, so it holds 0 to 255; an int forced in with an unchecked cast wraps,
		/// for example (byte)256 gives 0.
		/// </summary>
		private byte _islock;

		/// <summary>
		/// 主键
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "teaid", Title = "teaid")]
		public int teaid
		{
			get
			{
				return this._teaid;
			}
			set
			{
				this._teaid = value;
			}
		}

		/// <summary>
		/// 姓名
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "teaname", Title = "teaname")]
		public string teaname
		{
			get
			{
				return this._teaname;
			}
			set
			{
				this._teaname = value;
			}
		}

		/// <summary>
		/// 姓名2
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "teaname2", Title = "teaname2")]
		public string teaname2
		{
			get
			{
				return this._teaname2;
			}
			set
			{
				this._teaname2 = value;
			}
		}

		/// <summary>
		/// 锁定
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "islock", Title = "islock")]
		public byte islock
		{
			// Only the raw byte passes through here; what each value means is not decided in this
			// class.
			get
			{
				return this._islock;
			}
			set
			{
				this._islock = value;
			}
		}

		public EnTeabd()
		{
		}

	}





	/// <summary>
	/// Both this table and teawife carry an int wmid field, but nothing in this class ties a row to
	/// a teawife row or checks that wmid exists there.
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "teaman")]
	public class EnTeaman
	{
		/// <summary>
		/// Plain int, default 0; the setter accepts negative values as well.
		/// </summary>
		private int _man;
		private int _wmid;

		[TorsaRen.Framework.ORM.OrmValue(FieldName = "man", Title = "man")]
		public int man
		{
			get
			{
				return this._man;
			}
			set
			{
				this._man = value;
			}
		}

		[TorsaRen.Framework.ORM.OrmValue(FieldName = "wmid", Title = "wmid")]
		public int wmid
		{
			get
			{
				return this._wmid;
			}
			set
			{
				this._wmid = value;
			}
		}

		public EnTeaman()
		{
		}

	}





	/// <summary>
	/// Same shape as EnTeaman, with wife in place of man; each row is one wife/wmid pair.
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "teawife")]
	public class EnTeawife
	{
		/// <summary>
		/// Default 0 when the row is built with the empty constructor and never assigned.
		/// </summary>
		private int _wife;
		private int _wmid;

		[TorsaRen.Framework.ORM.OrmValue(FieldName = "wife", Title = "wife")]
		public int wife
		{
			get
			{
				return this._wife;
			}
			set
			{
				this._wife = value;
			}
		}

		[TorsaRen.Framework.ORM.OrmValue(FieldName = "wmid", Title = "wmid")]
		public int wmid
		{
			get
			{
				return this._wmid;
			}
			set
			{
				this._wmid = value;
			}
		}

		public EnTeawife()
		{
		}

	}





	/// <summary>
	/// 老师特殊课,在教师管理里可以设置哪个老师不上哪个科目。
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "teshuke")]
	public class EnTeshuke
	{
		/// <summary>
		/// Rows are identified by subject and class together with a day and period; nothing here
		/// enforces uniqueness of that combination.
		/// </summary>
		private int _kemuid;
		private int _banid;
		/// <summary>
		/// Day and period are bytes, so each is limited to 0 to 255 and defaults to 0, which a
		/// reader cannot tell apart from an unset value.
		/// </summary>
		private byte _theday;
		private byte _thejie;
		/// <summary>
		/// The byte is stored as given; any flag or code meaning is read elsewhere.
		/// </summary>
		private byte _teshu;

		/// <summary>
		/// 科目id
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "kemuid", Title = "kemuid")]
		public int kemuid
		{
			get
			{
				return this._kemuid;
			}
			set
			{
				this._kemuid = value;
			}
		}

		/// <summary>
		/// 班级id
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "banid", Title = "banid")]
		public int banid
		{
			get
			{
				return this._banid;
			}
			set
			{
				this._banid = value;
			}
		}

		/// <summary>
		/// 课程日期
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "theday", Title = "theday")]
		public byte theday
		{
			get
			{
				return this._theday;
			}
			set
			{
				this._theday = value;
			}
		}

		/// <summary>
		/// 节序
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "thejie", Title = "thejie")]
		public byte thejie
		{
			get
			{
				return this._thejie;
			}
			set
			{
				this._thejie = value;
			}
		}

		/// <summary>
		/// No summary on this property; like the sibling entity, it is one unsigned byte per row.
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "teshu", Title = "teshu")]
		public byte teshu
		{
			get
			{
				return this._teshu;
			}
			set
			{
				this._teshu = value;
			}
		}

		public EnTeshuke()
		{
		}

	}





	/// <summary>
	/// 老师特殊课
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "teshutea")]
	public class EnTeshutea
	{
		/// <summary>
		/// Like EnTeshuke, but each row is keyed to one teacher instead of a subject and class
		/// pair.
		/// </summary>
		private int _teaid;
		private byte _theday;
		private byte _thejie;
		/// <summary>
		/// The summary on the property calls this the courses the teacher cannot take; the class
		/// itself stores one byte and checks nothing.
		/// </summary>
		private byte _teshu;

		/// <summary>
		/// 教师id
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "teaid", Title = "teaid")]
		public int teaid
		{
			get
			{
				return this._teaid;
			}
			set
			{
				this._teaid = value;
			}
		}

		/// <summary>
		/// 课程日期
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "theday", Title = "theday")]
		public byte theday
		{
			get
			{
				return this._theday;
			}
			set
			{
				this._theday = value;
			}
		}

		/// <summary>
		/// 节序
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "thejie", Title = "thejie")]
		public byte thejie
		{
			get
			{
				return this._thejie;
			}
			set
			{
				this._thejie = value;
			}
		}

		/// <summary>
		/// 老师不能上那几个课程
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "teshu", Title = "teshu")]
		public byte teshu
		{
			get
			{
				return this._teshu;
			}
			set
			{
				this._teshu = value;
			}
		}

		public EnTeshutea()
		{
		}

	}





	/// <summary>
	/// 开课时间
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "timebd")]
	public class EnTimebd
	{
		/// <summary>
		/// A byte period number paired with a free-text time string; jietime is not parsed or
		/// validated here.
		/// </summary>
		private byte _jieid;
		/// <summary>
		/// Null until assigned; callers that format or parse it must handle null themselves.
		/// </summary>
		private string _jietime;

		/// <summary>
		/// 节数
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "jieid", Title = "jieid")]
		public byte jieid
		{
			get
			{
				return this._jieid;
			}
			set
			{
				this._jieid = value;
			}
		}

		/// <summary>
		/// 时间
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "jietime", Title = "jietime")]
		public string jietime
		{
			get
			{
				return this._jietime;
			}
			set
			{
				this._jietime = value;
			}
		}

		public EnTimebd()
		{
		}

	}


	/// <summary>
	/// 用户管理
	/// </summary>
	[TorsaRen.Framework.ORM.OrmEntity(TableName = "userbd")]
	public class EnUserbd
	{
		/// <summary>
		/// Four plain columns; the class performs no lookup or comparison on username or password.
		/// </summary>
		private int _userid;
		private string _username;
		private string _password;
		/// <summary>
		/// An int with no restriction to a set of values; default 0 after construction.
		/// </summary>
		private int _usertype;

		/// <summary>
		/// 用户序
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "userid", Title = "userid")]
		public int userid
		{
			get
			{
				return this._userid;
			}
			set
			{
				this._userid = value;
			}
		}

		/// <summary>
		/// 用户名
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "username", Title = "username")]
		public string username
		{
			get
			{
				return this._username;
			}
			set
			{
				this._username = value;
			}
		}

		/// <summary>
		/// 密码
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "password", Title = "password")]
		public string password
		{
			get
			{
				return this._password;
			}
			set
			{
				this._password = value;
			}
		}

		/// <summary>
		/// 用户类型
		/// </summary>
		[TorsaRen.Framework.ORM.OrmValue(FieldName = "usertype", Title = "usertype")]
		public int usertype
		{
			get
			{
				return this._usertype;
			}
			set
			{
				this._usertype = value;
			}
		}

		public EnUserbd()
		{
		}

	}

}
namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	/// <summary>
	/// 解决方案
	/// </summary>
	public class Solution_myzan10
	{
		/// <summary>
		/// Every list field starts null, since the class has no constructor or initializer; reading
		/// a list before assigning it returns null, not an empty list.
		/// </summary>
		private string _name;
		/// <summary>
		/// Typed as IList, so callers may pass any implementation, arrays included, and Add then
		/// throws on a fixed-size list.
		/// </summary>
		private System.Collections.Generic.IList<EnDaybd> _dayList;
		private System.Collections.Generic.IList<EnJieshu> _jieShuList;
		private System.Collections.Generic.IList<EnJibd> _jiList;
		private System.Collections.Generic.IList<EnBanbd> _banList;
		private System.Collections.Generic.IList<EnKemubd> _keMuList;
		private System.Collections.Generic.IList<EnTeabd> _teaList;
		private System.Collections.Generic.IList<EnRoombd> _roomList;
		private System.Collections.Generic.IList<EnGudinbd> _guDinList;
		private System.Collections.Generic.IList<EnKemujieshu> _keMuJieShuList;
		private System.Collections.Generic.IList<EnRenkebd> _renKeList;
		private System.Collections.Generic.IList<EnKechenbd> _keChenList;
		/// <summary>
		/// Nothing here checks that TeShuKe or TeShuTea rows refer to subjects, classes or teachers
		/// that are present in the other lists.
		/// </summary>
		private System.Collections.Generic.IList<EnTeshuke> _teShuKe;
		private System.Collections.Generic.IList<EnTeshutea> _teShuTea;

		/// <summary>
		/// 名称
		/// </summary>

		public string Name
		{
			// No validation; an empty or null name is stored as is.
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}


		/// <summary>
		/// 一周几天
		/// </summary>
		public System.Collections.Generic.IList<EnDaybd> DayList
		{
			get
			{
				return this._dayList;
			}
			// The setter keeps the caller's reference, so later changes made through either
			// reference show up in both places.
			set
			{
				this._dayList = value;
			}
		}


		/// <summary>
		/// 周几第几节
		/// </summary>
		public System.Collections.Generic.IList<EnJieshu> JieShuList
		{
			get
			{
				return this._jieShuList;
			}
			set
			{
				this._jieShuList = value;
			}
		}


		/// <summary>
		/// 节次表
		/// </summary>
		public System.Collections.Generic.IList<EnJibd> JiList
		{
			get
			{
				return this._jiList;
			}
			set
			{
				this._jiList = value;
			}
		}


		/// <summary>
		/// 班次表
		/// </summary>
		public System.Collections.Generic.IList<EnBanbd> BanList
		{
			get
			{
				return this._banList;
			}
			set
			{
				this._banList = value;
			}
		}


		/// <summary>
		/// 科目
		/// </summary>
		public System.Collections.Generic.IList<EnKemubd> KeMuList
		{
			get
			{
				return this._keMuList;
			}
			set
			{
				this._keMuList = value;
			}
		}


		/// <summary>
		/// 老师
		/// </summary>
		public System.Collections.Generic.IList<EnTeabd> TeaList
		{
			get
			{
				return this._teaList;
			}
			set
			{
				this._teaList = value;
			}
		}


		/// <summary>
		/// 开课记录
		/// </summary>
		public System.Collections.Generic.IList<EnRoombd> RoomList
		{
			// The summary says course record, but the element type is EnRoombd, whose columns are
			// roomid, roomname, roomnum and roomsize.
			get
			{
				return this._roomList;
			}
			set
			{
				this._roomList = value;
			}
		}


		/// <summary>
		/// 固定课
		/// </summary>
		public System.Collections.Generic.IList<EnGudinbd> GuDinList
		{
			get
			{
				return this._guDinList;
			}
			set
			{
				this._guDinList = value;
			}
		}


		/// <summary>
		/// 日程设置科目节序表
		/// </summary>
		public System.Collections.Generic.IList<EnKemujieshu> KeMuJieShuList
		{
			get
			{
				return this._keMuJieShuList;
			}
			set
			{
				this._keMuJieShuList = value;
			}
		}


		/// <summary>
		/// 课次
		/// </summary>
		public System.Collections.Generic.IList<EnRenkebd> RenKeList
		{
			get
			{
				return this._renKeList;
			}
			set
			{
				this._renKeList = value;
			}
		}


		/// <summary>
		/// 权重设置
		/// </summary>
		public System.Collections.Generic.IList<EnKechenbd> KeChenList
		{
			get
			{
				return this._keChenList;
			}
			set
			{
				this._keChenList = value;
			}
		}


		/// <summary>
		/// 老师不上课
		/// </summary>
		public System.Collections.Generic.IList<EnTeshuke> TeShuKe
		{
			// Holds the subject-and-class keyed restriction rows defined above, in whatever order
			// they were assigned.
			get
			{
				return this._teShuKe;
			}
			set
			{
				this._teShuKe = value;
			}
		}


		/// <summary>
		/// 老师不上课2
		/// </summary>
		public System.Collections.Generic.IList<EnTeshutea> TeShuTea
		{
			// Holds the teacher keyed restriction rows; like every other list here, it is returned
			// by reference with no copy or null check.
			get
			{
				return this._teShuTea;
			}
			set
			{
				this._teShuTea = value;
			}
		}

	}
}
