EXEC [dbo].[sp_SaveAttachment]
	   @Identifier						= @Identifier
	   ,@Version						= @Version
	   ,@Description					= @Description
	   ,@Name							= @Name
	   ,@Notes							= @Notes
	   ,@ApplicationName				= @ApplicationName
	   ,@TransactionIdentifier			= @TransactionIdentifier
	   ,@FileName						= @FileName
	   ,@RequestedTime					= @RequestedTime
	   ,@RequestingUser					= @RequestingUser
	   ,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
;
