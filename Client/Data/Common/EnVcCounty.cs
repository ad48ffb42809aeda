using TorsaRen.Framework.ORM;

namespace Data.Common
{
    /// <summary>
    /// 地区区县表
    /// </summary>
    [OrmEntity(TableName = "TCCountys", FieldDefaultPrefix = "")]
    public class EnVcCounty
    {
        /// pk
        [OrmPK(IsCustomerBuild = true), OrmValue]
        public int Id { get; set; }

        /// <summary>
        /// 区县Id
        /// </summary>
        [OrmValue]
        public int CountyId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue]
        public string County { get; set; }

        /// <summary>
        /// 市级行政区域ID
        /// </summary>
        [OrmValue]
        public int CityId { get; set; }
    }
}
