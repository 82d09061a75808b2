/*
 * Checks by assertion how SecretString behaves like a string: it converts both ways, compares by
 * text, and handles null and case. It checks that AuditTableAttribute records the enum type and
 * value and an optional master table with its foreign property name, and that it rejects null or
 * non-enum values. It also checks that Clone on an entity returns a separate object with the same
 * key, tenant and timestamp.
 */
using RALVAVEX.Domain;
using RALVAVEX.FreesqlContext;

using System;

using Xunit;

namespace Entity.Tests {

    public class EntityTests {

        public enum AuditAction { Create, Update }

        public class AuditLog : BaseEntity {
        }

        /// <summary>
        /// Two attributes on one class compile only if AuditTableAttribute allows multiple use. The
        /// test reads both back, and only the Update one names a master table.
        /// </summary>
        [AuditTable(AuditAction.Create)]
        [AuditTable(AuditAction.Update, typeof(AuditLog), "OrderId")]
        public class Order : BaseTenantEntity {
        }

        [Fact]
        public void SecretString_ConvertsComparesAndWorksLikeString() {
            SecretString secret = "Ab";
            string plain = secret + "Cd";
            Assert.Equal("AbCd", plain);
            Assert.True(secret == "Ab");
            Assert.True(secret != "ab");
            Assert.True(secret.Equals(new SecretString("Ab")));
            // == against a string compares the text, but Equals(object) with a plain string is
            // false; only another SecretString with the same text counts as equal.
            Assert.False(secret.Equals("Ab"));
            Assert.Equal(new SecretString("Ab").GetHashCode(), secret.GetHashCode());
            Assert.Equal('b', secret[1]);
            Assert.Equal(2, secret.Length);
            Assert.Equal("b", (string)secret.Substring(1, 1));
            Assert.Equal("AB", (string)secret.ToUpper());
            Assert.Equal("ab", secret.ToLower().ToString());
            Assert.True(secret.Contains("b"));
            Assert.False(secret.Contains("B"));
            // A SecretString built from null converts to an empty string, while a null reference
            // converts to null and adds to another SecretString as if it were empty.
            Assert.Equal(string.Empty, (string)new SecretString(null));
            SecretString unset = null;
            Assert.True(unset == null);
            Assert.True(secret != unset);
            Assert.Null((string)unset);
            Assert.Equal("Ab", (string)(unset + secret));
        }

        [Fact]
        public void AuditTable_ReadsEnumAndMasterTable_RefusesNullAndNonEnum() {
            var attributes = (AuditTableAttribute[])Attribute.GetCustomAttributes(typeof(Order), typeof(AuditTableAttribute));
            Assert.Equal(2, attributes.Length);
            var update = Assert.Single(attributes, attribute => attribute.MasterTableType != null);
            Assert.Equal(typeof(AuditAction), update.EnumType);
            Assert.Equal(AuditAction.Update, update.EnumValue);
            Assert.Equal(typeof(AuditLog), update.MasterTableType);
            Assert.Equal("OrderId", update.ForeignPropertieName);
            Assert.Throws<ArgumentNullException>(() => new AuditTableAttribute(null));
            // An int and a string are rejected just like null; the first argument must be an enum
            // value, whose type becomes EnumType.
            Assert.Throws<ArgumentException>(() => new AuditTableAttribute(1));
            Assert.Throws<ArgumentNullException>(() => new AuditTableAttribute(null, typeof(AuditLog), "OrderId"));
            Assert.Throws<ArgumentException>(() => new AuditTableAttribute("Update", typeof(AuditLog), "OrderId"));
        }

        [Fact]
        public void BaseEntity_Clone_IsIndependentCopy() {
            var order = new Order { Id = 7, TenantId = 3, Remark = "first", UpdatedAt = new DateTime(2026, 1, 2) };
            var copy = (Order)order.Clone();
            copy.Remark = "second";
            Assert.NotSame(order, copy);
            // Id, TenantId and UpdatedAt are checked on the copy, and the original's Remark stays
            // "first" after the copy's Remark is changed.
            Assert.Equal((7L, 3L, new DateTime(2026, 1, 2)), (copy.Id, copy.TenantId, copy.UpdatedAt.Value));
            Assert.Equal("first", order.Remark);
        }
    }
}
