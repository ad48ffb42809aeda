/*
 * Declares the primary-key mapping attribute, which adds Oracle sequence settings to
 * OrmRealAttribute.
 */
namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 数据库表字段的主键特性
    /// <para>仅用来在对象关系映射时标识一个主键，被认为是类中的一个常变量且程序中不会自动更新该主键值，用于数据库表结构生成</para>
    /// </summary>
    public class OrmPKAttribute : OrmRealAttribute
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the string properties are shared with the
        /// original.
        /// </summary>
        public OrmPKAttribute Clone()
        {
            return this.MemberwiseClone() as OrmPKAttribute;
        }

        /// <summary>
        /// 常见的Oracle自动生成主键的序列对象名后缀
        /// </summary>
        public const string DefOracleSequence = "_PKSeq";

        /// <summary>
        /// 是否自定义生成序列，如果是则不生成与表相关联的序列，自定义Guid之类的时候为true
        /// </summary>
        public bool IsCustomerBuild { get; set; }

        /// <summary>
        /// 自动生成主键的序列的对象名，为null则使用通用的
        /// </summary>
        public string OracleSequenceName { get; set; }
    }
}
