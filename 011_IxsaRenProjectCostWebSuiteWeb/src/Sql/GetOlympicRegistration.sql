EXEC [dbo].[sp_GetOlympicRegistration]
		 @OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier;
