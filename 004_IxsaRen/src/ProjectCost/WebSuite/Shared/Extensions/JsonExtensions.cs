/*
 * Helpers for Newtonsoft JObject trees that fetch or create a nested object and replace a
 * property's value in place.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    using System;
    using System.Diagnostics;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The debugger steps over these methods instead of into them.
    /// </summary>
    [DebuggerStepThrough]
    internal static class JsonExtensions
    {
        //******************************** JObject Extensions ********************************

        internal static JObject GetOrAddJObject(this JObject parent, String name)
        {
            Boolean isNew;
            return GetOrAddJObject(parent, name, out isNew);
        }

        /// <summary>
        /// If the name already holds a non-object token, an ArgumentException is thrown. If nothing
        /// is there, an empty JObject is added under the name and isNew is set true, so the caller
        /// can tell it was created.
        /// </summary>
        internal static JObject GetOrAddJObject(this JObject parent, String name, out Boolean isNew)
        {
            isNew = false;
            JToken token = parent[name];
            if (token != null)
            {
                if (token is JObject)
                    return (JObject)parent[name];
                throw new ArgumentException("Property is not JObject");
            }
            isNew = true;
            token = new JObject();
            parent.Add(name, token);
            return (JObject)token;
        }

        internal static void SetPropertyValue(this JObject jobject, String propertyName, Object value)
        {
            if (jobject == null)
            {
                throw new ArgumentNullException("jobject");
            }
            if (String.IsNullOrWhiteSpace(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            // The old property is removed and the new one is appended, so an updated property
            // moves to the end. A null value just deletes it.
            jobject.Property(propertyName)?.Remove();

            if (value != null)
            {
                // Enums are stored by name, so AttachmentTypes.AllowListed becomes "AllowListed"
                // rather than its number.
                if (value.GetType().IsEnum)
                {
                    jobject.Add(new JProperty(propertyName, value.ToString()));
                }
                else
                {
                    jobject.Add(new JProperty(propertyName, value));
                }
            }
        }
    }
}
