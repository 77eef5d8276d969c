/*
 * Wraps a DataContracts.CreditCard for client code, exposing its name fields read-only and adding
 * a display name and value equality. Each constructor builds a key once through GetKey, and
 * Equals, the == operator and GetHashCode all compare or hash that key, so two separate instances
 * built from matching inputs count as equal. Implicit conversions let a contract and a wrapper
 * stand in for each other, with null passing through as null.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using System;

    public class CreditCard : IEquatable<CreditCard>
    {
        private readonly DataContracts.CreditCard creditCardField;
        
        private readonly string cardDisplayName;

        private readonly string creditCardKey;

        /// <summary>
        /// Placeholder card with display name "None" and empty fields, so every instance made this
        /// way has the same key and equals every other.
        /// </summary>
        public CreditCard()
        {
            this.creditCardField = new DataContracts.CreditCard
            {
                CardName = string.Empty,
                NameOnCard = string.Empty,
                Last4 = string.Empty
            };
            this.cardDisplayName = "None";
            this.creditCardKey = this.GetKey(cardDisplayName, creditCardField.CardName, creditCardField.NameOnCard, creditCardField.Last4);
        }

        public CreditCard(DataContracts.CreditCard creditCard)
        {
            if (creditCard == null)
            {
                throw new ArgumentNullException("creditCard");
            }
            this.creditCardField = creditCard;
            // The display name is the contract's CardName, so CardName is passed to GetKey twice
            // here.
            this.cardDisplayName = creditCard.CardName;
            this.creditCardKey = this.GetKey(cardDisplayName, creditCardField.CardName, creditCardField.NameOnCard, creditCardField.Last4);
        }

        public string CardDisplayName
        {
            get { return this.cardDisplayName; }
        }

        public string CardName
        {
            get { return this.creditCardField.CardName; }
        }

        public string Last4
        {
            get { return this.creditCardField.Last4; }
        }

        public string NameOnCard
        {
            get { return this.creditCardField.NameOnCard; }
        }

        public static implicit operator CreditCard(DataContracts.CreditCard creditCard)
        {
            if (creditCard == null)
            {
                return null;
            }
            return new CreditCard(creditCard);
        }

        /// <summary>
        /// Returns the wrapped contract object itself; changes later made to it show through the
        /// getters, but the display name and key captured at construction stay as they were.
        /// </summary>
        public static implicit operator DataContracts.CreditCard(CreditCard creditCard)
        {
            if (creditCard == null)
            {
                return null;
            }
            return creditCard.creditCardField;
        }

        public static bool operator ==(CreditCard creditCard1, CreditCard creditCard2)
        {
            return object.Equals(creditCard1, creditCard2);
        }
        
        public static bool operator !=(CreditCard creditCard1, CreditCard creditCard2)
        {
            return (!(creditCard1 == creditCard2));
        }

        public bool Equals(CreditCard other)
        {
            // This goes through the overloaded ==, whose object.Equals call settles any null
            // operand itself before it would call back into this method, so there is no recursion.
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(other, this))
            {
                return true;
            }

            return this.creditCardKey == other.creditCardKey;
        }

        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as CreditCard);
        }

        public override int GetHashCode()
        {
            return this.creditCardKey.GetHashCode();
        }

        public override string ToString()
        {
            return this.cardDisplayName;
        }
    }
}
