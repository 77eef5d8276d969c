using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
 
namespace IxsaRen.ReportIntegration.DexAssembly.Registration
{
   [GeneratedCode( "Microsoft.VisualStudio.TextTemplating", "15.0" ), DebuggerNonUserCode()]
   internal static class Sql
   {
      static Assembly embeddedResourcesAssembly;
      static Hashtable embeddedResourcesTable;

      internal static string GetCommonSystemInfo { get{return GetString("GetCommonSystemInfo");}}

      internal static string GetDynamicsRegistration { get{return GetString("GetDynamicsRegistration");}}

      internal static string GetOlympicRegistration { get{return GetString("GetOlympicRegistration");}}

      internal static string[] ResourceNames
      {
         get
         {
            return EmbeddedResourcesTable.Keys.Cast<string>().ToArray();
         }
      }

      internal static object GetObject( string resourceName )
      {
         if( EmbeddedResourcesTable[ resourceName ] is ResourceInfo resourceInfo )
         {
           if( resourceInfo.Type == "string" )
              return GetString( resourceName );

           using( Stream stream = EmbeddedResourcesAssembly.GetManifestResourceStream( resourceInfo.Name ) )
           {
              if (stream != null && stream.Length > 0L && stream.Length < 2147483647L)
              {
                 byte[] buffer = new byte[(int)stream.Length];
                 stream.Read(buffer, 0, (int)stream.Length);
                 return buffer;
              }
           }
         }

         return null;
      }

      internal static string GetString( string resourceName )
      {
         if( EmbeddedResourcesTable[ resourceName ] is ResourceInfo resourceInfo )
         {
            if( resourceInfo.Type == "string" )
            {
               using( Stream stream = EmbeddedResourcesAssembly.GetManifestResourceStream( resourceInfo.Name ) )
               {
                  if( stream != null )
                  {
                     using( StreamReader reader = new StreamReader( stream ) )
                        return reader.ReadToEnd();
                  }
               }
            }
            else
               throw new InvalidOperationException( "Resource was of type '" + resourceInfo.Type + "' instead of String - call GetObject instead." );
         }

         return null;
      }

      internal static Dictionary<string, object> GetResourceSet()
      {
         Dictionary<string, object> resourceSet = new Dictionary<string, object>();
         InvalidOperationException ex = new InvalidOperationException("One or more embedded resources do not exist.  See Data for more information.");

         foreach( string resourceName in ResourceNames )
         {
            object resourceValue = GetObject( resourceName );

            if( resourceValue != null )
               resourceSet.Add( resourceName, resourceValue );
            else
            {
               if( EmbeddedResourcesTable[ resourceName ] is ResourceInfo resourceInfo )
                  ex.Data.Add( resourceName, "Embedded resource '" + resourceInfo.Name + "' not found." );
               else
                  ex.Data.Add( resourceName, "Hashtable entry missing or invalid." );
            }
         }

         if( ex.Data.Count > 0 )
            throw ex;

         return resourceSet;
      }

      private static Assembly EmbeddedResourcesAssembly
      {
         get
         {
            if( embeddedResourcesAssembly == null )
               embeddedResourcesAssembly = Assembly.GetExecutingAssembly();

            return embeddedResourcesAssembly;
         }
      }

      private static Hashtable EmbeddedResourcesTable
      {
         get
         {
            if( embeddedResourcesTable == null )
            {
               embeddedResourcesTable = new Hashtable()
               {
                  { "GetCommonSystemInfo", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Registration.Sql.GetCommonSystemInfo.sql", "string") },
                  { "GetDynamicsRegistration", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Registration.Sql.GetDynamicsRegistration.sql", "string") },
                  { "GetOlympicRegistration", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Registration.Sql.GetOlympicRegistration.sql", "string") },
               };
            }

            return embeddedResourcesTable;
         }
      }

      private class ResourceInfo
      {
         public ResourceInfo(string name, string type)
         {
            this.Name = name;
            this.Type = type;
         }

         public string Name { get; }

         public string Type { get; }
      }
   }
}
