/*
 * Response listing EmulateUser entries; the message constructor starts an empty list, and the data
 * constructor stores the given collection as is, null included.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetEmulateUsersResponse : Response
    {
        public GetEmulateUsersResponse(string message)
            : base(message)
        {
            // Keeps EmulateUsers non-null when only a message is returned.
            this.EmulateUsers = new Collection<EmulateUser>();
        }

        public GetEmulateUsersResponse(Collection<EmulateUser> emulateUsers)
            : base()
        {
            this.EmulateUsers = emulateUsers;
        }

        [DataMember]
        public Collection<EmulateUser> EmulateUsers { get; set; }
    }
}
