EXEC [dbo].[sp_GetSubmissionTransactionsNoVoucherInfo] @UserID = @UserID, @SubmissionDateTime = @SubmissionDateTime;
