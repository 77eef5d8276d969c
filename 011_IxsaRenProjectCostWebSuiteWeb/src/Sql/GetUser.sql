EXEC [dbo].[sp_GetUser]
		 @OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier;
