/*
 * Maps a jibd row to an int jiid and a string jiname. jiname stays null until it is assigned,
 * while jiid defaults to 0.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	
		[OrmEntity(TableName = "jibd")]
		public class EnJibd 
		{
			
		private int _jiid;
		[OrmValue(FieldName = "jiid", Title = "jiid")]
		public int jiid
		 {
		  
			get { return _jiid; }
			
			set{ _jiid = value; }
			
		}		
		
		private string _jiname;
		[OrmValue(FieldName = "jiname", Title = "jiname")]
		public string jiname
		 {
		  
			get { return _jiname; }
			
			set{ _jiname = value; }
			
		}		
		 
		}
}
