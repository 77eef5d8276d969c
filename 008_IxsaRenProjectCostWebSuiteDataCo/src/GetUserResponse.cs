/*
 * Response carrying one User. The message constructor substitutes an empty User for null, while
 * the other constructor stores its argument as given.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetUserResponse : Response
    {
        public GetUserResponse(string message)
            : base(message)
        {
            User = new User();
        }

        public GetUserResponse(User user)
        {
            this.User = user;
        }

        [DataMember]
        public User User { get; set; }
    }
}
