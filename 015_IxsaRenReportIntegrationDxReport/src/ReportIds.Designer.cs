namespace IxsaRen.ReportIntegration.DxReporting
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ReportIds
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ReportIds()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new System.Resources.ResourceManager("IxsaRen.ReportIntegration.DxReporting.ReportIds", typeof(ReportIds).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string EmployeeHoursByProject
        {
            get
            {
                return ResourceManager.GetString("EmployeeHoursByProject", resourceCulture);
            }
        }

        internal static string EmployeeHoursByProjectDetail
        {
            get
            {
                return ResourceManager.GetString("EmployeeHoursByProjectDetail", resourceCulture);
            }
        }

        internal static string GLReconciliation
        {
            get
            {
                return ResourceManager.GetString("GLReconciliation", resourceCulture);
            }
        }

        internal static string BelleRia
        {
            get
            {
                return ResourceManager.GetString("BelleRia", resourceCulture);
            }
        }

        internal static string PC_PL
        {
            get
            {
                return ResourceManager.GetString("PC_PL", resourceCulture);
            }
        }

        internal static string PC_Project_Materials
        {
            get
            {
                return ResourceManager.GetString("PC_Project_Materials", resourceCulture);
            }
        }

        internal static string ProjectModel
        {
            get
            {
                return ResourceManager.GetString("ProjectModel", resourceCulture);
            }
        }

        internal static string SingleProjectModel
        {
            get
            {
                return ResourceManager.GetString("SingleProjectModel", resourceCulture);
            }
        }
    }
}
