/*
 * Three marker attributes for data permission mapping. Two class-level attributes each keep a Type
 * given at construction, and one property-level attribute carries a foreign-key flag. They only
 * store values, and nothing here reads them.
 */
using System;

namespace RALVAVEX.FreesqlContext {

    /// <summary>
    /// 数据权限特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataPermissionMappingAttribute:Attribute
    {
        /// <summary>
        /// 映射类型
        /// </summary>
        public Type MappingType { get;}
        /// <summary>
        /// The type is stored as given and a null argument is not rejected, so MappingType can be
        /// null.
        /// </summary>
        public DataPermissionMappingAttribute(Type type) { 
            MappingType=type;
        }
    }


    /// <summary>
    /// 数据权限组MAPPING
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataPermissionGroupMappingAttribute : Attribute {
        /// <summary>
        ///  映射类型
        /// </summary>
        public Type MappingType { get; }
        /// <summary>
        /// Like DataPermissionMappingAttribute, it stores the type without checking it.
        /// </summary>
        public DataPermissionGroupMappingAttribute(Type type) { 
            MappingType = type;
        }
    }

    /// <summary>
    /// 数据MAPPING字段映射
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataPermissionMappingFieldAttribute:Attribute
    {
        /// <summary>
        /// 是否为外键
        /// </summary>
        public bool IsForeignKey { get; set; }
    }
}
