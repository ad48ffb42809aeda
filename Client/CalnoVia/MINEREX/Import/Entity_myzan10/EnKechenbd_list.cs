/*
 * Maps a kechenbd_list row to an int tmpkbid, a string name, three DateTime values and an int
 * parentid, all plain pass-through properties. tmpkbid is also a column of EnKechenbd_tmp.
 */
using System;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
using System;
	
		[OrmEntity(TableName = "kechenbd_list")]
		public class EnKechenbd_list 
		{
			
		private int _tmpkbid;
		[OrmValue(FieldName = "tmpkbid", Title = "tmpkbid")]
		public int tmpkbid
		 {
		  
			get { return _tmpkbid; }
			
			set{ _tmpkbid = value; }
			
		}		
		
		private string _tmpkbname;
		[OrmValue(FieldName = "tmpkbname", Title = "tmpkbname")]
		public string tmpkbname
		 {
		  
			get { return _tmpkbname; }
			
			set{ _tmpkbname = value; }
			
		}		
		
		/// <summary>
		/// A DateTime that is never assigned holds DateTime.MinValue rather than null. A row whose
		/// begintime, endtime or chntime was never set therefore still reports a date.
		/// </summary>
		private DateTime _begintime;
		[OrmValue(FieldName = "begintime", Title = "begintime")]
		public DateTime begintime
		 {
		  
			get { return _begintime; }
			
			set{ _begintime = value; }
			
		}		
		
		private DateTime _endtime;
		[OrmValue(FieldName = "endtime", Title = "endtime")]
		public DateTime endtime
		 {
		  
			get { return _endtime; }
			
			set{ _endtime = value; }
			
		}		
		
		private DateTime _chntime;
		[OrmValue(FieldName = "chntime", Title = "chntime")]
		public DateTime chntime
		 {
		  
			get { return _chntime; }
			
			set{ _chntime = value; }
			
		}		
		
		private int _parentid;
		[OrmValue(FieldName = "parentid", Title = "parentid")]
		public int parentid
		 {
		  
			get { return _parentid; }
			
			set{ _parentid = value; }
			
		}		

		}
}
