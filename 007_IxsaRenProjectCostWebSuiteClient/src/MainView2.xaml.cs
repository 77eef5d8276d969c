using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using IxsaRen.ProjectCost.WebSuite.Client.Approval;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Names the top-level screens the client can show; None is zero, so it is the value of an
    /// unset View.
    /// </summary>
    public enum View
    {
        None,
        Login,
        ChangePassword,
        Main,
        Error
    }
}
