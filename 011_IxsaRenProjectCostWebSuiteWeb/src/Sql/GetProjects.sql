EXEC [dbo].[sp_GetProjects]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumber					= @UserNumber
		,@WildcardProjectId				= @WildcardProjectId
;
