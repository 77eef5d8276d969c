/*
 * Subclasses the WCF endpoint-behavior configuration element so that callers can add extra
 * ConfigurationProperty entries to its Properties collection after it is built.
 */
using System.Configuration;
using System.ServiceModel.Configuration;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class EndpointBehaviorElement2 : EndpointBehaviorElement
    {
        public EndpointBehaviorElement2()
        {
        }

        public EndpointBehaviorElement2(string name)
            : base(name)
        {
        }

        public void AddProperty(ConfigurationProperty prop)
        {
            Properties.Add(prop);
        }
    }
}
