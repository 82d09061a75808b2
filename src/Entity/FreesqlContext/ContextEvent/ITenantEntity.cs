namespace RALVAVEX.FreesqlContext {

    /// <summary>
    /// 支持批量租户隔离的
    /// </summary>
    public interface ITenantEntity {

        /// <summary>
        /// 租户Id
        /// </summary>
        long TenantId { get; set; }
    }
}
