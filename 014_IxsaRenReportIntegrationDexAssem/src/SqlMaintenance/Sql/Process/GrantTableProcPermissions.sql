-- Grants execute on the table's zDP_ procs (named from the first 19 characters of the table name).
set @GrantSuccess = 0;
set @GrantCount = 0;
declare @Sql nvarchar(max) = N'';
select @Sql = @Sql + N'grant execute on ' + quotename(name) + N' to [DYNGRP];', @GrantCount = @GrantCount + 1
from sys.objects where type = 'P' and name like replace('zDP[_]{0}%', '{0}', substring(@TableSqlName, 1, 19));
exec (@Sql);
set @GrantSuccess = 1;
