/*
 * Represents a purchase tax by its id string, with a display name and a key used for value
 * equality. The parameterless constructor makes a "None" entry whose id is empty. Implicit
 * conversions map between the id string and the wrapper, passing null through, and == and !=
 * compare keys.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public class PurchaseTax : IEquatable<PurchaseTax>
    {
        readonly string purchaseTaxDisplayName;
        readonly string purchaseTaxKey;
        string purchaseTaxIdField;

        /// <summary>
        /// The "None" entry displays "None" but carries an empty id, so ToString and the conversion
        /// to string give "" for it, not "None".
        /// </summary>
        public PurchaseTax()
        {
            purchaseTaxDisplayName = "None";
            purchaseTaxIdField = String.Empty;
            purchaseTaxKey = this.GetKey(purchaseTaxIdField, purchaseTaxDisplayName);
        }

        public PurchaseTax(string purchaseTaxId)
        {
            if (purchaseTaxId == null) throw new ArgumentNullException("purchaseTaxId");

            // For a real id, the display name is the id itself. For example, "GST" gives display
            // name, id and ToString all "GST", with the key built from ("GST", "GST").
            purchaseTaxDisplayName = purchaseTaxId;
            purchaseTaxIdField = purchaseTaxId;
            purchaseTaxKey = this.GetKey(this.purchaseTaxIdField, this.purchaseTaxDisplayName);
        }

        public string PurchaseTaxDisplayName { get { return purchaseTaxDisplayName; } }

        public string PurchaseTaxId { get { return purchaseTaxIdField; } }

        public static implicit operator PurchaseTax(string purchaseTaxId)
        {
            if (purchaseTaxId == null) return null;
            return new PurchaseTax(purchaseTaxId);
        }

        public static implicit operator string(PurchaseTax purchaseTax)
        {
            return purchaseTax == null ? null : purchaseTax.PurchaseTaxId;
        }

        public static bool operator ==(PurchaseTax purchaseTax1, PurchaseTax purchaseTax2)
        {
            // object.Equals returns true for two nulls and false for one, and otherwise reaches
            // the sealed Equals override and then the typed key comparison.
            return Equals(purchaseTax1, purchaseTax2);
        }

        public static bool operator !=(PurchaseTax purchaseTax1, PurchaseTax purchaseTax2)
        {
            return !(purchaseTax1 == purchaseTax2);
        }

        public bool Equals(PurchaseTax other)
        {
            if ((object)other == null) return false;
            if ((object)other == (object)this) return true;
            return purchaseTaxKey == other.purchaseTaxKey;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as PurchaseTax);
        }

        public override int GetHashCode()
        {
            return purchaseTaxKey.GetHashCode();
        }

        public override string ToString()
        {
            return purchaseTaxIdField;
        }
    }
}
