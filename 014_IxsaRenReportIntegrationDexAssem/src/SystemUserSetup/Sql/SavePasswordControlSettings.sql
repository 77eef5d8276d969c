delete from [dbo].[de00490] where zUserID = '\SYSTEM\' and zUserDefaultType like 'PasswordControl.%';
insert [dbo].[de00490] (zUserID, zUserDefaultType, zUserDefaultValue) values
    ('\SYSTEM\', 'PasswordControl.ExpireDays', convert(varchar(10), @PasswordExpireDays)),
    ('\SYSTEM\', 'PasswordControl.MinimumLength', convert(varchar(10), @PasswordMinimumLength)),
    ('\SYSTEM\', 'PasswordControl.MinimumNumeric', convert(varchar(10), @PasswordMinimumNumeric)),
    ('\SYSTEM\', 'PasswordControl.MinimumPunctuation', convert(varchar(10), @PasswordMinimumPunctuation)),
    ('\SYSTEM\', 'PasswordControl.RequireMixedCase', convert(varchar(1), @PasswordRequireBothUpperAndLowerCase));
