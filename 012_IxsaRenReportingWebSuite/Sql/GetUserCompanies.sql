-- The companies (SY01500) the user may open: a 'CompanyAccess.<company database>' user default (de00490) for each.
select rtrim(c.INTERID) as CompanyID, rtrim(c.CMPNYNAM) as CompanyName
from [dbo].[SY01500] c
join [dbo].[de00490] a on a.zUserID = @UserID and a.zUserDefaultType = 'CompanyAccess.' + rtrim(c.INTERID)
order by c.INTERID;
