/*
 * Maps only the AutoId and SolutionId members onto table EnVCTempChangeAct; neither property
 * carries an ORM or JSON attribute.
 */
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using System;
namespace Data
{
	[OrmEntity(TableName = "EnVCTempChangeAct", FieldDefaultPrefix = "F")]
	public class EnVCTempChangeAct2 : CalnoVia.MINEREX.Model.ISlnEntity
	{
         /// <summary>
        ///排序号
        /// </summary>
		public Int64 AutoId {get;set;}
        /// <summary>
        ///课表ID
        /// </summary>
		public Int64 SolutionId {get;set;}
	}
}
