EXEC [dbo].[sp_GetReasonCodes]
		@ReasonCodeType = @ReasonCodeType;
