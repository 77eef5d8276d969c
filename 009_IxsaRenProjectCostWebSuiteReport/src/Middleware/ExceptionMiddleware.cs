using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using IxsaRen.ProjectCost.WebSuite.Reporting.Services;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Middleware
{
    /// <summary>
    /// Catches what the rest of the pipeline throws, logs it through IErrorService and answers 500
    /// with the exception's message, as the controllers do with the errors they catch.
    /// </summary>
    public class ExceptionMiddleware
    {
        private readonly RequestDelegate next;
        private readonly IErrorService error;

        public ExceptionMiddleware(RequestDelegate next, IErrorService error)
        {
            this.next = next;
            this.error = error;
        }

        public async Task Invoke(HttpContext context)
        {
            try
            {
                await next(context);
            }
            catch (Exception ex)
            {
                error.LogToSql(context.Request.Path, ex, null, context.User?.FindFirst("id")?.Value);
                context.Response.Clear();
                context.Response.StatusCode = StatusCodes.Status500InternalServerError;
                context.Response.ContentType = "text/plain; charset=utf-8";
                await context.Response.WriteAsync(ex.Message);
            }
        }
    }
}
