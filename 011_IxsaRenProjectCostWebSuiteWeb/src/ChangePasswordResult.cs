/*
 * Carries the outcome of a password change as a status and a message; each constructor fills in
 * whichever of the two the caller leaves out.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
  internal class ChangePasswordResult
  {
    internal ChangePasswordResult()
    {
      // With no arguments the result means success, with an empty message.
      this.Status = ChangePasswordStatus.Ok;
      this.Message = string.Empty;
    }

    internal ChangePasswordResult(string message)
    {
      // A message given without a status is classed as Other.
      this.Status = ChangePasswordStatus.Other;
      this.Message = message;
    }

    internal ChangePasswordResult(ChangePasswordStatus status)
    {
      this.Status = status;
      this.Message = string.Empty;
    }

    internal ChangePasswordResult(ChangePasswordStatus status, string message)
    {
      this.Status = status;
      this.Message = message;
    }

    internal ChangePasswordStatus Status { get; set; }

    internal string Message { get; set; }

    internal enum ChangePasswordStatus
    {
      /// <summary>
      /// Unknown is first, so it is the enum's default value, though every constructor sets Status.
      /// </summary>
      Unknown, MissingParameter, CurrentPasswordMismatch, PasswordNotComplexEnough, Other, Ok
    }
  }
}
