-- Records the product and web suite versions set up for a company (-32767 is the system database)
-- as a system-wide value in de00490.
declare @UserDefaultType char(201) = 'DatabaseVersion.' + convert(varchar(10), @CompanyID);
declare @UserDefaultValue char(255) = convert(varchar(10), @VersionMajor) + '.' + convert(varchar(10), @VersionMinor) + '.' + convert(varchar(10), @VersionBuild)
    + ';' + convert(varchar(10), @WebVersionMajor) + '.' + convert(varchar(10), @WebVersionMinor) + '.' + convert(varchar(10), @WebVersionBuild);
delete from de00490 where zUserID = '\SYSTEM\' and zUserDefaultType = @UserDefaultType;
insert de00490 (zUserID, zUserDefaultType, zUserDefaultValue) values ('\SYSTEM\', @UserDefaultType, @UserDefaultValue);
