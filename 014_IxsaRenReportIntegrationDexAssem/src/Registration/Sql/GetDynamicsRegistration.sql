-- The host's site name and major version, as the host's setup records them for dictionary 0 in de00480.
select rtrim(zSiteName) as SiteName, zVersionMajor as VersionMajor from [dbo].[de00480] where zDictionaryID = 0;
