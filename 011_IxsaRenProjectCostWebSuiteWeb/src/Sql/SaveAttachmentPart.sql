EXEC [dbo].[sp_SaveAttachmentPart]
	   @Identifier						= @Identifier
	   ,@Version						= @Version
	   ,@AttachmentIdentifier			= @AttachmentIdentifier
	   ,@AttachmentPart					= @AttachmentPart
	   ,@RequestedTime					= @RequestedTime
	   ,@RequestingUser					= @RequestingUser
	   ,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
;
