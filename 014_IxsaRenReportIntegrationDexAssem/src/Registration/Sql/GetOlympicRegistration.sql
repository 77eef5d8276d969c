-- The licence document of one product dictionary.
select convert(varchar(max), zRegistrationXml) as RegistrationXml from [dbo].[de00480] where zDictionaryID = @DictionaryID;
