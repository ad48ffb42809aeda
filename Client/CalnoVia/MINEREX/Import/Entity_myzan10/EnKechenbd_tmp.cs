/*
 * Maps a kechenbd_tmp row to eight pass-through properties whose names and types repeat
 * EnKechenbd, except that teshu is absent and tmpkbid is added. theday and thejie are bytes
 * limited to 0 through 255, while the other fields are ints that default to 0.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	
		[OrmEntity(TableName = "kechenbd_tmp")]
		public class EnKechenbd_tmp 
		{
			
		private int _kechenid;
		[OrmValue(FieldName = "kechenid", Title = "kechenid")]
		public int kechenid
		 {
		  
			get { return _kechenid; }
			
			set{ _kechenid = value; }
			
		}		
		
		private byte _theday;
		[OrmValue(FieldName = "theday", Title = "theday")]
		public byte theday
		 {
		  
			get { return _theday; }
			
			set{ _theday = value; }
			
		}		
		
		private byte _thejie;
		[OrmValue(FieldName = "thejie", Title = "thejie")]
		public byte thejie
		 {
		  
			get { return _thejie; }
			
			set{ _thejie = value; }
			
		}		
		
		private int _theban;
		[OrmValue(FieldName = "theban", Title = "theban")]
		public int theban
		 {
		  
			get { return _theban; }
			
			set{ _theban = value; }
			
		}		
		
		private int _thetea;
		[OrmValue(FieldName = "thetea", Title = "thetea")]
		public int thetea
		 {
		  
			get { return _thetea; }
			
			set{ _thetea = value; }
			
		}		
		
		private int _theke;
		[OrmValue(FieldName = "theke", Title = "theke")]
		public int theke
		 {
		  
			get { return _theke; }
			
			set{ _theke = value; }
			
		}		
		
		private int _ishalf;
		[OrmValue(FieldName = "ishalf", Title = "ishalf")]
		public int ishalf
		 {
		  
			get { return _ishalf; }
			
			set{ _ishalf = value; }
			
		}		
		
		/// <summary>
		/// tmpkbid names the same column as the tmpkbid of EnKechenbd_list. It is the only property
		/// here with no counterpart in EnKechenbd.
		/// </summary>
		private int _tmpkbid;
		[OrmValue(FieldName = "tmpkbid", Title = "tmpkbid")]
		public int tmpkbid
		 {
		  
			get { return _tmpkbid; }
			
			set{ _tmpkbid = value; }
			
		}		

		}
}
