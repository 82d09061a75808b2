// 替身：代替 FreeSql 的 FreeSql.DataAnnotations.ColumnAttribute，只保存实体类给出的列映射值。
using System;

namespace FreeSql.DataAnnotations {

    /// <summary>
    /// 列映射
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute {

        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public string DbType { get; set; }

        /// <summary>
        /// 是否主键
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// 是否自增
        /// </summary>
        public bool IsIdentity { get; set; }

        /// <summary>
        /// 列的位置
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// 由数据库时间填充
        /// </summary>
        public DateTimeKind ServerTime { get; set; }

        /// <summary>
        /// 是否可更新
        /// </summary>
        public bool CanUpdate { get; set; } = true;
    }
}
