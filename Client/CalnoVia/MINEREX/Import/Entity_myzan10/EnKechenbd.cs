/*
 * Maps a kechenbd row to eight pass-through properties. theday and thejie are bytes (0 to 255),
 * teshu is a short (-32768 to 32767), and the rest are ints. EnKechenbd_tmp repeats the same
 * columns and types, except that it drops teshu and adds tmpkbid. Copying between the two types
 * therefore needs those two columns handled on their own.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	
		[OrmEntity(TableName = "kechenbd")]
		public class EnKechenbd 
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
		
		private short _teshu;
		[OrmValue(FieldName = "teshu", Title = "teshu")]
		public short teshu
		 {
		  
			get { return _teshu; }
			
			set{ _teshu = value; }
			
		}		
		
		/// <summary>
		/// ishalf is an int rather than a bool, so values other than 0 and 1 pass through without
		/// any check.
		/// </summary>
		private int _ishalf;
		[OrmValue(FieldName = "ishalf", Title = "ishalf")]
		public int ishalf
		 {
		  
			get { return _ishalf; }
			
			set{ _ishalf = value; }
			
		}		

		}
}
