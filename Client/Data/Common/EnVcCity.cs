using TorsaRen.Framework.ORM;

namespace Data.Common
{
    /// <summary>
    /// 地区市表
    /// </summary>
    [OrmEntity(TableName = "TCCitys", FieldDefaultPrefix = "")]
    public class EnVcCity
    {
        /// pk
        [OrmPK(IsCustomerBuild = true), OrmValue]
        public int Id { get; set; }

        /// <summary>
        /// 市Id
        /// </summary>
        [OrmValue]
        public int CityId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue]
        public string City { get; set; }

        /// <summary>
        /// 省级行政区域ID
        /// </summary>
        [OrmValue]
        public int ProvinceId { get; set; }
    }
}
