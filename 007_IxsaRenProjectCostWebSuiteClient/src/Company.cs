/*
 * Wraps a company data contract for client use and gives company wrappers value equality through a
 * key that GetKey builds from the company id. Most properties read straight through to the wrapped
 * contract. Currencies are copied into the wrapper's own collection when it is built. Pay groups,
 * users, reason codes and exchange rates start empty and are filled on the wrapper itself.
 * Implicit conversions go both ways, so a new wrapper can be made for the same contract, and such
 * wrappers compare equal.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class Company : IEquatable<Company>
    {
        /// <summary>
        /// Set once from the contract's CompanyId, and the sole input to equality and hashing, so
        /// two wrappers of different contract instances with the same id are equal.
        /// </summary>
        readonly string companyKey;

        DataContracts.Company company;

        Collection<Currency> currencies;

        Collection<ExchangeRate> exchangeRates;

        public Company(DataContracts.Company company)
        {
            if (company == null)
            {
                throw new ArgumentNullException("company");
            }

            this.company = company;
            companyKey = this.GetKey(company.CompanyId);

            PayGroups = new Collection<PayGroup>();
            Users = new Collection<User>();
            currencies = new Collection<Currency>();
            exchangeRates = new Collection<ExchangeRate>();
            ReasonCodes = new Collection<ReasonCode>();

            // Copies each currency into a separate collection, so adding to or removing from
            // Currencies later leaves the contract's own list unchanged.
            foreach (Currency currency in company.Currencies)
            {
                currencies.Add(currency);
            }
        }

        public string CompanyId
        {
            get
            {
                return company.CompanyId;
            }
        }

        public string CompanyName
        {
            get
            {
                return company.CompanyName;
            }
        }

        public Collection<Currency> Currencies
        {
            get
            {
                return currencies;
            }
        }

        public Collection<ExchangeRate> ExchangeRates
        {
            get
            {
                return exchangeRates;
            }
        }

        public Collection<PayGroup> PayGroups { get; private set; }

        public bool ProjectSecurityEnabled
        {
            get
            {
                return company.ProjectSecurityEnabled;
            }
        }

        public bool ReasonCodeRequired
        {
            get
            {
                return company.ReasonCodeRequired;
            }
        }

        public Collection<ReasonCode> ReasonCodes { get; private set; }

        public bool ReasonCodesRetrieved { get; set; }

        public RegisteredModules RegisteredModules
        {
            get
            {
                return company.RegisteredModules;
            }
        }

        public Uri SrsReportManagerUrl
        {
            get
            {
                return company.SrsReportManagerUrl;
            }
        }

        /// <summary>
        /// Unlike Currencies, this returns the contract's own collection, so changes made through
        /// it reach the wrapped contract.
        /// </summary>
        public Collection<SubCostCategory> SubCostCategories
        {
            get
            {
                return company.SubCostCategories;
            }
        }

        public bool SubmissionsEnabled
        {
            get
            {
                return company.SubmissionsEnabled;
            }
        }

        public string UserDefinedCurrency1Label
        {
            get
            {
                return company.UserDefinedCurrency1Label;
            }
        }

        public string UserDefinedCurrency2Label
        {
            get
            {
                return company.UserDefinedCurrency2Label;
            }
        }

        public string UserDefinedDate1Label
        {
            get
            {
                return company.UserDefinedDate1Label;
            }
        }

        public string UserDefinedDate2Label
        {
            get
            {
                return company.UserDefinedDate2Label;
            }
        }

        public string UserDefinedString1Label
        {
            get
            {
                return company.UserDefinedString1Label;
            }
        }

        public string UserDefinedString2Label
        {
            get
            {
                return company.UserDefinedString2Label;
            }
        }

        public Collection<User> Users { get; private set; }

        /// <summary>
        /// Builds a new wrapper on each conversion, so two conversions of one contract give
        /// different instances that are still equal under ==.
        /// </summary>
        public static implicit operator Company(DataContracts.Company company)
        {
            if (company == null)
            {
                return null;
            }

            return new Company(company);
        }

        public static implicit operator DataContracts.Company(Company company)
        {
            // Casts to object so the check uses reference comparison rather than the overloaded ==
            // below.
            if ((object)company == null)
            {
                return null;
            }

            // Hands back the wrapped instance itself, not a copy.
            return company.company;
        }

        public static bool operator ==(Company company1, Company company2)
        {
            // The static object.Equals returns true when both are null and false when only one is;
            // otherwise it calls Equals(object), which leads to the key comparison.
            return Equals(company1, company2);
        }

        public static bool operator !=(Company company1, Company company2)
        {
            return !(company1 == company2);
        }

        public void AddPayGroup(PayGroup payGroup)
        {
            // Ids match ignoring case, so with "PG1" present, adding "pg1" removes the old entry
            // and appends the new one at the end. SingleOrDefault throws if more than one entry
            // matches, which can happen if items were added straight to PayGroups.
            var existingPayGroup = PayGroups.SingleOrDefault(pg => pg.PayGroupId.Equals(payGroup.PayGroupId, StringComparison.OrdinalIgnoreCase));

            if (existingPayGroup != null)
            {
                PayGroups.Remove(existingPayGroup);
            }

            PayGroups.Add(payGroup);
        }

        public bool Equals(Company other)
        {
            if ((object)other == null)
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return companyKey == other.companyKey;
        }

        /// <summary>
        /// Sealed so that no subclass can change object equality and make it disagree with the
        /// typed Equals and the key-based hash.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return Equals(obj as Company);
        }

        public override int GetHashCode()
        {
            // Hashes the same key that Equals compares, so equal wrappers give the same hash code
            // in dictionaries and sets.
            return companyKey.GetHashCode();
        }
    }
}
