EXEC [dbo].[sp_GetRecordNote]
	   @OlympicRegistrationIdentifier   = @OlympicRegistrationIdentifier
	   ,@NoteType                       = @NoteType
	   ,@RecordIdentifier               = @RecordIdentifier;
