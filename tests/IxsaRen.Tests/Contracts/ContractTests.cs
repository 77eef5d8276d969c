/*
 * Checks the data contracts from the outside. V1 and V2 requests convert into each other by
 * assignment, and the two versions write JSON with different casing but the same day names. WCF
 * contracts survive a DataContractSerializer write and read, PayCodeRates computes marked-up
 * amounts, and the blocked file types load from an embedded list. Each test builds its own values
 * and shares no state with the others.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using Newtonsoft.Json;
using Xunit;
using TE = IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

namespace IxsaRen.Tests.Contracts
{
    public class ContractTests
    {
        /// <summary>
        /// Writes and reads back with one serializer, so any member that does not survive
        /// serialization comes back different and fails the caller's assertions.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // WriteObject leaves the stream at its end; without rewinding, ReadObject would
                // find nothing to read.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void V1RequestConvertsToV2AndBack()
        {
            var v1 = new V1.TimeExpense.UpdateTimeTransactionRequest
            {
                CompanyId = "TWO",
                UserId = "sa",
                Transaction = new V1.TimeExpense.TimeTransaction { TransactionNumber = 42, TransactionDescription = "Site visit", UserDefinedDate1 = new DateTime(2018, 4, 11) },
            };

            // These assignments compile only through implicit conversions between the V1 and V2
            // types; converting back to V1 checks that fields not asserted on V2, such as the
            // date, survive both directions.
            V2.TimeExpense.UpdateTimeTransactionRequest v2 = v1;
            Assert.Equal("TWO", v2.CompanyId);
            Assert.Equal(42, v2.Transaction.TransactionNumber);

            V1.TimeExpense.UpdateTimeTransactionRequest back = v2;
            Assert.Equal("sa", back.UserId);
            Assert.Equal("Site visit", back.Transaction.TransactionDescription);
            Assert.Equal(new DateTime(2018, 4, 11), back.Transaction.UserDefinedDate1);
        }

        [Fact]
        public void V1WritesPascalCaseAndV2CamelCaseWithTheDayName()
        {
            var v1 = new V1.UserTimeExpenseDefaults { DefaultStartOfWeek = TE.StartOfWeek.Monday };
            V2.UserTimeExpenseDefaults v2 = v1;

            var v1Json = JsonConvert.SerializeObject(v1);
            var v2Json = JsonConvert.SerializeObject(v2);
            Assert.Contains("\"DefaultStartOfWeek\":\"Monday\"", v1Json);
            // V2 sends the day by name as V1 does, not as a number.
            Assert.Contains("\"defaultStartOfWeek\":\"Monday\"", v2Json);
            // The day name must also read back into the enum, not only be written.
            Assert.Equal(TE.StartOfWeek.Monday, JsonConvert.DeserializeObject<V2.UserTimeExpenseDefaults>(v2Json).DefaultStartOfWeek);
        }

        [Fact]
        public void WcfContractsRoundTripThroughDataContractSerializer()
        {
            var user = RoundTrip(new User { CompanyId = "TWO", EmailAddress = "a@b.example", ExpenseCostCategory = CostCategory.Material });
            Assert.Equal("TWO", user.CompanyId);
            Assert.Equal(CostCategory.Material, user.ExpenseCostCategory);

            // The time-and-expense requests carry the encrypted session as Context.
            var request = RoundTrip(new TE.SaveTransactionRequest
            {
                Context = new byte[] { 1, 2, 3 },
                UseDefaultValues = true,
                Transaction = new TE.Transaction { TransactionNumber = 7, TransactionType = TransactionType.Expense },
            });
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])request.Context);
            Assert.True(request.UseDefaultValues);
            Assert.Equal(TransactionType.Expense, request.Transaction.TransactionType);
            Assert.Equal(7, request.Transaction.TransactionNumber);
        }

        [Fact]
        public void PayCodeRatesMarkupRoundsByTransactionTypeAndNeedsAllThreeFlags()
        {
            var rates = new PayCodeRates { RateFound = true, Editable = true, UseMarkup = true, MarkupPercent = 12.5m, TransactionType = TransactionType.Time };
            // Worked numbers: 10 × 1.125 = 11.25; 1.234 × 1.125 = 1.38825, expected at two
            // decimals (1.39) for time and at three (1.388) for expense.
            Assert.Equal(11.25m, rates.Markup(10m));
            Assert.Equal(1.39m, rates.Markup(1.234m));
            rates.TransactionType = TransactionType.Expense;
            Assert.Equal(1.388m, rates.Markup(1.234m));

            rates.UseMarkup = false;
            // Only clearing UseMarkup is exercised; with it off, Markup must throw rather than
            // return an amount.
            Assert.Throws<InvalidOperationException>(() => rates.Markup(10m));
        }

        [Fact]
        public void BlockedFileTypesComeFromTheEmbeddedList()
        {
            var blocked = EmbeddedResources.BlockedFileTypes;
            Assert.Contains("exe", blocked);
            Assert.Contains("bat", blocked);
            Assert.DoesNotContain("pdf", blocked);
            // Entries must already be lowercase and distinct; a mixed-case or repeated entry fails
            // one of these last two checks.
            Assert.All(blocked, t => Assert.Equal(t.ToLowerInvariant(), t));
            Assert.Equal(blocked.Length, blocked.Distinct().Count());
        }
    }
}
