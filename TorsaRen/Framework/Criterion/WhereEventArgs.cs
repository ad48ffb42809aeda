/*
 * Event arguments that extend EventArgs<WhereList> with a settable ResultCount, which stays zero
 * after the parameterless constructor.
 */
using System;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.DB;
using TorsaRen;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Web.Services;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// where事件参数类
    /// </summary>
	public class WhereEventArgs : EventArgs<WhereList>
	{
        /// <summary>
        /// 结果条数
        /// </summary>
        public int ResultCount{get;set;}

		public WhereEventArgs()
		{
		}
	}	
}
