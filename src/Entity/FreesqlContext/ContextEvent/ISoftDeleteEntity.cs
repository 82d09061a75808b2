namespace RALVAVEX.FreesqlContext {

    /// <summary>
    /// 逻辑删除接口
    /// </summary>
    public interface ISoftDeleteEntity {

        /// <summary>
        /// 逻辑删除相关字段
        /// </summary>
        bool IsDeleted { get; set; }
    }
}
