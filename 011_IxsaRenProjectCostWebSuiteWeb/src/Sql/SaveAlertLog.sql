EXEC [dbo].[sp_SaveAlertLog]
		 @RequestedTime = @RequestedTime
		,@WebSuiteVersion = @WebSuiteVersion
		,@MessageIdentifier = @MessageIdentifier
		,@ExceptionType = @ExceptionType
		,@OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
		,@RequestingUser = @RequestingUser
		,@RequestedCompany = @RequestedCompany
;
