/*
 * Wraps a reason-message data contract as an observable view model whose displayed author and
 * reason switch between identifier and description according to DisplayBy. The tooltips always
 * show the opposite form, so both stay reachable. Identity comes from a key built once from
 * transaction number, message time and author ID, so equality and hashing ignore display state.
 * Implicit conversions let the wrapper and the contract be used in place of each other.
 */
using System;

using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public class ReasonMessage : Observable, IEquatable<ReasonMessage>
    {
        /// <summary>
        /// Readonly and computed only in the constructor, so the hash code stays stable while the
        /// message sits in a hashed collection, even as DisplayBy changes.
        /// </summary>
        readonly string reasonMessageKey;

        DataContracts.ReasonMessage reasonMessageField;
        DisplayBy displayByField;

        public ReasonMessage(DataContracts.ReasonMessage reasonMessage)
        {
            if (reasonMessage == null)
            {
                throw new ArgumentNullException("reasonMessage");
            }

            reasonMessageField = reasonMessage;
            // GetKey is an extension method called on this; only these three contract fields feed
            // the key, so two wrappers around different contract objects with matching values
            // compare equal.
            reasonMessageKey = this.GetKey(reasonMessage.TransactionNumber,
                                           reasonMessage.ReasonMessageDateTime,
                                           reasonMessage.AuthorUserId);

            // Goes through the setter, so a change event is raised only if the app's setting
            // differs from the enum's default value.
            DisplayBy = App.Data.DisplayBy;
        }

        public string Action
        {
            get
            {
                return reasonMessageField.ReasonAction.ToString();
            }
        }

        public string Author
        {
            get
            {
                return DisplayBy == DisplayBy.Description
                    ? reasonMessageField.AuthorUserName
                    : reasonMessageField.AuthorUserId;
            }
        }

        public string AuthorToolTip
        {
            get
            {
                // Shows the form the Author property hides, plus the user type. For example, with
                // Description mode, user ID "u1" and a GP author, this gives "u1 (GP User)"; with
                // an unknown user type it ends in a trailing space.
                return String.Format("{0} {1}",
                                      DisplayBy == DisplayBy.Description
                                          ? reasonMessageField.AuthorUserId
                                          : reasonMessageField.AuthorUserName,
                                      UserType);
            }
        }

        public DisplayBy DisplayBy
        {
            get { return displayByField; }
            set
            {
                // Assigning the current value raises no event.
                if (value != DisplayBy)
                {
                    displayByField = value;
                    // Null rather than a single name, because Author, AuthorToolTip, Reason and
                    // ReasonToolTip all read DisplayBy.
                    OnPropertyChanged(null);
                }
            }
        }

        public string Reason
        {
            get
            {
                return DisplayBy == DisplayBy.Description
                    ? reasonMessageField.ReasonCodeDescription
                    : reasonMessageField.ReasonCodeId;
            }
        }

        public DateTime ReasonMessageDateTime
        {
            get { return reasonMessageField.ReasonMessageDateTime; }
        }

        public string ReasonNote
        {
            get { return reasonMessageField.ReasonNote; }
        }

        public string ReasonToolTip
        {
            get
            {
                return DisplayBy == DisplayBy.Description
                    ? reasonMessageField.ReasonCodeId
                    : reasonMessageField.ReasonCodeDescription;
            }
        }

        public string UserType
        {
            get
            {
                switch (reasonMessageField.AuthorUserType)
                {
                    case DataContracts.UserType.GP:
                        return "(GP User)";

                    case DataContracts.UserType.PC:
                        return "(Project Cost User)";

                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// Builds a new wrapper on each conversion and maps null to null, so converted instances
        /// are distinct objects that still compare equal through the key.
        /// </summary>
        public static implicit operator ReasonMessage(IxsaRen.ProjectCost.WebSuite.DataContracts.ReasonMessage reasonMessage)
        {
            return reasonMessage == null ? null : new ReasonMessage(reasonMessage);
        }

        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.ReasonMessage(ReasonMessage reasonMessage)
        {
            // Hands back the same contract object the wrapper holds, not a copy.
            return reasonMessage == null ? null : reasonMessage.reasonMessageField;
        }

        public static bool operator ==(ReasonMessage reasonMessage1, ReasonMessage reasonMessage2)
        {
            // The static object.Equals returns true for two nulls and false when only one is null.
            // Otherwise it calls the overridden Equals(object), which leads to the key comparison
            // below.
            return Equals(reasonMessage1, reasonMessage2);
        }

        public static bool operator !=(ReasonMessage reasonMessage1, ReasonMessage reasonMessage2)
        {
            return !(reasonMessage1 == reasonMessage2);
        }

        public bool Equals(ReasonMessage other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return ReferenceEquals(other, this)
                || reasonMessageKey == other.reasonMessageKey;
        }

        /// <summary>
        /// Sealed, so derived classes cannot change the key-based equality that GetHashCode relies
        /// on.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return Equals(obj as ReasonMessage);
        }

        public override int GetHashCode()
        {
            return reasonMessageKey.GetHashCode();
        }
    }
}
