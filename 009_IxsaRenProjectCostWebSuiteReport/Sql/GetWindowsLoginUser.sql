-- The web suite user (pc01400) by Windows ID; the default company is the company the user last used (user default in de00490).
select rtrim(u.zUserID) as UserId, rtrim(u.zUserPassword) as EncryptedPassword, rtrim(d.zUserDefaultValue) as DefaultCompany
from [dbo].[pc01400] u
left join [dbo].[de00490] d on d.zUserID = u.zUserID and d.zUserDefaultType = 'VelvodorReporting.LastUsedCompany'
where u.zWindowsID = @WindowsID;
