EXEC [dbo].[sp_GetCompany]
		 @OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier;
