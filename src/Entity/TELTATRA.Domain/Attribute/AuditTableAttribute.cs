/*
 * Class-level attribute that may appear several times on one class. It tags the class with an enum
 * action value and, optionally, a master table type and the name of a foreign-key property. Both
 * constructors require a non-null enum value and keep its runtime type in EnumType, so readers can
 * cast EnumValue back to that enum.
 */
using System;

namespace RALVAVEX.Domain {
    /// <summary>
    /// 审计特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class,AllowMultiple =true)]
    public class AuditTableAttribute : Attribute {

        /// <summary>
        /// 动作枚举类型
        /// </summary>
        public Type EnumType { get; }
        /// <summary>
        /// 动作枚举类型值
        /// </summary>
        public object EnumValue { get; }





  

        /// <summary>
        /// 业务表的外键属性名称
        /// </summary>
        public string ForeignPropertieName { get; set; }

        /// <summary>
        /// 主表名称（如日志表、分录表）
        /// </summary>
        public Type MasterTableType { get; set; }

        /// <summary>
        /// A null value throws ArgumentNullException, and a non-enum value such as an int or string
        /// throws ArgumentException. MasterTableType and ForeignPropertieName stay null unless they
        /// are set as named arguments.
        /// </summary>
        public AuditTableAttribute(object enumValue)
        {
            if (enumValue == null)
            {
                throw new ArgumentNullException(nameof(enumValue));
            }

            // On a boxed enum value, GetType returns the enum type itself, which is what IsEnum
            // tests.
            Type type = enumValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("Provided value must be an enum value.");
            }

            this.EnumType = type;
            this.EnumValue = enumValue;
        }

        /// <summary>
        /// Runs the same enum checks as the one-argument constructor, then stores the master type
        /// and property name unchecked, so either may be null.
        /// </summary>
        public AuditTableAttribute(object enumValue, Type masterTableType,string foreignPropertieName) {
            if (enumValue == null)
            {
                throw new ArgumentNullException(nameof(enumValue));
            }

            Type type = enumValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("Provided value must be an enum value.");
            }

            this.EnumType = type;
            this.EnumValue = enumValue;
            MasterTableType = masterTableType;
            ForeignPropertieName = foreignPropertieName;
        }
    }
}
