/*
 * Id-and-name pair listed by GetEmulateUsersResponse; built in code both strings start empty
 * instead of null, but deserialized copies keep whatever the payload held.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class EmulateUser
    {
        public EmulateUser()
        {
            this.UserId = string.Empty;
            this.UserName = string.Empty;
        }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
}
