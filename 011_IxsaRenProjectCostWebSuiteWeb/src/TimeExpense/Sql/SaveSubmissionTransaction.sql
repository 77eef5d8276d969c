EXEC [dbo].[sp_SaveSubmissionTransaction]
		@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@RequestingUser				= @RequestingUser
		,@ApproverUserNumber			= @ApproverUserNumber
		,@SubmissionNotes				= @SubmissionNotes;
