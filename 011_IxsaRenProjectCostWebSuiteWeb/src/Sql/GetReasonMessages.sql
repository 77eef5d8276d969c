EXEC [dbo].[sp_GetReasonMessages];
