using FreeSql.DataAnnotations;

using Newtonsoft.Json;

namespace RALVAVEX.FreesqlContext {

    /// <summary>
    /// 租户级别实体类
    /// </summary>
    public abstract class BaseTenantEntity : BaseEntity,ITenantEntity {


        /// <summary>
        /// 租户标识符。此标识符将唯一标识系统中的每个租户。
        ///  2021.12.22 当前租户时不会占用租户字段，因此设置每个表都带租户字段
        /// </summary>
        [JsonProperty ]
        [Column(Name = "tenant_id", DbType = "int8",Position = 90)]
        public long TenantId { get; set; }
    }
}
