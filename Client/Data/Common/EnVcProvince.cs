/*
 * Maps one row of the TCProvinces table to a province name and its ProvinceId, with columns named
 * exactly as the properties since the field prefix is empty.
 */
using TorsaRen.Framework.ORM;

namespace Data.Common
{
    /// <summary>
    /// 区域表
    /// </summary>
    [OrmEntity(TableName = "TCProvinces", FieldDefaultPrefix = "")]
    public class EnVcProvince
    {
        /// pk
        [OrmPK(IsCustomerBuild = true), OrmValue]
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue]
        public string Province { get; set; }

        /// <summary>
        /// Kept separate from the Id primary key; city rows point at a province through their own
        /// ProvinceId.
        /// </summary>
        [OrmValue]
        public int ProvinceId { get; set; }
    }
}
