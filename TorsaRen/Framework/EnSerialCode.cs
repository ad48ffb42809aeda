namespace TorsaRen.Framework
{
	#region using

	using TorsaRen.Framework.ORM;
	#endregion

	/// <summary>
	/// 编码表
	/// </summary>
	[OrmEntity(TableName = "TSerialCode")]
	internal class EnSerialCode
	{
		#region 成员&属性

		/// <summary>
		/// 规划ID
		/// </summary>
		[OrmPK(FieldName = "FAutoId")]
		public long AutoId { get; set; }

		/// <summary>
		/// 序列类型
		/// </summary>
		[OrmValue(Index = true, FieldName = "FSerialKind")]
		public string SerialKind { get; set; }
		/// <summary>
		/// 年月日时分 具体的序列
		/// </summary>
		[OrmValue(Index = true, FieldName = "FSerial")]
		public long Serial { get; set; }

		#endregion

		#region 方法

		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public EnSerialCode Clone()
		{
			// Shallow copy; all fields are value types or immutable strings, so the copy is fully
			// independent.
			return this.MemberwiseClone() as EnSerialCode;
		}

		#endregion
	}
}
