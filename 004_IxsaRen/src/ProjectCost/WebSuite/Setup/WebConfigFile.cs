/*
 * Loads the WebSuite web.config from the current working directory, fills in missing application
 * settings with defaults, and exposes settings, trace switches, WCF bindings and diagnostics
 * logging as properties for a setup program to edit. The constructor opens the file, writes
 * defaults and rebuilds the service and endpoint behaviors in memory, then reads binding flags and
 * the logging path back out of that same Configuration object. App-setting properties read and
 * write that object directly. HttpBinding, HttpsBinding, WindowsAuthentication and the two WCF
 * logging properties are plain values that take effect only when Save rebuilds the services,
 * bindings and diagnostics section. Nothing reaches disk until Save writes the file.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Web.Configuration;
using System.Xml.Linq;
using System.Xml.XPath;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
  /// <summary>
  /// Holds one open Configuration object for the lifetime of the instance. Every property and
  /// helper edits it in memory, and only Save persists the edits.
  /// </summary>
  internal class WebConfigFile
  {
    /// <summary>
    /// Binding names written by Save and recognised again by GetAuthenticationAndBindings when the
    /// file is reopened. The two lists must agree or the flags will not survive a save and reload.
    /// </summary>
    private const string CustomBindingName = "customBinding";
    private const string CustomSecureBindingName = "customSecureBinding";
    /// <summary>
    /// The endpoint behavior name and the behavior extension name registered by
    /// DefaultValues_SilverlightFault. Save's endpoints refer to the behavior by this name.
    /// </summary>
    private const string SilverlightFaultBehaviorName = "SilverlightFaultBehavior";
    private const string SilverlightFaultsName = "silverlightFaults";
    /// <summary>
    /// Keys in the appSettings section. Each is paired with a property below and given a default in
    /// DefaultValues when it is absent.
    /// </summary>
    private const string AllowableVarianceMinimumKey = "AllowableVarianceMinimum";
    private const string AttachmentTypesKey = "AttachmentTypes";
    private const string DisableExpenseKey = "DisableExpense";
    private const string DisableTimeKey = "DisableTime";
    private const string EmailAlertTemplateFileKey = "EmailAlertTemplateFile";
    private const string EmailAlertSubjectKey = "EmailAlertSubject";
    private const string LockoutFeaturesEnabledKey = "LockoutFeaturesEnabled";
    private const string LockoutWindowMinutesKey = "LockoutWindowMinutes";
    private const string MaxAttachmentSizeKey = "MaxAttachmentSize";
    private const string PayPeriodReturnDaysKey = "PayPeriodReturnDays";
    private const string RecentTransactionLimitDaysKey = "RecentTransactionLimitDays";
    private const string RecentTransactionLimitNumberKey = "RecentTransactionLimitNumber";
    private const string SqlCommandTimeoutKey = "SqlCommandTimeout";
    private const string SqlConnectionTcpOnlyKey = "SqlConnectionTcpOnly";
    private const string SqlServerKey = "SqlServer";
    private const string StandardSalesOrderCommentsKey = "StandardSalesOrderComments";
    private const string SubmissionReturnCountKey = "SubmissionReturnCount";
    private const string SystemDatabaseKey = "SystemDatabase";
    private const string TitleKey = "Title";
    private const string WebSuiteDomainKey = "WebSuiteDomain";
    /// <summary>
    /// Older key for the title. DefaultValues moves its value to TitleKey and removes it.
    /// </summary>
    private const string DefaultAspxTitleKeyDeprecated = "DefaultAspxTitle";
    /// <summary>
    /// Name of the connection string entry that the ConnectionString setter creates or overwrites.
    /// </summary>
    private const string ProjectCostWebSuiteConnectionStringKey = "ProjectCostWebSuite";
    /// <summary>
    /// Set once in the constructor from the service type's full name. Save uses it as the service
    /// element name, and the derived behavior name links the service to the behavior that
    /// DefaultValues_ServiceBehavior creates.
    /// </summary>
    private readonly string serviceName;
    private readonly string serviceBehaviorName;
    private readonly string serviceContractName;
    /// <summary>
    /// Assigned only in the constructor. If opening fails it stays null and the constructor throws,
    /// so the other members can assume it is set.
    /// </summary>
    private Configuration webConfig;

    /// <summary>
    /// The getter converts the stored text with ToDecimal(2) and falls back to 0 when the Maybe
    /// chain yields null. The setter, like the others below, adds the key when it is missing and
    /// otherwise overwrites the existing entry's value.
    /// </summary>
    public decimal AllowableVarianceMinimum
    {
      // With the default written by DefaultValues, this reads back 0.01 unless the file holds
      // another value.
      get { return this.webConfig.AppSettings.Settings[AllowableVarianceMinimumKey].Maybe(o => o.Value.ToDecimal(2)) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[AllowableVarianceMinimumKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(AllowableVarianceMinimumKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[AllowableVarianceMinimumKey].Value = value.ToString();
        }
      }
    }

    public string AttachmentTypes
    {
      get { return this.webConfig.AppSettings.Settings[AttachmentTypesKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[AttachmentTypesKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(AttachmentTypesKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[AttachmentTypesKey].Value = value;
        }
      }
    }

    /// <summary>
    /// Write-only. The value is stored as the output of E, never as plain text, so it cannot be
    /// read back through this class. Because E uses a fresh random salt, saving the same string
    /// twice gives two different stored values.
    /// </summary>
    public string ConnectionString
    {
      set
      {
        if (this.webConfig.ConnectionStrings.ConnectionStrings[ProjectCostWebSuiteConnectionStringKey] == null)
        {
          this.webConfig.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(ProjectCostWebSuiteConnectionStringKey, E(value)));
        }
        else
        {
          this.webConfig.ConnectionStrings.ConnectionStrings[ProjectCostWebSuiteConnectionStringKey].ConnectionString = E(value);
        }
      }
    }

    /// <summary>
    /// Booleans are read with ToBoolean and default to false when the Maybe chain yields null. They
    /// are written with ToTrueFalseString, so reads and writes use the same text form.
    /// </summary>
    public bool DisableExpense
    {
      get { return this.webConfig.AppSettings.Settings[DisableExpenseKey].Maybe(o => o.Value.ToBoolean()) ?? false; }
      set
      {
        if (this.webConfig.AppSettings.Settings[DisableExpenseKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(DisableExpenseKey, value.ToTrueFalseString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[DisableExpenseKey].Value = value.ToTrueFalseString();
        }
      }
    }

    public bool DisableTime
    {
      get { return this.webConfig.AppSettings.Settings[DisableTimeKey].Maybe(o => o.Value.ToBoolean()) ?? false; }
      set
      {
        if (this.webConfig.AppSettings.Settings[DisableTimeKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(DisableTimeKey, value.ToTrueFalseString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[DisableTimeKey].Value = value.ToTrueFalseString();
        }
      }
    }

    public string EmailAlertSubject
    {
      get { return this.webConfig.AppSettings.Settings[EmailAlertSubjectKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[EmailAlertSubjectKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(EmailAlertSubjectKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[EmailAlertSubjectKey].Value = value;
        }
      }
    }

    public string EmailAlertTemplateFile
    {
      get { return this.webConfig.AppSettings.Settings[EmailAlertTemplateFileKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[EmailAlertTemplateFileKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(EmailAlertTemplateFileKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[EmailAlertTemplateFileKey].Value = value;
        }
      }
    }

    /// <summary>
    /// Path of the opened file. DefaultValues_SilverlightFault compares extension sources against
    /// it to tell entries in this file from inherited ones.
    /// </summary>
    public string FilePath
    {
      get { return this.webConfig.FilePath; }
    }

    /// <summary>
    /// Not stored in appSettings. GetAuthenticationAndBindings sets this when a binding named
    /// CustomBindingName exists, and Save uses it to decide whether to write the plain HTTP binding
    /// and endpoint.
    /// </summary>
    public bool HttpBinding { get; set; }

    /// <summary>
    /// Same as HttpBinding, for the binding named CustomSecureBindingName and the HTTPS endpoint.
    /// </summary>
    public bool HttpsBinding { get; set; }

    public bool LockoutFeaturesEnabled
    {
      get { return this.webConfig.AppSettings.Settings[LockoutFeaturesEnabledKey].Maybe(o => o.Value.ToBoolean()) ?? false; }
      set
      {
        if (this.webConfig.AppSettings.Settings[LockoutFeaturesEnabledKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(LockoutFeaturesEnabledKey, value.ToTrueFalseString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[LockoutFeaturesEnabledKey].Value = value.ToTrueFalseString();
        }
      }
    }

    /// <summary>
    /// Integers read with ToInt fall back to 0 when the Maybe chain yields null. Writes use
    /// int.ToString.
    /// </summary>
    public int LockoutWindowMinutes
    {
      get { return this.webConfig.AppSettings.Settings[LockoutWindowMinutesKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[LockoutWindowMinutesKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(LockoutWindowMinutesKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[LockoutWindowMinutesKey].Value = value.ToString();
        }
      }
    }

    /// <summary>
    /// DefaultValues seeds this with 10 * 1024 * 1024 = 10485760 when the key is missing.
    /// </summary>
    public int MaxAttachmentSize
    {
      get { return this.webConfig.AppSettings.Settings[MaxAttachmentSizeKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[MaxAttachmentSizeKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(MaxAttachmentSizeKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[MaxAttachmentSizeKey].Value = value.ToString();
        }
      }
    }

    /// <summary>
    /// Reads and writes the serviceHostingEnvironment attribute directly in the system.serviceModel
    /// section group rather than in appSettings.
    /// </summary>
    public bool MultipleSiteBindings
    {
      get { return this.ServiceModelSectionGroup.ServiceHostingEnvironment.MultipleSiteBindingsEnabled; }
      set { this.ServiceModelSectionGroup.ServiceHostingEnvironment.MultipleSiteBindingsEnabled = value; }
    }

    public int PayPeriodReturnDays
    {
      get { return this.webConfig.AppSettings.Settings[PayPeriodReturnDaysKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[PayPeriodReturnDaysKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(PayPeriodReturnDaysKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[PayPeriodReturnDaysKey].Value = value.ToString();
        }
      }
    }

    public int RecentTransactionLimitDays
    {
      get { return this.webConfig.AppSettings.Settings[RecentTransactionLimitDaysKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[RecentTransactionLimitDaysKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(RecentTransactionLimitDaysKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[RecentTransactionLimitDaysKey].Value = value.ToString();
        }
      }
    }

    public int RecentTransactionLimitNumber
    {
      get { return this.webConfig.AppSettings.Settings[RecentTransactionLimitNumberKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[RecentTransactionLimitNumberKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(RecentTransactionLimitNumberKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[RecentTransactionLimitNumberKey].Value = value.ToString();
        }
      }
    }

    public int SqlCommandTimeout
    {
      get { return this.webConfig.AppSettings.Settings[SqlCommandTimeoutKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[SqlCommandTimeoutKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SqlCommandTimeoutKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[SqlCommandTimeoutKey].Value = value.ToString();
        }
      }
    }

    public bool SqlConnectionTcpOnly
    {
      get { return this.webConfig.AppSettings.Settings[SqlConnectionTcpOnlyKey].Maybe(o => o.Value.ToBoolean()) ?? false; }
      set
      {
        if (this.webConfig.AppSettings.Settings[SqlConnectionTcpOnlyKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SqlConnectionTcpOnlyKey, value.ToTrueFalseString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[SqlConnectionTcpOnlyKey].Value = value.ToTrueFalseString();
        }
      }
    }

    public string SqlServer
    {
      get { return this.webConfig.AppSettings.Settings[SqlServerKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[SqlServerKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SqlServerKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[SqlServerKey].Value = value;
        }
      }
    }

    public bool StandardSalesOrderComments
    {
      get { return this.webConfig.AppSettings.Settings[StandardSalesOrderCommentsKey].Maybe(o => o.Value.ToBoolean()) ?? false; }
      set
      {
        if (this.webConfig.AppSettings.Settings[StandardSalesOrderCommentsKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(StandardSalesOrderCommentsKey, value.ToTrueFalseString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[StandardSalesOrderCommentsKey].Value = value.ToTrueFalseString();
        }
      }
    }

    public int SubmissionReturnCount
    {
      get { return this.webConfig.AppSettings.Settings[SubmissionReturnCountKey].Maybe(o => o.Value.ToInt()) ?? 0; }
      set
      {
        if (this.webConfig.AppSettings.Settings[SubmissionReturnCountKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SubmissionReturnCountKey, value.ToString());
        }
        else
        {
          this.webConfig.AppSettings.Settings[SubmissionReturnCountKey].Value = value.ToString();
        }
      }
    }

    public string SystemDatabase
    {
      get { return this.webConfig.AppSettings.Settings[SystemDatabaseKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[SystemDatabaseKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SystemDatabaseKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[SystemDatabaseKey].Value = value;
        }
      }
    }

    public string Title
    {
      get { return this.webConfig.AppSettings.Settings[TitleKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[TitleKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(TitleKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[TitleKey].Value = value;
        }
      }
    }

    /// <summary>
    /// Goes straight to the trace element of system.web. When it is true, Save also sets the
    /// request limit to 200.
    /// </summary>
    public bool TraceEnabled
    {
      get { return this.SystemWebSectionGroup.Trace.Enabled; }
      set { this.SystemWebSectionGroup.Trace.Enabled = value; }
    }

    /// <summary>
    /// Stored inverted: remote tracing on means LocalOnly is false, and setting true writes
    /// LocalOnly = false.
    /// </summary>
    public bool TraceRemoteEnabled
    {
      get { return !this.SystemWebSectionGroup.Trace.LocalOnly; }
      set { this.SystemWebSectionGroup.Trace.LocalOnly = !value; }
    }

    /// <summary>
    /// Filled by GetWcfLogging from the first listener's initializeData attribute. Save writes the
    /// diagnostics section only when WcfLoggingEnabled is true and this is not blank.
    /// </summary>
    public string WcfLogFile { get; set; }

    public bool WcfLoggingEnabled { get; set; }

    public string WebSuiteDomain
    {
      get { return this.webConfig.AppSettings.Settings[WebSuiteDomainKey].Maybe(o => o.Value) ?? string.Empty; }
      set
      {
        if (this.webConfig.AppSettings.Settings[WebSuiteDomainKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(WebSuiteDomainKey, value);
        }
        else
        {
          this.webConfig.AppSettings.Settings[WebSuiteDomainKey].Value = value;
        }
      }
    }

    /// <summary>
    /// Set by GetAuthenticationAndBindings when any basic HTTP binding uses Windows client
    /// credentials. In Save it picks the security mode of the HTTP binding and the credential type
    /// of both bindings.
    /// </summary>
    public bool WindowsAuthentication { get; set; }

    /// <summary>
    /// The "as" cast yields null if the group is absent or of another type. Callers dereference the
    /// result directly.
    /// </summary>
    private System.ServiceModel.Configuration.ServiceModelSectionGroup ServiceModelSectionGroup
    {
      get { return this.webConfig.SectionGroups["system.serviceModel"] as System.ServiceModel.Configuration.ServiceModelSectionGroup; }
    }

    private System.Web.Configuration.SystemWebSectionGroup SystemWebSectionGroup
    {
      get { return this.webConfig.SectionGroups["system.web"] as System.Web.Configuration.SystemWebSectionGroup; }
    }

    /// <summary>
    /// Derives the service, behavior and contract names from the service types. For example, a
    /// service full name of N.S gives the behavior name N.SBehavior. It then opens the file and
    /// runs the loaders. DefaultValues must run first, because the later readers inspect the
    /// sections it edits.
    /// </summary>
    public WebConfigFile()
    {
      this.serviceName = typeof(ProjectCostService).FullName;
      this.serviceBehaviorName = string.Format("{0}Behavior", this.serviceName);
      this.serviceContractName = typeof(IProjectCostService).FullName;
      try
      {
        // Maps the virtual path /WebSuite to the process's current directory, with that directory
        // as an application root, so the web.config found there is the file that gets opened.
        var fileMap = new System.Web.Configuration.WebConfigurationFileMap();
        fileMap.VirtualDirectories.Add("/WebSuite", new System.Web.Configuration.VirtualDirectoryMapping(Directory.GetCurrentDirectory(), true));
        this.webConfig = System.Web.Configuration.WebConfigurationManager.OpenMappedWebConfiguration(fileMap, "/WebSuite");
      }
      catch (Exception ex)
      {
        // A failure is only shown here. The null check below then turns it into an
        // InvalidOperationException, so no half-built instance is returned.
        System.Windows.MessageBox.Show(ex.Message, "Open web.config");
      }
      if (this.webConfig == null)
      {
        throw new InvalidOperationException("Web.Config file not found");
      }
      this.DefaultValues();
      this.GetAuthenticationAndBindings();
      this.GetWcfLogging();
    }

    /// <summary>
    /// Rebuilds the WCF service, bindings, compilation settings and diagnostics section from the
    /// current property values, then writes the file. Returns true on success. On any exception it
    /// shows the full error and returns false, and the file may be left unwritten.
    /// </summary>
    public bool Save()
    {
      try
      {
        // Asks the configuration to write the namespace declaration on the root element when
        // saving.
        this.webConfig.NamespaceDeclared = true;
        this.ServiceModelSectionGroup.ServiceHostingEnvironment.AspNetCompatibilityEnabled = true;

        // Elements are copied into a separate list before removal, because removing them while
        // enumerating the live collection would change it during the loop. Every existing service
        // is dropped, so the file ends up with exactly the one service element built below.
        var removeServiceElements = new Collection<System.ServiceModel.Configuration.ServiceElement>();
        foreach (System.ServiceModel.Configuration.ServiceElement element in this.ServiceModelSectionGroup.Services.Services)
        {
          removeServiceElements.Add(element);
        }

        foreach (System.ServiceModel.Configuration.ServiceElement element in removeServiceElements)
        {
          this.ServiceModelSectionGroup.Services.Services.Remove(element);
        }

        var serviceElement = new System.ServiceModel.Configuration.ServiceElement { Name = this.serviceName };
        // Refers by name to the service behavior created in DefaultValues_ServiceBehavior.
        serviceElement.BehaviorConfiguration = this.serviceBehaviorName;

        // All basic HTTP bindings are removed, including ones with other names, so only the
        // bindings selected by HttpBinding and HttpsBinding remain after the save.
        var removeBindingElements = new Collection<System.ServiceModel.Configuration.BasicHttpBindingElement>();
        foreach (System.ServiceModel.Configuration.BasicHttpBindingElement element in this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.Bindings)
        {
          removeBindingElements.Add(element);
        }

        foreach (System.ServiceModel.Configuration.BasicHttpBindingElement element in removeBindingElements)
        {
          this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.Bindings.Remove(element);
        }

        // Plain HTTP binding: all four timeouts are 10 minutes, and message, buffer and array
        // limits are int.MaxValue. If neither flag is set, the service element is written with no
        // endpoints.
        if (this.HttpBinding)
        {
          var binding = new System.ServiceModel.Configuration.BasicHttpBindingElement(CustomBindingName);
          binding.CloseTimeout = new TimeSpan(0, 10, 0);
          binding.MaxBufferSize = int.MaxValue;
          binding.MaxReceivedMessageSize = int.MaxValue;
          binding.OpenTimeout = new TimeSpan(0, 10, 0);
          binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
          binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
          binding.SendTimeout = new TimeSpan(0, 10, 0);
          if (this.WindowsAuthentication)
          {
            // TransportCredentialOnly sends Windows credentials over plain HTTP. Without Windows
            // authentication the endpoint carries no security.
            binding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
          }
          else
          {
            binding.Security.Mode = BasicHttpSecurityMode.None;
          }
          this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.Bindings.Add(binding);
          // Each endpoint uses the fault endpoint behavior from DefaultValues_SilverlightFault,
          // the basicHttpBinding binding type, and the named binding configuration added just
          // above, so the binding name must match the element's name.
          serviceElement.Endpoints.Add(new System.ServiceModel.Configuration.ServiceEndpointElement()
          {
            BehaviorConfiguration = WebConfigFile.SilverlightFaultBehaviorName,
            Binding = this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.BindingName,
            BindingConfiguration = WebConfigFile.CustomBindingName,
            BindingNamespace = "http://projectcost.example/WebSuite/2015/02",
            Contract = this.serviceContractName
          });
        }

        // HTTPS binding with the same timeouts and limits as the HTTP one, under its own name so
        // both can exist side by side.
        if (this.HttpsBinding)
        {
          var binding = new System.ServiceModel.Configuration.BasicHttpBindingElement(CustomSecureBindingName);
          binding.CloseTimeout = new TimeSpan(0, 10, 0);
          binding.MaxBufferSize = int.MaxValue;
          binding.MaxReceivedMessageSize = int.MaxValue;
          binding.OpenTimeout = new TimeSpan(0, 10, 0);
          binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
          binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
          binding.SendTimeout = new TimeSpan(0, 10, 0);
          if (this.WindowsAuthentication)
          {
            // The security mode is Transport in both branches. Only the Windows case sets the
            // client credential type.
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
          }
          else
          {
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
          }
          this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.Bindings.Add(binding);
          serviceElement.Endpoints.Add(new System.ServiceModel.Configuration.ServiceEndpointElement()
          {
            BehaviorConfiguration = WebConfigFile.SilverlightFaultBehaviorName,
            Binding = this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.BindingName,
            BindingConfiguration = WebConfigFile.CustomSecureBindingName,
            BindingNamespace = "http://projectcost.example/WebSuite/2015/02",
            Contract = this.serviceContractName
          });
        }

        // Added after both endpoint blocks, so the service element is written with whichever
        // endpoints were created.
        this.ServiceModelSectionGroup.Services.Services.Add(serviceElement);

        if (this.TraceEnabled)
        {
          this.SystemWebSectionGroup.Trace.RequestLimit = 200;
        }

        // Every save forces debug compilation off and the target framework to 4.5, whatever the
        // file held before.
        this.SystemWebSectionGroup.Compilation.Debug = false;
        this.SystemWebSectionGroup.Compilation.TargetFramework = "4.5";

        // A blank path counts as disabled, and null clears the diagnostics section to an empty
        // element.
        if (this.WcfLoggingEnabled && !string.IsNullOrWhiteSpace(this.WcfLogFile))
        {
          this.SaveWcfLogging(this.WcfLogFile);
        }
        else
        {
          this.SaveWcfLogging(null);
        }

        // The only place the edits made by this class are written to disk.
        this.webConfig.Save();
        return true;
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show(ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Encodes a string for storage as a base64 string of a random 16-byte salt followed by
    /// ciphertext. The UTF-8 bytes are first protected with the machine-scope data protection API
    /// and then AES-encrypted with the salt as IV. Reading the value back needs the same key and
    /// entropy, and the same machine, because of the LocalMachine scope.
    /// </summary>
    private static string E(string s)
    {
      var rv = new List<byte>();
      var salt = new byte[16];
      using (var rng = new RNGCryptoServiceProvider())
      {
        rng.GetBytes(salt);
      }

      using (var aes = new AesCryptoServiceProvider())
      {
        aes.IV = salt;
        aes.Key = new byte[16]; // placeholder key
        // The salt goes first so a reader can take the first 16 bytes as the IV before decrypting
        // the rest.
        rv.AddRange(salt);
        using (var ms = new MemoryStream())
        {
          using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
          {
            var data = ProtectedData.Protect(
              Encoding.UTF8.GetBytes(s),
              new byte[16] /* placeholder entropy */,
              DataProtectionScope.LocalMachine);
            cs.Write(data, 0, data.Length);
            // FlushFinalBlock writes the padded last block. Without it, ms.ToArray would miss the
            // final ciphertext block.
            cs.FlushFinalBlock();
            cs.Close();
            rv.AddRange(ms.ToArray());
          }
        }
      }

      return Convert.ToBase64String(rv.ToArray());
    }

    /// <summary>
    /// Seeds each missing appSettings key with a default, leaving existing values untouched, then
    /// rebuilds the endpoint behaviors, the service behavior and the request-filtering entry. Any
    /// exception stops the remaining steps and is only shown, so construction continues with a
    /// partly defaulted configuration.
    /// </summary>
    private void DefaultValues()
    {
      try
      {
        // Assigning the current value back marks the attribute as set in this file, so the save
        // writes it explicitly.
        this.MultipleSiteBindings = this.MultipleSiteBindings;

        if (this.webConfig.AppSettings.Settings[AllowableVarianceMinimumKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(AllowableVarianceMinimumKey, 0.01M.ToString());
        }

        if (this.webConfig.AppSettings.Settings[AttachmentTypesKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(AttachmentTypesKey, "All");
        }

        if (this.webConfig.AppSettings.Settings[DisableExpenseKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(DisableExpenseKey, false.ToTrueFalseString());
        }

        if (this.webConfig.AppSettings.Settings[DisableTimeKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(DisableTimeKey, false.ToTrueFalseString());
        }

        if (this.webConfig.AppSettings.Settings[EmailAlertSubjectKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(EmailAlertSubjectKey, "Time & Expense Transactions Need Your Attention");
        }

        if (this.webConfig.AppSettings.Settings[EmailAlertTemplateFileKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(EmailAlertTemplateFileKey, "emailalert_plaintext.xslt");
        }

        if (this.webConfig.AppSettings.Settings[LockoutFeaturesEnabledKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(LockoutFeaturesEnabledKey, true.ToTrueFalseString());
        }

        if (this.webConfig.AppSettings.Settings[LockoutWindowMinutesKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(LockoutWindowMinutesKey, 30.ToString());
        }

        if (this.webConfig.AppSettings.Settings[MaxAttachmentSizeKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(MaxAttachmentSizeKey, (10 * 1024 * 1024).ToString());
        }

        if (this.webConfig.AppSettings.Settings[PayPeriodReturnDaysKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(PayPeriodReturnDaysKey, 100.ToString());
        }

        if (this.webConfig.AppSettings.Settings[RecentTransactionLimitDaysKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(RecentTransactionLimitDaysKey, 30.ToString());
        }

        if (this.webConfig.AppSettings.Settings[RecentTransactionLimitNumberKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(RecentTransactionLimitNumberKey, 10.ToString());
        }

        if (this.webConfig.AppSettings.Settings[SqlCommandTimeoutKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SqlCommandTimeoutKey, 30.ToString());
        }

        if (this.webConfig.AppSettings.Settings[SqlConnectionTcpOnlyKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SqlConnectionTcpOnlyKey, false.ToTrueFalseString());
        }

        if (this.webConfig.AppSettings.Settings[SqlServerKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SqlServerKey, "(local)");
        }

        if (this.webConfig.AppSettings.Settings[StandardSalesOrderCommentsKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(StandardSalesOrderCommentsKey, true.ToTrueFalseString());
        }

        if (this.webConfig.AppSettings.Settings[SubmissionReturnCountKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SubmissionReturnCountKey, 6.ToString());
        }

        if (this.webConfig.AppSettings.Settings[SystemDatabaseKey] == null)
        {
          this.webConfig.AppSettings.Settings.Add(SystemDatabaseKey, "DYNAMICS");
        }

        // Migrates the title. If only the deprecated key exists, its value is copied to Title and
        // the old key is removed. If neither exists, a fixed default title is added.
        if (this.webConfig.AppSettings.Settings[TitleKey] == null)
        {
          if (this.webConfig.AppSettings.Settings[DefaultAspxTitleKeyDeprecated] != null)
          {
            this.webConfig.AppSettings.Settings.Add(TitleKey, this.webConfig.AppSettings.Settings[DefaultAspxTitleKeyDeprecated].Value);
            this.webConfig.AppSettings.Settings.Remove(DefaultAspxTitleKeyDeprecated);
          }
          else
          {
            this.webConfig.AppSettings.Settings.Add(TitleKey, "Project Cost Web Suite");
          }
        }

        // Order matters only in that all three run on every load. Each one replaces what it
        // manages, so repeated runs do not pile up duplicates.
        this.DefaultValues_SilverlightFault();

        this.DefaultValues_ServiceBehavior();

        this.DefaultValues_WebServer();
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show(ex.ToString());
      }
    }

    /// <summary>
    /// Replaces every service behavior with a single one named serviceBehaviorName, whose data
    /// contract serializer allows int.MaxValue objects in a graph. Save's service element points at
    /// this behavior by name.
    /// </summary>
    private void DefaultValues_ServiceBehavior()
    {
      var serviceBehaviorsToRemove = new Collection<System.ServiceModel.Configuration.ServiceBehaviorElement>();
      foreach (System.ServiceModel.Configuration.ServiceBehaviorElement element in this.ServiceModelSectionGroup.Behaviors.ServiceBehaviors)
      {
        serviceBehaviorsToRemove.Add(element);
      }

      foreach (System.ServiceModel.Configuration.ServiceBehaviorElement element in serviceBehaviorsToRemove)
      {
        this.ServiceModelSectionGroup.Behaviors.ServiceBehaviors.Remove(element);
      }

      var serviceBehavior = new System.ServiceModel.Configuration.ServiceBehaviorElement(this.serviceBehaviorName);
      serviceBehavior.Add(new System.ServiceModel.Configuration.DataContractSerializerElement() { MaxItemsInObjectGraph = int.MaxValue });
      this.ServiceModelSectionGroup.Behaviors.ServiceBehaviors.Add(serviceBehavior);
    }

    /// <summary>
    /// Removes every endpoint behavior and every behavior extension defined in this file, then
    /// registers the fault behavior extension by assembly-qualified type name and an endpoint
    /// behavior of the same extension name, built with EndpointBehaviorElement2.
    /// </summary>
    private void DefaultValues_SilverlightFault()
    {
      var endpointBehaviorsToRemove = new Collection<System.ServiceModel.Configuration.EndpointBehaviorElement>();
      foreach (System.ServiceModel.Configuration.EndpointBehaviorElement element in this.ServiceModelSectionGroup.Behaviors.EndpointBehaviors)
      {
        endpointBehaviorsToRemove.Add(element);
      }

      foreach (System.ServiceModel.Configuration.EndpointBehaviorElement element in endpointBehaviorsToRemove)
      {
        this.ServiceModelSectionGroup.Behaviors.EndpointBehaviors.Remove(element);
      }

      var behaviorExtensionsToRemove = new System.Collections.ObjectModel.Collection<System.ServiceModel.Configuration.ExtensionElement>();
      foreach (System.ServiceModel.Configuration.ExtensionElement element in this.ServiceModelSectionGroup.Extensions.BehaviorExtensions)
      {
        // Only extensions whose source is this file are removed. Entries inherited from a parent
        // configuration file are kept, since they cannot be removed through this file.
        if (element.ElementInformation.Source == this.FilePath)
        {
          behaviorExtensionsToRemove.Add(element);
        }
      }

      foreach (System.ServiceModel.Configuration.ExtensionElement element in behaviorExtensionsToRemove)
      {
        this.ServiceModelSectionGroup.Extensions.BehaviorExtensions.Remove(element);
      }

      var extension = new System.ServiceModel.Configuration.ExtensionElement(WebConfigFile.SilverlightFaultsName, typeof(SilverlightFaultBehavior).AssemblyQualifiedName);
      this.ServiceModelSectionGroup.Extensions.BehaviorExtensions.Add(extension);

      var silverlightFaultBehavior = new EndpointBehaviorElement2(SilverlightFaultBehaviorName);
      silverlightFaultBehavior.AddProperty(new System.Configuration.ConfigurationProperty(SilverlightFaultsName, typeof(SilverlightFaultBehavior)));
      this.ServiceModelSectionGroup.Behaviors.EndpointBehaviors.Add(silverlightFaultBehavior);
    }

    /// <summary>
    /// Ensures system.webServer/security/requestFiltering/hiddenSegments contains an add element
    /// with segment="App_Setup". Missing levels are created, and an existing entry is reused rather
    /// than duplicated. Nothing happens if the section is not available.
    /// </summary>
    private void DefaultValues_WebServer()
    {
      var webServerSection = this.webConfig.GetSection("system.webServer");
      if (webServerSection != null)
      {
        XDocument webServerDocument = null;
        // GetRawXml gives null when the file does not contain the section. An empty
        // system.webServer element then stands in, so the nested path is built from scratch.
        using (var reader = new StringReader(webServerSection.SectionInformation.GetRawXml() ?? string.Format("<{0}/>", "system.webServer")))
        {
          webServerDocument = XDocument.Load(reader);
        }

        var webServerElement = webServerDocument.Element("system.webServer");
        if (webServerElement == null)
        {
          webServerElement = new XElement("system.webServer");
          webServerDocument.Add(webServerElement);
        }

        var securityElement = webServerElement.Element("security");
        if (securityElement == null)
        {
          securityElement = new XElement("security");
          webServerElement.Add(securityElement);
        }

        var requestFilteringElement = securityElement.Element("requestFiltering");
        if (requestFilteringElement == null)
        {
          requestFilteringElement = new XElement("requestFiltering");
          securityElement.Add(requestFilteringElement);
        }

        var hiddenSegments = requestFilteringElement.Element("hiddenSegments");
        if (hiddenSegments == null)
        {
          hiddenSegments = new XElement("hiddenSegments");
          requestFilteringElement.Add(hiddenSegments);
        }

        var app_SetupHiddenSegment = hiddenSegments.Elements("add").FirstOrDefault(a => a.Attribute("segment").Maybe(o => o.Value) == "App_Setup");
        if (app_SetupHiddenSegment == null)
        {
          app_SetupHiddenSegment = new XElement("add", new XAttribute("segment", "App_Setup"));
          hiddenSegments.Add(app_SetupHiddenSegment);
        }

        // The section is rewritten as raw XML, so other content under system.webServer is carried
        // over from the loaded document.
        webServerSection.SectionInformation.SetRawXml(webServerDocument.ToString());
      }
    }

    /// <summary>
    /// Turns existing bindings back into flags. A binding named CustomBindingName sets HttpBinding,
    /// and one named CustomSecureBindingName sets HttpsBinding. Any binding with Windows transport
    /// credentials sets WindowsAuthentication. Flags are only ever set to true here, never cleared.
    /// </summary>
    private void GetAuthenticationAndBindings()
    {
      foreach (System.ServiceModel.Configuration.BasicHttpBindingElement element in this.ServiceModelSectionGroup.Bindings.BasicHttpBinding.Bindings)
      {
        if (element.Name == WebConfigFile.CustomBindingName)
        {
          this.HttpBinding = true;
        }

        if (element.Name == WebConfigFile.CustomSecureBindingName)
        {
          this.HttpsBinding = true;
        }

        if (element.Security.Transport.ClientCredentialType == HttpClientCredentialType.Windows)
        {
          this.WindowsAuthentication = true;
        }
      }
    }

    /// <summary>
    /// Reads the logging state back from system.diagnostics in the form that SaveWcfLogging writes.
    /// For example, a listener with initializeData="wcf.svclog" yields WcfLogFile = "wcf.svclog"
    /// and WcfLoggingEnabled = true. With no such attribute the path is empty and logging is
    /// disabled.
    /// </summary>
    private void GetWcfLogging()
    {
      var diagnostics = this.webConfig.GetSection("system.diagnostics");

      var logFile = (string)null;
      var xmlDoc = (XDocument)null;
      // When the section has no raw XML, an empty root element is parsed instead, and the query
      // below then finds nothing.
      using (var reader = new StringReader(diagnostics.SectionInformation.GetRawXml() ?? "<system.diagnostics/>"))
      {
        xmlDoc = XDocument.Load(reader);
      }

      // The XPath starts at the document node, so system.diagnostics matches the root element.
      // Only the first initializeData attribute found is used, even if several listeners exist.
      logFile = ((IEnumerable)xmlDoc.XPathEvaluate("system.diagnostics/sources/source/listeners/add/@initializeData"))
        .Maybe(xPath => xPath.Cast<XAttribute>()
          .Maybe(x => x.FirstOrDefault()).Maybe(o => o.Value));

      if (logFile != null)
      {
        this.WcfLogFile = logFile;
        this.WcfLoggingEnabled = true;
        return;
      }

      this.WcfLogFile = string.Empty;
      this.WcfLoggingEnabled = false;
    }

    /// <summary>
    /// Replaces the whole system.diagnostics section. With a non-blank path it writes autoflush
    /// tracing and a System.ServiceModel source at Warning level with activity propagation, feeding
    /// an XmlWriterTraceListener that writes to that path. With a blank or null path it writes an
    /// empty root element, which disables logging.
    /// </summary>
    private void SaveWcfLogging(string logFile)
    {
      var diagnostics = this.webConfig.GetSection("system.diagnostics");
      var xmlDoc = new XDocument();
      var rootNode = new XElement("system.diagnostics");
      xmlDoc.Add(rootNode);
      if (!string.IsNullOrWhiteSpace(logFile))
      {
        rootNode.Add(new XElement("trace", new XAttribute("autoflush", true)));

        var sourcesNode = new XElement("sources");
        rootNode.Add(sourcesNode);
        var service0Node = new XElement("source");
        service0Node.Add(new XAttribute("name", "System.ServiceModel"), new XAttribute("switchValue", "Warning"), new XAttribute("propagateActivity", true));
        sourcesNode.Add(service0Node);
        var listeners0Node = new XElement("listeners");
        service0Node.Add(listeners0Node);
        var add0Node = new XElement("add");
        listeners0Node.Add(add0Node);
        // initializeData carries the log path and is the attribute GetWcfLogging looks for when
        // the file is reopened.
        add0Node.Add(new XAttribute("name", "traceListener"), new XAttribute("type", "System.Diagnostics.XmlWriterTraceListener"), new XAttribute("initializeData", logFile));
      }

      // Existing entries in the section, including unrelated sources or listeners, are discarded
      // and replaced by the document built above.
      diagnostics.SectionInformation.SetRawXml(xmlDoc.ToString());
    }
  }
}
