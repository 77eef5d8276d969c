EXEC [dbo].[sp_GetAttachmentList]
		 @Identifier						= @Identifier
		,@Version							= @Version
		,@ApplicationName					= @ApplicationName
		,@TransactionIdentifier				= @TransactionIdentifier
		,@RequestedTime						= @RequestedTime
		,@RequestingUser					= @RequestingUser
		,@OlympicRegistrationIdentifier		= @OlympicRegistrationIdentifier
		;
