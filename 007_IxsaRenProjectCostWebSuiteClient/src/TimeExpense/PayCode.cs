/*
 * Wraps a pay code data contract so that client code can compare pay codes by value. Each instance
 * keeps the contract it was built from and exposes its fields read-only. A string key is derived
 * once, in the constructor, and equality, hashing and the == and != operators all use it. Implicit
 * conversions turn a contract into a wrapper and back, passing null through.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public class PayCode : IEquatable<PayCode>
    {
        /// <summary>
        /// GetKey builds this from Source and PayCodeId only, so two pay codes with the same source
        /// and id compare equal even when their descriptions or decimal places differ.
        /// </summary>
        readonly string payCodeKey;
        DataContracts.PayCode payCodeField;

        public PayCode(DataContracts.PayCode payCode)
        {
            if (payCode == null) throw new ArgumentNullException("payCode");

            this.payCodeField = payCode;
            payCodeKey = this.GetKey(payCode.Source, payCode.PayCodeId);
        }

        public short DecimalPlaces { get { return payCodeField.DecimalPlaces; } }
        
        public bool DefaultPayCode { get { return payCodeField.DefaultPayCode; } }

        public string PayCodeDescription { get { return payCodeField.PayCodeDescription; } }

        public string PayCodeId { get { return payCodeField.PayCodeId; } }

        public PayCodeSource Source { get { return payCodeField.Source; } }

        public static implicit operator PayCode(DataContracts.PayCode payCode)
        {
            if (payCode == null) return null;
            return new PayCode(payCode);
        }

        /// <summary>
        /// Returns the wrapped contract object itself, not a new one.
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.PayCode(PayCode payCode)
        {
            if (payCode == null) return null;
            return payCode.payCodeField;
        }

        public static bool operator ==(PayCode payCode1, PayCode payCode2)
        {
            return Equals(payCode1, payCode2);
        }

        public static bool operator !=(PayCode payCode1, PayCode payCode2)
        {
            return !(payCode1 == payCode2);
        }

        public bool Equals(PayCode other)
        {
            // The casts to object make these plain reference tests; using the overloaded == here
            // would call back into Equals without end.
            if ((object)other == null) return false;
            if ((object)other == (object)this) return true;
            return payCodeKey == other.payCodeKey;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as PayCode);
        }

        public override int GetHashCode()
        {
            return payCodeKey.GetHashCode();
        }

        public override string ToString()
        {
            return payCodeField.PayCodeId;
        }
    }
}
