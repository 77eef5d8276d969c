-- The password rules, kept as system rows of de00490 ('PasswordControl.*'); no row when none was saved.
select
    convert(smallint, max(case when zUserDefaultType = 'PasswordControl.ExpireDays' then rtrim(zUserDefaultValue) end)) as ExpireDays,
    convert(smallint, max(case when zUserDefaultType = 'PasswordControl.MinimumLength' then rtrim(zUserDefaultValue) end)) as MinimumLength,
    convert(smallint, max(case when zUserDefaultType = 'PasswordControl.MinimumNumeric' then rtrim(zUserDefaultValue) end)) as MinimumNumeric,
    convert(smallint, max(case when zUserDefaultType = 'PasswordControl.MinimumPunctuation' then rtrim(zUserDefaultValue) end)) as MinimumPunctuation,
    convert(bit, max(case when zUserDefaultType = 'PasswordControl.RequireMixedCase' then rtrim(zUserDefaultValue) end)) as RequireMixedCase
from [dbo].[de00490] where zUserID = '\SYSTEM\' and zUserDefaultType like 'PasswordControl.%'
having count(*) = 5;
