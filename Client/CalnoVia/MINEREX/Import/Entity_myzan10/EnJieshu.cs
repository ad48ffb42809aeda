/*
 * Maps a jieshu row to three byte properties, so each value is limited to 0 through 255. An int
 * such as 300 must be cast before it can be assigned, and an unchecked cast stores 44.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	
		[OrmEntity(TableName = "jieshu")]
		public class EnJieshu 
		{
			
		private byte _mor;
		[OrmValue(FieldName = "mor", Title = "mor")]
		public byte mor
		 {
		  
			get { return _mor; }
			
			set{ _mor = value; }
			
		}		
		
		private byte _aft;
		[OrmValue(FieldName = "aft", Title = "aft")]
		public byte aft
		 {
		  
			get { return _aft; }
			
			set{ _aft = value; }
			
		}		
		
		private byte _nig;
		[OrmValue(FieldName = "nig", Title = "nig")]
		public byte nig
		 {
		  
			get { return _nig; }
			
			set{ _nig = value; }
			
		}		

		}
}
