EXEC [dbo].[sp_SaveApprovalTransaction]
		@RequestedTime					= @RequestedTime
		,@RequestingUser				= @RequestingUser
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@ApprovalTransactionIdentifier	= @ApprovalTransactionIdentifier
		,@ApprovalTransactionStatus		= @ApprovalTransactionStatus
		,@RejectionReason				= @RejectionReason
		,@UserNumber					= @UserNumber
;
