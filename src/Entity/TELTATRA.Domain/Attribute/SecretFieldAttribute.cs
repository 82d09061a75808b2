using System;

namespace RALVAVEX.Domain {

    /// <summary>
    /// 脱敏标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SecretFieldAttribute : Attribute {
    }
}
