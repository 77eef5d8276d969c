EXEC [dbo].[sp_SaveErrorLog]
		 @RequestedTime = @RequestedTime
		,@WebSuiteVersion = @WebSuiteVersion
		,@ErrorText = @ErrorText
		,@OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
		,@RequestingUser = @RequestingUser
		,@RequestedCompany = @RequestedCompany
;
